using UnityEngine;

/// <summary>
/// This is the axeman's body hit handling. It uses the same 50 damage per hit as the archer but
/// gives different coin amounts.
/// </summary>
public class AxemanBodyCollider : MonoBehaviour {
	
	private AxerBehaviours m_Behaviours;			//	Axeman's behaviours
	private Axemen m_Root;							//	Reference to the axeman script
	public ParticleEmitter m_BloodSplatter;			//	Blood Splat FX
	public CapsuleCollider m_OtherCollider;			//	Enemy's capsule collider
	
	void OnTriggerEnter(Collider collision) 
	{		
		// The root object must carry an Axemen component.
		m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Axemen>().m_Behaviours;
		m_Root = gameObject.transform.root.gameObject.GetComponent<Axemen>();
		
		if(collision.gameObject.tag == "Weapon")
		{
			//	We got hit!
			Debug.Log(collision.gameObject.name + " Collided with Axeman's Body");
			
			//	Reduce the enemy by 50 points
			m_Behaviours.Damage += 50;
			// Damage and Health move together, 50 per body hit.
			m_Behaviours.Health -= 50;
			
			Instantiate(m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);
			
			//	Tell the HUD we got a hit
			if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow)
			{
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddArrowHit();
			}
			
			//	We were killed
			if(m_Behaviours.Health <= 0)
			{ 				
				// The death sound plays outside the reward guard, on whichever lethal hit reaches
				// this collider.
				InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_Root.m_DeathSound, false);
				
				//	Spawn Economy Visual if it hasn't been done already
				if(m_Root.m_EconomyVisual == null)
				{
					int reward = 0;
					//	Check if this unit's armored to determine what reward we give player
					if(m_Root.IsArmored == false)
					{
						// A kill shows 125 coins unarmored and 175 armored.
						reward = 125;
					}
					else
					{
						reward = 175;
					}
					m_Root.m_EconomyVisual = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
					m_Root.m_EconomyVisual.GetComponent<EconomyVisual>().text = reward.ToString();
				
					//	Let the game know how this unit was killed
	                if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.ExplosiveArrow)
	                {
	                    GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddKillWithExplosive();
	                }
	                else if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.SplitArrow)
	                {
	                    GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddKillWithSplit();
	                }
	                else if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
	                {
	                    GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddKillWithRapid();
	                }
				}
			
				Destroy(gameObject);
                // Removing both colliders stops further hits on a dead axeman.
                Destroy(m_OtherCollider);
			}
			
			//	Only destroy the arrow's collider after all statistics; explosive and split arrows keep theirs
            if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow || collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
            {
                Destroy(collision.gameObject.GetComponent<BoxCollider>());
            }
		}
	}
}
