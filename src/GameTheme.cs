/// <summary>
/// Seven themes, listed in the same order as ArrowType's members.
/// </summary>
public enum GameTheme
{
    Default,
    Urban,
    Egypt,
    Mexico,
    Antarctica,
    Mars,
    Jelly
}
