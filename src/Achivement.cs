using UnityEngine;

/// <summary>
/// The achievements, in the order of achivementBlockCreator's blocks. An achievement unlocks once; its pref
/// (the achievement's name) then stays 1.
/// </summary>
public static class Achivement
{
	public enum achivements
	{
		Firstblood,
		Bloodlust,
		BetweenTheEyes,
		BombsAway,
		OneForAll,
		Highstrung,
		ReignOfTerror,
		Hellfire,
		FallOfTheTitan,
		AllTheKingsMen,
		EnemyAtTheGates,
		GearedUp
	}

	public static void unlock(achivements achivement)
	{
		string key = achivement.ToString();
		if (PlayerPrefs.GetInt(key) == 1)
		{
			return;
		}

		PlayerPrefs.SetInt(key, 1);
		Debug.Log("Achievement unlocked: " + key);
	}
}
