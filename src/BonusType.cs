/// <summary>
/// Kill bonuses: a headshot, then double, triple and multi kills, numbered 0 to 3.
/// </summary>
public enum BonusType
{
	eBT_Headshot,
	eBT_DoubleKill,
	eBT_TripleKill,
	eBT_MultiKill
}
