/// <summary>
/// Four coin tiers, Tier1 to Tier4, valued zero to three.
/// </summary>
public enum CoinsTierType {
	Tier1,
	Tier2,
	Tier3,
	Tier4
}
