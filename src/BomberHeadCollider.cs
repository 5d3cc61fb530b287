/*
 * A weapon trigger on a bomber's head subtracts 1e12 from health, which ends any ordinary health
 * in one hit. It plays headshot audio, spawns blood and adds a headshot bonus. The m_Hit flag
 * drives OnGUI, which asks the root's AIHealth, when present, to set its ultimate. The reward
 * popup and kill counts follow the body collider's once-per-unit rule, and the head and its paired
 * capsule are removed after any weapon hit.
 */
using UnityEngine;

public class BomberHeadCollider : MonoBehaviour {

    private BomberBehaviours m_Behaviours;
    private Bomber m_Root;

    public ParticleEmitter m_BloodSplatter;
    public AudioClip m_HeadshotAudio;
    public CapsuleCollider m_OtherCollider;
    private bool m_Hit;

    private void OnTriggerEnter(Collider collision)
    {
        m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Bomber>().m_Behaviours;
        m_Root = gameObject.transform.root.gameObject.GetComponent<Bomber>();
        if (collision.gameObject.tag == "Weapon")
        {
            Debug.Log(collision.gameObject.name + " Collided with Bomber's Head");
            m_Behaviours.Damage += 1000000000000.0f;
            // Example: a bomber at 150 health drops to about -1e12, so the lethal branch below
            // runs on the first head hit.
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
		if (m_Root.m_EconomyVisual == null)
		{
		    // A head kill shows 125 on the popup, against 100 for a body kill.
		    int reward = 0;
		    if (!m_Root.IsArmored)
		    {
        reward = 125;
      }
      else
      {
        reward = 125;
      }
		    m_Root.m_EconomyVisual = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity)as GameObject;
		    m_Root.m_EconomyVisual.GetComponent<EconomyVisual>().text = reward.ToString();
                // As on the body collider, a regular-arrow kill adds to none of the per-type kill
                // counters.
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

            // Unlike the body collider, the head is removed after its first weapon hit whether or
            // not the unit died.
            Destroy(gameObject);
            Destroy(m_OtherCollider);
            if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow || collision.gameObject.GetComponent<HL_Arrow>().GetArrowType()  == HL_Arrow.ArrowType.RapidArrow)
                Destroy(collision.gameObject.GetComponent<BoxCollider>());
        }
    }

    /// <summary>
    /// Once m_Hit is set, SetUltimate runs on each GUI event for as long as this component exists;
    /// roots without AIHealth are skipped.
    /// </summary>
    private void OnGUI()
    {
        if (m_Hit)
        {
            if (transform.root.gameObject.GetComponent<AIHealth>() != null)
                transform.root.gameObject.GetComponent<AIHealth>().SetUltimate();
        }
    }

}
