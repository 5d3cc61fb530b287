/*
 * Serializable pairing of an event trigger type with an integer value.
 */
using UnityEngine;

[System.Serializable]
public class AIEvents
{
	public AIEventType m_EventTrigger;
	public int m_EventValue;	
}
