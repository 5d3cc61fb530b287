/// <summary>
/// Kinds of special event, each an index into StatTracker's two special-event counts.
/// </summary>
public enum SpecialEventType
{
	eSET_BombShot,
	eSET_CatapultShot
}
