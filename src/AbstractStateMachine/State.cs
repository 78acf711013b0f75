using System;
using System.Collections.Generic;
using System.Linq;

namespace AbstractStateMachine
{
    public abstract class State<E, T> : IState<E, T> where E : Enum
    {
        readonly List<Transition> _transitions = new List<Transition>();

        public State(T owner, E member)
        {
            Owner = owner;
            Member = member;
        }

        #region Properties
        public T Owner { get; }
        public E Member { get; }
        #endregion

        public virtual Transition AddTransition(E dest, Predicate<T> condition = null, int priority = -1)
        {
            Transition transition = new Transition(dest, condition, priority);
            _transitions.Add(transition);
            return transition;
        }

        /// <summary>
        /// The transition of highest priority whose conditions hold; the first added wins a tie.
        /// </summary>
        public Transition FiringTransition()
        {
            return _transitions.OrderByDescending(t => t.Priority).FirstOrDefault(t => t.Holds(Owner));
        }
    }
}
