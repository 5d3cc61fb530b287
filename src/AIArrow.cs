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
			// Lerps with a fixed 0.25, so the position stays at the same quarter point every
			// frame. The 2D x,z result is converted to x,y with z = 0.
			this.transform.position = Vector2.Lerp(new Vector2(m_Source.x,m_Source.z),new Vector2(m_Destination.x,m_Destination.z),0.25f);
		}		
	}

	public void InitiateShoot(Vector3 source,Vector3 destination)
	{
		m_Source = source;
		m_Destination = destination;
		m_StartShoot = true;
	}	
}
