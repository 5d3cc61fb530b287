using UnityEngine;

/// <summary>
/// Moves the arrow each frame once InitiateShoot has supplied source and destination.
/// </summary>
public class AIArrow : MonoBehaviour
{
	private Vector3 m_Source;
	private Vector3 m_Destination;
	public bool m_StartShoot;

	void Start ()
	{		
		m_StartShoot = false;
	}

	void Update ()
	{
		if(GameStateManager.GetInstance().IsGamePaused() == true) {
			return;
		}
		
		if(m_StartShoot == true)
		{
			// Each frame covers a quarter of the way left, from the last position toward the
			// destination.
			this.transform.position = Vector3.Lerp(m_Source,m_Destination,0.25f);
			m_Source = this.transform.position;
		}		
	}

	public void InitiateShoot(Vector3 source,Vector3 destination)
	{
		m_Source = source;
		m_Destination = destination;
		m_StartShoot = true;
	}	
}
