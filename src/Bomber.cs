/*
 * Drives one bomber unit with the same flow as Axemen. It pauses on paused frames, reports the
 * kill once near the end of the death clip, faces the player and runs a behaviour-driven state
 * machine. It differs in holding a single bomb, bound to a hand bone on the first live frame, and
 * in adding Crouch and GetUp states. Shoot launches the held bomb toward the player and destroys
 * the held copy. Dying while still holding a bomb spawns an explosion at it.
 */
using UnityEngine;

public class Bomber : MonoBehaviour {
	
	private float 	m_LifeTime;
	private float	m_LookAt;	
	
	public Material m_NonArmoredMaterial;
	public Material m_ArmoredMaterial;
	
	public Texture	m_HealthBarFrame;
	public Texture	m_HealthBarFill;
	
	public AIAttributes	m_Attributes;
	public BomberBehaviours  m_Behaviours;
	
	private AITraversal m_Traversal;	
	
	public GameObject 	m_ArrowObject;	
	public ParticleSystem m_BombExplosion;	
	private GameObject 	m_CurrentArrow;
	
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
	private bool 		m_AnimCalled;
	
	private GameObject 	m_DistanceObject;
	
	private bool m_IsArmored;
	
	public AudioClip m_DeathSound;
	
	public GameObject m_EconomyVisual;
	
	public bool IsArmored { get { return m_IsArmored; } }
	
	void Start () {
	
		// The behaviours object is created fresh here from the inspector's AIAttributes.
		m_Behaviours = new BomberBehaviours();
		m_Traversal  = this.gameObject.GetComponent<AITraversal>();		
		m_Traversal.MoveSpeed = m_Attributes.m_MoveSpeed;		
		m_Behaviours.AITraversalObject = m_Traversal;
		m_Behaviours.CurrentState = BomberStates.BM_Idle;
		
		m_Behaviours.Health      = m_Attributes.m_MaxHealth;
		m_Behaviours.MoveSpeed   = m_Attributes.m_MoveSpeed;
		m_Behaviours.m_DamageBeforeCoverSwitch = m_Attributes.m_DamageBeforeCoverSwitch;	
		m_Behaviours.m_TimeBetweenArrows 	   = m_Attributes.m_TimeBetweenArrows;	
		m_Behaviours.m_TimeToSpendInCrouch	   = m_Attributes.m_TimeToSpendInCrouch;
		m_Behaviours.m_NumAttacksBeforeCrouch  = m_Attributes.m_NumAttacksBeforeCrouch;
		
		// With zero crouch time, BomberBehaviours.Crouch moves to GetUp on its second call.
		if(m_IsTowerUnit)
			{m_Behaviours.m_TimeToSpendInCrouch=0.0f;}
		
		m_PlayerObject = GameObject.FindGameObjectWithTag("Player");
		m_DistanceObject = GameObject.FindGameObjectWithTag("BomberDistance");
		
		m_Traversal.MinVector = m_DistanceObject.GetComponent<DistanceTool>().startPoint;
		m_Traversal.MaxVector = m_DistanceObject.GetComponent<DistanceTool>().endPoint;
							
		m_LifeTime = 0.0f;
		m_LookAt   = 0.0f;
				
		m_AnimCalled = false;
	}
	

	void Update () {
		
        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }		
		
