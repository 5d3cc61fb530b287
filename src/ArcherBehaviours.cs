using UnityEngine;

//	What's this archer going to do?
public class ArcherBehaviours : AIBehaviours 
{	
	//	Variables
	public float m_DamageBeforeCoverSwitch;			//	Damage Until archer switches cover
	public float m_TimeBetweenArrows;				//	Seconds this archer waits between shots
	public float m_TimeToSpendInCrouch;				//	Time this archer can spend in crouch state
	public float m_NumAttacksBeforeCrouch;			//	Number of attacks before the unit has to go into crouch
	private float m_Health;							//	Health for this unit
    private float m_MoveSpeed;					    //	Move speed of this unit
	private float m_TimeInCrouch;					//	How long has the unit been in crouch?
	private float m_TimeSinceAttack;				//	Time since the unit's last attack
	private float m_Damage;							//	Damage of this unit's weapon
	private int m_NumAttacks;						//	The number of attacks the unit has initiated
	private ArcherStates m_CurrentState;			//	Archer's current well defined state
	private AITraversal m_Traversal;				//	The unit's traversal script
	
	//	Properties
	public float Health
	{
		get{ return m_Health; }
		set{ m_Health = value; }
	}
	
	public float MoveSpeed
	{
		get{ return m_MoveSpeed; }
		set{ m_MoveSpeed = value; }
	}
	
	public float Damage
	{
		get{ return m_Damage; }
		set{ m_Damage = value; }
	}
	
	public int TimesAttacked
	{
		get{ return m_NumAttacks; }
		set{ m_NumAttacks = value; }
	}
	
	public ArcherStates CurrentState
	{
		get{ return m_CurrentState; }
		set{ m_CurrentState = value; }
	}
	
	public AITraversal AITraversalObject
	{
		set{ m_Traversal = value; }
	}
	
	//	Functions
	public override void StandUp () 
	{			
		//	If we took damage, let's flinch
		if(m_Damage > 0)
		{
			// Damage is checked before the attack count or timer, so any recorded hit takes
			// priority over shooting. Damage is not cleared here; Flinch reads it.
			m_CurrentState = ArcherStates.AS_Flinch;
		}
		
		//	Otherwise we want to determine if we should go into crouch or shoot
		//	But first check if we've used up all our attacks, if so, crouch, all archers are the same in this regard
		else if(m_NumAttacks >= m_NumAttacksBeforeCrouch)
		{
			// The attack count and shot timer restart, so after crouching the archer needs a full
			// wait again before shooting.
			m_CurrentState = ArcherStates.AS_Crouch;
			m_NumAttacks = 0;
			m_TimeSinceAttack = 0;
		}
		//	Otherwise let's decide if we should shoot our weapon or not
		else
		{
			//	Check if we we should shoot or not
			if(m_TimeSinceAttack > m_TimeBetweenArrows)
			{
				m_CurrentState = ArcherStates.AS_Shoot;
				m_TimeSinceAttack = 0;
			}
			//	Otherwise, keep counting the time since the last attack
			else
			{
				// Time since the last attack only builds up while Idle and not shooting.
				m_TimeSinceAttack += Time.deltaTime;
			}
		}
	}
	
	//	This is the unit's crouch state
	public override void Crouch () 
	{
		//	Increment the time the unit's spent in crouch
		m_TimeInCrouch += Time.deltaTime;
		
		//	Let's check if the time the unit's spent in crouch has a longer time requirement for crouch than the time they've spent in crouch
		if(m_TimeInCrouch >= m_TimeToSpendInCrouch)
		{
			//	Reset the time in crouch, because we want to save that value for the next in state crouch time elapsed check
			m_TimeInCrouch = 0.0f;
			
			//	Damage is already over the damage before cover switch, start running to new cover
			if(m_Damage >= m_DamageBeforeCoverSwitch)
			{
				//	Reset the damage back to 0 for archers of this type
				this.m_Damage = 0;
				
				//	We want to switch out of cover, set the traversal script into motion for the movement
				m_Traversal.triggerMoveToCover(false);
				
				//	Assuming the traversal works, transition to a running state to go to our next cover
				//	If it doesn't work, it'll continue at the original state.
				m_CurrentState = ArcherStates.AS_Run;
			}
			//	We don't have enough damage to switch cover, stand up and try to find the player
			else
			{
				//	Start standing up
				m_CurrentState = ArcherStates.AS_GetUp;
			}
		}
	}
	
