/// <summary>
/// While the quit screen may show, the menus draw nothing of their own over it.
/// </summary>
public static class QuitApplication
{
	public static bool CanShowQuitScreen;
}
