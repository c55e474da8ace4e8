/// <summary>
/// The way a ring turns, and so the side a sphere on it acts on.
/// </summary>
public enum Direction
{
    Clockwise,
    CounterClockwise
}
