/// <summary>
/// Three video zone kinds; None, first, is the default zero.
/// </summary>
public enum ADCVideoZoneType
{
    None,
    Interstitial,
    V4VC
}
