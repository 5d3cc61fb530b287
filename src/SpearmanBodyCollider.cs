/*
 * Turns a weapon trigger on a spearman's body into 50 damage on the root Spearmen's
 * SpearerBehaviours, with blood and a hit count for regular arrows. A lethal hit plays the death
 * sound, shows a 75 reward popup and counts the kill by arrow type once per unit. It then removes
 * this collider and its paired capsule.
 */
using UnityEngine;

public class SpearmanBodyCollider : MonoBehaviour {

    private SpearerBehaviours m_Behaviours;
    private Spearmen m_Root;

    public ParticleEmitter m_BloodSplatter;
    public CapsuleCollider m_OtherCollider;



    private void OnTriggerEnter(Collider collision)
    {
        m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Spearmen>().m_Behaviours;
        m_Root = gameObject.transform.root.gameObject.GetComponent<Spearmen>();
        if (collision.gameObject.tag == "Weapon")
        {
            Debug.Log(collision.gameObject.name + " Collided with Spearman's Body");
            // The added Damage is what SpearerBehaviours reacts to: from Idle he flinches, while
            // running he pauses his path, and reaching m_DamageBeforeCoverSwitch sends him to
            // cover.
            m_Behaviours.Damage += 50.0f;
            m_Behaviours.Health -= 50.0f;


            Object.Instantiate(m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);

        
            if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow)
            {
                GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddArrowHit();
            }


            if (m_Behaviours.Health <= 0.0f)
            {
                InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_Root.m_DeathSound, false);
		
		// The null check limits the reward and kill counts to the first lethal hit per spearman,
		// even when another collider also lands one.
		if (m_Root.m_EconomyVisual == null)
		{
		    int reward = 0;
		    if (!m_Root.IsArmored)
		    {
        reward = 75;
      }
      else
      {
        reward = 75;
      }
		    m_Root.m_EconomyVisual = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity)as GameObject;
		    m_Root.m_EconomyVisual.GetComponent<EconomyVisual>().text = reward.ToString();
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

                // The body collider is removed only on a kill, so a surviving spearman keeps
                // taking body hits.
                Destroy(gameObject);
                Destroy(m_OtherCollider);
            }

            // Clearing the arrow's BoxCollider for regular and rapid arrows keeps one arrow from
            // registering more than one hit.
            if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow || collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
                Destroy(collision.gameObject.GetComponent<BoxCollider>());
        }
    }
}
