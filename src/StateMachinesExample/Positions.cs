/*
 * The positions that the sample's standing, crouch and cover states each stand for.
 */
namespace StateMachinesExample
{
    public enum Positions
    {
        STANDING,
        CROUCH,
        COVER
    }
}
