/// <summary>
/// Four playback states, numbered from eAS_Playing at 0 to eAS_Unknown at 3.
/// </summary>
public enum AudioState
{
	eAS_Playing,
	eAS_Paused,
	eAS_Stopped,
	eAS_Unknown
}
