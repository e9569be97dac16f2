namespace BradaRex.FiniteStateMachine
{
    /// <summary>
    /// An edge of the automaton: the token that leads to the target state.
    /// </summary>
    public class Transition<T>
    {
        /// <summary>
        /// Token and target are fixed at construction. Only the remark can change afterwards.
        /// </summary>
        public Transition(T token, State<T> target, string remark = null)
        {
            _token = token;
            _target = target;
            _remark = remark;
        }

        protected T _token;
        public T Token
        {
            get
            {
                return _token;
            }
        }

        protected State<T> _target;
        public State<T> Target
        {
            get
            {
                return _target;
            }
        }

        protected string _remark;
        public string Remark
        {
            get
            {
                return _remark;
            }
            set
            {
                _remark = value;
            }
        }
    }
}
