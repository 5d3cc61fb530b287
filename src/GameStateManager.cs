/// <summary>
/// Whether the level is paused. The scripts check IsGamePaused and skip their work while it is; PauseGame may be
/// called every frame by whatever holds the pause, and ResumeGame lifts it.
/// </summary>
public class GameStateManager
{
	private static GameStateManager m_Instance;

	private bool m_Paused;

	private GameStateManager()
	{
	}

	public static GameStateManager GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new GameStateManager();
		}

		return m_Instance;
	}

	public bool IsGamePaused()
	{
		return m_Paused;
	}

	/// <summary>
	/// Pauses; the holder's number is not kept, and pausing again while paused changes nothing.
	/// </summary>
	public void PauseGame(int pausedBy)
	{
		m_Paused = true;
	}

	public void ResumeGame()
	{
		m_Paused = false;
	}
}
