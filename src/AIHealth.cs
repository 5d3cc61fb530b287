using UnityEngine;

/// <summary>
/// An enemy's health bar over its head. It shows on the frame the crosshair is on the enemy (m_IsVisible) and while
/// the split-shot crosshair marks it; after a headshot (SetUltimate) it shows empty.
/// </summary>
public class AIHealth : MonoBehaviour
{
	public float PlayerHealth;
	public float PlayerMaxHealth = 1f;
	public bool m_IsVisible;
	public float m_HeadHeight = 2.2f;

	private bool m_UnderSplitShot;
	private bool m_Ultimate;

	public void UnderSplitShot(bool marked)
	{
		m_UnderSplitShot = marked;
	}

	public void SetUltimate()
	{
		m_Ultimate = true;
		PlayerHealth = 0f;
	}

	void OnGUI()
	{
		if ((!m_IsVisible && !m_UnderSplitShot) || Camera.main == null)
		{
			return;
		}
		Vector3 screen = Camera.main.WorldToScreenPoint(transform.position + Vector3.up * m_HeadHeight);
		if (screen.z > 0f)
		{
			float fill = m_Ultimate || PlayerMaxHealth <= 0f ? 0f : Mathf.Clamp01(PlayerHealth / PlayerMaxHealth);
			GUI.Box(new Rect(screen.x - 40f, Screen.height - screen.y, 80f, 10f), string.Empty);
			GUI.Label(new Rect(screen.x - 40f, Screen.height - screen.y, 80f * fill, 10f), "health " + Mathf.RoundToInt(fill * 100f) + "%");
		}
		// Cleared once drawn; the camera sets it again each frame the crosshair stays on the enemy.
		if (Event.current.type == EventType.Repaint)
		{
			m_IsVisible = false;
		}
	}
}
