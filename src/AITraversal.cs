using UnityEngine;

/// <summary>
/// Moves a unit between cover points found by the "ArcherTraversePoint" tag, using its
/// NavMeshAgent. A point is claimed through TraversalTrigger.IsAvailable when chosen and released
/// when the unit moves on. getNextTraversePoint picks the nearest free point that passes the
/// distance, height and z-band checks. The caller polls isNavMeshPathComplete to learn when a leg
/// has ended. It also marks the unit for split shot when its upper body overlaps a thin band at the
/// screen centre.
/// </summary>
public class AITraversal : MonoBehaviour
{
	Vector3 m_MinPosition;
	Vector3 m_MaxPosition;
	
	GameObject m_PlayerObject;
	GameObject[] m_TraversePoints;
	GameObject m_CurrTraversePoint;
	
	/// <summary>
	/// Set only when the first search finds no point. isNavMeshPathComplete reports true once for
	/// it and then clears it.
	/// </summary>
	bool m_ForcedTraversalQuit = false;
	
	string m_AITraversalTag = "ArcherTraversePoint";
	
	float m_MoveSpeed = 5f;
	float m_PermissibleOffset = 0.5f;
		
	void Start()
	{
		m_PlayerObject = GameObject.FindGameObjectWithTag("Player");
		m_TraversePoints = GameObject.FindGameObjectsWithTag(m_AITraversalTag);
	}
	
	public Vector3 MinVector
	{
		set
		{
			m_MinPosition = value;
		}
	}
	
	public Vector3 MaxVector
	{
		set
		{
			m_MaxPosition = value;
		}
	}
	
	/// <summary>
	/// Speed is applied on every call. A new point is chosen only once the agent is within the
	/// offset of its destination. On the first call no point is held yet, so nothing is released.
	/// </summary>
	public void triggerMoveToCover(bool firstTime = false)
	{	
		gameObject.GetComponent<NavMeshAgent>().speed = m_MoveSpeed;
		
		if(gameObject.GetComponent<NavMeshAgent>().remainingDistance <= m_PermissibleOffset )
		{
			
			if(!firstTime)
			{
				m_CurrTraversePoint.GetComponent<TraversalTrigger>().IsAvailable = true;
			}
			m_CurrTraversePoint = getNextTraversePoint(firstTime);
		}
	}
	
	/// <summary>
	/// The distance check comes first, so a pending forced quit stays set if the agent is already
	/// within the offset.
	/// </summary>
	public bool isNavMeshPathComplete()
	{
		if(gameObject.GetComponent<NavMeshAgent>().remainingDistance <= m_PermissibleOffset)
		{
			return true;
		}
		
		if(m_ForcedTraversalQuit)
		{
			m_ForcedTraversalQuit = false;
			return true;
		}
		
		return false;
	}
	
	public void pauseCurrentTraversal()
	{
		gameObject.GetComponent<NavMeshAgent>().Stop(true);
	}

	public void resumeCurrentTraversal()
	{
		gameObject.GetComponent<NavMeshAgent>().Resume();
	}
	
	GameObject getNextTraversePoint(bool firstTime = false)
	{
		// See all traversal points and compute which is best i.e., there should be one that is
		// 1. Closer to AI
		// 2. Farther from player
		// 3. Height should be between +/- 2
		float distance = 1000000f;
		// Defaults to the current point, so a failed search leaves the unit where it is.
		GameObject returnValue= m_CurrTraversePoint;
	
		bool foundPoint = false;
		
		if(this.gameObject.name.Contains("Axe")) {
			
			Debug.Log("hey thur!!");
		}
		for(int i=0; i< m_TraversePoints.Length; i++)
		{
			// Skips the current point; on the first call m_CurrTraversePoint is unset, so this
			// check is bypassed.
			if(firstTime == false && m_TraversePoints[i].transform.position == m_CurrTraversePoint.transform.position)
				continue;
			
			if(m_TraversePoints[i].GetComponent<TraversalTrigger>().IsAvailable == false)
			{
				continue;
			}
			
			// All three distances are measured on the XZ plane, with height zeroed.
			float playerDistance = Vector3.Distance(new Vector3(m_PlayerObject.transform.position.x,0,m_PlayerObject.transform.position.z),new Vector3(transform.position.x,0,transform.position.z));
			float playerPointDistance = Vector3.Distance(new Vector3(m_PlayerObject.transform.position.x,0,m_PlayerObject.transform.position.z),new Vector3(m_TraversePoints[i].transform.position.x,0,m_TraversePoints[i].transform.position.z));
			
			float AiDistance = Vector3.Distance(new Vector3(transform.position.x,0,transform.position.z),new Vector3(m_TraversePoints[i].transform.position.x,0,m_TraversePoints[i].transform.position.z));
			
			// After the first call, a point is accepted only when it is closer to the player than
			// the unit is and the unit is closer to it than to the player. With the player at 0,
			// the unit at 20 and a point at 12, the distances 12 and 8 both beat 20, so it passes.
			if(firstTime == true || (playerDistance > playerPointDistance && playerDistance > AiDistance))
			{
				// The unit must be within 2 units of height of the point. A point at y 5 accepts a
				// unit between 3 and 7.
				if(transform.position.y >= m_TraversePoints[i].transform.position.y - 2.0f)
				{
					if(transform.position.y <= m_TraversePoints[i].transform.position.y + 2.0f)
					{
						Vector2 min = new Vector2(m_MinPosition.x,m_MinPosition.z);
						Vector2 max = new Vector2(m_MaxPosition.x,m_MaxPosition.z);
						
							// Among the candidates that pass, the one closest to the unit wins.
							if(isInRangeOf(min,max,m_TraversePoints[i].transform.position) == true && AiDistance < distance)
							{
								distance = AiDistance;
								returnValue = m_TraversePoints[i];
								foundPoint = true;
							}
					}
				}
			}
		}
		
		if(foundPoint == true)
		{
			returnValue.GetComponent<TraversalTrigger>().IsAvailable = false;
			gameObject.GetComponent<NavMeshAgent>().SetDestination(returnValue.transform.position);
		}
		else
		{
			// Forced edge case - nowhere to go, so quit the traversal to avoid getting stuck in one position
			if(firstTime) {
				m_ForcedTraversalQuit = true;
			}
			// The unit stays at its point, so it keeps it claimed.
			else {
				returnValue.GetComponent<TraversalTrigger>().IsAvailable = false;
			}
		}
		return returnValue;
	}
	
