namespace BradaRex.FiniteStateMachine
{
    /// <summary>
    /// A state the machine ends in: it has no outgoing transitions and is still valid.
    /// </summary>
    public class FinalState<T> : State<T>
    {
        public FinalState(string name, string remark = null)
            : base(name, remark)
        {
        }

        public override bool Valid
        {
            get
            {
                return true;
            }
        }

        public override bool AddTransition(Transition<T> t)
        {
            return false;
        }
    }
}
