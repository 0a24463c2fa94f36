/// <summary>
/// Progress state of a level; Locked is zero, so a default-initialised field reads as Locked.
/// </summary>
public enum LevelState
{
    Locked,
    Unlocked,
    Done
}
