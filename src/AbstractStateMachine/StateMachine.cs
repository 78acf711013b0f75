using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AbstractStateMachine
{
    /// <summary>
    /// Runs the states of the T beside it. The first state added is the one it starts in.
    /// </summary>
    public abstract class StateMachine<E, T> : MonoBehaviour where E : Enum where T : Component
    {
        readonly Dictionary<E, State<E, T>> _states = new Dictionary<E, State<E, T>>();
        State<E, T> _firstState;
        State<E, T> _currentState;
        protected T _owner;

        #region Properties
        public E CurrentState { get => _currentState.Member; }
        #endregion

        protected abstract void InitStates();

        protected virtual void Awake()
        {
            _owner = GetComponent<T>();
            InitStates();
        }

        void Start()
        {
            if (_currentState == null)
            {
                TransitionToState(_firstState.Member);
            }
        }

        /// <summary>
        /// Builds the state with the owner followed by the arguments.
        /// </summary>
        public S AddState<S>(object[] args) where S : State<E, T>
        {
            S state = (S)Activator.CreateInstance(typeof(S), new object[] { _owner }.Concat(args).ToArray());
            _states[state.Member] = state;
            _firstState = _firstState ?? state;
            return state;
        }

        public void TransitionToState(E member)
        {
            _currentState?.OnExitState();
            _currentState = _states[member];
            _currentState.OnEnterState();
        }

        protected virtual void Update()
        {
            _currentState?.OnUpdateState();
            State<E, T>.Transition transition = _currentState?.FiringTransition();
            if (transition != null)
            {
                TransitionToState(transition.Destination);
            }
        }
    }
}
