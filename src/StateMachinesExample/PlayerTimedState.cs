/*
 * A player state that stays active for a set duration: entering it stamps an exit time, and every
 * transition added through it gets an extra condition that passes only once game time exceeds that
 * stamp.
 */
using System;
using AbstractStateMachine;
using UnityEngine;

namespace StateMachinesExample
{
    public abstract class PlayerTimedState<E> : PlayerState<E> where E : Enum
    {
        protected float _exitTime;
        protected float _duration;

        public PlayerTimedState(SamplePlayerController p, String paramName, float duration, E member) : base(p, paramName, member)
        {
            _duration = duration;
            // Because the test is negated, NaN also triggers the warning, and the state is still
            // built.
            if (!(duration > 0))
            {
                Debug.LogWarning("There's no point in using timed states with negative/no time, use regular states instead");
            }
        }
        public void AddTimerToCondition(IState<E, SamplePlayerController>.Transition t)
        {
            t.AddCondition(() => Time.time > _exitTime);
        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            // For example, entering at 12.0 with a duration of 3 gives an exit time of 15.0.
            _exitTime = Time.time + _duration;
        }

        public override AbstractStateMachine.State<E, SamplePlayerController>.Transition AddTransition(E dest, Predicate<SamplePlayerController> condition = null, int priority = -1)
        {
            var t = base.AddTransition(dest, condition, priority);
            AddTimerToCondition(t);
            return t;
        }
    }

}
