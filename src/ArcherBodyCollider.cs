/*
 * Turns an arrow hit on an archer's body trigger into damage, effects and statistics. Each
 * collider tagged "Weapon" adds 50 to the behaviours' accumulated Damage and removes 50 Health,
 * spawns blood, and reports hits to the StatTracker on the "HUD" object. When Health reaches zero,
 * a reward popup and the kill statistics are produced once per archer, and this collider and its
 * paired capsule are destroyed.
 */
using UnityEngine;

public class ArcherBodyCollider : MonoBehaviour {
	
	private ArcherBehaviours m_Behaviours;			//	Archer's behaviours
	private Archer m_Root;							//	Reference to the archer script
	public ParticleEmitter m_BloodSplatter;			//	Blood Splat FX
	public AudioClip m_DeathAudio;					//	Sound emitted on death
	public CapsuleCollider m_OtherCollider;			//	Enemy's capsule collider
	
	void OnTriggerEnter(Collider collision) 
	{		
		// Both references are looked up again on every trigger from the Archer on the hierarchy
		// root, so they are never stale.
		m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Archer>().m_Behaviours;
		m_Root = gameObject.transform.root.gameObject.GetComponent<Archer>();
		
		if(collision.gameObject.tag == "Weapon")
		{
			//	We got hit!
			Debug.LogWarning(collision.gameObject.name + " Collided with Archer's Body" + gameObject.name);
			
			//	Reduce the enemy by 50 points
			m_Behaviours.Damage += 50;
			// Damage feeds the flinch and cover-switch checks in ArcherBehaviours, while Health
			// feeds Archer.isDead; for example, an archer at 100 health reaches 0 on the second
			// body hit.
			m_Behaviours.Health -= 50;
			
			Instantiate(m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);
			
			//	Tell the HUD we got a hit if it's a regular arrow
			if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow)
			{
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddArrowHit();
			}
			
				
			//	We were killed
			if(m_Behaviours.Health <= 0)
			{
                // The root's EconomyVisualObject doubles as a once-only guard, so a later lethal
                // hit on any other collider pays no second reward and counts no second kill.
                if (m_Root.EconomyVisualObject == null)
                {
                    int reward = 0;
                    if (m_Root.IsArmored == false)
                    {
                        reward = 50;
                    }
                    else
                    {
                        reward = 75;
                    }
                    m_Root.EconomyVisualObject = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
                    m_Root.EconomyVisualObject.GetComponent<EconomyVisual>().text = reward.ToString();

                    // The death sound plays on the root object, not on this collider, which is
                    // destroyed below.
                    InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_DeathAudio, false);

                    if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.ExplosiveArrow)
                    {
                        GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddKillWithExplosive();
                    }
                    else if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.SplitArrow)
                    {
                        GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddKillWithSplit();
                    }
                    else if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
                    {
                        GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddKillWithRapid();
                    }
                }

                Destroy(gameObject);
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
