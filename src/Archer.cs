using UnityEngine;

/// <summary>
/// Drives one archer each frame: spawn, run to cover, crouch, pop out, shoot, flinch and die. The
/// state changes themselves are decided in ArcherBehaviours.
/// </summary>
public class Archer : MonoBehaviour {
	
	//	Variables
	public Material m_NonArmoredMaterial;		//	Material for the unit's normal appearance
	public Material m_ArmoredMaterial;			//	Material for when the unit has armor
	public Texture m_HealthBarFrame;			//	Frame for the health bar
	public Texture m_HealthBarFill;				//	Fill for the health bar
	public GameObject m_ArrowObject;			//	Object for the arrow null
    private GameObject m_CurrentArrow;          //  Archer's Current Arrow
	private float m_LifeTime;					//	Time we're in the conscious state
	private float m_LookAt;						//	Direction the unit is facing
	public AIAttributes m_Attributes;			//	Attributes of this unit
	public ArcherBehaviours m_Behaviours;		//	Behaviours of this unit
	private AITraversal m_Traversal;			//	This unit's traversal script
	private AIUnitProperties m_UnitProperties;	//	This unit's properties
	private bool m_IsTowerUnit;					//	Flag that dictates whether the unit is part of the tower or not
	private GameObject m_PlayerObject;			//	Transforms the unit uses on a variety of functions
	private bool m_AnimCalled;					//	Flag determining whether an animation has been called or not
	private GameObject m_DistanceObject;		//	This unit's distance tool
	private bool m_IsArmored;					//	Flag determining whether this unit is armored or not
	private bool m_FullBodyCover;				//	Flag determining whether this unit is in full cover or not
	private bool m_FirstCoverAfterRun;			//	Flag determining whether this is the first cover after the unit runs
	private bool m_FullCoverLeft;				//	Flag determining whether the full cover the unit is going into is to the left or not
	private bool m_PosReductionBegin;			// Flag responsible for the moving back during crouch anims
	private bool m_PosIncreaseBegin;			// Flag responsible for the moving forward during crouch anims
	private ArcherStates m_PrevState;			//	The previous state of the unit
	private string m_AnimationName;				//	This unit's current animation's name
	public AudioClip m_DeathSound;				//	Death sound for this unit

    public Texture debugTexture;                 /* Texture for show in debug menu */

    public GameObject EconomyVisualObject;
	//	Properties
	public AIUnitProperties UnitProperties
	{
		get{ return m_UnitProperties; }
		set{ m_UnitProperties = value; }
	}
	public bool SetTowerUnit
	{
		get{ return m_IsTowerUnit; }
		set{ m_IsTowerUnit = value; }
	}
	public bool IsArmored
	{
		get{ return m_IsArmored; }
	}
	
	//	Functions
	private void Start () 
	{
		//	Initialize all our variables
		m_Behaviours = new ArcherBehaviours();
		// This needs an AITraversal on the same object and an assigned m_Attributes, or Start
		// throws here.
		m_Traversal = gameObject.GetComponent<AITraversal>();
		m_Traversal.MoveSpeed = m_Attributes.m_MoveSpeed;
		m_Behaviours.AITraversalObject = m_Traversal;		
		m_Behaviours.CurrentState = ArcherStates.AS_Idle;
		m_Behaviours.Health = m_Attributes.m_MaxHealth;
		m_Behaviours.MoveSpeed = m_Attributes.m_MoveSpeed;
		m_Behaviours.m_DamageBeforeCoverSwitch = m_Attributes.m_DamageBeforeCoverSwitch;
		// StandUp compares this against the seconds accumulated since the last shot, so it works
		// as a wait in seconds between shots.
		m_Behaviours.m_TimeBetweenArrows = m_Attributes.m_TimeBetweenArrows;
		m_Behaviours.m_TimeToSpendInCrouch = m_Attributes.m_TimeToSpendInCrouch;
		m_Behaviours.m_NumAttacksBeforeCrouch = m_Attributes.m_NumAttacksBeforeCrouch;
		//	If the unit's on the tower, set the time in crouch to 0
		if(m_IsTowerUnit == true)
			m_Behaviours.m_TimeToSpendInCrouch = 0.0f;
		
		//	Now initialize our additional variables
		m_PlayerObject = GameObject.FindGameObjectWithTag("Player");
		// This needs an object tagged ArcherDistance with a DistanceTool. Its start and end points
		// bound where traversal may move the unit.
		m_DistanceObject = GameObject.FindGameObjectWithTag("ArcherDistance");
		m_Traversal.MinVector = m_DistanceObject.GetComponent<DistanceTool>().startPoint;
		m_Traversal.MaxVector = m_DistanceObject.GetComponent<DistanceTool>().endPoint;
		m_LifeTime = 0.0f;
		m_LookAt = 0.0f;
		m_AnimCalled = false;
		m_FullBodyCover = false;
		m_FullCoverLeft = false;
		m_PosReductionBegin = false;
		m_PosIncreaseBegin = false;
		m_AnimationName = "";
		// m_PrevState starts equal to the current state, so the GetUp case can detect its first
		// frame by a mismatch.
		m_PrevState = m_Behaviours.CurrentState;
	}
	
