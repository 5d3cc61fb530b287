using UnityEngine;

/// <summary>
/// This handles arrow hits on the head. Without a helmet a hit is a kill; with one, the hit only
/// knocks the helmet off.
/// </summary>
public class ArcherHeadCollider : MonoBehaviour {
	
	private ArcherBehaviours m_Behaviours;			//	Archer's behaviours
	private Archer m_Root;							//	Reference to the archer script
	private bool m_Hit;								//	Flag that determines whether or not we've incremented the heashot button. 
													//		This will stay true until the player's killed.
	public ParticleEmitter m_BloodSplatter;			//	Blood Splat FX
	public AudioClip m_HeadshotAudio;				//	Sound emitted on death with headshot
	public CapsuleCollider m_OtherCollider;			//	Enemy's capsule collider
	
	void OnTriggerEnter(Collider collision) 
	{		
		//	First, let's check if this unit has a helmet still. If he does, the helmet absorbs the blow	
		if(gameObject.transform.root.gameObject.GetComponentInChildren<Helmets>() == null)
		{
			// A Helmets child anywhere under the root sends the hit to the helmet branch below
			// instead.
			m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Archer>().m_Behaviours;
			m_Root = gameObject.transform.root.gameObject.GetComponent<Archer>();
			
			if(collision.gameObject.tag == "Weapon")
			{			
				//	Deal lethal damage to the enemy
				m_Behaviours.Damage += 1000000000000;
				// This amount pushes any health below zero and any damage over the cover-switch
				// threshold.
				m_Behaviours.Health -= 1000000000000;
				
				//	Play audio
				InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_HeadshotAudio, false);
				// m_Hit is never cleared here, so any later GUI pass keeps calling SetUltimate
				// until AIHealth is removed.
				m_Hit = true;
				// The head is destroyed before the next GUI pass, so the ultimate is set now too.
				OnGUI();
				
				//	Tell the HUD a headshot was taken as headshots can be multiple perks of an arrow
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_Headshot);
				
				Instantiate(m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);
					
				//	Tell the HUD we got a hit if it's a regular arrow
				if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow)
				{
					GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddArrowHit();
				}
				
				//	We were killed
                if (m_Root.EconomyVisualObject == null)
                {
                    int reward = 0;
                    if (m_Root.IsArmored == false)
                    {
                        // A headshot shows 75 coins unarmored and 100 armored, more than a body
                        // kill.
                        reward = 75;
                    }
                    else
                    {
                        reward = 100;
                    }
                    m_Root.EconomyVisualObject = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
                    m_Root.EconomyVisualObject.GetComponent<EconomyVisual>().text = reward.ToString();

                    //	Tell the HUD we got the perk, too for archers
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

				// There is no health check before this, because the hit above is always lethal.
				Destroy(gameObject);
                Destroy(m_OtherCollider);
                
				if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow || collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
                {
                    Destroy(collision.gameObject.GetComponent<BoxCollider>());
                }				
			}
		}
		//	This dude has a helmet, knock it off!
		else
		{
			// The helmet branch deals no damage and records no stats.
			m_Root = gameObject.transform.root.gameObject.GetComponent<Archer>();
			
			if(collision.gameObject.tag == "Weapon")
			{
                //	Launch the helmet
				gameObject.transform.root.gameObject.GetComponentInChildren<Helmets>().LaunchHelmet();
				
				//	Only destroy the arrow's collider after all statistics; explosive and split arrows keep theirs
                if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow || collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
                {
                    Destroy(collision.gameObject.GetComponent<BoxCollider>());
                }
			}
		}
	}

    void OnGUI()
    {
        // The AIHealth check stops the calls once Archer.Update removes the component after the
        // death animation.
        if (m_Hit && gameObject.transform.root.gameObject.GetComponent<AIHealth>() != null)
        {
            gameObject.transform.root.gameObject.GetComponent<AIHealth>().SetUltimate();
        }
    }
}
