using UnityEngine;

/// <summary>
/// The level's scorecard, on the HUD object. Once m_CanShowScorecard is set (the level is won) it records the
/// level's medal and time and opens the next level, then shows StatTracker's figures until Continue leads back to
/// the main menu. The score kept and sent for the leaderboards is the level's headshots.
/// Its static fades move an alpha towards 1 or 0 (exactly) and draw the GUI with it; ResetAlpha gives the GUI its
/// full colour back.
/// </summary>
public class ScorecardScreen : MonoBehaviour
{
	private const float SemiTransparentAlpha = 0.75f;

	private static readonly string[] LevelOrder = { "Tutorial_Level", "CourtRoom_Lvl01", "CourtRoom_Lvl02", "CourtRoom_Lvl03",
		"CourtRoom_Lvl04", "CourtRoom_Lvl05", "PalaceGrounds_Lvl01", "PalaceGrounds_Lvl02", "PalaceGrounds_Lvl03",
		"PalaceGrounds_Lvl04", "PalaceGrounds_Lvl05" };

	public bool m_CanShowScorecard;

	private bool m_Recorded;
	private float m_Alpha;

	public int ScorecardData()
	{
		return GetComponent<StatTracker>().m_Bonuses[(int)BonusType.eBT_Headshot];
	}

	/// <summary>
	/// Gold (3) from 75% accuracy, silver (2) from 40%, else bronze (1).
	/// </summary>
	public int MedalRating()
	{
		float accuracy = GetComponent<StatTracker>().GetAccuracy();
		return accuracy >= 75f ? 3 : accuracy >= 40f ? 2 : 1;
	}

	/// <summary>
	/// What the map shows for this level and the next: the medal, the time in whole seconds, and the next level
	/// open. Winning the last court-room level also asks the menu to open on chapter 2.
	/// </summary>
	private void RecordLevel()
	{
		string level = Application.loadedLevelName;
		PlayerPrefs.SetInt(level + "MedalRating", Mathf.Max(MedalRating(), PlayerPrefs.GetInt(level + "MedalRating")));
		PlayerPrefs.SetInt(level + "Time", CompletionSeconds());
		int index = System.Array.IndexOf(LevelOrder, level);
		if (index >= 0 && index + 1 < LevelOrder.Length)
		{
			PlayerPrefs.SetInt(LevelOrder[index + 1], 1);
		}
		if (level == "CourtRoom_Lvl05")
		{
			PlayerPrefs.SetInt("UnlockedPalaceGround", 1);
		}
	}

	/// <summary>
	/// The level's time in whole seconds, as the hero's victory kept it.
	/// </summary>
	private int CompletionSeconds()
	{
		return (int)PlayerPrefs.GetFloat(Application.loadedLevelName + "_CompletionTime", Time.timeSinceLevelLoad);
	}

	void Update()
	{
		if (m_CanShowScorecard && !m_Recorded)
		{
			m_Recorded = true;
			RecordLevel();
		}
	}

	void OnGUI()
	{
		if (!m_CanShowScorecard)
		{
			return;
		}
		StatTracker stats = GetComponent<StatTracker>();
		FadeIn(ref m_Alpha);
		GUI.Box(ConvertRectToScreenSpace(new Rect(0.5f, 0.5f, 0.6f, 0.8f)), string.Empty);
		string[] lines =
		{
			"VICTORY",
			"Kills: " + stats.GetTotalKills(),
			"Headshots: " + ScorecardData(),
			"Accuracy: " + Mathf.RoundToInt(stats.GetAccuracy()) + "%",
			"Coins: " + EconomyVisual.collectedCoins,
			"Medal: " + MedalRating(),
			"Time: " + CompletionSeconds() + " s"
		};
		for (int i = 0; i < lines.Length; i++)
		{
			GUI.Label(ConvertRectToScreenSpace(new Rect(0.5f, 0.2f + 0.08f * i, 0.5f, 0.07f)), lines[i]);
		}
		if (GUI.Button(ConvertRectToScreenSpace(new Rect(0.5f, 0.82f, 0.2f, 0.08f)), "Continue") && m_Alpha == 1f)
		{
			m_CanShowScorecard = false;
			customApplication.LoadLevel("MainMenu");
		}
		ResetAlpha();
	}

	public static bool FadeIn(ref float alpha, float speed = 1f, bool scaledTime = true)
	{
		return Fade(ref alpha, 1f, speed, scaledTime);
	}

	public static bool FadeOut(ref float alpha, float speed = 1f)
	{
		return Fade(ref alpha, 0f, speed, true);
	}

	public static bool FadeInSemiTransparent(ref float alpha)
	{
		return Fade(ref alpha, SemiTransparentAlpha, 1f, true);
	}

	private static bool Fade(ref float alpha, float target, float speed, bool scaledTime)
	{
		float step = (scaledTime ? Time.deltaTime : Time.unscaledDeltaTime) * speed;
		alpha = Mathf.MoveTowards(alpha, target, step);
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;
		return alpha == target;
	}

	public static void ResetAlpha()
	{
		Color color = GUI.color;
		color.a = 1f;
		GUI.color = color;
	}

	/// <summary>
	/// Treats rect.x and rect.y as the centre, and every value as a fraction of the screen.
	/// </summary>
	public static Rect ConvertRectToScreenSpace(Rect rect)
	{
		float width = rect.width * Screen.width;
		float height = rect.height * Screen.height;
		return new Rect(rect.x * Screen.width - width / 2f, rect.y * Screen.height - height / 2f, width, height);
	}
}