	//	The unit will remain in run state while moving, and will only step out once it's either got a cover within view of the player
	//	OR if it's hit, while running
	public override void Run () 
	{
		//	The unit's reached the cover point, stop running and crouch to enter cover
		if(m_Traversal.isNavMeshPathComplete() == true)
		{
			// Random.Range with ints excludes 10, giving 0..9. Values 6..9 mean idle, so partial
			// cover gives idle 4 times in 10 and crouch 6 times in 10.
			int tmpDecisionToGetUp = Random.Range(0,10);
			
			//	Check if the cover is full body, then the unit has to crouch
			if(m_Traversal.getCurrentTraversalPoint().GetComponent<TraversalTrigger>().m_IsFullbody == true)
			{
				// Full-body cover always goes to crouch.
				m_CurrentState = ArcherStates.AS_Crouch;
			}
			//	Otherwise depending on the random number being in majority half, decide between crouching and standign up.
			else
			{
				//	This random number should determine either half is above  or below and we should for idle or crouch depending on it's value.
				if(tmpDecisionToGetUp > 5)
				{
					m_CurrentState = ArcherStates.AS_Idle;
				}
				else
				{
					m_CurrentState = ArcherStates.AS_Crouch;
				}
			}
		}
		//	Otherwise the unit's still running, check if it's been hit while running
		else
		{
			//	If the unit received damage while running, we want to pause his current traversal and trigger the flinch while running animation
			if(m_Damage > 0)
			{
				//	Pause the unit's traversal path on NavMesh
				m_Traversal.pauseCurrentTraversal();
				
                //	Set the unit for the flinching while running animation
                m_CurrentState = ArcherStates.AS_FlinchWhileRun;
				
				//	Reset damage to 0 as we've processed the hit already
				m_Damage = 0.0f;
			}
		}
	}
	
	//	The unit will only shoot once and then go back to idle pose	
	public override void Shoot () 
	{
		// One shot per Shoot state. Idle decides again whether to shoot, crouch or flinch.
		m_CurrentState = ArcherStates.AS_Idle;
	}
	
	//	The unit will get up in to full height on his feet and then go into idle state
	//	This is the same as the stand up state, both will transition the unit to the idle state and then behaviours will within the idle state will pick the ideal state
	public override void GetUp () 
	{
		// GetUp only hands control back to Idle; StandUp picks the next state.
		m_CurrentState = ArcherStates.AS_Idle;
	}
	
	//	The unit will flinch during it's running process and act upon the fact that it's run, this is only triggered when the unit is running across the field
	public override void FlinchWhileRun()
	{
		//	Renable the unit's traversal path on NavMesh
		m_Traversal.resumeCurrentTraversal();
		
		//	Set the unit back to run
		m_CurrentState = ArcherStates.AS_Run;
	}
	
	//	The unit will flinch during it's system 
	public override void Flinch () 
	{
		// At or above the threshold the archer crouches, and Crouch then resets damage and runs to
		// new cover once the crouch time has passed.
		if(m_Damage >= m_DamageBeforeCoverSwitch)
		{
			//	Set the archer's state to crouch after it flinches
			m_CurrentState = ArcherStates.AS_Crouch;
		}
		else
		{
			//	Set the archer's state to idle after it flinches, the hit processed
			m_CurrentState = ArcherStates.AS_Idle;
			m_Damage = 0.0f;
		}
	}
	
	//	No implementation
	public override void Dead () 
	{
	}
}
