public enum FightStates
{
    IDLE,
    PLAYER_TURN,
    ENEMY_TURN
}
