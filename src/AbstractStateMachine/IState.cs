using System;

namespace AbstractStateMachine
{
    /// <summary>
    /// The base of every state; it holds the transition type that states and their callers share.
    /// </summary>
    public abstract class IState<E, T> where E : Enum
    {
        /// <summary>
        /// Leads to Destination when every condition holds for the owner.
        /// </summary>
        public class Transition
        {
            Predicate<T> _condition;

            public Transition(E destination, Predicate<T> condition, int priority)
            {
                Destination = destination;
                Priority = priority;
                _condition = condition;
            }

            #region Properties
            public E Destination { get; }
            public int Priority { get; }
            #endregion

            public void AddCondition(Func<bool> condition)
            {
                Predicate<T> previous = _condition;
                Predicate<T> added = Helpers.AsPredicate<T>(condition);
                _condition = previous == null ? added : owner => previous(owner) && added(owner);
            }

            public bool Holds(T owner)
            {
                return _condition == null || _condition(owner);
            }
        }

        public virtual void OnEnterState()
        {
        }

        public virtual void OnExitState()
        {
        }

        public virtual void OnUpdateState()
        {
        }
    }
}
