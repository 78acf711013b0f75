/*
 * Sample crouch state, passing its parameter name and CROUCH to the base.
 */
namespace StateMachinesExample
{
    public class CrouchState : PlayerState<Positions>
    {
        public CrouchState(SamplePlayerController p, string paramName) : base(p, paramName, Positions.CROUCH)
        {
        }
    }
}
