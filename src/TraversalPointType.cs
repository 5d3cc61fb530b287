/// <summary>
/// A traversal point's side rule: none, left only or right only.
/// </summary>
public enum TraversalPointType
{
	TPT_None,
	TPT_LeftOnly,
	TPT_RightOnly
}
