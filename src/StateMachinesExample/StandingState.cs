/*
 * Sample standing state, passing its parameter name and STANDING to the base.
 */
namespace StateMachinesExample
{
    public class StandingState : PlayerState<Positions>
    {
        public StandingState(SamplePlayerController p, string paramName) : base(p, paramName, Positions.STANDING)
        {
        }
    }
}
