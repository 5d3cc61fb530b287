using System.Collections.Generic;

public static class GSUtil
{
	/// <summary>
	/// Puts the list in a random order (Fisher-Yates).
	/// </summary>
	public static void Shuffle<T>(IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T item = list[i];
			list[i] = list[j];
			list[j] = item;
		}
	}
}