	private void Update () 
	{
		// While paused nothing advances, including m_LifeTime, so the spawn step waits for the
		// first unpaused frame.
		if(GameStateManager.GetInstance().IsGamePaused())
		{
			return;
		}
		
		//	We want to disable the helmet if the unit isn't armored
		if(m_IsArmored == false && this.gameObject.GetComponentInChildren<Helmets>() != null)
		{
			this.gameObject.GetComponentInChildren<Helmets>().gameObject.SetActive(false);
		}
		
		//	First check if the unit is dead, if so, play the death animation and set the state
		if(isDead() == true)
		{
			//	Destroy the ai health object once the animation is finished
			if (gameObject.animation["AR_Death"].time >= gameObject.animation["AR_Death"].length - 1)
			{
				if(gameObject.GetComponent<AIHealth>() != null)
				{
					Destroy(gameObject.GetComponent<AIHealth>());
					
					if(!m_IsArmored)
					{
						GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_Archer);
					}
					else
					{
						GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_ArcherArmored);
					}
				}
			}
			// These lines run on every frame while dead, not just once.
			m_Traversal.resetNavMesh();
			m_Behaviours.CurrentState = ArcherStates.AS_Dead;
			m_Behaviours.Dead();
			gameObject.animation.CrossFade("AR_Death");
		}
		//	The unit is conscious, perform behaviours
		else
		{
			//	Health bar stuff
			gameObject.GetComponent<AIHealth>().PlayerMaxHealth = m_Attributes.m_MaxHealth;
			// The health bar copies the behaviour's health each frame; it is not a separate value.
			gameObject.GetComponent<AIHealth>().PlayerHealth = m_Behaviours.Health;
			
			//	Moving back animation boolean called
			if (m_PosIncreaseBegin == true)
			{
				m_Traversal.resetNavMesh();
				// This moves 0.04 units along world x per frame, so the distance depends on frame
				// rate. BeginPosIncrease and EndPosIncrease set and clear the flag. If both flags
				// are on, the two moves cancel.
				transform.position += new Vector3(0.04f, 0, 0);
			}
			//	Moving forward animation boolean called
			if (m_PosReductionBegin == true)
			{
				m_Traversal.resetNavMesh();
				transform.position -= new Vector3(0.04f, 0, 0);
			}
			
			//	Update the direction we're facing
			m_LookAt = Mathf.Atan2(m_PlayerObject.transform.position.z - gameObject.transform.position.z, m_PlayerObject.transform.position.x - gameObject.transform.position.x) * Mathf.Rad2Deg;

			//	Check if it's the beginning of the Archer's life, if so, we've got to play the spawn effect
			if(m_LifeTime == 0)
			{
				//	Manually set the unit to run to cover
				m_Traversal.triggerMoveToCover(true);
				m_Behaviours.CurrentState = ArcherStates.AS_Run;
				
				//	Spawn our weapon initially
				SpawnWeapon();
				
				//	Initialize our behaviour variables
				m_Behaviours.TimesAttacked = 0;
			}
			//	Unit's not spawning, perform normal behaviours
			else
			{
				// ArcherBehaviours changes CurrentState. This switch plays the matching animation
				// and calls the behaviour once the animation allows it.
				switch (m_Behaviours.CurrentState)
				{
					//	Unit is idle
					case ArcherStates.AS_Idle:
						
						//	Constantly update the direction we're facing
						gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, 90 - m_LookAt, gameObject.transform.eulerAngles.z);
						
						//	Perform behaviours and start idle animation, 0.5s blend
						m_Behaviours.StandUp();
						gameObject.animation.CrossFade("AR_Idle", 0.5f);
						break;
						
					//	Unit is in crouch	
					case ArcherStates.AS_Crouch:
						
						//	Constantly update the direction we're facing
						gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, 90 - m_LookAt, gameObject.transform.eulerAngles.z);
						
						//	Perform behaviours and start crouch animation depending on whether it's in full cover or not
						m_Behaviours.Crouch();
						
						//	Tower units don't play any cover animation
						if(m_IsTowerUnit)
						{
							break;
						}
						
						//	If the unit is in partial cover, play partial crouch animation
						if (m_Traversal.getCurrentTraversalPoint().GetComponent<TraversalTrigger>().m_IsFullbody == false)
						{
							gameObject.animation.CrossFade("AR_Crouch", 0.5f);
							m_FullBodyCover = false;
						}
						//	Unit's in full cover, pick the correct crouch animation depending on whether it's the first cover or not, and whether it's to the right, or to the left
						else
						{
							if (m_FirstCoverAfterRun == true)
							{	
								gameObject.animation.CrossFade("Archer_Full_Cover", 0.5f);
							}
							else if(m_FullCoverLeft)
							{
								gameObject.animation.CrossFade("Archer_L_Cover", 0.5f);
							}
							else
							{
								gameObject.animation.CrossFade("Archer_R_Cover", 0.5f);
							}
							m_FullBodyCover = true;
						}
						break;
						
					//	Unit is running	
					case ArcherStates.AS_Run:
						
						//	Perform behaviours and play run animation, 0.5s blend
						m_Behaviours.Run();
						gameObject.animation.CrossFade("AR_Run", 0.5f);
						m_FirstCoverAfterRun = true;
						break;
						
					//	Unit is shooting
					case ArcherStates.AS_Shoot:
						
						//	Shooting animation flag is true, it's not playing and we want to start the animation
						if(!gameObject.animation.IsPlaying("AR_Shoot") && m_AnimCalled == false)
						{
							//	Set the flag to true
							m_AnimCalled = true;
							
							//	Start playing the shooting animation
							gameObject.animation.CrossFade("AR_Shoot", 0.5f);
						}
						//	The animation is playing, we shoot at the end of its length
						else if(gameObject.animation["AR_Shoot"].time >= gameObject.animation["AR_Shoot"].length - 0.1f)
						{
							//	Perform shooting behaviour and set the shooting animation flag to false
							m_Behaviours.Shoot();
							m_AnimCalled = false;
						}
						break;
						
					//	Unit is getting up	
					case ArcherStates.AS_GetUp:
						
						//	Previous state and current state don't match, this is the first frame the state's actually performing these calculations
						if(m_PrevState != m_Behaviours.CurrentState)
						{
							m_FirstCoverAfterRun = false;
							
							//	If the unit's POST cover, play partial cover animation
							if(m_FullBodyCover == false)
							{
								m_AnimationName = "AR_GetUp";
							}
							//	Otherwise, figure out the direction the unit pops out, and play that animation
							else
							{
								bool LeftCover = false;
								
								//	Calculate direction of popout using inverse tan if not at 0 on the x axis
								if(m_LookAt > 0.0f)
								{
									//	This covers cases where we are in the upper 2nd quadrant in unit space
									if(m_LookAt > 90)
										LeftCover = true;
								}
								//	This is the middle of the unit's cone and we want to be as accurate as possible using the range of op
								else
								{
									if(m_LookAt <= -89)
										LeftCover = true;
								}
								
								//	This tells us that the popout isn't determined by the unit's direction but the available traversal points
								if(m_Traversal.getCurrentTraversalPoint().GetComponent<TraversalTrigger>().m_TraversalPointType == TraversalPointType.TPT_LeftOnly)
								{
									LeftCover = true;
								}
								else if(m_Traversal.getCurrentTraversalPoint().GetComponent<TraversalTrigger>().m_TraversalPointType == TraversalPointType.TPT_RightOnly)
								{
									LeftCover = false;
								}
								
								//	Check if pop out animation is left or right
								if(LeftCover)
								{
									m_AnimationName = "Archer_L_Get_Out";
									// This is remembered so the next full-cover crouch plays the
									// matching left or right cover animation.
									m_FullCoverLeft = true;
								}
								else
								{
									m_AnimationName = "Archer_R_Get_Out";
									m_FullCoverLeft = false;
								}
							}
							
							//	Play our desired animation, blending 0.5s
							if(gameObject.animation.IsPlaying(m_AnimationName) == false && m_AnimCalled == false)
							{
								m_AnimCalled = true;
								gameObject.animation.CrossFade(m_AnimationName, 0.5f);
							}
							
							//	Set the prev state to be the current one for future calculations
							m_PrevState = m_Behaviours.CurrentState;
						}
						//	Until the animation's not played, wait until it's time to perform the behaviour
						//	The -0.01f is just a generic amount to check for end of animation
						else if(gameObject.animation[m_AnimationName].time >= gameObject.animation[m_AnimationName].length - 0.01f)
						{
							//	Perform getting up behaviour and set the animation flag to false
							m_Behaviours.GetUp();
							m_AnimCalled = false;
							
							//	Reset the previous state to be the idle state, until another one acts on it as well
							m_PrevState = ArcherStates.AS_Idle;
						}
						break;
						
					//	The unit was hit
					case ArcherStates.AS_Flinch:
						
						//	Animation isn't playing yet and the boolean flag ruling it is false
						if(!gameObject.animation.IsPlaying("AR_GetHit") && m_AnimCalled == false)
						{
							//	Set the flag to true and play the animation
							m_AnimCalled = true;
							gameObject.animation.CrossFade("AR_GetHit", 0.5f);
						}
						//	Wait until the animation has played
						//	The -0.01f is just a generic amount to check for end of animation
						else if(gameObject.animation["AR_GetHit"].time >= gameObject.animation["AR_GetHit"].length - 0.01f)
						{
							//	Perform our unit's flinch behaviour and set the animation flag to false
							m_Behaviours.Flinch();
							m_AnimCalled = false;
						}
						break;
						
					//	The unit was hit while running
					case ArcherStates.AS_FlinchWhileRun:
						
						//	Animation isn't playing yet and the boolean flag ruling it is false
						if(!gameObject.animation.IsPlaying("AR_GetHit") && m_AnimCalled == false)
						{
							//	Set the flag to true and play the animation
							m_AnimCalled = true;
							gameObject.animation.CrossFade("AR_GetHit", 0.5f);
						}
						//	Wait until the animation has played
						//	The -0.01f is just a generic amount to check for end of animation
						else if(gameObject.animation["AR_GetHit"].time >= gameObject.animation["AR_GetHit"].length - 0.01f)
						{
							//	Perform our unit's flinch while running behaviour and set the animation flag to false
							m_Behaviours.FlinchWhileRun();
							m_AnimCalled = false;
						}
						break;
						
					//	The unit is in an undefined state
					default:
						
						//	Set the unit to idle
						m_Behaviours.CurrentState = ArcherStates.AS_Idle;
						break;
				}
			}
			// The increment comes after the state logic, so the spawn check above sees exactly 0
			// only once.
			m_LifeTime += Time.deltaTime;
		}
	}
	
	//	Determines if the unit is still alive or not
	public bool isDead()
	{
		// Zero health counts as dead.
		if(m_Behaviours.Health <= 0)
		{
			return true;
		}
		return false;
	}
	
	//	Reduces the health of the unit by the given value
	public void ReduceHealth(float amountToReduceBy)
	{
		m_Behaviours.Health -= amountToReduceBy;
	}
	
	//	This function spawns the weapon
	public void SpawnWeapon()
	{
		SpawnArrow();
	}
	
	//	This function spawns the unit's arrow
	private void SpawnArrow()
	{
		// The arrow is held at ArrowNode with its collider off until ShootArrow releases it.
		m_CurrentArrow = Instantiate(m_ArrowObject, this.transform.position, Quaternion.identity) as GameObject;
		Transform ParentTransform = gameObject.transform.FindChild("AI_Archer_Rig").FindChild("Main_Ctrl").FindChild("Transform").FindChild("Cntrls_Grp").FindChild("R_Thumb_01_Ctrl_Grp").FindChild("ArrowNode");
		// The node's local pose is overwritten on every spawn, so the held arrow always starts
		// from this pose.
		ParentTransform.localPosition = new Vector3(-0.08693036f, 5.738688f, -0.5334492f);
		ParentTransform.localRotation = Quaternion.Euler(323.6041f, 137.6953f, 187.3376f);
		m_CurrentArrow.transform.parent = ParentTransform;
		m_CurrentArrow.transform.localPosition = Vector3.zero;
		m_CurrentArrow.transform.localRotation = Quaternion.identity;
		m_CurrentArrow.GetComponent<BoxCollider>().enabled = false;
		
		//	Tag the weapon as a weapon, so that colliders can detect it
		m_CurrentArrow.tag = "AIWeapon";
		
		//	Increment the amount of times we used our arrow
		m_Behaviours.TimesAttacked++;
	}
	
	//	This function shoots the unit's weapon
	public void Shoot()
	{
		ShootArrow();
	}
	
	//	This function shoots the unit's arrow
	private void ShootArrow()
	{
		// This detaches every child of ArrowNode, the held arrow included, before its collider is
		// turned on.
		gameObject.transform.FindChild("AI_Archer_Rig").FindChild("Main_Ctrl").FindChild("Transform").FindChild("Cntrls_Grp").FindChild("R_Thumb_01_Ctrl_Grp").FindChild("ArrowNode").DetachChildren();
		m_CurrentArrow.GetComponent<BoxCollider>().enabled = true;
		// No new arrow is spawned here; m_CurrentArrow still refers to the arrow in flight.
		m_CurrentArrow.SendMessage("SetState",HL_Arrow.ArrowState.FlyFromAI);
	}
	
	//	This function kills the unit instantly
	public void KillUnit()
	{
		DestroySelf();
	}
	
	//	This function destroys this unit entirely
	private void DestroySelf()
	{
		// The cover point is freed right away, while the object itself is destroyed 2 seconds
		// later.
		m_Traversal.getCurrentTraversalPoint().GetComponent<TraversalTrigger>().IsAvailable = true;
		Destroy(gameObject, 2.0f);
	}
	
	//	Function that triggers the moving back anim
	public void BeginPosReduction()
	{
		m_PosReductionBegin = true;
	}
	
	//	Function that triggers the moving forward anim
	public void BeginPosIncrease()
	{
		m_PosIncreaseBegin = true;
	}
	
	//	Function that triggers the moving back end
	public void EndPosReduction()
	{
		m_PosReductionBegin = false;		
	}
	
	//	Function that triggers the moving forward end
	public void EndPosIncrease()
	{
		m_PosIncreaseBegin = false;
	}
	
	public void DisableFirstCover()
	{
		m_FirstCoverAfterRun = false;
	}
	
	public void EnableFirstCover()
	{
		m_FirstCoverAfterRun = true;
	}
	
	/// <summary>
	/// Sets the armor for unit.
	/// </summary>
	public void SetArmorForUnit()
	{
		//	Set the unit's material to the armored material
		transform.FindChild("Archer").GetComponent<SkinnedMeshRenderer>().material = m_ArmoredMaterial;
		
		// This is set before the helmet is turned on, because Update hides the helmet whenever
		// this flag is false.
		m_IsArmored = true;
		
		//	Activate the helmet
		this.gameObject.GetComponentsInChildren<Helmets>(true)[0].gameObject.SetActive(true);
	}
}
