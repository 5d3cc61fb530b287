/// <summary>
/// Declares one AI event type, None, the type's default zero value.
/// </summary>
public enum AIEventType
{
	None
}
