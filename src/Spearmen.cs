/*
 * Drives one spearman. Start builds its SpearerBehaviours from AIAttributes and wires up the
 * AITraversal. On each unpaused frame, Update either plays out death or runs a state machine in
 * which the current state's clip plays once and the matching behaviour method picks the next state
 * when the clip ends. The first live frame sends the unit to cover and puts a spear in its hand,
 * and ShootArrow throws that spear at the player and discards it so the next spawn makes a fresh
 * one.
 */
using UnityEngine;

public class Spearmen : MonoBehaviour {

    public Material m_NonArmoredMaterial;
    public Material m_ArmoredMaterial;
    public Texture m_HealthBarFrame;
    public Texture m_HealthBarFill;
    public GameObject m_ArrowObject;
    private GameObject m_CurrentArrow;

    /// <summary>
    /// Seconds alive on unpaused frames; zero marks the first live frame.
    /// </summary>
    private float m_LifeTime;

    /// <summary>
    /// Heading to the player in degrees, measured from +x toward +z on the ground plane.
    /// </summary>
    private float m_LookAt;                      

    public AIAttributes m_Attributes;
    public SpearerBehaviours m_Behaviours;

    AITraversal m_Traversal;

    AIUnitProperties m_UnitProperties;
    private bool m_IsTowerUnit;

    GameObject m_PlayerObject;

    /// <summary>
    /// Latch for one-shot clips: it is set when a clip starts and cleared when the behaviour runs
    /// at the clip's end, so the clip is not restarted while it plays.
    /// </summary>
    bool m_AnimCalled;

    GameObject m_DistanceObject;

    private bool m_IsArmored;

    public AudioClip m_DeathSound;
    public GameObject m_EconomyVisual;
    
    public AIUnitProperties UnitProperties
    {
        get
        {
            return(m_UnitProperties);
        }
        set
        {
            m_UnitProperties = value;
        }
    }

    /// <summary>
    /// Tower units get no crouch pause and skip the crouch clip; Start reads this flag, so it must
    /// be set before Start runs.
    /// </summary>
    public bool SetTowerUnit
    {
        get
        {
            return(m_IsTowerUnit);
        }
        set
        {
            m_IsTowerUnit = value;
        }
    }

    public bool IsArmored
    {
        get
        {
            return m_IsArmored;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Behaviours are created here, so the colliders can use m_Behaviours only after Start has
        // run.
        m_Behaviours = new SpearerBehaviours();
        m_Traversal = gameObject.GetComponent<AITraversal>();
        m_Traversal.MoveSpeed = m_Attributes.m_MoveSpeed;
        m_Behaviours.AITraversalObject = m_Traversal;

        m_Behaviours.CurrentState = SpearmenStates.SP_Idle;
        m_Behaviours.Health = m_Attributes.m_MaxHealth;
        m_Behaviours.MoveSpeed = m_Attributes.m_MoveSpeed;
        m_Behaviours.m_DamageBeforeCoverSwitch = m_Attributes.m_DamageBeforeCoverSwitch;
        m_Behaviours.m_TimeBetweenArrows = m_Attributes.m_TimeBetweenArrows;
        m_Behaviours.m_TimeToSpendInCrouch = m_Attributes.m_TimeToSpendInCrouch;
        m_Behaviours.m_NumAttacksBeforeCrouch = m_Attributes.m_NumAttacksBeforeCrouch;

        if (m_IsTowerUnit)
        {
            m_Behaviours.m_TimeToSpendInCrouch = 0.0f;
        }

        m_PlayerObject = GameObject.FindGameObjectWithTag("Player");
        m_DistanceObject = GameObject.FindGameObjectWithTag("SpearmenDistance");

        m_Traversal.MinVector = m_DistanceObject.GetComponent<DistanceTool>().startPoint;
        m_Traversal.MaxVector = m_DistanceObject.GetComponent<DistanceTool>().endPoint;

        m_LifeTime = 0.0f;
        m_LookAt = 0.0f;

        m_AnimCalled = false;
    }   

    // Called once per frame
    void Update()
    {
        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }

        // Unarmored units hide an active helmet child. GetComponentInChildren finds only active
        // children, so once hidden the helmet is not found again.
        if (!m_IsArmored && gameObject.GetComponentInChildren<Helmets>() != null)
        {
            gameObject.GetComponentInChildren<Helmets>().gameObject.SetActive(false);
        }

        // check if dead
        if (isDead() == true)
        {
 
            // The kill is recorded when the death clip is within one second of its end. Destroying
            // AIHealth there keeps the health bar up until then and stops the kill from being
            // counted again on later frames; armored units count under their own type.
            if (animation["AR_Death"].time >= animation["AR_Death"].length - 1.0f)
            {
				if (gameObject.GetComponent<AIHealth>() != null)
				{
                   Destroy(gameObject.GetComponent<AIHealth>()); // don't remove health bar untill guy lies down
                   if (!m_IsArmored)
                       GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_Spearmen);
                   else
                       GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_SpearmenArmored);
				}
            }

