/*
 * A base player state that sets a named animator bool to true on entry and false on exit, so the
 * animator follows the active state; an empty parameter name leaves the animator untouched.
 */
using AbstractStateMachine;
using UnityEngine;

namespace StateMachinesExample
{
    public abstract class PlayerState<E> : AbstractStateMachine.State<E, SamplePlayerController> where E : System.Enum
    {

        string _paramName;
        protected Animator _animator;

        public PlayerState(SamplePlayerController p, string paramName, E member) : base(p, member)
        {
            // The animator is cached once from the controller at construction.
            _animator = p.Animator;
            _paramName = paramName;
        }

        public override void OnEnterState()
        {
            if (_paramName != "")
            {
                 _animator.SetBool(_paramName, true);
            }
        }

        public override void OnExitState()
        {
            if (_paramName != "")
            {
                 _animator.SetBool(_paramName, false);
            }
        }

        public override void OnUpdateState()
        {

        }
    }
}
