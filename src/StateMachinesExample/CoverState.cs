/*
 * Sample cover state, passing its parameter name and COVER to the base.
 */
namespace StateMachinesExample
{
    public class CoverState : PlayerState<Positions>
    {
        public CoverState(SamplePlayerController p, string paramName) : base(p, paramName, Positions.COVER)
        {
        }
    }
}
