/*
 * Turns a weapon trigger on a bomber's body into 50 points of damage on the root Bomber's
 * behaviours, spawns blood and records HUD statistics. A lethal hit plays the death sound, shows a
 * reward popup and counts the kill by arrow type once per unit, then removes this collider and its
 * paired capsule. Regular and rapid arrows then lose their BoxCollider on every weapon hit.
 */
using UnityEngine;

public class BomberBodyCollider : MonoBehaviour {

    private BomberBehaviours m_Behaviours;
    private Bomber m_Root;

    public ParticleEmitter m_BloodSplatter;
    public CapsuleCollider m_OtherCollider;


	private void OnTriggerEnter(Collider collision)
    {
        // The root's Bomber and its behaviours are looked up on each trigger instead of being
        // cached, so the collider serves whichever Bomber tops its hierarchy.
        m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Bomber>().m_Behaviours;
        m_Root = gameObject.transform.root.gameObject.GetComponent<Bomber>();
        // The weapon object is expected to carry an HL_Arrow, since its arrow type is read below
        // without a check.
        if (collision.gameObject.tag == "Weapon")
        {
            // Damage and Health move by the same amount: from 120 health, hits leave 70, 20 and
            // then -30, so the third hit is lethal.
            m_Behaviours.Damage += 50.0f;
            m_Behaviours.Health -= 50.0f;


            Object.Instantiate(m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);
          

            // Only regular arrows count toward the hit statistic; other arrow types land without
            // being counted.
            if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow)
            {
                GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddArrowHit();
            }


            if (m_Behaviours.Health <= 0.0f)
            {
                InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_Root.m_DeathSound, false);
		
		// A later lethal hit on the same unit through another collider finds the popup already set
		// and skips both the popup and the kill counts.
		if (m_Root.m_EconomyVisual == null)
		{
		    int reward = 0;
		    if (!m_Root.IsArmored)
		    {
        reward = 100;
      }
      else
      {
        reward = 100;
      }
		    m_Root.m_EconomyVisual = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity)as GameObject;
		    m_Root.m_EconomyVisual.GetComponent<EconomyVisual>().text = reward.ToString();
                // Kill statistics go only to explosive, split and rapid arrows; a regular-arrow kill
                // adds to none of these counters.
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

                // The body collider goes away only on a kill, so a surviving bomber keeps taking
                // body hits.
                Destroy(gameObject);
                Destroy(m_OtherCollider);
            }

            // Regular and rapid arrows lose their BoxCollider after the hit so the same arrow cannot
            // trigger again; other arrow types keep theirs.
            if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow || collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
                Destroy(collision.gameObject.GetComponent<BoxCollider>());
        }
    }
}
