/*
 * Serializable wave definition: a start delay, the units to spawn and their spawn points.
 * GetRandomSpawnPoint avoids repeating the last index when more than one point exists.
 */
using UnityEngine;

[System.Serializable]
public class Waves
{
	public string m_WaveName;
	public float m_WaveSpawnDelay;
	public AIUnitProperties[] m_NumberOfAI;
	public Transform[] m_SpawnPoint;
	
	private int m_FrameCount;
	private int m_PrevIndex = -1;
	
	public Transform GetRandomSpawnPoint()
	{
		int index = 0;
		if(m_SpawnPoint.Length > 1)
		{
			do
			{
				index = Random.Range(0, m_SpawnPoint.Length);
			}
			while(index == m_PrevIndex);
		}
		
		// m_FrameCount is never changed here, so it stays 0 and the chosen index is recorded on
		// every call.
		if(m_FrameCount % 2 == 0)
		{
			m_PrevIndex = index;
		}
		return m_SpawnPoint[index];
	}
}
