/// <summary>
/// The movement states, each keyed in PlayerMovementStateMachine to its state class.
/// </summary>
public enum PlayerMovementStates
{
    IDLE,
    RUNNING,
    FIGHTING
}
