/*
 * Tracks an enemy catapult's health and lowers it for arrow, explosive arrow and player boulder
 * hits. Once health reaches zero, it flags the catapult destroyed, shows a one-time bonus and
 * plays the Dismantle animation. It also forwards ThrowBoulder to its parent object, where
 * Catapult carries out the throw.
 */
using UnityEngine;

public class Catapult_AI : MonoBehaviour {

	public float m_MaxHealth;
	public float m_DamageFromArrows;
	public float m_DamageFromExplosiveArrows;

	public float m_DamageFromPlayerCatapult;
	private float m_Health;
	
	GameObject textObj;
	
	public bool isCatapultDestroyed;

	// Use this for initialization
	void Start () 
	{
		m_Health = m_MaxHealth;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameStateManager.GetInstance().IsGamePaused ())
		{
			return;	
		}
		
		if(m_Health <= 0.0f)
		{
			// Catapult reads this flag to stop throwing and reloading.
			isCatapultDestroyed = true; //Hack: supporting AI Catapult boulders
			if(!animation.IsPlaying ("Dismantle")){
				foreach(AnimationState state in animation){
					state.speed = 0.5f;	
				}
				// textObj also acts as a once-only guard, so the bonus text and the special event
				// fire just once, even on later frames when Dismantle is not yet playing.
				if(textObj == null)
				{
					int bonus = 500;
					textObj = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
					textObj.GetComponent<EconomyVisual>().text = bonus.ToString();
					GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddSpecialEvent(SpecialEventType.eSET_CatapultShot);
					animation.CrossFade ("Dismantle");
				}
			}
		}
	}
	
	private void DismantleDestroy(){
		Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.gameObject.GetComponent<HL_Arrow>() != null && hit.gameObject.tag == "Weapon")
		{
			if(hit.gameObject.GetComponent<HL_Arrow>().GetArrowType () != HL_Arrow.ArrowType.ExplosiveArrow)
			{
				m_Health -= m_DamageFromArrows;
			}
			else if(hit.gameObject.GetComponent<HL_Arrow>().GetArrowType () == HL_Arrow.ArrowType.ExplosiveArrow)
			{
				m_Health -= m_DamageFromExplosiveArrows;
			}
		}
		else if(hit.gameObject.GetComponent<LL_Boulder>() != null)
		{	
			if(hit.gameObject.GetComponent<LL_Boulder>().m_FromPlayer == true)
			{
				// Player boulders deal the explosive-arrow damage amount, while boulders from
				// enemy catapults deal no damage.
				m_Health -= m_DamageFromExplosiveArrows;
			}
		}
		
	}
	
	public float GetHealth()
	{
		return m_Health;
	}
	
	public float GetHealthInUnitValues()
	{
		// Health is not clamped, so this fraction can fall below 0; 25 out of 100 gives 0.25.
		return (m_Health/m_MaxHealth);
	}

	void ThrowBoulder()
	{
		transform.parent.gameObject.SendMessage("ThrowBoulder");
	}
	
	void ReduceHealth()
	{
		m_Health -= m_DamageFromPlayerCatapult;	
	}
}
