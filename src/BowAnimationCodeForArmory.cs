/*
 * Moves the bow toward whichever hand was last requested, closing half the remaining gap each
 * frame. Once the bow is within 0.5 units, it is parented to that hand at a fixed local offset. If
 * both requests are pending, the right hand is served first.
 */
using UnityEngine;

public class BowAnimationCodeForArmory : MonoBehaviour {
	
	public Transform m_LeftHand;
	public Transform m_RightHand;
	public GameObject m_Bow;
	
	
	private bool m_GoRight;
	private bool m_GoLeft;
	
	void Update()
	{

		if (m_GoRight == true)
		{
			m_Bow.transform.position = Vector3.Lerp (m_Bow.transform.position, m_RightHand.position, 0.5f);
			// With the gap halving each frame, a bow 4 units away goes to 2, 1, 0.5 and then 0.25,
			// so it snaps on the fourth frame; 0.5 itself does not pass the check.
			if (Vector3.Distance(m_Bow.transform.position, m_RightHand.position) < 0.5f)
			{
				m_GoRight = false;	
				m_Bow.transform.parent = m_RightHand;
				m_Bow.transform.localPosition = new Vector3(0.04793771f, 87.01402f, -94.1048f);
			}
		}
		else if (m_GoLeft == true)
		{
			m_Bow.transform.position = Vector3.Lerp (m_Bow.transform.position, m_LeftHand.position, 0.5f);
			if (Vector3.Distance(m_Bow.transform.position, m_LeftHand.position) < 0.5f)
			{
				m_GoLeft = false;	
				m_Bow.transform.parent = m_LeftHand;
				m_Bow.transform.localPosition = new Vector3(0.04793771f, 87.01402f, -94.1048f);
			}
		}
	}
	
	void GoToLeftHand()
	{
		m_GoLeft = true;
	}
	
	void GoToRightHand()
	{
		m_GoRight = true;
	}
	
}
