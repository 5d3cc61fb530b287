/*
 * Handles a weapon trigger on a spearman's head unless this object carries a Helmets component. A
 * handled hit subtracts 1e12 from health, plays headshot audio, spawns blood, adds a headshot
 * bonus and counts regular-arrow hits. On death it shows a 100 reward popup and counts the kill by
 * arrow type once per unit. The head and its paired capsule are removed after every handled hit,
 * and m_Hit makes OnGUI ask the root's AIHealth for its ultimate.
 */
using UnityEngine;

public class SpearmanHeadCollider : MonoBehaviour {

    private SpearerBehaviours m_Behaviours;
    private Spearmen m_Root;

    public ParticleEmitter m_BloodSplatter;
    public AudioClip m_HeadshotAudio;
    public CapsuleCollider m_OtherCollider;

    private bool m_Hit;

    private void OnTriggerEnter(Collider collision)
    {
        // When this object also has Helmets, this whole handler is skipped and only the Helmets
        // component reacts to the trigger.
        if (gameObject.GetComponent<Helmets>() == null)
        {
            m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Spearmen>().m_Behaviours;
            m_Root = gameObject.transform.root.gameObject.GetComponent<Spearmen>();
            if (collision.gameObject.tag == "Weapon")
            {
                Debug.Log(collision.gameObject.name + " Collided with Spearman's Head");
                m_Behaviours.Damage += 1000000000000.0f;
                // Example: a spearman at 150 health drops to about -1e12, so the lethal check
                // below is met on the first head hit.
                m_Behaviours.Health -= 1000000000000.0f;
                m_Hit = true;
                // The head is destroyed before the next GUI pass, so the ultimate is set now too.
                OnGUI();
                InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_HeadshotAudio, false);

                Object.Instantiate(m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);
                GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_Headshot);

                if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow)
                {
                    GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddArrowHit();
                }
                if (m_Behaviours.Health <= 0.0f)
                {

			// A headshot kill shows 100 against 75 for a body kill, and the null check keeps the
			// reward and kill counts to the first lethal hit per spearman.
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
			    m_Root.m_EconomyVisual = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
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
                }

                Destroy(gameObject);
                Destroy(m_OtherCollider);
                if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow || collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
                    Destroy(collision.gameObject.GetComponent<BoxCollider>());
            }
        }
    }

    private void OnGUI()
    {
        // SetUltimate runs on every GUI event while m_Hit is set and this component exists; roots
        // without AIHealth are skipped.
        if (m_Hit)
        {
            if (transform.root.gameObject.GetComponent<AIHealth>() != null)
                transform.root.gameObject.GetComponent<AIHealth>().SetUltimate();
        }
    }
}
