public enum Direction
{
    LEFT = -1,
    CENTER = 0,
    RIGHT = 1
}
