/*
 * Drives one axeman unit. Start builds a fresh AxerBehaviours from the inspector's AIAttributes,
 * hooks up the AITraversal and its bounds from the "AxemenDistance" object, finds both hand nodes
 * in the rig and attaches an axe to each. Update skips paused frames, then either plays the death
 * sequence and reports the kill once, or mirrors health into AIHealth, turns toward the player and
 * runs a state machine. In that machine the behaviours object picks the next state, and this class
 * plays the matching animation and calls back into the behaviours when a one-shot clip ends.
 */
using UnityEngine;

public class Axemen : MonoBehaviour {
	
	private float 	m_LifeTime;
	private float	m_LookAt;
	
	public Material m_NonArmoredMaterial;
	public Material m_ArmoredMaterial;
	
	public Texture	m_HealthBarFrame;
	public Texture	m_HealthBarFill;
	
	public AIAttributes	m_Attributes;
	public AxerBehaviours  m_Behaviours;
	
	private AITraversal m_Traversal;
	
	public GameObject 	m_ArrowObject;			
	private GameObject 	m_CurrentAxe_L;
	private GameObject 	m_CurrentAxe_R;
	
	private AIUnitProperties	m_UnitProperties;
	public AIUnitProperties UnitProperties { 
		get { return m_UnitProperties; }
		set { m_UnitProperties = value; }
	}
	
	private bool 		m_IsTowerUnit;
	public bool SetTowerUnit { 
		get { return m_IsTowerUnit; }
		set { m_IsTowerUnit = value; }
	}
	
	private GameObject 	m_PlayerObject;
	private GameObject 	m_Axe_L_Node;
	private GameObject 	m_Axe_R_Node;	
	private bool 		m_AnimCalled;
	
	private GameObject 	m_DistanceObject;	
	
	public AudioClip m_DeathSound;
	private bool m_IsArmored;
	
	public GameObject m_EconomyVisual;
	
	public bool IsArmored { get { return m_IsArmored; } }
	
	void Start () {
	
		// m_Behaviours is replaced here, so anything written into it before Start is lost.
		// AxemanHeadCollider reads this same instance through the root's Axemen.
		m_Behaviours = new AxerBehaviours();
		m_Traversal  = this.gameObject.GetComponent<AITraversal>();		
		m_Traversal.MoveSpeed = m_Attributes.m_MoveSpeed;
		m_Behaviours.AITraversalObject = m_Traversal;
		m_Behaviours.CurrentState = AxemenStates.AX_Idle;
		
		m_Behaviours.Health      = m_Attributes.m_MaxHealth;
		m_Behaviours.MoveSpeed   = m_Attributes.m_MoveSpeed;
		m_Behaviours.m_DamageBeforeCoverSwitch = m_Attributes.m_DamageBeforeCoverSwitch;	
		// StandUp compares seconds spent idle against it.
		m_Behaviours.m_TimeBetweenArrows 	   = m_Attributes.m_TimeBetweenArrows;	
		m_Behaviours.m_TimeToSpendInCrouch	   = m_Attributes.m_TimeToSpendInCrouch;
		m_Behaviours.m_NumAttacksBeforeCrouch  = m_Attributes.m_NumAttacksBeforeCrouch;
		
		// Tower units get zero crouch time, though AxerBehaviours never reads the crouch fields.
		if(m_IsTowerUnit)
			{m_Behaviours.m_TimeToSpendInCrouch=0.0f;}	
		
		m_PlayerObject = GameObject.FindGameObjectWithTag("Player");
		
		// Each FindChild step must match the rig hierarchy names exactly. A missing name returns
		// null and the next call throws a NullReferenceException.
		m_Axe_L_Node = transform.FindChild("AI_AxeMan_Rig").
							FindChild("Main_Ctrl").
							FindChild("Transform").
							FindChild("Cntrls_Grp").
							FindChild("L_Thumb_01_Ctrl_Grp").
							FindChild("AxeL_Node").gameObject;
							
		m_Axe_R_Node = transform.FindChild("AI_AxeMan_Rig").
							FindChild("Main_Ctrl").
							FindChild("Transform").
							FindChild("Cntrls_Grp").
							FindChild("R_Thumb_01_Ctrl_Grp").
							FindChild("AxeR_Node").gameObject;
							
		m_DistanceObject = GameObject.FindGameObjectWithTag("AxemenDistance");
		
		m_Traversal.MinVector = m_DistanceObject.GetComponent<DistanceTool>().startPoint;
		m_Traversal.MaxVector = m_DistanceObject.GetComponent<DistanceTool>().endPoint;
		
		m_LifeTime = 0.0f;
		m_LookAt   = 0.0f;
		m_AnimCalled = false;
		
		SpawnWeaponL();
		SpawnWeaponR();
		
		// The two axe spawns above each raised TimesAttacked, leaving it at 2. Resetting it here
		// lets the first StandUp choose to throw instead of waiting.
		m_Behaviours.TimesAttacked = 0;					
		
	}
	
