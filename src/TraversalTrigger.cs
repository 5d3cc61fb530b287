/*
 * Unity component tagging a traversal point with its type, fullbody flag and availability.
 */
using UnityEngine;

public class TraversalTrigger: MonoBehaviour
{
	public		bool			m_IsFullbody = false;
	public		TraversalPointType	m_TraversalPointType;

	/// <summary>
	/// Starts true and changes only through IsAvailable.
	/// </summary>
	private bool m_IsAvailable = true;

	public bool IsAvailable
	{
        get { return m_IsAvailable; }
        set { m_IsAvailable = value; }
	}
}
