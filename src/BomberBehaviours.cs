/*
 * Holds one bomber's health, pending damage, attack count and crouch timer, and decides its state
 * changes. Bomber calls these methods each frame or when a clip ends. Pending damage turns Idle or
 * Run into a flinch. Enough attacks send Idle into Crouch, the crouch timer leads to GetUp, and
 * GetUp returns to Idle. Dead does nothing.
 */
using UnityEngine;

public class BomberBehaviours : AIBehaviours
{    
	public	float		m_TimeBetweenArrows;
	public	float		m_DamageBeforeCoverSwitch;	
	public 	float 		m_TimeToSpendInCrouch;
	public 	float 		m_NumAttacksBeforeCrouch;
	
	private float 		m_Health;
	private float 		m_MoveSpeed;
	private float 		m_TimeInCrouch;
	private float 		m_Damage;
	
	private int			m_NumAttacks;
	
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
	
	private BomberStates	m_CurrentState;
	public BomberStates CurrentState { 
		set { m_CurrentState = value; }
		get { return m_CurrentState; }
	}
	
	private AITraversal		m_Traversal;
	public AITraversal AITraversalObject { set { m_Traversal = value; } }
	
	public override void StandUp()
	{
		// Pending damage takes priority over crouching or throwing.
		if( m_Damage > 0.0f )
		{
			m_CurrentState = BomberStates.BM_Flinch;
			
		}		
		else if( m_NumAttacks >= m_NumAttacksBeforeCrouch )
		{	
			// For example, with m_NumAttacksBeforeCrouch = 3 the counter must reach 3. It resets
			// on entering Crouch, so the next cycle starts again from zero.
			m_NumAttacks=0;
			m_CurrentState = BomberStates.BM_Crouch;
		}
		else
		{
			m_CurrentState = BomberStates.BM_Shoot;
		}
	}
	
	public override void FlinchWhileRun()
	{
		// Resumes the path that Run paused when the hit landed.
		m_Traversal.resumeCurrentTraversal();
		m_CurrentState = BomberStates.BM_Run;
	}
	
	public override void Flinch() 
	{
		// Damage reaching the threshold sends the unit to new cover; either way the flinch clears
		// it.
		if( m_Damage >= m_DamageBeforeCoverSwitch )
		{
			m_Damage = 0.0f;				
			// Damage at or above the threshold sends the unit running to new cover instead of back
			// to Idle.
			m_Traversal.triggerMoveToCover(false);
			m_CurrentState = BomberStates.BM_Run;
		}
		else
		{				
			m_CurrentState = BomberStates.BM_Idle;
			m_Damage = 0.0f;
		}		
	}
	
	public override void Run()
	{
		if( m_Damage > 0.0f )
		{
			// The path is paused while the hit clip plays; FlinchWhileRun resumes it.
			m_Traversal.pauseCurrentTraversal();
			m_CurrentState = BomberStates.BM_FlinchWhileRun;
			m_Damage = 0.0f;
		}
		else if (m_Traversal.isNavMeshPathComplete())
		{
			m_CurrentState = BomberStates.BM_Idle;	
		}
	}
	
	public override void Shoot()
	{			
		m_CurrentState = BomberStates.BM_Idle;
	}
	
	public override void GetUp()
	{
		m_CurrentState = BomberStates.BM_Idle;		
	}
	
	public override void Crouch()
	{
		// The timer only grows by Time.deltaTime per call and must strictly exceed the limit. With
		// a limit of 0, the first call adds one frame's time and the second moves to GetUp,
		// resetting the timer for the next crouch.
		if( m_TimeInCrouch > m_TimeToSpendInCrouch )
		{
			m_CurrentState = BomberStates.BM_GetUp;
			m_TimeInCrouch = 0.0f;
		}
		else
		{
			m_TimeInCrouch += Time.deltaTime;	
		}
	}
	
	public override void Dead() {}
}