	public GameObject getCurrentTraversalPoint()
	{
		return m_CurrTraversePoint;
	}
	
	public void resetNavMesh()
	{
		gameObject.GetComponent<NavMeshAgent>().ResetPath();
	}
	
	/// <summary>
	/// X is bounded by fixed limits of -100 and 100, and the x values of the inputs are ignored.
	/// The point's z must lie strictly above maxCoord.y and below minCoord.y, so a MinVector z of
	/// 30 and a MaxVector z of 10 accept z of 20.
	/// </summary>
	public bool isInRangeOf(Vector2 minCoord, Vector2 maxCoord, Vector3 currentPoint)
	{	
		float minX = -100;
		float maxX = 100;
		
		float maxY = maxCoord.y;
		float minY = minCoord.y;
		
		if( currentPoint.x > minX && currentPoint.x < maxX && currentPoint.z > maxY && currentPoint.z < minY) {
			return true;
		}
		return false;
	}
	
	#region Public Access Methods

	public float MoveSpeed
	{
		get
		{
			return m_MoveSpeed;
		}
		set
		{
			m_MoveSpeed = value;
		}
	}
	
	#endregion
	
	#region input sensor
	
	/// <summary>
	/// Projects the root, neck and shoulders to screen space and forms a box from the right
	/// shoulder to the left and from the root up to the neck. That box is tested against a centred
	/// band half the screen wide and 1 percent high. At 1920x1080, integer maths gives a band 960
	/// by 10 pixels, starting at x 480 and y 535.
	/// </summary>
	void MarkAIUnderSplitShotCrossHair() 
	{
		Vector3 npos =Camera.main.WorldToScreenPoint(transform.FindChild("Root").position);
		Vector3 npos_head = Camera.main.WorldToScreenPoint(transform.Find("Root/Chr_Root_J/Spine_01_J/Spine_02_J/Spine_03_J/Neck_J").position);
		Vector3 lshoulders = Camera.main.WorldToScreenPoint(transform.Find("Root/Chr_Root_J/Spine_01_J/Spine_02_J/Spine_03_J/L_Clavicle_J/L_Shoulder_J").position);
		Vector3 rshoulders = Camera.main.WorldToScreenPoint(transform.Find("Root/Chr_Root_J/Spine_01_J/Spine_02_J/Spine_03_J/R_Clavicle_J/R_Shoulder_J").position);
		
		float width_large = Screen.width*50/100;
		float height_large = Screen.height*1/100; 
		float x_large = (Screen.width/2) - (width_large/2);
		float y_large = (Screen.height/2) - (height_large/2);
		
		
		if(Rect_collision(rshoulders.x, npos.y, lshoulders.x - rshoulders.x, npos_head.y - npos.y, x_large, y_large, width_large, height_large))
		{	//mark for under split shot
			
			if(gameObject.GetComponent<AIHealth>())
				gameObject.GetComponent<AIHealth>().UnderSplitShot(true);
		}	
		else
		if(gameObject.GetComponent<AIHealth>()) gameObject.GetComponent<AIHealth>().UnderSplitShot(false);
		
	}
	
    void UnMarkAllAI()
    {	
		if(gameObject.GetComponent<AIHealth>())
			gameObject.GetComponent<AIHealth>().UnderSplitShot(false);
	}
	
	//==================================================================================================

	bool Rect_collision (float x_1, float y_1, float width_1, float height_1, float x_2, float y_2, float width_2, float height_2)
	{
		// Axis-aligned overlap test; boxes whose edges just touch count as overlapping.
		return !(x_1 > x_2 + width_2 || x_1 + width_1 < x_2 || y_1 > y_2 + height_2 || y_1+height_1 < y_2);
	}
	#endregion
}
