/// <summary>
/// Each name is a clip path: eAPT_ButtonClick loads Resources "Audio/eAPT_ButtonClick".
/// </summary>
public enum AudioPlayType
{
	eAPT_ButtonClick
}
