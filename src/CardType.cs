public enum CardType
{
    OFFENSE = 0,
    DEFENSE = 1
}
