/*
 * Holds a spearman's health, pending damage and attack count and turns them into the next
 * SpearmenStates value. Spearmen.Update calls the method that matches the current state, and that
 * method sets CurrentState. Colliders add to Damage and lower Health, and the flinch and run paths
 * clear Damage once they react. Movement to cover goes through the AITraversal passed in by
 * AITraversalObject, which must be set before Run, Flinch or FlinchWhileRun.
 */
using UnityEngine;

public class SpearerBehaviours : AIBehaviours  {

    public float m_DamageBeforeCoverSwitch;
    public float m_TimeBetweenArrows;
    public float m_TimeToSpendInCrouch;
    public float m_NumAttacksBeforeCrouch;

    private float m_Health;                
    private float m_MoveSpeed;              
 
    private float m_TimeInCrouch;         

    /// <summary>
    /// Pending damage since the last reaction, kept apart from Health: it grows with each hit and
    /// is zeroed by Flinch and Run.
    /// </summary>
    private float m_Damage;
    private int m_NumAttacks;

    private SpearmenStates m_CurrentState;

    AITraversal m_Traversal;

    // Accessors and Mutators

    public float Health
    {
        get
        {
            return m_Health;
        }
        set
        {
            m_Health = value;
        }
    }

    public float MoveSpeed
    {
        get
        {
            return m_MoveSpeed;
        }
        set
        {
            m_MoveSpeed = value;
        }
    }

    public float Damage
    {
        get
        {
            return (m_Damage);
        }
        set
        {
            m_Damage = value;
        }
    }
    public int TimesAttacked
    {
        get
        {
            return m_NumAttacks;
        }
        set
        {
            m_NumAttacks = value;
        }
    }

    public SpearmenStates CurrentState
    {
        get
        {
            return m_CurrentState;
        }
        set
        {
            m_CurrentState = value;
        }
    }

    public AITraversal AITraversalObject
    {
        set
        {
            m_Traversal = value;
        }
    }


    // Behaviours

    public override void StandUp()
    {
        // Pending damage wins over the attack count, so a hit spearman flinches before he
        // crouches. With m_NumAttacksBeforeCrouch at 3, the third finished shot sends him to
        // crouch and resets the count.
        if (m_Damage > 0.0f)
        {
            m_CurrentState = SpearmenStates.SP_Flinch;
        }

        else if (m_NumAttacks >= m_NumAttacksBeforeCrouch)
        {
            m_NumAttacks = 0;
            m_CurrentState = SpearmenStates.SP_Crouch;
        }

        else
        {
            m_CurrentState = SpearmenStates.SP_Shoot;
        }
    }

    public override void FlinchWhileRun()
    {
        m_Traversal.resumeCurrentTraversal();
        m_CurrentState = SpearmenStates.SP_Run;
    }

    public override void Flinch()
    {
        // Damage at the threshold sends the unit to cover; either way the flinch clears it.
        if (m_Damage >= m_DamageBeforeCoverSwitch)
        {
            // With a threshold of 100, one body hit of 50 only leads back to Idle, but a second
            // hit during the flinch clip brings Damage to 100 and sends him to cover.
            m_Damage = 0.0f;
            m_Traversal.triggerMoveToCover(false);
            m_CurrentState = SpearmenStates.SP_Run;
        }

        else
        {
            m_CurrentState = SpearmenStates.SP_Idle;
            m_Damage = 0.0f;
        }

    }

    public override void Run()
    {
        if (m_Damage > 0.0f)
        {
            // A hit while running pauses the path, and FlinchWhileRun resumes it after the hit
            // clip.
            m_Traversal.pauseCurrentTraversal();
            m_CurrentState = SpearmenStates.SP_FlinchWhileRun;
            m_Damage = 0.0f;
        } 
        else if (m_Traversal.isNavMeshPathComplete())
        {
 
            m_CurrentState = SpearmenStates.SP_Idle;
        }
    }

    public override void Shoot()
    {
        m_CurrentState = SpearmenStates.SP_Idle;
    }

    public override void GetUp()
    {
        m_CurrentState = SpearmenStates.SP_Idle;
    }

    public override void Crouch()
    {

        // The test is strictly greater, so with a crouch time of 0 the first call only adds the
        // frame time and the second call gets up.
        if (m_TimeInCrouch > m_TimeToSpendInCrouch)
        {
            m_CurrentState = SpearmenStates.SP_GetUp; 
            m_TimeInCrouch = 0.0f;
        }

        else
        {
            m_TimeInCrouch += Time.deltaTime;
        }

    }

    public override void Dead()
    {

    }


}
