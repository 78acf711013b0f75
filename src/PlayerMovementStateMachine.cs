/*
 * Moves the player through idle, running and fighting. Running advances the player along its lane
 * each frame and, once the movement reports the fight position reached, gives way to fighting.
 * Entering fighting takes the fight from the movement and starts it on the fight state machine;
 * taking it marks it done, so FightReached turns false for the rest of that platform.
 */
using AbstractStateMachine;

public class PlayerMovementStateMachine : StateMachine<PlayerMovementStates, PlayerController>
{
    protected override void InitStates()
    {
        AddState<IdleState>(new object[0]);
        // Running is the one state given a transition here.
        AddState<RunningState>(new object[0]).AddTransition(PlayerMovementStates.FIGHTING, p => p.Movement.FightReached);
        AddState<FightingState>(new object[0]);
    }

    class IdleState : State<PlayerMovementStates, PlayerController>
    {
        public IdleState(PlayerController p) : base(p, PlayerMovementStates.IDLE)
        {
        }
    }

    /// <summary>
    /// Runs with dust under the feet.
    /// </summary>
    class RunningState : State<PlayerMovementStates, PlayerController>
    {
        public RunningState(PlayerController p) : base(p, PlayerMovementStates.RUNNING)
        {
        }

        public override void OnEnterState()
        {
            Owner.FightController.Fx.ToggleDust(true);
        }

        public override void OnUpdateState()
        {
            Owner.Movement.Run();
        }

        /// <summary>
        /// Runs on any exit from running, so the dust stops whichever state comes next.
        /// </summary>
        public override void OnExitState()
        {
            Owner.FightController.Fx.ToggleDust(false);
        }
    }

    class FightingState : State<PlayerMovementStates, PlayerController>
    {
        public FightingState(PlayerController p) : base(p, PlayerMovementStates.FIGHTING)
        {
        }

        public override void OnEnterState()
        {
            Owner.FightState.StartFight(Owner.Movement.TakeFight());
        }
    }
}