	void Update () {
		
        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }			
		
		// An unarmored unit's helmet is hidden every frame it is found active.
		if (!m_IsArmored && GetComponentInChildren<Helmets>() != null)
		{
			GetComponentInChildren<Helmets>().gameObject.SetActive(false);			
		}
		
		if( isDead() )
		{
			// The kill is reported when the death clip is within one second of its end. For a 3 s
			// clip that is from time 2 s on. Destroying AIHealth makes the condition false
			// afterwards, so the report happens once.
			if (animation["AR_Death"].time >= animation["AR_Death"].length - 1.0f &&
				gameObject.GetComponent<AIHealth>() != null)
			{
				Destroy(gameObject.GetComponent<AIHealth>());				
				
				
				if (!m_IsArmored)
				{
					GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_Axemen);
				}
				else
				{
					GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_AxemenArmored);				
				}
				
				
			}
			// While dead, these three lines still run every frame, so the death clip keeps being
			// cross-faded.
			m_Behaviours.CurrentState = AxemenStates.AX_Dead;
			m_Behaviours.Dead();
			animation.CrossFade( "AR_Death" );
		}
		else
		{
			// The living branch expects an AIHealth component and copies maximum and current
			// health into it each frame.
			gameObject.GetComponent<AIHealth>().PlayerMaxHealth = m_Attributes.m_MaxHealth;
			gameObject.GetComponent<AIHealth>().PlayerHealth = m_Behaviours.Health;
			// m_LookAt is the player's direction in the XZ plane, in degrees from +X toward +Z. 90
			// - m_LookAt converts it to a Unity yaw from +Z toward +X. A player straight along +Z
			// gives atan2(1, 0) = 90°, so the yaw is 0°.
			m_LookAt = Mathf.Atan2( (m_PlayerObject.transform.position.z - this.gameObject.transform.position.z),
									(m_PlayerObject.transform.position.x - this.gameObject.transform.position.x)) * Mathf.Rad2Deg;
			
			// Only the first unpaused frame, while m_LifeTime is still exactly zero, starts the
			// move to cover and enters Run. Every later frame runs the switch.
			if (m_LifeTime == 0.0f)
			{
				m_Traversal.triggerMoveToCover(true);
				m_Behaviours.CurrentState = AxemenStates.AX_Run;
			}
			else
			{
				switch (m_Behaviours.CurrentState)
				{
				case AxemenStates.AX_Idle:
					transform.eulerAngles = new Vector3(transform.eulerAngles.x,
													    90.0f - m_LookAt,
														transform.eulerAngles.z);
					m_Behaviours.StandUp();
					animation.CrossFade("AX_Idle", 0.5f);
					break;
				case AxemenStates.AX_FlinchWhileRun:
					// One-shot states share one pattern. The first frame starts the clip and sets
					// m_AnimCalled. Once the clip's time is within 0.01 s of its length, the
					// behaviour callback picks the next state and the flag is cleared for the next
					// clip.
					if (!animation.IsPlaying("AX_RunGetHit") && !m_AnimCalled)
					{
						m_AnimCalled=true;
						animation.CrossFade("AX_RunGetHit", 0.5f);	
					}
					else if (animation["AX_RunGetHit"].time >= (animation["AX_RunGetHit"].length - 0.01f))
					{
						m_Behaviours.FlinchWhileRun();
						m_AnimCalled=false;
					}
					break;
				case AxemenStates.AX_Flinch:
					if (!animation.IsPlaying("AX_GetHit") && !m_AnimCalled)
					{
						m_AnimCalled=true;
						animation.CrossFade("AX_GetHit", 0.5f);
					}
					else if (animation["AX_GetHit"].time >= (animation["AX_GetHit"].length - 0.01f))
					{
						m_Behaviours.Flinch();
						m_AnimCalled=false;
					}
					break;
				case AxemenStates.AX_Run:
					m_Behaviours.Run();
					animation.CrossFade("AX_Run", 0.5f);
					break;
				case AxemenStates.AX_Shoot:
					transform.eulerAngles = new Vector3(transform.eulerAngles.x,
														90.0f - m_LookAt,
														transform.eulerAngles.z);
					if (!animation.IsPlaying("AX_Throw") && !m_AnimCalled)
					{
						m_AnimCalled = true;
						animation.CrossFade("AX_Throw", 0.5f);
					}
					else if (animation["AX_Throw"].time >= (animation["AX_Throw"].length - 0.01f))
					{
						// m_Behaviours.Shoot only switches back to Idle; nothing in this method
						// releases an axe.
						m_Behaviours.Shoot();						
						m_AnimCalled = false;
					}

					break;
				// Any state without a case falls back to Idle.
				default:
					m_Behaviours.CurrentState = AxemenStates.AX_Idle;
					break;
				}										
			}
			m_LifeTime += Time.deltaTime;			
		}
	}
	
	/// <summary>
	/// A health of exactly zero already counts as dead.
	/// </summary>
	public bool isDead()
	{
		if( m_Behaviours.Health <= 0 ){ return true; }		
			return false;
	}
	
	public void ReduceHealth( float amountToReduceBy )
	{
		m_Behaviours.Health -= amountToReduceBy;	
	}
	
