/*
 * Runs a token-driven state machine: states are registered by name, and Proceed asks the current
 * state where its transition for a token leads, switching only when that target is registered
 * here. Each accepted token is appended to the path, and StateChanged fires with old state, new
 * state and token after every switch, forced ones included. The machine starts in the state given
 * to the constructor, which is registered as well.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BradaRex.FiniteStateMachine
{
    public class FiniteStateMachine<T>
    {
        public event StateChangeHandler<T> StateChanged;


        /// <summary>
        /// Keyed by state name, so two states with the same name can't coexist; Add reports a
        /// duplicate by returning false instead of replacing it.
        /// </summary>
        protected internal Dictionary<string, State<T>> _states = new Dictionary<string, State<T>>();


        protected State<T> _currentState;
        public State<T> CurrentState
        {
            get
            {
                return _currentState;
            }
        }


        public int StateCount
        {
            get
            {
                return _states.Values.Count;
            }
        }


        public bool IsFinalState
        {
            get
            {
                if (_currentState == null)
                {
                    return false;
                }

                return _currentState is FinalState<T>;
            }
        }


        protected List<T> _path = new List<T>();
        public T[] Path
        {
            get
            {
                return _path.ToArray();
            }
        }

        public int PathLength
        {
            get
            {
                return _path.Count;
            }
        }


        public FiniteStateMachine(State<T> state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("Initial state could not be null.");
            }

            // Registering the initial state lets Proceed and ForceSetState accept it as a target
            // later.
            _states.Add(state.Name, state);

            _currentState = state;
        }


        public virtual bool Add(State<T> state)
        {
            if (_states.ContainsKey(state.Name))
            {
                return false;
            }

            _states.Add(state.Name, state);

            return true;
        }


        public virtual bool Remove(string name)
        {
            return _states.Remove(name);
        }

        /// <summary>
        /// Switch to a new state according to given token.
        /// </summary>
        public virtual bool Proceed(T token)
        {
            if (_currentState == null)
            {
                throw new InvalidOperationException("Current state is null, can not proceed.");
            }


            State<T> tempState = _currentState.Query(token);
            if (tempState == null)
            {
                return false;
            }


            // A target reachable through a transition but never added, or since removed, is
            // refused, leaving state and path unchanged.
            if (!_states.ContainsKey(tempState.Name))
            {
                return false;
            }


            //switch state
            State<T> oldState = _currentState;
            // The path grows only on this path; ForceSetState records nothing, so Path lists just
            // the tokens of accepted transitions since the last ClearPath.
            _currentState = tempState;

            //record toten in path
            _path.Add(token);

            //raise StateChanged event
            if (StateChanged != null)
            {
                StateChanged(oldState, tempState, token);
            }

            return true;
        }


        public virtual bool ForceSetState(string name)
        {
            // Asking for the state that is already current counts as no change: false is returned
            // and no event is raised.
            if (_currentState == null || _currentState.Name == name)
            {
                return false;
            }

            if (!_states.ContainsKey(name))
            {
                return false;
            }

            //switch state
            State<T> oldState = _currentState;
            _currentState = _states[name];

            if (StateChanged != null)
            {
                // A forced switch has no token, so handlers receive default(T), e.g. null for
                // reference types or 0 for int.
                StateChanged(oldState, _currentState, default(T));
            }

            return true;
        }


        public void ClearPath()
        {
            _path.Clear();
        }
    }
}
