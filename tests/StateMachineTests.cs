/*
 * Runs state machines on a bare GameObject with an Animator and checks that state changes set the
 * Animator's bool parameters, and that a timed state's transitions wait for its duration and then
 * pick by priority. Sample resets the host and builds a fresh object for each test, which then
 * adds a machine and advances frames.
 */
using StateMachinesExample;
using UnityEngine;
using Xunit;

public class StateMachineTests
{
    class WaitingState : PlayerTimedState<Positions>
    {
        /// <summary>
        /// Registers itself under the STANDING key, so the standing state waits the given duration
        /// before its transitions are checked.
        /// </summary>
        public WaitingState(SamplePlayerController p, string paramName, float duration) : base(p, paramName, duration, Positions.STANDING)
        {
        }
    }

    /// <summary>
    /// Standing waits one second, then goes to cover before crouching when both may fire.
    /// </summary>
    class TimedMachine : PlayerStateMachine<Positions>
    {
        public bool CanCrouch, CanCover;

        protected override void InitStates()
        {
            WaitingState standing = AddState<WaitingState>("IsStanding", 1f);
            standing.AddTransition(Positions.CROUCH, p => CanCrouch);
            standing.AddTransition(Positions.COVER, p => CanCover, 5);
            AddState<CrouchState>("IsCrouch");
            AddState<CoverState>("IsCover");
        }
    }

    static (GameObject, Animator) Sample()
    {
        Host.Reset();
        GameObject go = new GameObject("Sample");
        Animator animator = go.AddComponent<Animator>();
        // Puts this Animator into the controller's private _animator field before any machine is
        // added.
        SceneBuilder.Set(go.AddComponent<SamplePlayerController>(), "_animator", animator);
        return (go, animator);
    }

    [Fact]
    public void TheSampleMachineMovesTheAnimatorBools()
    {
        (GameObject go, Animator animator) = Sample();
        PlayerPositionsStateMachine machine = go.AddComponent<PlayerPositionsStateMachine>();
        // After this first frame the machine is in its standing state.
        Host.Frame(0.1f);
        Assert.True(animator.GetBool("IsStanding"));

        machine.TransitionToState(Positions.CROUCH);
        Assert.False(animator.GetBool("IsStanding"));
        Assert.True(animator.GetBool("IsCrouch"));
    }

    [Fact]
    public void ATimedStatesTransitionsWaitForItsDurationThenFireByPriority()
    {
        (GameObject go, Animator animator) = Sample();
        TimedMachine machine = go.AddComponent<TimedMachine>();
        Host.Frame(0.1f);
        // 0.1 + 0.5 = 0.6 seconds, under the one-second duration, and both conditions are still
        // false.
        Host.Frame(0.5f);
        Assert.Equal(Positions.STANDING, machine.CurrentState);

        machine.CanCrouch = machine.CanCover = true;
        Host.Frame(0.3f);
        Assert.Equal(Positions.STANDING, machine.CurrentState);
        // At 0.9 seconds nothing fired; this frame reaches 1.2 seconds, past the duration, and
        // COVER is chosen over CROUCH because of its priority 5.
        Host.Frame(0.3f);
        Assert.Equal(Positions.COVER, machine.CurrentState);
        Assert.True(animator.GetBool("IsCover"));
    }
}
