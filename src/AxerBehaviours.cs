/*
 * Holds one axeman's health, pending damage and attack counter, and decides its state changes.
 * Axemen calls one of these methods each frame, or when a one-shot clip ends, and each method sets
 * CurrentState from the pending damage, the attack count or the traversal progress. Any positive
 * Damage turns Idle or Run into a flinch, and the flinch handlers clear it. Crouch, GetUp and Dead
 * do nothing for this unit.
 */
using UnityEngine;

public class AxerBehaviours : AIBehaviours {
	
	public	float		m_DamageBeforeCoverSwitch;	
	public	float		m_TimeBetweenArrows;
	public 	float 		m_TimeToSpendInCrouch;
	public 	float 		m_NumAttacksBeforeCrouch;
	
	private float 		m_Health;
	private float 		m_MoveSpeed;
	private float 		m_TimeInCrouch;
	private float 		m_TimeInAttackIdle;
	private float 		m_Damage;	
	private int 		m_NumAttacks;
	
	public float Health { 
		set { m_Health = value; }
		get { return m_Health; }
	}
	
	public float MoveSpeed { 
		set { m_MoveSpeed = value; } 	
		get { return m_MoveSpeed; }
	}
	
	public float Damage { 
		get { return m_Damage; }
		set { m_Damage = value; }
	}
	
	public int TimesAttacked {
		get { return m_NumAttacks; }
		set { m_NumAttacks = value; }
	}
	
	private AxemenStates	m_CurrentState;
	public AxemenStates CurrentState { 
		set { m_CurrentState = value; }
		get { return m_CurrentState; }
	}
	
	private AITraversal		m_Traversal;
	public AITraversal AITraversalObject { set { m_Traversal = value; } }
	
	public override void StandUp()
	{
		// Pending damage takes priority over attacking or waiting.
		if( m_Damage > 0.0f )
		{
			m_CurrentState = AxemenStates.AX_Flinch;
			
		}	
		
		else if( m_NumAttacks > 1 ) // Two attacks before time delay
		{
			// After two attacks the unit waits idle until more than m_TimeBetweenArrows seconds
			// accumulate, then the count and timer reset.
			if( m_TimeInAttackIdle > m_TimeBetweenArrows )
			{
				// For example, with m_TimeBetweenArrows = 2 the timer must pass 2 s. The reset
				// frame itself leaves the state at Idle, so the next StandUp sees fewer than two
				// attacks and picks Shoot.
				m_NumAttacks = 0;
				m_TimeInAttackIdle = 0.0f;				
			}
			else
			{
				m_TimeInAttackIdle += Time.deltaTime;	
			}
		}
		else
		{
			// TimesAttacked is only raised by axe spawns in Axemen; this class never increments
			// it.
			m_CurrentState = AxemenStates.AX_Shoot;
		}
	}
	
	public override void FlinchWhileRun()
	{
		// Resumes the path that Run paused when the hit landed.
		m_Traversal.resumeCurrentTraversal();
		m_CurrentState = AxemenStates.AX_Run;
	}
	
	public override void Flinch() 
	{
		// Damage at the threshold moves the unit to new cover; either way the flinch clears it.
		if( m_Damage >= m_DamageBeforeCoverSwitch )
		{
			m_Damage = 0.0f;				
			// Unlike the branch below, the unit goes back to Run and travels to new cover.
			m_Traversal.triggerMoveToCover(false);
			m_CurrentState = AxemenStates.AX_Run;
		}			
		else
		{				
			m_CurrentState = AxemenStates.AX_Idle;
			m_Damage = 0.0f;
		}		
	}
	
	public override void Run()
	{
		if( m_Damage > 0.0f )
		{
			// The path is paused while the hit clip plays; FlinchWhileRun resumes it.
			m_Traversal.pauseCurrentTraversal();
			m_CurrentState = AxemenStates.AX_FlinchWhileRun;
			m_Damage = 0.0f;
		}
		else if (m_Traversal.isNavMeshPathComplete())
		{
			m_CurrentState = AxemenStates.AX_Idle;	
		}
	}
	
	public override void Shoot()
	{			
		m_CurrentState = AxemenStates.AX_Idle;		
	}
	
	public override void GetUp() {}
	public override void	Crouch() {}
	public override void Dead() {}
}
