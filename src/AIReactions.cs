/*
 * Serializable pairing of a reaction to an AI event with an integer value.
 */
using UnityEngine;

[System.Serializable]
public class AIReactions
{
	public AIEventReaction m_EventReaction;
	public int m_EventValue;
}
