/*
 * Registers the standing, crouch and cover states, each bound to the animator bool named alongside
 * it.
 */
using UnityEngine;
namespace StateMachinesExample
{
    public class PlayerPositionsStateMachine : PlayerStateMachine<Positions>
    {
        protected override void InitStates()
        {
            AddState<StandingState>("IsStanding");
            AddState<CrouchState>("IsCrouch");
            AddState<CoverState>("IsCover");
        }
    }
}