            m_Behaviours.CurrentState = SpearmenStates.SP_Dead;
            m_Behaviours.Dead();

            animation.CrossFade("AR_Death");

        }

        else
        {


            // Every live spearman is expected to have AIHealth, which gets his max and current
            // health each frame.
            gameObject.GetComponent<AIHealth>().PlayerMaxHealth = m_Attributes.m_MaxHealth;
            gameObject.GetComponent<AIHealth>().PlayerHealth = m_Behaviours.Health;
            // Example: a player straight along +x gives atan2(0, d) = 0 and a yaw of 90, facing
            // +x; a player along +z gives 90 degrees and a yaw of 0, facing +z. 57.29578 converts
            // radians to degrees.
            m_LookAt = Mathf.Atan2((m_PlayerObject.transform.position.z - gameObject.transform.position.z), (m_PlayerObject.transform.position.x - gameObject.transform.position.x)) * 57.29578f;

            // Only the first live frame has m_LifeTime at exactly zero, since each unpaused live
            // frame adds the frame time below.
            if (m_LifeTime == 0.0f)
            {
                m_Traversal.triggerMoveToCover(true);
                m_Behaviours.CurrentState = SpearmenStates.SP_Run;
				SpawnWeapon();
            }

            else
            {
            
                switch (m_Behaviours.CurrentState)
                {
                    case SpearmenStates.SP_Idle:
                        gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, (90.0f - m_LookAt), gameObject.transform.eulerAngles.z);
                        m_Behaviours.StandUp();
                        animation.CrossFade("SP_Idle");
                        break;

                    case SpearmenStates.SP_Crouch:
                        m_Behaviours.Crouch();
                        if (!m_IsTowerUnit)
                        {
                            animation.CrossFade("SP_Crouch");
                        }

                        break;

                    case SpearmenStates.SP_GetUp:
                        // Each clip-driven state starts its clip once. When the clip's time comes
                        // within 0.01 s of its length, the state calls its behaviour and clears
                        // the latch so the next state can start its own clip.
                        if (!animation.IsPlaying("SP_GetUp") && !m_AnimCalled)
                        {
                            m_AnimCalled = true;
                            animation.CrossFade("SP_GetUp");
                        }
                        else if (animation["SP_GetUp"].time >= (animation["SP_GetUp"].length - 0.01f))
                        {
                            m_Behaviours.GetUp();
                            m_AnimCalled = false;
                        }

                        break;


                    // Hits while running and while standing share the SP_GetHit clip but resume
                    // differently: FlinchWhileRun continues the path, and Flinch idles or heads
                    // for cover.
                    case SpearmenStates.SP_FlinchWhileRun:
                        if (!animation.IsPlaying("SP_GetHit") && !m_AnimCalled)
                        {
                            m_AnimCalled = true;
                            animation.CrossFade("SP_GetHit");
                        }
                        else if (animation["SP_GetHit"].time >= (animation["SP_GetHit"].length - 0.01f))
                        {
                            m_Behaviours.FlinchWhileRun();
                            m_AnimCalled = false;
                        }

                        break;

                    case SpearmenStates.SP_Flinch:
                        if (!animation.IsPlaying("SP_GetHit") && !m_AnimCalled)
                        {
                            m_AnimCalled = true;
                            animation.CrossFade("SP_GetHit");
                        }
                        else if (animation["SP_GetHit"].time >= (animation["SP_GetHit"].length - 0.01f))
                        {
                            m_Behaviours.Flinch();
                            m_AnimCalled = false;
                        }

                        break;


                    case SpearmenStates.SP_Run:
                        m_Behaviours.Run();
                        animation.CrossFade("SP_Run");
                        break;

                    case SpearmenStates.SP_Shoot:

                        gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, (90.0f - m_LookAt), gameObject.transform.eulerAngles.z);

                        if (!animation.IsPlaying("SP_Shoot") && !m_AnimCalled)
                        {
                            m_AnimCalled = true;
                            animation.CrossFade("SP_Shoot");
                        }
                        else if (animation["SP_Shoot"].time >= (animation["SP_Shoot"].length - 0.01f))
                        {
                            m_Behaviours.Shoot();
                            // Each finished shoot clip counts as one attack toward
                            // m_NumAttacksBeforeCrouch.
                            m_Behaviours.TimesAttacked++;
                            m_AnimCalled = false;
                        }

                        break;

                    default:
                        m_Behaviours.CurrentState = SpearmenStates.SP_Idle;
                        break;
                }
            }

            m_LifeTime += Time.deltaTime;
        }
    }

    public bool isDead()
    {
        if (m_Behaviours.Health <= 0.0f)
        {
            return true;
        }

        return false;
    }

    public void ReduceHealth(float amountToReduceBy)
    {
        m_Behaviours.Health -= amountToReduceBy;
    }

    public void SpawnWeapon()
    {
        SpawnArrow();
    }

    void SpawnArrow()
    {
        if (m_CurrentArrow == null)
        {
            m_CurrentArrow = (GameObject)Object.Instantiate(m_ArrowObject, transform.position, Quaternion.identity);

            // The spear hangs from the SpearNode bone under the right hand, and every named child
            // on this path has to exist.
            Transform SpearmenBoneTransform = gameObject.transform.FindChild("Root").FindChild("Chr_Root_J").FindChild("Spine_01_J").FindChild("Spine_02_J").FindChild("Spine_03_J").FindChild("R_Clavicle_J").FindChild("R_Shoulder_J").FindChild("R_Elbow_J").FindChild("R_Wrist_J").FindChild("R_Middle_01_J").FindChild("SpearNode");
            m_CurrentArrow.transform.parent = SpearmenBoneTransform;

            m_CurrentArrow.transform.localPosition = Vector3.zero;
            m_CurrentArrow.transform.localRotation = Quaternion.identity;

            // It is tagged AIWeapon instead of Weapon, so the head and body colliders, which react
            // only to Weapon, ignore the spearman's own spear.
            m_CurrentArrow.tag = "AIWeapon";
        }
    }

    public void Shoot()
    {
        ShootArrow();
    }

    void ShootArrow()
    {
        if (m_CurrentArrow == null)
        {
            SpawnArrow();
        }

        
        m_CurrentArrow.GetComponent<HL_Projectile>().LaunchProjectileToward(m_PlayerObject.transform.FindChild("Root_J").gameObject);
        


        // Destroying the held spear after the launch leaves m_CurrentArrow null on later frames,
        // so the next throw spawns a new one.
        Destroy(m_CurrentArrow);
        m_Behaviours.TimesAttacked++;
    }

    public void KillUnit()
    {
        DestroySelf();
    }

    void DestroySelf()
    {
        // The traversal point this unit used is marked available again before the unit is removed
        // two seconds later.
        m_Traversal.getCurrentTraversalPoint().GetComponent<TraversalTrigger>().IsAvailable = true;

        Destroy(gameObject, 2.0f);

    }

    public void SetArmorForUnit()
    {
        transform.FindChild("AxeMan").GetComponent<SkinnedMeshRenderer>().material = m_ArmoredMaterial;
        m_IsArmored = true;
        // Passing true lets the search find the helmet while it is hidden, and the first helmet
        // found is shown.
        gameObject.GetComponentsInChildren<Helmets>(true)[0].gameObject.SetActive(true);
    }



}
