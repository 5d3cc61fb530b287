/*
 * Serializable per-unit entry in a wave: name, type, and optional event and reaction lists.
 */
using UnityEngine;

[System.Serializable]
public class AIUnitProperties
{
	public string m_AIName;
	public AITypes m_AIType;
	public AIEvents[] m_AIEvents;
	public AIReactions[] m_AIReactions;
	public bool m_UseEvents;
	private bool m_EventTriggered;
}