		if( isDead() )
		{
			// A bomb still held at death explodes where it is and is destroyed. Unity's null check
			// treats a destroyed object as null afterwards, so this happens once.
			if( m_CurrentArrow != null )
			{
				Instantiate(m_BombExplosion, m_CurrentArrow.transform.position, Quaternion.identity);
				Destroy(m_CurrentArrow);
			}
				
			// As in Axemen, the kill is reported within one second of the death clip's end, and
			// removing AIHealth keeps the report to a single one.
			if (animation["AR_Death"].time >= animation["AR_Death"].length - 1.0f &&
				gameObject.GetComponent<AIHealth>() != null)
			{
				Destroy(gameObject.GetComponent<AIHealth>());				
				
				if (!m_IsArmored)
				{
	                    GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_Bombers);				
				}
				else
				{
	                    GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_BombersArmored);				
				}				
			}
			m_Behaviours.CurrentState = BomberStates.BM_Dead;
			m_Behaviours.Dead();
			animation.CrossFade( "AR_Death" );		
		}
		else
		{
			gameObject.GetComponent<AIHealth>().PlayerMaxHealth = m_Attributes.m_MaxHealth;
			gameObject.GetComponent<AIHealth>().PlayerHealth = m_Behaviours.Health;
			// The same yaw math as Axemen: a player along +Z gives m_LookAt 90° and yaw 0°.
			m_LookAt = Mathf.Atan2( (m_PlayerObject.transform.position.z - this.gameObject.transform.position.z),
									(m_PlayerObject.transform.position.x - this.gameObject.transform.position.x)) * Mathf.Rad2Deg;
			
			if (m_LifeTime == 0.0f)
			{
				m_Traversal.triggerMoveToCover(true);
				m_Behaviours.CurrentState = BomberStates.BM_Run;
				
				// Within this class, the bomb is spawned only here, on the first live frame.
				SpawnWeapon();
			}
			else
			{
				switch (m_Behaviours.CurrentState)
				{
				case BomberStates.BM_Idle:
					transform.eulerAngles = new Vector3(transform.eulerAngles.x,
													    90.0f - m_LookAt,
														transform.eulerAngles.z);
					m_Behaviours.StandUp();
					animation.CrossFade("BM_Idle");
					break;
				case BomberStates.BM_Crouch:
					m_Behaviours.Crouch();
					// Tower units still run Crouch's timer but skip the crouch clip, so the
					// previous animation keeps playing.
					if (m_IsTowerUnit)
					{
						break;
					}
					animation.CrossFade("BM_Crouch");
					break;
				case BomberStates.BM_GetUp:
					// GetUp, FlinchWhileRun, Flinch and Shoot start their clip once, then call the
					// behaviour when the clip is within 0.01 s of its end.
					if (!animation.IsPlaying("BM_GetUp") && !m_AnimCalled)
					{
						m_AnimCalled = true;
						animation.CrossFade("BM_GetUp");	
					}
					else if (animation["BM_GetUp"].time >= (animation["BM_GetUp"].length - 0.01f))
					{
						m_Behaviours.GetUp();
						m_AnimCalled = false;
					}
					break;
				case BomberStates.BM_FlinchWhileRun:
					if (!animation.IsPlaying("BM_GetHit") && !m_AnimCalled)
					{
						m_AnimCalled=true;
						animation.CrossFade("BM_GetHit");	
					}
					else if (animation["BM_GetHit"].time >= (animation["BM_GetHit"].length - 0.01f))
					{
						m_Behaviours.FlinchWhileRun();
						m_AnimCalled=false;
					}
					break;
				case BomberStates.BM_Flinch:
					if (!animation.IsPlaying("BM_GetHit") && !m_AnimCalled)
					{
						m_AnimCalled=true;
						animation.CrossFade("BM_GetHit");							
					}
					
					else if (animation["BM_GetHit"].time >= (animation["BM_GetHit"].length - 0.01f))
					{
						m_Behaviours.Flinch();
						m_AnimCalled=false;
					}
					
					break;
				case BomberStates.BM_Run:
					m_Behaviours.Run();
					animation.CrossFade("BM_Run");
					break;
				case BomberStates.BM_Shoot:
					transform.eulerAngles = new Vector3(transform.eulerAngles.x,
														90.0f - m_LookAt,
														transform.eulerAngles.z);
					if (!animation.IsPlaying("BM_Throw") && !m_AnimCalled)
					{
						m_AnimCalled = true;
						animation.CrossFade("BM_Throw");
					}
					else if (animation["BM_Throw"].time >= (animation["BM_Throw"].length - 0.01f))
					{
						m_Behaviours.Shoot();
						// This increment counts toward m_NumAttacksBeforeCrouch in StandUp.
						// ShootArrow adds to the same counter.
						m_Behaviours.TimesAttacked++;
						m_AnimCalled=false;
					}
					break;
				default:
					m_Behaviours.CurrentState = BomberStates.BM_Idle;
					break;
				}										
			}
			m_LifeTime += Time.deltaTime;			
		}
	}
	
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
	public void SpawnWeapon()
	{
		SpawnArrow();
	}
	
	private void SpawnArrow()
	{
		m_CurrentArrow = Instantiate(m_ArrowObject, transform.position, Quaternion.identity) as GameObject;
		// Bind Arrow To Arm
		Transform boneObject = gameObject.transform.FindChild("Root").
            FindChild("Chr_Root_J").FindChild("Spine_01_J").FindChild("Spine_02_J").FindChild("Spine_03_J").
			FindChild("R_Clavicle_J").FindChild("R_Shoulder_J").FindChild("R_Elbow_J").FindChild("R_Wrist_J").
			FindChild("R_Middle_01_J").FindChild("BombNode");
		m_CurrentArrow.transform.parent = boneObject;
		m_CurrentArrow.transform.localPosition = Vector3.zero;
		m_CurrentArrow.transform.localRotation = Quaternion.identity;
		m_CurrentArrow.tag = "AIWeapon";
	}
	
	public void Shoot()
	{
        ShootArrow();
	}
	
	private void ShootArrow()
	{
		// The projectile is launched toward the player from the held bomb, and the held object is
		// destroyed. After that the death check in Update finds nothing to explode.
		m_CurrentArrow.GetComponent<HL_Projectile>().LaunchProjectileToward( m_PlayerObject );
		Destroy(m_CurrentArrow);
		m_Behaviours.TimesAttacked++;
	}

	public void KillUnit()
	{
        DestroySelf();
	}

    private void DestroySelf()
	{
        // The traversal point is released for other units, and the unit is destroyed after 2 s.
        m_Traversal.getCurrentTraversalPoint().GetComponent<TraversalTrigger>().IsAvailable = true;
		Destroy( this.gameObject, 2.0f );
	}
	
	public void SetArmorForUnit()
	{
		// Armoring a bomber only swaps the material on the "AxeMan" child mesh; there is no helmet
		// step.
		transform.FindChild("AxeMan").GetComponent<SkinnedMeshRenderer>().material = m_ArmoredMaterial;
		m_IsArmored = true;
	}
}
