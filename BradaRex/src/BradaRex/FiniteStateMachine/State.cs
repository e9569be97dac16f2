/*
 * Holds one named state and its outgoing transitions, keyed by token so each token leads to at
 * most one target; the state machine calls Query to find where a token goes.
 */
using System;
using System.Collections.Generic;

namespace BradaRex.FiniteStateMachine
{
    public class State<T>
    {
        public State(string name, string remark = null)
        {
            if (name == null)
            {
                throw new ArgumentNullException("Name should not be null.");
            }

            _name = name;
            _remark = remark;
        }

        protected string _name;
        public string Name
        {
            get
            {
                return _name;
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


        /// <summary>
        /// True as soon as one transition exists; derived states may override this.
        /// </summary>
        public virtual bool Valid
        {
            get
            {
                return _transitions.Count > 0;
            }
        }


        protected Dictionary<T, Transition<T>> _transitions = new Dictionary<T, Transition<T>>();


        /// <summary>
        /// An unknown token yields null rather than an exception, which Proceed treats as a
        /// rejected token.
        /// </summary>
        public virtual State<T> Query(T token)
        {
            if (!_transitions.ContainsKey(token))
            {
                return null;
            }

            return _transitions[token].Target;
        }


        public virtual bool AddTransition(Transition<T> t)
        {
            // A second transition for the same token is refused with false; remove the old one
            // first to redirect that token.
            if (_transitions.ContainsKey(t.Token))
            {
                return false;
            }

            _transitions.Add(t.Token, t);

            return true;
        }


        public virtual bool RemoveTransition(T token)
        {
            return _transitions.Remove(token);
        }


        public virtual void ClearTransition()
        {
            _transitions.Clear();
        }

        /// <summary>
        /// Use remark as the discription.
        /// If the remark is null string return the name of State.
        /// </summary>
        public override string ToString()
        {
            // A null remark falls back to the name, which the constructor guarantees is not null.
            return _remark ?? _name;
        }
    }
}
