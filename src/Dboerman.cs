/*
 * Sends the object's NavMeshAgent to where the player stood at Start, then runs a small state
 * machine. Idle becomes Run on the next frame, and Run plays the run animation until the path is
 * complete and within 0.05 units of its end. Attack then destroys the object. The destination is
 * not updated as the player moves.
 */
using UnityEngine;

public class Dboerman : MonoBehaviour {

	private GameObject m_PlayerObject;
	public GameObject m_Destination;

	private DobermanState m_CurrentState;

	private bool m_DestinationReached;

	void Start()
	{
		m_CurrentState = DobermanState.DS_Idle;
		m_PlayerObject = GameObject.FindGameObjectWithTag("Player");
		Vector3 pos = m_PlayerObject.transform.position;
		gameObject.GetComponent<NavMeshAgent>().SetDestination(pos);
		m_DestinationReached = false;
	}

	void Update () 
	{
		switch(m_CurrentState)
		{
		case DobermanState.DS_Idle:
			m_CurrentState = DobermanState.DS_Run;
			break;
		case DobermanState.DS_Run:
			if(m_DestinationReached)
			{
				m_CurrentState = DobermanState.DS_Attack;
			}
			else
			{
				animation.CrossFade("DB_Run");
				if(gameObject.GetComponent<NavMeshAgent>().pathStatus == NavMeshPathStatus.PathComplete
				   && gameObject.GetComponent<NavMeshAgent>().remainingDistance <= 0.05f)
				{
					m_DestinationReached = true;
				}
			}
			break;
		case DobermanState.DS_Attack:
			KillUnit();
			break;
		default:
			m_CurrentState = DobermanState.DS_Idle;
			break;
		}
	}

	void KillUnit()
	{
		Destroy(gameObject);
	}
}
