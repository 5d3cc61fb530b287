/*
 * Turns a "Weapon"-tagged collider entering the axeman's head trigger into an instant kill. It
 * pushes huge damage and a huge health loss into the root's AxerBehaviours, flags the hit and
 * grants the ultimate, then plays headshot audio and blood and records headshot and arrow stats on
 * the HUD's StatTracker. If health is at or below zero and the root has no economy visual yet, it
 * spawns one with a reward label and records the kill by arrow type. Finally it destroys the head
 * trigger and the companion collider.
 */
using UnityEngine;

public class AxemanHeadCollider : MonoBehaviour {
	
	private AxerBehaviours m_Behaviours;
    private Axemen m_Root;
	private bool m_Hit;
	
	public ParticleEmitter m_BloodSplatter;
    public AudioClip m_HeadshotAudio;
    public CapsuleCollider m_OtherCollider;	
	
	void OnTriggerEnter( Collider collision )
    {
		
			
        // Both lookups run on every trigger entry, weapon or not, and expect an Axemen component
        // on the root object; its m_Behaviours is the instance Axemen.Start creates.
        m_Behaviours = transform.root.gameObject.GetComponent<Axemen>().m_Behaviours;	
        m_Root = transform.root.gameObject.GetComponent<Axemen>();
		if( collision.gameObject.tag == "Weapon" )
		{
			
			Debug.Log(collision.gameObject.name + " Collided with Axeman's Head");
            // Subtracting 1e12 drives health to or below zero for any realistic maximum, so
            // Axemen.isDead turns true and its Update plays the death sequence.
            m_Behaviours.Damage	+= 1000000000000.0f;
            m_Behaviours.Health	-= 1000000000000.0f;  
			m_Hit = true;
			// The head is destroyed before the next GUI pass, so the ultimate is set now too.
			OnGUI();
			
            InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_HeadshotAudio, false);	
            
			Instantiate( m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);
			GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_Headshot);
			// The arrow type comes from the colliding object's HL_Arrow component; only regular
			// arrows count as an arrow hit here.
			if( collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow )
			{
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddArrowHit();
			}
			
			// The null check on the root's m_EconomyVisual lets only the first lethal hit spawn a
			// reward label. An unarmored unit shows "150", an armored one "200".
			if (m_Behaviours.Health <= 0 && 
				m_Root.m_EconomyVisual == null)
			{
                int reward = 0;
                if (m_Root.IsArmored == false)
                {
                    reward = 150;
                }
                else
                {
                    reward = 200;
                }

                // Storing the visual on the root Axemen is what makes the null check above fail on
                // any later hit.
                m_Root.m_EconomyVisual = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
                m_Root.m_EconomyVisual.GetComponent<EconomyVisual>().text = reward.ToString();
	

                if( collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.ExplosiveArrow )
                {
					GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddKillWithExplosive();
                }
                else if( collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.SplitArrow )
                {
                    GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddKillWithSplit();
                }
                else if( collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow )
                {
                    GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddKillWithRapid();
                }				
			}
			
			// Removing the head trigger and the companion collider stops this unit's head from
			// registering further hits.
			Destroy(this.gameObject);
			Destroy(m_OtherCollider);
			
			if( collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow ||
				collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow )
			{
				// Regular and rapid arrows lose their BoxCollider so they stop colliding;
				// explosive and split arrows keep theirs.
				Destroy(collision.gameObject.GetComponent<BoxCollider>());
			}
			
		}
	
	}
	
	void OnGUI()
	{
		// OnGUI can run several times per frame. Once m_Hit is set, every pass calls SetUltimate
		// again while the root still has an AIHealth.
		if (m_Hit && transform.root.gameObject.GetComponent<AIHealth>() != null)
		{
			transform.root.gameObject.GetComponent<AIHealth>().SetUltimate();
		}
	}
}
