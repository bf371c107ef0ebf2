/// <summary>
/// Seven arrow styles, listed in the same order as GameTheme.
/// </summary>
public enum ArrowType
{
    Default,
    Urban,
    Egypt,
    Mexico,
    Antarctica,
    Mars,
    Jelly
}
