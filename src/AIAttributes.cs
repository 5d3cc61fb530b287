/*
 * Serializable set of tunable AI numbers: health, move speed, damage before a cover switch, arrow
 * interval and crouch timing.
 */
using UnityEngine;

[System.Serializable]
public class AIAttributes
{
	public float m_MaxHealth = 100;
	public float m_MoveSpeed = 7.5f;
	public float m_DamageBeforeCoverSwitch = 10f;
	public float m_TimeBetweenArrows = 1f;
	public float m_TimeToSpendInCrouch = 2f;
	public float m_NumAttacksBeforeCrouch = 2f;
}