//=====================
//======= ARROW =======
//=====================
	public void SpawnWeaponL()
	{
		SpawnAxeL();
	}
	
	private void SpawnAxeL()
	{
		// Each spawn instantiates m_ArrowObject, sets the hand node to a fixed local pose and
		// parents the axe at the node's origin with no rotation, so the axe follows the hand. The
		// "AIWeapon" tag keeps it apart from the "Weapon" tag that AxemanHeadCollider reacts to.
		m_CurrentAxe_L = Instantiate(m_ArrowObject, transform.position, Quaternion.identity) as GameObject;
		m_Axe_L_Node.transform.localPosition = new Vector3(5.115994f, 7.066289f, 5.806054f);
		m_Axe_L_Node.transform.localRotation = Quaternion.Euler(350.0945f, 336.9462f, 297.6884f);
		m_CurrentAxe_L.transform.parent = m_Axe_L_Node.transform;
		m_CurrentAxe_L.transform.localPosition = Vector3.zero;
		m_CurrentAxe_L.transform.localRotation = Quaternion.identity;        
		m_CurrentAxe_L.tag = "AIWeapon";
		// TimesAttacked is raised by spawning an axe, not by throwing it.
		m_Behaviours.TimesAttacked++;
	}
	
	public void SpawnWeaponR()
	{
		SpawnAxeR();
	}
	
	private void SpawnAxeR()
	{
		m_CurrentAxe_R = Instantiate(m_ArrowObject, transform.position, Quaternion.identity) as GameObject;
		m_Axe_R_Node.transform.localPosition = new Vector3(7.768373f, -6.091944f, -13.94185f);
		m_Axe_R_Node.transform.localRotation = Quaternion.Euler(313.0492f, 103.0759f, 209.2392f);		
		m_CurrentAxe_R.transform.parent = m_Axe_R_Node.transform;
		m_CurrentAxe_R.transform.localPosition = Vector3.zero;
		m_CurrentAxe_R.transform.localRotation = Quaternion.identity;
		m_CurrentAxe_R.tag = "AIWeapon";
		m_Behaviours.TimesAttacked++;
	} 
	
	public void ShootL()
	{
        ShootAxeL();
	}
	
	private void ShootAxeL()
	{
		// DetachChildren frees the axe from the hand so it flies on its own; m_CurrentAxe_L keeps
		// pointing at it. The SendMessage switches it into the FlyFromAI arrow state.
		m_Axe_L_Node.transform.DetachChildren();
		m_CurrentAxe_L.animation.Play("Axe_Rotate");
		m_CurrentAxe_L.SendMessage("SetState", HL_Arrow.ArrowState.FlyFromAI);
	}
	
	public void ShootR()
	{
        ShootAxeR();
	}
	
	private void ShootAxeR()
	{
		m_Axe_R_Node.transform.DetachChildren();
		m_CurrentAxe_R.animation.Play("Axe_Rotate");
		m_CurrentAxe_R.SendMessage("SetState", HL_Arrow.ArrowState.FlyFromAI);		
	}

	public void KillUnit()
	{
        DestroySelf();
	}

    private void DestroySelf()
	{
		// The traversal point this unit occupied is marked available again, and the unit is
		// destroyed after a 2 s delay.
		m_Traversal.getCurrentTraversalPoint ().GetComponent<TraversalTrigger>().IsAvailable = true;
		Destroy( this.gameObject, 2.0f );	
	}
	
	public void SetArmorForUnit()
	{
		// Passing true to GetComponentsInChildren also finds inactive helmets. Setting m_IsArmored
		// stops Update from hiding the helmet again.
		transform.FindChild("AxeMan").GetComponent<SkinnedMeshRenderer>().material = m_ArmoredMaterial;
		m_IsArmored = true;
		GetComponentsInChildren<Helmets>(true)[0].gameObject.SetActive(true);			
	}
}
