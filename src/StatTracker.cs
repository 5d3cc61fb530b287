using UnityEngine;

/// <summary>
/// The level's figures for the scorecard, on the HUD object: arrows fired and hit, kills by unit type and by
/// special arrow, bonuses, special events and support powers used.
/// </summary>
public class StatTracker : MonoBehaviour
{
	public int m_ArrowsFired;
	public int m_ArrowsHit;
	public int[] m_UnitKills = new int[8];
	public int m_KillsWithExplosive;
	public int m_KillsWithSplit;
	public int m_KillsWithRapid;
	public int[] m_Bonuses = new int[4];
	public int[] m_SpecialEvents = new int[2];
	public int m_CatapultsUsed;
	public int m_RainOfArrowsUsed;

	public void AddArrowFired()
	{
		m_ArrowsFired++;
	}

	public void AddArrowHit()
	{
		m_ArrowsHit++;
	}

	public void AddUnitKill(AITypes unitType)
	{
		m_UnitKills[(int)unitType]++;
	}

	public void AddKillWithExplosive()
	{
		m_KillsWithExplosive++;
	}

	public void AddKillWithSplit()
	{
		m_KillsWithSplit++;
	}

	public void AddKillWithRapid()
	{
		m_KillsWithRapid++;
	}

	public void AddBonus(BonusType bonus)
	{
		m_Bonuses[(int)bonus]++;
	}

	public void AddSpecialEvent(SpecialEventType specialEvent)
	{
		m_SpecialEvents[(int)specialEvent]++;
	}

	public void AddCatapultUsed()
	{
		m_CatapultsUsed++;
	}

	public void AddRainOfArrowsUsed()
	{
		m_RainOfArrowsUsed++;
	}

	public int GetTotalKills()
	{
		int total = 0;
		foreach (int kills in m_UnitKills)
		{
			total += kills;
		}
		return total;
	}

	/// <summary>
	/// Regular arrows that hit, in percent of those fired; 0 before any is fired.
	/// </summary>
	public float GetAccuracy()
	{
		if (m_ArrowsFired == 0)
		{
			return 0f;
		}
		return Mathf.Min(100f, 100f * m_ArrowsHit / m_ArrowsFired);
	}
}
