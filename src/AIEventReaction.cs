/// <summary>
/// Declares one AI event reaction, None, the type's default zero value.
/// </summary>
public enum AIEventReaction
{
	None
}
