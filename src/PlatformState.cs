/// <summary>
/// A platform starts in InitialMovement, the zero state.
/// </summary>
public enum PlatformState
{
    InitialMovement,
    Stop,
    ReverseMovement,
    OriginalPosition
}
