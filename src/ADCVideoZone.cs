/// <summary>
/// Wrapper around a video zone. A video zone is a means by which to organize zones into
/// interstitial, rewarded, and onstage.
/// </summary>
public class ADCVideoZone {
	public string zoneId = string.Empty;
	public ADCVideoZoneType zoneType;

	/// <summary>
	/// Stores both arguments as given, so a null id replaces the empty-string default.
	/// </summary>
	public ADCVideoZone (string newZoneId, ADCVideoZoneType newVideoZoneType)
	{
		zoneId = newZoneId;
		zoneType = newVideoZoneType;
	}
}
