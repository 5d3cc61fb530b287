using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;



/// <summary>
/// Drives the hero from one per-frame state machine. Update applies gravity, reads input, advances
/// the current state and then moves the CharacterController. ChangePlayerState is the only path
/// that changes state, except the non-particle rain of arrows, which sets Aim directly when it
/// finishes.
/// </summary>
public class NORVAVOController : MonoBehaviour {
	
	
	public enum CharacterState { NoState, Aim, Shoot, RunLeft, RunRight, Crouch, GetUp, SupportCatapult, SupportRainofArrows, RapidFire, GetHit, Victory, Defeated, IntroRun }
	
	// If leaning/running to a cover point, need to know the animation associated with the cover point -- Lean transition... This data to be stored in the cover point
	private CoverTrigger1.CPtsTraversalAnims _currTravesalAnim;

	
	public float AimControlSpeed = 2.0f;
	
	private float Gravity = 9.81f;
	
	/// <summary>
	/// Left public so it shows in the inspector. Other code should still change it through
	/// ChangePlayerState so the animation, HUD and bow changes happen together.
	/// </summary>
	public CharacterState _characterState;
	//Used to queue up messages
	private CharacterState _nextStateOnQ = CharacterState.NoState;
	//Keeps track of prev Character State
	private CharacterState _prevCharState;
	
	// Processed each frame
	private CollisionFlags collisionFlags;
	
	// The algorithm presented here is lifted from CharacterMotor.js with generous amounts of plagarism. :)
	// verticalSpeed stores the upwards motion of the character (gravity may reduce it to zero).  moveSpeed
	// stores the horizontal speed of the character.
	private float verticalSpeed = 0.0f;
	/// <summary>
	/// Eased towards walkSpeed while running. It is forced to 0 in Aim and Crouch so the controller
	/// stops.
	/// </summary>
	private float moveSpeed = 0.0f;
	
    // Player Following the Cover pt
	private Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// Overwritten by PlayerMovement for each traversal, so this starting value only lasts until
	/// the first run.
	/// </summary>
	private float walkSpeed = 5.0f;
	
	// Arrows
	public Transform Arrow;
	
	// Bow
	public Transform BowAttachPt;
	public Transform ArrowAttachPt;
	public Transform BowSpawned;
	
	// Spawned Arrow
	Transform ArrowSpawned;
	
	// Controller attached to player
	Transform _CrouchCamController;
	
	// Area Marker for Catapult
	public Transform _areaMarkerModel;
	private Transform _areaMarker;
	
	// Running animation left or right
	private int runLeftOrRight = 0;
	
	// Mouse touch down
	bool _mouseDown = false;
	
	// Cover Pts
	public Transform Cover1;
	public Transform Cover2;
	public Transform Cover3;
	public Transform Cover4;
	public Transform Cover5;
	public Transform Cover6;

    //Victory Audio
    public AudioClip m_VictoryAudio;

    //Support call audio
    private AudioClip m_ROA_Audio;
    public void PlayROA_Audio()
    {
        if(m_ROA_Audio != null)
            InGameAudioManager.Get().PlayAudioOnGameObject(this.gameObject, m_ROA_Audio, false);
    }
    public Transform CurrentCoverPoint()
    {
        return _currCoverPt;
    }
    

	
	// Current Cover Point
	Transform _currCoverPt;
	
	//Camera Controller
	NORVAVOCameraController _camController;
	
	/// <summary>
	/// Not read or written by the code shown here.
	/// </summary>
	int _distToNxtCPt;
	
	// Zoom mode
	bool _zoomIn;
	
	// Player holds an arrow ready to shoot
	bool _arrowInHand;
	
	// Arrow type change approval
	bool _approval;
	
	// HUD object
	GameObject _HUD;
	
	// Distance to the cover point being run to, from the previous frame
	float _prevCoverPtDist;

	////////////////////////////////////////////////////////////////////////////////////
	
	void OnEnable () {
// Don't sleep during level
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	/// <summary>
	/// Gives the screen back its normal sleep setting while the hero is disabled, matching
	/// OnEnable.
	/// </summary>
	void OnDisable ()
	{
// Restore Sleep Timeout
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	
	
	//////////////////////////////////////////////////////////////////////////////////
	DamageType m_DamageType;
	three3dHud m_three3dHudScriptRef;
	/// <summary>
	/// Runs before Start. It spawns the first arrow, the target guider and the catapult, so
	/// everything that needs ArrowSpawned or _catapult must come after this point.
	/// </summary>
	void Awake () {

        m_ROA_Audio = Resources.Load("Bow_SupportCall") as AudioClip;

		m_DamageType = DamageType.eDT_Min;
		_camController = GetComponent<NORVAVOCameraController>();
		// Seeds a forward direction so the first Move call has a valid vector before any traversal
		// sets one.
		moveDirection = transform.TransformDirection(Vector3.forward);
		
		// Initialize Bow
		ArrowSpawned = Instantiate(Arrow, new Vector3(0,0,0), transform.rotation) as Transform;
		ArrowSpawned.parent = ArrowAttachPt;
		ArrowSpawned.localPosition = new Vector3(0, 0, 0);
		
		// The arrow spawned just above is already in hand, so Aim does not spawn a second one on
		// its first frame.
		_arrowInHand = true;
		
		// Places the hero behind Cover3 so the intro run has distance to cover. The offset is
		// (0.2, 0, -1) × 7 = (1.4, 0, -7) from the cover point.
		if(Cover3 != null){
			//initial position of player when first run sequence starts
			Vector3 startPosition = Cover3.position;
			startPosition += new Vector3(0.2f, 0.0f, -1.0f) * 7.0f;
			transform.position = startPosition;
		}
		
		//need to have something to target at all times
		_CrouchCamController = Instantiate(ArrowSpawned.GetComponent<HL_Arrow>().TargetGuider, 
		                                             transform.position, transform.rotation) as Transform;
		
		// Position of catapult
		Vector3 catapultPosition = new Vector3(transform.position.x, transform.position.y + 5.0f, transform.position.z - 5.0f);
		// The catapult is created once here and reused for every catapult call; only the area
		// marker is destroyed after each throw.
		_catapult = Instantiate(_catapultPrefab, catapultPosition, transform.rotation) as Transform;
		
		_HUD = GameObject.FindGameObjectWithTag("HUD");
		
		
		////////////////////////////////////////////////////////
		
		switch(PlayerPrefs.GetInt("healthUpgrade", 0))
		{
		// The upgrade levels are cumulative. Each level enables every armour piece of the lower
		// levels plus its own. A value outside 0–3 shows no armour.
		case 0:
			break;
		case 1:
			transform.FindChild("Geometry").FindChild("Lt_hand_Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
			transform.FindChild("Geometry").FindChild("Rt_hand_Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
			break;
		case 2:
			transform.FindChild("Geometry").FindChild("Lt_hand_Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
			transform.FindChild("Geometry").FindChild("Rt_hand_Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
			transform.FindChild("Geometry").FindChild("Lt_leg_Armour").GetComponent<SkinnedMeshRenderer>().enabled = true;
			transform.FindChild("Geometry").FindChild("Rt_leg_Armour").GetComponent<SkinnedMeshRenderer>().enabled = true;
			break;
		case 3:
			transform.FindChild("Geometry").FindChild("Lt_hand_Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
			transform.FindChild("Geometry").FindChild("Rt_hand_Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
			transform.FindChild("Geometry").FindChild("Lt_leg_Armour").GetComponent<SkinnedMeshRenderer>().enabled = true;
			transform.FindChild("Geometry").FindChild("Rt_leg_Armour").GetComponent<SkinnedMeshRenderer>().enabled = true;
			transform.FindChild("Geometry").FindChild("Lt_hand_Armour2").GetComponent<SkinnedMeshRenderer>().enabled = true;
			transform.FindChild("Geometry").FindChild("Rt_hand_Armour2").GetComponent<SkinnedMeshRenderer>().enabled = true;
			transform.FindChild("Geometry").FindChild("Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
			break;
		}
		
		// Exactly one of the two bow meshes stays active. A missing key reads as 0 and gives the
		// basic bow.
		if (PlayerPrefs.GetInt("bowUpgrade") == 1) {
			BowSpawned.FindChild("Bow1").gameObject.SetActive(false);
			BowSpawned.FindChild("Bow2").gameObject.SetActive(true);
		} else {
			BowSpawned.FindChild("Bow1").gameObject.SetActive(true);
			BowSpawned.FindChild("Bow2").gameObject.SetActive(false);
		}
			
			
	}
	
	/// <summary>
	/// Resets the rain-of-arrows counters and switches off every tagged rain particle system, so
	/// emission only starts when the skill runs.
	/// </summary>
	void Start()	{
		
		m_CurrentArrowFromRain 	   = 0;
		m_CurrentKilledUnit		   = 0;
		m_ElapsedSinceLastArrow_ROA = 0.0f;
		m_ROAAnimationComplete      = false;
		m_ROAEmissionBegun 	 		= false;

//		Get reference to Particle System and turn it off
		m_RainOfArrowsParticleObjects = GameObject.FindGameObjectsWithTag("ROA_Tag");
		for (int i = 0; i < m_RainOfArrowsParticleObjects.Length; i++)
		{
			m_RainOfArrowsParticleObjects[i].particleSystem.enableEmission = false;
			
		}
		
		GameObject ui_camera = GameObject.FindGameObjectWithTag("UIHealthCam");
		
        // Without a UI camera, m_three3dHudScriptRef stays null, and DefeatedAnimationCompleted
        // depends on it.
        if (ui_camera!=null)
        {
        	m_three3dHudScriptRef = ui_camera.transform.GetComponent<three3dHud>();
 
	        if (three3dHud.staticInGameUI != null)
	        {
	            // hide the in-game UI (such as health, corner slashes) until the intro is done
	            three3dHud.staticInGameUI.SetActive(false);
	        }
        }
        
        // The crosshair stays hidden through the intro run. It is shown again when the hero first
        // enters Aim.
        GameObject.FindGameObjectWithTag("HUD").SendMessage("CrosshairEnable", false);
		
	}
	
	public float m_DamageFromArrows;
	public float m_DamageFromAxes;
	public float m_DamageFromSpears;
	// Catapult damage
	public float m_DamageFromBombs; 
	public float m_DamageFromCatapults;





	//Rain of Arrow Skill
	public GameObject m_RainOfArrowsLaunchParticlePrefab;	
	private GameObject m_RainOfArrowsLaunchParticle;
	/// <summary>
	/// Chooses how the rain of arrows is done. False spawns m_NumberOfArrows prefab arrows, one per
	/// frame. True turns on the tagged particle systems for m_TimeForRainOfArrows seconds.
	/// </summary>
	public bool m_ParticleMethod = false;
	
	private GameObject[] m_RainOfArrowsParticleObjects;	// Reference to Particle System
	/// <summary>
	/// Only used by the particle method. Units are killed once this many seconds have passed, and
	/// the skill closes 0.5 s later.
	/// </summary>
	public float m_TimeForRainOfArrows		      = 0.0f;
	
	/// <summary>
	/// Seconds to wait after the rain-of-arrows animation before the rain itself begins.
	/// </summary>
	public float m_DelayAfterROAAnimation		  = 0.0f;
	
	
	public GameObject m_RainOfArrowsPrefab		  = null; // Prefab to instantiate
	public int 		  m_NumberOfArrows		 	  = 0; 	 // Number of arrows in a rain of arrows
	private GameObject[] m_UnitsToKill		  	  = null; // Dynamically populated array with AI enemies
	private int		  m_CurrentKilledUnit		  = 0;	 // Current unit that gets arrow in array
	private int		  m_CurrentArrowFromRain	  = 0;	 // Number of arrows cycled through the array
	
	
	private float	  m_ElapsedSinceLastArrow_ROA = 0.0f;
	private bool	  m_ROAAnimationComplete 	  = false;
	/// <summary>
	/// Set by the ROAAinmCompletedEvent animation event, separately from m_ROAAnimationComplete,
	/// which is set by the ROAAnimComplete event.
	/// </summary>
	private bool	  m_ROAAnimationComplete2 	  = false;
	private float 	  m_ElapsedAfterROAAnimation  = 0.0f;
	
	/// <summary>
	/// Makes sure the particle emission is switched on only once for each use of the skill.
	/// </summary>
	private bool	  m_ROAEmissionBegun		  = false;
	

	
	
	public float ElapsedAfterRainOfArrowsAnimation
	{
		get { return m_ElapsedAfterROAAnimation; }
	}
	
	public float DelayAfterRainOfArrowsAnimation
	{
		get { return m_DelayAfterROAAnimation; }
	}
	
	public bool RainOfArrowsAnimationComplete
	{
		get { return m_ROAAnimationComplete; }
	}
	
	public bool RainOfArrowsAnimationComplete2
	{
		get { return m_ROAAnimationComplete2; }
	}
	
	
	private GameObject m_AdMobListener;
	private GameObject m_AdMobManager;
	
	public float Health // get player health
	{
		get { return healthControl.health; }
	}



	/// <summary>
	/// Order matters. Pausing gives the screen its sleep setting back and skips the frame. A zero
	/// timeScale also skips the frame. Death overrides all other states. After that come gravity,
	/// input, state updates, the move and finally bow rotation.
	/// </summary>
	void Update () {
		
		if(GameStateManager.GetInstance().IsGamePaused() == true)
		{
			if(Screen.sleepTimeout != SleepTimeout.SystemSetting)
			{
				Screen.sleepTimeout = SleepTimeout.SystemSetting;
			}
			return;
		}
		else
		{
			if(Screen.sleepTimeout != SleepTimeout.NeverSleep)
			{
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
			}
		}
		// Guards against frames that run while time is stopped outside the pause flag. Without it
		// the state timers and Lerps below would run on a zero delta.
		if(Time.timeScale == 0.0f)
		{		
			return;
		}

	    

		
		// Requested every frame while dead. ChangePlayerState only acts from Aim or GetHit, or from
		// Crouch by way of GetUp, so other states keep their current action until they return to Aim.
		if(IsDead())
		{
			ChangePlayerState(CharacterState.Defeated);
		}
		else
		{
		    //start the intro run once the level has loaded
		    if(_characterState == CharacterState.NoState && _currCoverPt == null && Time.timeSinceLevelLoad > 1.0f)
			{
				ChangePlayerState(CharacterState.IntroRun);
			}
			
		    


			
			// Apply gravity
			ApplyGravity();
			
			// Process Inputs
			ProcessInput();
				
			// Update states of player
			UpdateStates();		
			
			// Moving the player around
			Vector3 mv = moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0);
			
			// Both the horizontal and vertical parts are speeds per second, so the whole vector is
			// scaled to this frame's time step.
			mv *= Time.deltaTime;
		    // Move the controller
			CharacterController controller = GetComponent<CharacterController>();
			// The returned flags are what IsGrounded reads on the next frame, so gravity always
			// reacts to the previous move.
			collisionFlags = controller.Move(mv);			
			
			//apply rotation to the arrow
			BowAndArrowRotation();
			
			//Health below 30% display red overlay
			if(healthControl.health < 30.0f)
			{
				_HUD.GetComponent<HUD>().DisplayDamageHUD(DamageType.eDT_ArrowDamage);
			}
		}
	}
	
	
	/// <summary>
	/// Runs after Update, so during the next Update GetPrevState returns the state held at the end
	/// of this frame.
	/// </summary>
	public void LateUpdate() {
		//dont update when game is paused

		if(GameStateManager.GetInstance().IsGamePaused() == true)
		{
			return;
		}
		
		// Skipped while paused, so the previous state is frozen across a pause.
		_prevCharState = _characterState;
	}//// lastUpdate
	
	
	//Start making the bow spawned rotate with the arrow, since arrow follows the camera
	void BowAndArrowRotation(){
		//check if user is aiming, set the rotation, need to account for bow/arrow offset
		if( (_characterState == CharacterState.Aim  || _characterState == CharacterState.Shoot || _characterState == CharacterState.RapidFire) )
		{
			//use camera rotation instead of transform
			Transform cameraTransform = Camera.main.transform;
			
			Quaternion q = Quaternion.identity;
			// Pitch and roll come from the camera and yaw from the body, so the nocked arrow
			// follows where the camera looks.
			q.eulerAngles = new Vector3(cameraTransform.rotation.eulerAngles.x,
			                            transform.rotation.eulerAngles.y,
			                            cameraTransform.rotation.eulerAngles.z);
			if(ArrowSpawned)
				ArrowSpawned.rotation = q;
		}
		
		//arrow rotates according to the attachment point, but needs to account for offset
		if(_characterState == CharacterState.SupportRainofArrows)
		{
	        //only once the arrow rotation has been enabled by the animation
	        if(ArrowSpawned && _ROAArrowRotation)
	        {
				Vector3 d = BowAttachPt.position - ArrowAttachPt.position;
			    Quaternion q = Quaternion.LookRotation(d);
			    // Eases towards the bow direction at 10 × deltaTime per frame instead of snapping,
			    // so the arrow does not jump when the event fires.
			    ArrowSpawned.rotation = Quaternion.Lerp(ArrowSpawned.rotation, q, Time.deltaTime * 10.0f);
			}
					
		}//end if
	
		
		// During the intro run the arrow snaps to the bow direction every frame so it looks drawn.
		if (_characterState == CharacterState.IntroRun) {
		
			//arrow spawned follow align the rotation with bow attach bone so that it looks drawn
			if (ArrowSpawned) {
				Vector3 d = BowAttachPt.position - ArrowAttachPt.position;	
			    Quaternion q = Quaternion.LookRotation(d);
				ArrowSpawned.rotation = q;
			}//end if
		}//end if
		
	}//end method
	
	
	///////////////////////// Damage Methods //////////////////////////
	
	//player is dead when health drops to zero or below
	public bool IsDead(){
		
		// Zero counts as dead, so damage that lands exactly on 0 health ends the level.
		if(healthControl.health <= 0.0f){
			return true;
		}
		//or return false
		return false; 
	}//endif
	
	
	
	
	///////////////////////// Gravity Methods /////////////////////////
	/*
	 * @" The controller works by simply updating the grounded point of the player with the gravity calculation
	 * 	  
	 *    *  Apply gravity if player is not on the ground
	 *    *  
	 * 
	 */
	
	void ApplyGravity () {
		
		// check if character controller is grounded
		if (IsGrounded ()) {
			//if grounded, do nothing
			verticalSpeed = 0.0f;
		} else {
			//add negative gravity to vercital speed
			verticalSpeed -= Gravity * Time.deltaTime;
		}

	}
	
	/// <summary>
	/// True only when the last Move reported contact under the controller.
	/// </summary>
	bool IsGrounded () {
		/* 
		 * CollisionFlags
		 * 	specifies which sides of controller was hit during the last CharacterController.Move call
		 * 
		 * MEMBERS:
		 *  Above - The collision occurred above the controller during the last move.
		 *  Sides - The collision occured on an sides of the controller during the last move.
		 *  None - No collision occurred during the last move.
		 * 	CollideBelow - The collision occurred below the controller during the last moved
		 * 
		 * */
		
		//bitwise and;
		return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}
	
	
	
	
	///////////////////////// Input Events /////////////////////////// 
	
	/*
	 * @"ProcessInput() tracks the mouse button and applies the per-state camera and rotation control:
	 * 
	 * 		* Aim, Shoot, GetUp, RapidFire, SupportCatapult -> the player follows the camera rotation
	 * 		* Crouch -> the player turns towards the cover point rotation
	 * 
	 */
	
	void ProcessInput() {
		
		// _mouseDown follows button 0 between press and release. It is not read anywhere in the
		// code shown here.
		if(Input.GetMouseButtonDown(0))
		{
			_mouseDown = true;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			_mouseDown = false;
		}
		
		//some animations have been removed, some like transitioning animations can be added if needed,
		//but as of now, its down left and down right
		switch(_characterState) {
			// Aiming states turn the body with the camera. Running, hit and rain-of-arrows states
			// leave rotation to their own code.
			case CharacterState.Aim :{
				CameraControl();
				break;
			}
			case CharacterState.Shoot:
				CameraControl();
				break;
			case CharacterState.RunLeft:
				break;
			case CharacterState.RunRight:
				break;
			case CharacterState.Crouch:
			{
				// In Crouch the body eases towards the cover point's facing while the target
				// guider still follows the camera. This needs _currCoverPt to be set, which is
				// only true once a cover point has been reached.
				transform.rotation = Quaternion.Lerp(transform.rotation, _currCoverPt.transform.rotation, 
						(5.0f*Time.deltaTime) ); 
				CameraControl();
				break;
			}
			case CharacterState.GetUp:
				CameraControl();
				break;
			case CharacterState.GetHit:
				break;
			case CharacterState.RapidFire:
				CameraControl();
				break;
			case CharacterState.SupportCatapult:
				CameraControl();
				break;
			case CharacterState.SupportRainofArrows:
				break;
			default:
				break;
		}//ens switch
	}//endmethod
	
	
	/// <summary>
	/// Puts the target guider on the hero and copies the camera's rotation into it. The body turns
	/// with it in every state except Crouch, which has its own facing.
	/// </summary>
	void CameraControl() {
	
		// 5 × deltaTime is roughly 8% of the way towards the target per frame at 60 fps.
		float ts = 5.0f * Time.deltaTime;
		_CrouchCamController.position = transform.position; //lockon to the character
		//use camera guider for rotation values only
		_CrouchCamController.rotation = Camera.main.transform.rotation;
		
		Quaternion q = new Quaternion(transform.rotation.x, _CrouchCamController.rotation.y, 
			                      transform.rotation.z, _CrouchCamController.rotation.w);
	    
		//apply rotation to character
		if (_characterState != CharacterState.Crouch) 
		{
			transform.rotation = Quaternion.Lerp(transform.rotation, q, ts); 
		}
	}
	
	/// <summary>
	/// Sets moveDirection, walkSpeed, the traversal animation and the facing for a run. It returns
	/// false, changing nothing, when there is no cover point in that direction (or no Cover3 for
	/// the intro). Callers only change state when it returns true.
	/// </summary>
	bool PlayerMovement(CharacterState state) {
 
		if(state == CharacterState.RunLeft)
		{
			if(_currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint != null)
			{
				Vector3 d = _currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint.position - transform.position;
				_currTravesalAnim = _currCoverPt.GetComponent<CoverTrigger1>()._AnimToPrevCPoint;
				// The default run speed. A cartwheel moves more slowly, and a cartwheel started
				// from Crouch becomes a slower trunk roll.
				walkSpeed = 9.0f;
				if(_currTravesalAnim.ToString() == "Cartwheel")
				{
					walkSpeed = 4.3f;
					
					// This checks the state held before the run starts, because ChangePlayerState
					// calls this before it assigns the new state.
					if(_characterState == CharacterState.Crouch)
					{
						// Leaving to the left uses the R roll, and leaving to the right (further
						// down) uses the L roll.
						_currTravesalAnim = CoverTrigger1.CPtsTraversalAnims.RajiniSwatTrunR;
						walkSpeed = 3.0f;
					}
				}
				moveDirection = new Vector3(d.x, 0, d.z);
				Quaternion q = Quaternion.LookRotation(moveDirection);
				//because camera is constantly following the player, hence rotation gets updated
				//for the traversal acrobatics, that messes up the rotation because the cam
				//is orbiting constantly
				if(_currTravesalAnim != CoverTrigger1.CPtsTraversalAnims.RajiniSwatTrunR)
					transform.rotation = q;
				else
				{
					//keep the cover point rotation
					transform.rotation = _currCoverPt.transform.rotation;
				}
				
				// Normalized so moveSpeed alone sets the ground speed.
				moveDirection = moveDirection.normalized;
				return true;
			} //endif
			return false;
		}
		else if(state == CharacterState.RunRight)
		{
			if(_currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint != null)
			{
				Vector3 d = _currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint.position - transform.position;
				_currTravesalAnim = _currCoverPt.GetComponent<CoverTrigger1>()._AnimToNextCPoint;
				walkSpeed = 9.0f;
				if(_currTravesalAnim.ToString() == "Cartwheel")
				{
					walkSpeed = 4.3f;
					if(_characterState == CharacterState.Crouch)
					{
						_currTravesalAnim = CoverTrigger1.CPtsTraversalAnims.RajiniSwatTrunL;
						walkSpeed = 3.0f;
					}
				}
				moveDirection = new Vector3(d.x, 0, d.z);
				Quaternion q = Quaternion.LookRotation(moveDirection);
				//because camera is constantly following the player, hence rotation gets updated
				//for the traversal acrobatics, that messes up the rotation because the cam
				//is orbiting constantly
				if(_currTravesalAnim != CoverTrigger1.CPtsTraversalAnims.RajiniSwatTrunL)
					transform.rotation = q;
				else
				{
					//keep the cover point rotation
					transform.rotation = _currCoverPt.transform.rotation;
				}
				
				moveDirection = moveDirection.normalized;
				return true;
			} //endif
			return false;	
		}
		else if(state == CharacterState.IntroRun)
		{
			// Unlike the cover runs, moveDirection is not normalized here. The speed is therefore
			// 0.5 × the remaining distance, so the intro run slows down as it nears Cover3.
			if(Cover3 != null)
			{
				Vector3 d = Cover3.position - transform.position;
				walkSpeed = 0.5f; //slow so that animation looks smooth and relaxed
				moveDirection = new Vector3(d.x, 0, d.z);
				Quaternion q = Quaternion.LookRotation(moveDirection);
				transform.rotation = q;
				return true;
			} //endif
			return false;	
		}
		return false;
	}
	
	
	
	
	///////////////////////////// States Update ///////////////////////////
	/*
	 * @" UpdateStates() is used to update the Character States, based on the character state currently set
	 * 
	 */
	void UpdateStates(){
		
		// Blend factor for the run speed and FOV, about 0.17 per frame at 60 fps.
		float ts = 10.0f * Time.deltaTime;
		
	    switch(_characterState) {
	        case CharacterState.Aim :
				// After a shot the arrow has left the hand, and re-entering Aim is what nocks the
				// next arrow.
				if(!_arrowInHand)
				{
					SpawnNewArrow();
				}
				moveSpeed = 0;
				break;
			case CharacterState.Shoot :
				break;
			case CharacterState.RunLeft :
				//set player move speed
				moveSpeed = Mathf.Lerp(moveSpeed, walkSpeed, ts); //a lerp is used to get a nice and even ramping up of the player's speed
				_zoomIn = false;
				DoubleCheckReach();
				break;
			case CharacterState.RunRight :
				_zoomIn = false;
				moveSpeed = Mathf.Lerp(moveSpeed, walkSpeed, ts);
				DoubleCheckReach();
			    break;
			case CharacterState.Crouch :
				//If player is crouched and zoomed in, go back to aim mode
				if(_zoomIn) {
					ChangePlayerState(CharacterState.Aim);
				}

				moveSpeed = 0;
				break;
			case CharacterState.GetUp :
				float yr = _CrouchCamController.rotation.y;
				Quaternion q = new Quaternion(transform.rotation.x, yr, 
				                              transform.rotation.z, transform.rotation.w);
				transform.rotation = Quaternion.Lerp(transform.rotation, q, 10.0f * Time.deltaTime);
				break;
			case CharacterState.GetHit :
			    // The hit reaction is started once. When it comes within 0.01 s of the clip end,
			    // Aim takes over.
			    if(!animation.IsPlaying("NORVAVO_GetHit_Shortened")){
					animation.CrossFade("NORVAVO_GetHit_Shortened",0.5f);
				} else if(animation["NORVAVO_GetHit_Shortened"].time >= (animation["NORVAVO_GetHit_Shortened"].length - 0.01f))
				{
					ChangePlayerState(CharacterState.Aim);
				}
				break;
			case CharacterState.RapidFire :
				// Time spent in rapid fire. SpawnNewArrow stops nocking fresh arrows once this
				// reaches 2 s.
				_tsRapidFireStarted += Time.deltaTime;
				break;
			case CharacterState.SupportCatapult :
			{
				// Until the boulder is thrown, the area marker is dropped onto the ground below
				// the chosen X/Z by a ray cast down from height 20, so it follows SetMarkerXZ.
				if(!_boulderThrown)
				{
					RaycastHit hit;
					if(Physics.Raycast(new Vector3(_markerX, 20.0f, _markerZ), Vector3.down, out hit))
					{
						if(_areaMarker != null) _areaMarker.position = hit.point;
					}
					/////////////////////
					// Tween the button
					
					_btnTweenVal += _btnTweenIncrementer;
					// The value moves 0.1 per frame and turns back past 1 and 0, so the button
					// scale pulses between about 5.3 and 6.4.
					if(_btnTweenVal > 1.0f) _btnTweenIncrementer = -0.1f;
					if(_btnTweenVal < 0.0f) _btnTweenIncrementer = 0.1f;
					
					three3dHud.staticCatapultButton.transform.localScale = new Vector3(5.3f + _btnTweenVal, 5.3f + _btnTweenVal, 5.3f + _btnTweenVal);
				}
				break;
			}//end intercase
			case CharacterState.SupportRainofArrows :
				// There are three phases. First the hero turns to face the cover point and
				// collects targets. When ROAAnimComplete fires, the delay is jumped past and a new
				// arrow is nocked. After that RainOfArrows runs every frame.
				if(m_ElapsedAfterROAAnimation > m_DelayAfterROAAnimation)
				{
					RainOfArrows();
				} 

				else
				{
					if(m_ROAAnimationComplete)
					{
						// Pushed past the threshold so the next frame goes straight into
						// RainOfArrows without waiting out the delay.
						m_ElapsedAfterROAAnimation = m_DelayAfterROAAnimation + 1.0f;
						SpawnNewArrow();
					}

					else
					{
						
						float yt = _currCoverPt.transform.rotation.y;
						Quaternion qt = new Quaternion(transform.rotation.x, yt, 
				                              transform.rotation.z, transform.rotation.w);
						transform.rotation = Quaternion.Lerp(transform.rotation, qt, 10.0f * Time.deltaTime);
						
						
						m_UnitsToKill = GameObject.FindGameObjectsWithTag("AIUnit");
					}//end if
				}//end else
				break;
			case CharacterState.Victory:
				AdMobIntegration.Get().HideBanner();
				// Stays at 0 until VictoryAnimationCompleted sets 0.1. The scorecard then unlocks
				// once it passes 1, about 0.9 s after the animation ends.
				if(_tsWinLose > 0.0f)
				{
					_tsWinLose += Time.deltaTime;
					if(_tsWinLose > 1.0f)
					{
						//finally show the scorecard screem
						GameObject hud = GameObject.FindGameObjectWithTag("HUD");
						hud.GetComponent<ScorecardScreen>().m_CanShowScorecard = true;
					}
				}
			break;
			case CharacterState.Defeated:
				AdMobIntegration.Get().HideBanner();
			break;
			
			case CharacterState.IntroRun:
				
				_zoomIn = false;
				moveSpeed = Mathf.Lerp(moveSpeed, walkSpeed, ts); //a lerp is used to get a nice and even ramping up of the player's speed
				DoubleCheckReach();
			break;
			default:
				break;
	    }
		
        // Zoom control
		if (_zoomIn) {
			// Zoomed FOV is 30 and normal FOV is 55. Both are blended, so a toggle takes several
			// frames to settle.
			Camera.main.fov = Mathf.Lerp(Camera.main.fov, 30.0f, ts);
		} else {
			Camera.main.fov = Mathf.Lerp(Camera.main.fov, 55.0f, ts);
		}
	}
	
	
	
	
	//////////////////////////// Skills /////////////////////////////////
	/*
	 * @" RainOfArrows()
	 * 
	 * 	*On Rain of Arrows state, player enters into the ROA state and spawns RainOfArrow Arrows, 
	 * 	 based on m_NumberOfArrows, or uses the particle systems when m_ParticleMethod is set. 
	 * 
	 * */
	void RainOfArrows()
	{
		// The spawn point uses fixed world X/Z, not positions relative to the hero; only the
		// height follows the hero.
		Vector3 arrowRainArea = new Vector3(0, gameObject.transform.position.y + 10.0f, -30.0f);
		   
		if(m_ParticleMethod == false)
		{
			// After each spawn the timer is set to 0.001, so the next frame only counts it down.
			// Arrows therefore come out about every other frame.
			if(m_ElapsedSinceLastArrow_ROA <= 0.0f)
			{
				if(m_CurrentArrowFromRain < m_NumberOfArrows)
				{
					
					GameObject arrow = Instantiate(m_RainOfArrowsPrefab, 
					                          arrowRainArea, 
					                          Quaternion.identity) as GameObject;
					
					arrow.transform.rotation = transform.rotation;
					
					// Targets are spread at random over a fixed 20 × 10 area centred on world X/Z
					// 0, at the hero's height.
					Vector3 PointA = new Vector3(-10.0f, transform.position.y,  5.0f);
					Vector3 PointB = new Vector3(-10.0f, transform.position.y, -5.0f);
					Vector3 PointC = new Vector3( 10.0f, transform.position.y,  5.0f);
					Vector3 PointD = new Vector3( 10.0f, transform.position.y, -5.0f);
					
					Vector3 ArrowTarget = new Vector3(UnityEngine.Random.Range(PointA.x, PointC.x), 
					                                  					 transform.position.y, 
					                                  UnityEngine.Random.Range(PointA.z, PointB.z));
					
					arrow.GetComponent<RainOfArrows_Arrow>().SetDestination(ArrowTarget);
					m_CurrentArrowFromRain++;
					
					m_ElapsedSinceLastArrow_ROA = 0.001f;
					
				} 
				else
				{			
					m_CurrentArrowFromRain = 0;
					// Set directly, not through ChangePlayerState, so none of the Aim HUD changes
					// run when the prefab method ends.
					_characterState = CharacterState.Aim;
					
					m_ElapsedSinceLastArrow_ROA = 0.0f;
					
				
					GameObject[] units1 = GameObject.FindGameObjectsWithTag("AIUnit");
				foreach(GameObject unit1 in units1)
				{
					// A very large damage value so every tagged unit dies however much health it
					// has.
					unit1.SendMessage("ReduceHealth", 100000.0f);
				}
				}//end if
				
			} else
			{
				m_ElapsedSinceLastArrow_ROA -= Time.deltaTime;
			}//end if
		}
		
		///////
		//particle system method
		else
		{
			
			//reset values...
			if(m_ROAEmissionBegun == false)
			{
				for (int i = 0; i < m_RainOfArrowsParticleObjects.Length; i++)
				{
					m_RainOfArrowsParticleObjects[i].particleSystem.enableEmission = true;
					
				}
				m_ROAEmissionBegun = true;
				
			}
			
			
			// The kill happens at m_TimeForRainOfArrows, and everything is reset 0.5 s later so
			// the particles can finish before the state returns to Aim.
			if(m_ElapsedSinceLastArrow_ROA > m_TimeForRainOfArrows + 0.5f)
			{
				
				
				
				for (int i = 0; i < m_RainOfArrowsParticleObjects.Length; i++)
				{
					//disable again, ready for next use
					m_RainOfArrowsParticleObjects[i].particleSystem.enableEmission = false;
					
				}
				
				
				//clean up
				m_ROAAnimationComplete    = false;
				m_ROAAnimationComplete2   = false;
				m_ROAEmissionBegun 	      = false;
				// Clearing m_JustOnce allows the kill step to run again on the next use of the
				// skill.
				m_JustOnce 				  = false;
				
				GameObject.FindGameObjectWithTag ( "HUD" ).SendMessage ( "CrosshairEnable", true );
				
				//after duration of the event, then the ROA animation ends
				SendMessage("ChangePlayerState", CharacterState.Aim);
				//reset the cover btn in order for it to be toggled
				GameObject ui_camera = GameObject.FindGameObjectWithTag("UIHealthCam");
				ui_camera.SendMessage ("ResetCoverBtnAfterROA");
				m_ElapsedAfterROAAnimation  = 0.0f;
				
				// This determines the kind of bonus
				if ( m_CurrentKilledUnit > 3 )
				{
					_HUD.GetComponent<StatTracker> ().AddBonus ( BonusType.eBT_MultiKill );
				} else if ( m_CurrentKilledUnit > 2 )
				{
					_HUD.GetComponent<StatTracker> ().AddBonus ( BonusType.eBT_TripleKill );
				} else if ( m_CurrentKilledUnit > 1 )
				{
					_HUD.GetComponent<StatTracker> ().AddBonus ( BonusType.eBT_DoubleKill );
				}//end - determine bonus

				
				m_ElapsedSinceLastArrow_ROA = 0.0f;
				m_CurrentKilledUnit 		= 0;
				
			} 
			
			else if(m_ElapsedSinceLastArrow_ROA >= m_TimeForRainOfArrows && !m_JustOnce)
			{
				// Latched so the kill message goes out only once, even though this branch stays
				// true for the next 0.5 s.
				m_JustOnce = true;
				m_UnitsToKill = GameObject.FindGameObjectsWithTag("AIUnit");
				
				foreach (GameObject unit in m_UnitsToKill)
				{
					unit.SendMessage("ReduceHealth", 100000.0f);
					m_CurrentKilledUnit++;
				}
				
			}
			
			m_ElapsedSinceLastArrow_ROA += Time.deltaTime;
		}
	}//endmethod
	
	
	
	///////////////////////////// Damage and Death /////////////////////////////
	
	public void ApplyDamage(Collider hit){
		
		//the player cannot be shot when in catapult mode and when in cover transition mode
		if( (GetState() != CharacterState.SupportCatapult) && 
			(GetState() != CharacterState.SupportRainofArrows) &&
			(_characterState != CharacterState.RunLeft) && 
			(_characterState != CharacterState.RunRight)	)
		{
			m_DamageType = DamageType.eDT_Min;
			
			// Only colliders tagged AIWeapon hurt the hero. The object name picks the damage:
			// names with "Axe" or "Spear" get their own values, and anything else counts as an
			// arrow.
			if(hit.gameObject.tag == "AIWeapon"){
				
                    //CAN CHECK FOR MORE THAN ARROW TYPE BY CHECKING ITEM NAME,
                    //BUT THESE ARE ENEMY AI WEPONS, SO YOU ONLY NEED TO CHECK
                    //FEW

					if(hit.gameObject.name.Contains("Axe"))
					{
						m_DamageType = DamageType.eDT_AxeDamage;
						healthControl.health -= m_DamageFromAxes;
						_camController.CameraRumble(0.05f, 0.005f);
						_HUD.GetComponent<HUD>().DisplayDamageHUD(m_DamageType);
					}
					else if(hit.gameObject.name.Contains("Spear"))
					{
						m_DamageType = DamageType.eDT_SpearDamage;
						healthControl.health -= m_DamageFromSpears;
						_camController.CameraRumble(0.05f, 0.005f);
						_HUD.GetComponent<HUD>().DisplayDamageHUD(m_DamageType);
					}
					else
					{
						m_DamageType = DamageType.eDT_ArrowDamage;
						healthControl.health -= m_DamageFromArrows;
						_HUD.GetComponent<HUD>().DisplayDamageHUD(m_DamageType);
					}
			}//end if
			
		}//end if 
		
	}//end ApplyDamage
	
	
	//collider without a need of collision information ( bombs and boulders )
    public void ApplyDamage(DamageType damageType, Vector3 pos)
	{
		if( (GetState() != CharacterState.SupportCatapult) && 
			(GetState() != CharacterState.SupportRainofArrows) &&
			(_characterState != CharacterState.RunLeft) && 
			(_characterState != CharacterState.RunRight)
		)
		{
			m_DamageType = damageType;
			switch(damageType)
			{
				case DamageType.eDT_CatapultDamage :
					healthControl.health -= m_DamageFromCatapults;
					break;
				case DamageType.eDT_BombDamage :
					healthControl.health -= m_DamageFromBombs;
					_camController.CameraRumble(0.03f, 0.001f);
					// The explosion effect is taken from the arrow prefab, so bombs and explosive
					// arrows share one effect.
					Instantiate (Arrow.GetComponent<HL_Arrow>()._explosonPFX , 
					             pos , 
					             Quaternion.identity);
					break;
				default:
					break;
			}
		//Pass on damage type	
		_HUD.GetComponent<HUD>().DisplayDamageHUD(damageType);
		
		}//end if
		
	}//end ApplyDamage
	
	
	
	/////////////////////////////// Change Player State Events /////////////////////////////
	
	/*
	 * @" Queued up states are used as intermediary references, this is because I don't have all the special case
	 * 	animations, this can fix the issue of overloading the switch logic for queues, and keeping the player states at
	 * 	bare minimum, states should never be removed without accepting the consequences of gameplay from root level
	 * 
	 * 
	 */
	public CharacterState GetState(){
		return _characterState;
	}
	
	/// <summary>
	/// Called by message. It allows the next ApproveArrowTypeChange to forward a single arrow-type
	/// change to the HUD.
	/// </summary>
	void WaitingForApproval(){
		_approval = true;
	}
								
	/// <summary>
	/// Each case only acts when the current state allows it, and other requests are dropped
	/// silently. A request made while crouched is parked in _nextStateOnQ and goes through GetUp
	/// first, and from there it is replayed when Aim is entered.
	/// </summary>
	void ChangePlayerState(CharacterState state)
	{
		switch(state) {
			case CharacterState.Aim :
					// Can queue action up
					if(_nextStateOnQ == CharacterState.NoState){
						three3dHud.staticInGameUI.SetActive(true);
						GameObject.FindGameObjectWithTag("HUD").SendMessage("CrosshairEnable", true);
						three3dHud.staticCatapultButton.SetActive(false);
						_characterState = state;
						animation.CrossFade("AimIdle");
						//Change bow state
						BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Idle);
					}
					else {
						three3dHud.staticInGameUI.SetActive(true);
						three3dHud.staticCatapultButton.SetActive(false);
						// State is set to Aim before the queued state is replayed, because every
						// case only acts from Aim or Crouch. The queue is cleared after the call,
						// so the replay cannot run the same queued state again.
						_characterState = CharacterState.Aim;
						ChangePlayerState(_nextStateOnQ);
						//Reset cos we are done using the queue
						_nextStateOnQ = CharacterState.NoState;
					}
					break;
				case CharacterState.Shoot :
					if(_characterState == CharacterState.Aim) {
						_characterState = state;
						if(_currArrowType == HL_Arrow.ArrowType.SplitArrow)
						{
							animation.CrossFadeQueued("RajiniSplitShoot", 0.3f, QueueMode.PlayNow);
						}
						else
						{
							animation.CrossFadeQueued("RajiniShoot", 0.3f, QueueMode.PlayNow);
						}
						//Change bow state
						BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Shoot);
					} ////
					// After the Aim branch the state has changed, so these checks do not also fire
					// for a shot that was just taken.
					if(_characterState == CharacterState.Crouch) {
						_nextStateOnQ = CharacterState.Shoot;
						ChangePlayerState(CharacterState.GetUp);
					} ////
					if(_characterState == CharacterState.GetUp) {
						_nextStateOnQ = CharacterState.Shoot;
					} ////
				break;
				case CharacterState.RunLeft :
					if(_characterState == CharacterState.Aim)
					{
						if(PlayerMovement(state))
						{
							three3dHud.staticInGameUI.SetActive(false);
							_characterState = state;
							animation.CrossFadeQueued(_currTravesalAnim.ToString(), 0.3f, QueueMode.PlayNow);
							// Records the starting distance so DoubleCheckReach can detect the
							// frame where the distance starts to grow.
							_prevCoverPtDist = Vector3.Distance(transform.position, 
								   _currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint.position);
							//Change bow state
							BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
						}////
					} ////
					if(_characterState == CharacterState.Crouch)
					{
						if(PlayerMovement(state))
						{
							three3dHud.staticInGameUI.SetActive(false);
							_characterState = state;
							animation.CrossFadeQueued(_currTravesalAnim.ToString(), 0.3f, QueueMode.PlayNow);
							// A run that starts from cover queues Crouch, so arriving at the next
							// cover point returns to a crouch.
							_nextStateOnQ = CharacterState.Crouch;
							_prevCoverPtDist = Vector3.Distance(transform.position, 
								   _currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint.position);
							//Change bow state
							BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
						}////
					} ////
				break;
				case CharacterState.RunRight :
					if(_characterState == CharacterState.Aim)
					{
						if(PlayerMovement(state))
						{
							three3dHud.staticInGameUI.SetActive(false);
							_characterState = state;
							animation.CrossFadeQueued(_currTravesalAnim.ToString(), 0.3f, 
							                          QueueMode.PlayNow);
									
							_prevCoverPtDist = Vector3.Distance(transform.position, 
								   _currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint.position);
							//Change bow state
							BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
						}////
					} ////
					if(_characterState == CharacterState.Crouch)
					{
						if(PlayerMovement(state))
						{
							three3dHud.staticInGameUI.SetActive(false);
							_characterState = state;
							animation.CrossFadeQueued(_currTravesalAnim.ToString(), 0.3f, QueueMode.PlayNow);
							_nextStateOnQ = CharacterState.Crouch;
							_prevCoverPtDist = Vector3.Distance(transform.position, 
								   _currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint.position);
							//Change bow state
							BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
						}////
					} ////
				break;
				case CharacterState.Crouch :
					if(_characterState == CharacterState.Aim) {
						_zoomIn = false;
						_characterState = state;
						// The cover animation is not started over a trunk roll that is still
						// playing.
						if( (!animation.IsPlaying("RajiniSwatTrunL")) && (!animation.IsPlaying("RajiniSwatTrunR")) )
							animation.CrossFade(_currCoverPt.GetComponent<CoverTrigger1>()._coverAnimation.ToString());
						//Change bow state
						BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
					} ////
					// Crouching during a shot is deferred until the shot returns to Aim.
					if(_characterState == CharacterState.RapidFire) {
						_nextStateOnQ = CharacterState.Crouch;
					} ////
					if(_characterState == CharacterState.Shoot) {
						_nextStateOnQ = CharacterState.Crouch;					
					} ////
				break;
				case CharacterState.GetUp :
					if(_characterState == CharacterState.Crouch) {
						_characterState = state;
						animation.CrossFade(_currCoverPt.GetComponent<CoverTrigger1>()._unCoverAnimation.ToString());
					} ////
				break;
				case CharacterState.RapidFire :
					if(_characterState == CharacterState.Aim) {
						_characterState = state;
						animation.CrossFade("RajiniRShoot");
						//Change bow state
						_tsRapidFireStarted = 0.0f;
						BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.RapidFire);
					} ////
					if(_characterState == CharacterState.Crouch) {
						_nextStateOnQ = CharacterState.RapidFire;
						ChangePlayerState(CharacterState.GetUp);
					} ////
					if(_characterState == CharacterState.GetUp) {
						_nextStateOnQ = CharacterState.RapidFire;
					} ////
				break;
			
				case CharacterState.GetHit:
					if(_characterState == CharacterState.Aim){
						_zoomIn = false;
						_characterState = state;
					}////
					break;
				case CharacterState.SupportCatapult :
				{
					// The catapult is only available from Aim or Crouch.
					if(_characterState == CharacterState.Crouch || _characterState == CharacterState.Aim) {
						/////////////////////////////////
						// Track the stat

						_HUD.GetComponent<StatTracker>()
							.AddCatapultUsed();
						PlayerPrefs.SetInt("catapultCount", PlayerPrefs.GetInt("catapultCount") - 1);
						
						three3dHud.staticInGameUI.SetActive(false);
						//Let the player see the catapult button now
						three3dHud.staticCatapultButton.SetActive(true);
						three3dHud.staticCatapultButton.transform.localScale = new Vector3(5.3f, 5.3f, 5.3f);
						_zoomIn = false;
						_characterState = state;
						//if there isnt a prev area marker, then instantiate it, else reuse it
						if(_areaMarker == null)
						{
							RaycastHit hit;
							Vector3 spawnPos = new Vector3(0.0f, -2.5f, 0.0f);
							_markerX = 0.0f;
							_markerZ = 0.0f;
							if(Physics.Raycast(new Vector3(_markerX, 20.0f, _markerZ), Vector3.down, out hit))
							{
								spawnPos = hit.point;
							}
							_areaMarker = Instantiate(_areaMarkerModel, 
							                    		spawnPos, 
							                     new Quaternion(90, 0, 0, -90)
							                         ) as Transform;
						}//endif
						// _boulderThrown is cleared so UpdateStates keeps moving the marker and
						// pulsing the button until FireShootLaunch.
						_tsCatapultAimed = 0.0f; //reset
						_boulderThrown = false;
						//If true, need to render start stuff on the catapult hud button.
						_HUD.SendMessage("SetCatapultCntText", true);
					}////
				}//end interior case
				break;
				case CharacterState.SupportRainofArrows :
					if(_characterState == CharacterState.Crouch || _characterState == CharacterState.Aim) {
						_HUD.GetComponent<StatTracker>()
							.AddRainOfArrowsUsed();
						PlayerPrefs.SetInt("reginofFireCount", PlayerPrefs.GetInt("reginofFireCount") - 1);
						
						three3dHud.staticInGameUI.SetActive(false);
						_zoomIn = false;
						_characterState = state;
						// Both are cleared so the arrow and bow stay posed by the animation until
						// their animation events set them.
						_ROAArrowRotation = false;
						_ROABowRotation = false;
						
						m_ElapsedAfterROAAnimation  = 0.0f;
						m_ROAAnimationComplete      = false;
						m_ROAAnimationComplete2     = false;
						
						
						//for some reason, changing state after this whilst vcrosshaor is disabled wont change state
						GameObject.FindGameObjectWithTag ( "HUD" ).SendMessage ( "CrosshairEnable", false );
						
						// Play specific support anim based on previous state
						switch(_currCoverPt.GetComponent<CoverTrigger1>()._coverAnimation)
						{
						case CoverTrigger1.CPtsCoverAnims.RajiniCrouch :
							animation.CrossFade("ROA_C", 0.5f);//1.0 blend was REALLY slow
							//Change bow state
							BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.ROA_C);
							break;
						case CoverTrigger1.CPtsCoverAnims.RajiniLCover :
							animation.CrossFade("ROA_L", 0.5f);//1.0 blend was REALLY slow
							//Change bow state
							BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.ROA_R);
							break;
						case CoverTrigger1.CPtsCoverAnims.RajiniRCover :
							animation.CrossFade("ROA_R", 0.5f);//1.0 blend was REALLY slow
							//Change bow state
							BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.ROA_R);
							break;
						}//end switch
						
						_HUD.SendMessage("SetCatapultCntText", false);
					}////
				break;
				case CharacterState.Victory:
					if(_characterState == CharacterState.Aim){
						
						//Play victory audio
						InGameAudioManager.Get().PlayAudioOnGameObject(gameObject, m_VictoryAudio, false);
						
						
						//SIDE CAMERA BUG WHEN RAPIDSHOT HAS THE DIFFERENT ARROw AS A PARENT
						ChangeCurrArrowType(HL_Arrow.ArrowType.RegularArrow);
						
						// Scores are saved and sent before the state changes, so the HUD's
						// scorecard value is read while the level is still live.
						SetLeaderBoardData();
						
						_characterState = state;
						_zoomIn = false;
						_tsWinLose = 0.0f;
						
						three3dHud.staticInGameUI.SetActive(false);
						
						animation.CrossFade("Victory_A", 0.5f);
						
						// Copies only the raw y component of the cover's quaternion into the
						// body's rotation.
						float yr = _currCoverPt.transform.rotation.y;
						Quaternion q = new Quaternion(transform.rotation.x, yr, 
						                              transform.rotation.z, transform.rotation.w);
						transform.rotation = q;
						
						_victoryCamAnimObject = Instantiate(
																											 _victoryCamAnimObjectRef, 
						                                     Camera.main.transform.position, _currCoverPt.rotation) as Transform;
						
						_victoryCamAnimObject.animation.Play("Take 001");
						
						
						//need to hide the special bow
						ArrowSpawned.transform.FindChild("Arrow").GetComponent<SkinnedMeshRenderer>().enabled = false;
						
						BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
						
						GameObject.FindGameObjectWithTag ( "HUD" ).SendMessage ( "CrosshairEnable", false );
						

						// Get Time
						var completionTime = new Dictionary<String, String>();
						// Minutes are logged to analytics, while the value saved below is in
						// seconds.
						completionTime.Add(Application.loadedLevelName + "_CompletionTime",  String.Empty + (Time.timeSinceLevelLoad/60));
						externalIntergrations.flurryLogDict(completionTime);

						var collectedCoins = new Dictionary<String, String>();
						collectedCoins.Add(Application.loadedLevelName + "_Collected_coins", String.Empty + EconomyVisual.collectedCoins);
						externalIntergrations.flurryLogDict(collectedCoins);


						// Victory Stats
						externalIntergrations.flurryLogEvent("Total_Victory_Count");
						
						// Accuracy
						float accuracy = GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().GetAccuracy();
						var victoryAccuracy = new Dictionary<String, String>();
						victoryAccuracy.Add(Application.loadedLevelName + "_Victory_Accuracy", accuracy + "");
						externalIntergrations.flurryLogDict(victoryAccuracy);
						
						PlayerPrefs.SetFloat(Application.loadedLevelName + "_CompletionTime", Time.timeSinceLevelLoad);

    
						
						// The last level also logs the total of all saved level times in minutes.
						// A level with no saved time adds 0.
						if(Application.loadedLevelName == "PalaceGrounds_Lvl05" )
						{
							float completionTimeC1L1 = PlayerPrefs.GetFloat(  "CourtRoom_Lvl01_CompletionTime", 0f);
							float completionTimeC1L2 = PlayerPrefs.GetFloat(  "CourtRoom_Lvl02_CompletionTime", 0f);
							float completionTimeC1L3 = PlayerPrefs.GetFloat(  "CourtRoom_Lvl03_CompletionTime", 0f);
							float completionTimeC1L4 = PlayerPrefs.GetFloat(  "CourtRoom_Lvl04_CompletionTime", 0f);
							float completionTimeC1L5 = PlayerPrefs.GetFloat(  "CourtRoom_Lvl05_CompletionTime", 0f);
							
							float completionTimeC2L1 = PlayerPrefs.GetFloat("PalaceGrounds_Lvl01_CompletionTime", 0f);
							float completionTimeC2L2 = PlayerPrefs.GetFloat("PalaceGrounds_Lvl02_CompletionTime", 0f);
							float completionTimeC2L3 = PlayerPrefs.GetFloat("PalaceGrounds_Lvl03_CompletionTime", 0f);
							float completionTimeC2L4 = PlayerPrefs.GetFloat("PalaceGrounds_Lvl04_CompletionTime", 0f);
							float completionTimeC2L5 = PlayerPrefs.GetFloat("PalaceGrounds_Lvl05_CompletionTime", 0f);
							
							float completionTimeL0   = PlayerPrefs.GetFloat("Tutorial_Level_CompletionTime", 0f);
							

							float totalGameCompletionTime = completionTimeC1L1 +
															completionTimeC1L2 +
															completionTimeC1L3 +
															completionTimeC1L4 +
															completionTimeC1L5 +
															completionTimeC2L1 +
															completionTimeC2L2 +
															completionTimeC2L3 +
															completionTimeC2L4 +
															completionTimeC2L5 +
															completionTimeL0;
							
							var overallGameCompletionTime = new Dictionary<String, String>();
							overallGameCompletionTime.Add("Total_Game_Completion_Time", (totalGameCompletionTime/60) + "");
							externalIntergrations.flurryLogDict(overallGameCompletionTime);
							
						} 
						
                        externalIntergrations.showFullScreenAd();
						
					}
					// Victory or defeat requested while crouched stands up first and is replayed
					// from Aim.
					if(_characterState == CharacterState.Crouch) {
						_nextStateOnQ = CharacterState.Victory;
						ChangePlayerState(CharacterState.GetUp);
					} ////
				break;
			case CharacterState.Defeated:
				// GetHit goes straight on, as UpdateStates no longer runs to bring it back to Aim.
				if(_characterState == CharacterState.Aim || _characterState == CharacterState.GetHit){
					
					
					//SIDE CAMERA BUG WHEN RAPIDSHOT HAS THE DIFFERENT ARROw AS A PARENT
					ChangeCurrArrowType(HL_Arrow.ArrowType.RegularArrow);
					
					
					SetLeaderBoardData();
					_characterState = state;
					_zoomIn = false;
					_tsWinLose = 0.0f;
					three3dHud.staticInGameUI.SetActive(false);
					animation.CrossFade("Defeated", 0.5f);
					
					BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
					
					//need to hide the special bow
					ArrowSpawned.transform.FindChild("Arrow").GetComponent<SkinnedMeshRenderer>().enabled = false;
					
					
					_defeatedCamAnimObject = Instantiate(
																										_defeatedCamAnimObjectRef, 
					                                     Camera.main.transform.position, _currCoverPt.rotation) as Transform;
					                                     
					_defeatedCamAnimObject.animation.Play("Take 001");
					
					//face the player along the cover point

                    float yr = _currCoverPt.transform.rotation.eulerAngles.y;
					Quaternion q = Quaternion.Euler(transform.rotation.eulerAngles.x, yr, 
					                              transform.rotation.eulerAngles.z);
					transform.rotation = q;
							
					
					GameObject.FindGameObjectWithTag ( "HUD" ).SendMessage ( "CrosshairEnable", false );
					
					// Defeat Stats
					externalIntergrations.flurryLogEvent(Application.loadedLevelName + "_Defeated_Count");
					
					// Total Defeats Count
					externalIntergrations.flurryLogEvent("Total_Defeats_Count");
					
					// Accuracy
					float accuracy = GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().GetAccuracy();
					var defeatedAccuracy = new Dictionary<String, String>();
					defeatedAccuracy.Add(Application.loadedLevelName + "_Defeated_Accuracy", accuracy + "");
					externalIntergrations.flurryLogDict(defeatedAccuracy);
				}
				if(_characterState == CharacterState.Crouch) {
					_nextStateOnQ = CharacterState.Defeated;
					ChangePlayerState(CharacterState.GetUp);
				} ////
			break;
			case CharacterState.IntroRun: 
			{
				// The intro run only starts from NoState, so it cannot start again once any state
				// has been entered.
				if(_characterState == CharacterState.NoState)
				{
					if(PlayerMovement(state))
					{
						_characterState = state;
						animation.CrossFade("IntroRunDive", 0.3f);
						_prevCoverPtDist = Vector3.Distance(transform.position, Cover3.position);
						GameObject.FindGameObjectWithTag ( "HUD" ).SendMessage ( "CrosshairEnable", false );
					}
				}
				break;
			}//end inter case
		}//end switch
	}//end method
	

	
	
	
	
	///////////////////////////// Leader Board Settersn ////////////////////////////////////	
	void SetLeaderBoardData(){
		
				PlayerPrefs.SetInt(
		
			"HeadShots"+ 
			System.DateTime.Now.Day + "_" + 
			System.DateTime.Now.Month + 
			System.DateTime.Now.Year, 
			PlayerPrefs.GetInt(
				"HeadShots"+ System.DateTime.Now.Day + "_" + System.DateTime.Now.Month + System.DateTime.Now.Year ) + 
								_HUD.GetComponent<ScorecardScreen>().ScorecardData());
		
				PlayerPrefs.SetInt(
		
			"HeadShots" + System.DateTime.Now.Month + System.DateTime.Now.Year, 
			PlayerPrefs.GetInt("HeadShots" + System.DateTime.Now.Month + System.DateTime.Now.Year) + 
												_HUD.GetComponent<ScorecardScreen>().ScorecardData());
												
				PlayerPrefs.SetInt("HeadShots", PlayerPrefs.GetInt("HeadShots") + 
								 _HUD.GetComponent<ScorecardScreen>().ScorecardData());

		StartCoroutine("SendDailyData");
	}//endmethod
	
	//send the score to the leaderboard server for the daily, weekly and monthly boards
	IEnumerator SendDailyData(){
		WWW senddata = new WWW("http://203.0.113.10/leaderboard/scoreManager.php?action=update&app_token=YOUR_APP_TOKEN&fid=0&uid="+ GCManager.gc_token + "&value=" + _HUD.GetComponent<ScorecardScreen>().ScorecardData() + "&time=0&money=0&daily=true&monthly=true&weekly=true"); 
		yield return senddata;
		if (senddata.error == null){
			
		} else {
			Debug.Log("Sending daily data failed");
		}
	}
			IEnumerator SendFaceBookDailyData(){
		WWW senddata = new WWW("http://203.0.113.10/leaderboard/scoreManager.php?action=update&app_token=YOUR_APP_TOKEN&fid=0&uid="+ GCManager._fbtoken + "&value=" + _HUD.GetComponent<ScorecardScreen>().ScorecardData() + "&time=0&money=0&daily=true&monthly=true&weekly=true"); 
		yield return senddata;
		if (senddata.error == null){
			
		} else {
			Debug.Log("Sending daily data failed");
		}
	}
	//////////////////////////////////////////////////////////////////
	
	private void OnReachedCoverPt(GameObject coverPt)
	{
		_currCoverPt = coverPt.transform;
		transform.position = new Vector3(coverPt.transform.position.x, 
		                                 transform.position.y, 
		                                 coverPt.transform.position.z);
		ChangePlayerState(CharacterState.Aim);
		PlayerRotToCamRot();
		//Determine if there is another cover point to reach, if not then disable left/right buttons cause they aren't
		//ncecessary		
		if(_currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint)
		{
			_HUD.SendMessage("DisableTraversalLeft", false);
		}
		else
		{
			_HUD.SendMessage("DisableTraversalLeft", true);
		}
		if(_currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint)
		{
			_HUD.SendMessage("DisableTraversalRight", false);
		}
		else
		{
			_HUD.SendMessage("DisableTraversalRight", true);
		}
	}
	
	//check if the player has reached the reach destination, used in safeguarding in case the animation length doesnt  match with the walk speed length opposed to the animation length
	//just used in extreme cases when player is in idle state but has to move due to other conditions not being met.
	void DoubleCheckReach(){
		// In IntroRun neither branch sets d. Distance is then measured to the world origin, and
		// arrival comes only from OnReachedCoverPt being called by message.
		Vector3 d = Vector3.zero;
		if(_characterState == CharacterState.RunLeft) {
			d = _currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint.position;
		} if(_characterState == CharacterState.RunRight) {
			d = _currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint.position;
		}
		float dist = Vector3.Distance(transform.position, d);
		if(_prevCoverPtDist < dist) {
			if(_characterState == CharacterState.RunLeft)
			{
				OnReachedCoverPt(_currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint.gameObject);
			}
			if(_characterState == CharacterState.RunRight)
			{
				OnReachedCoverPt(_currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint.gameObject);
			}
		}
		_prevCoverPtDist = dist;
	}
	
	/// <summary>
	/// Faces the body away from the camera on the ground plane. If the camera sits directly above
	/// the hero, the vector is zero.
	/// </summary>
	void PlayerRotToCamRot()
	{
		Vector3 d = transform.position - Camera.main.transform.position;
		Vector3 d2 = new Vector3(d.x, 0.0f, d.z);
		Quaternion q = Quaternion.LookRotation(d2);
		transform.rotation = q;
	}
	
	
	
	
	//Zoom In
	void ChangeZoomMode(){
		_zoomIn = !_zoomIn;
		
		//change camera properties accordingly
		_camController.SetZoomDist(_zoomIn);
	}//endif
	
	public bool GetZoomedStatus(){
		return _zoomIn;
	}//endif
	
	
	
	
	
	/////////////////////////// Arrow Spawning and Support Variables /////////////////////////
	
	void ApproveArrowTypeChange()
	{
		if(_approval)
		{
			_HUD.SendMessage("ArrowTypeChange");
			_approval = false;
		}
	}//endif
	
	//Variables for Rapid Fire
	HL_Arrow.ArrowType _currArrowType;
	float _tsRapidFireStarted = 0.0f;

	//Spawn an Arrow
	void SpawnNewArrow(){
		// Rapid fire that has lasted at least 2 s does not nock a new arrow. It allows one pending
		// arrow-type change and plays the rapid-shot blend.
		bool NewArrow = false;
		if(_characterState == CharacterState.RapidFire && _tsRapidFireStarted >= 2.0f)
		{
			ApproveArrowTypeChange();
			NewArrow = true;
			animation.Play("RapidShootBlend");
			
		}//end if
		
		if(!NewArrow)
		{
			ArrowSpawned = Instantiate(Arrow, new Vector3(0,0,0), ArrowAttachPt.rotation) as Transform;
			ArrowSpawned.parent = ArrowAttachPt;
			ArrowSpawned.localPosition = new Vector3(0, 0, 0);
			//rotating the arrow to 180, needed for mech bone, opposed to non mech bone objects like the bow
			ArrowSpawned.localRotation = new Quaternion(180.0f, 0.0f, 0.0f, 0.0f);
			
			// Reapplies the current type to the new arrow, since every spawn comes from the same
			// prefab.
			ChangeCurrArrowType(_currArrowType);
			// A change the HUD asked to wait for (the last special arrow spent) goes to this new arrow.
			ApproveArrowTypeChange();
			
			//Player now has the arrow he can shoot
			_arrowInHand = true;
			
		}//end if
	}//endmethod
	
			
	//Access this method to change the current arrow type
	//which will be shot by the player
	public void ChangeCurrArrowType(HL_Arrow.ArrowType type)
	{
		_currArrowType = type;
		// Needs ArrowSpawned to still exist. It is sent to the arrow most recently spawned, even
		// one that has already been shot.
		ArrowSpawned.SendMessage("SetArrowType", _currArrowType);
	}
	
	//Access to get Current Arrow Type
	public HL_Arrow.ArrowType GetCurrArrowType()
	{
		return _currArrowType;
	}
	
	public AudioClip m_RapidFireSound;
	public void PlayRapidFireAudio() 
	{
		if(PlayerPrefs.GetInt("sound", 1) == 1)
		{
			if(m_RapidFireSound != null && !audio.isPlaying)
			{
				InGameAudioManager.Get().PlayAudioOnGameObject(gameObject, m_RapidFireSound, false);
			}
					
		}//end if
	}//end method
	
	
	//////////////////////////////Player FUCNTIONS TRIGGERED BY ANIMATIONS////////////////
	
	public AudioClip m_ShootSound;
	public AudioClip m_SplitShotSound;
	
	//called from an animation event
	void ChangeArrowState(int id){
		//if split arrow, then it has to split
		if(_currArrowType == HL_Arrow.ArrowType.SplitArrow)
		{
			ArrowSpawned.SendMessage("SetID", id);
		}
		
		if(_currArrowType == HL_Arrow.ArrowType.RegularArrow)
		{
			// Only regular arrows count towards the accuracy tracker.
			_HUD.GetComponent<StatTracker>().AddArrowFired();
		}
		
		if(PlayerPrefs.GetInt("sound", 1) == 1)
		{
			if(_currArrowType == HL_Arrow.ArrowType.RegularArrow)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(m_ShootSound);
			}
			else if(_currArrowType == HL_Arrow.ArrowType.ExplosiveArrow)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(m_ShootSound);
			}
			else if(_currArrowType == HL_Arrow.ArrowType.SplitArrow)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(m_SplitShotSound);
			}
		}
			
		//Tell HL_Arrow to fly
		ArrowSpawned.SendMessage("SetState", HL_Arrow.ArrowState.FlyFromPlayer);
		//Detach Arrow
		ArrowAttachPt.DetachChildren();	
		_arrowInHand = false;
	}//end method
	
	//Access to Get the Currently selected cover point for the player in the scene
	public Transform GetCurrCoverPt()
	{
		return _currCoverPt;
	}
	
	public Transform GetCrouchCamController(){
		return _CrouchCamController;
	}
	
	/// <summary>
	/// Animation event for crouch idle variants. It is ignored outside Crouch: 1 is crouch, 2 is
	/// left cover and 3 is right cover.
	/// </summary>
	void CoverIdleAnims(int id){
		if (_characterState == CharacterState.Crouch) {
			switch(id){
			case 1:
				animation.CrossFade("CrouchBreath");
				break;
			case 2:
				animation.CrossFade("LCoverIdle");
			break;
			case 3:
				animation.CrossFade("RCoverIdle");
			break;
			}
		}//endif
	}//endmethod
	
	
	
	
	////////////////////////////////////////////////////////////////////////
	//Catapult
	
	public Transform _catapultPrefab;
	Transform _catapult;
	
	float _tsCatapultAimed;
	float _markerX, _markerZ;
	bool _boulderThrown;
	
	public Transform GetAreaMarker()
	{
		return _areaMarker;
	}
	
	/// <summary>
	/// The marker's X/Z in world space. The ray is cast down to the ground from these values on
	/// each frame of the catapult state.
	/// </summary>
	public void SetMarkerXZ(float x, float z)
	{
		_markerX = x;
		_markerZ = z;
	}
	
	/// <summary>
	/// Animation event for the release. In the catapult state it launches the boulder at the marker
	/// and removes the marker after 1 s. Otherwise it turns the selected arrow type into a Shoot or
	/// RapidFire request.
	/// </summary>
	void FireShootLaunch() 
	{
		//Catapult should be triggered?
		if(_characterState == CharacterState.SupportCatapult) 
		{
			_boulderThrown = true;
			//Send the catapult the spot to fire the boulder at
			_catapult.SendMessage("SetTargetLoc", _areaMarker.position);

			_catapult.SendMessage("SetBoulderToFly");

			//Destroy the area marker
			Destroy(_areaMarker.gameObject, 1.0f);
		}
		else
		{
			//Player Triggered
			//ArrowType?
			switch(_currArrowType)
			{
				case HL_Arrow.ArrowType.ExplosiveArrow:
					ChangePlayerState(CharacterState.Shoot);
					
					break;
				
				
				case HL_Arrow.ArrowType.RegularArrow:
					ChangePlayerState(CharacterState.Shoot);
					break;
				
				
				case HL_Arrow.ArrowType.SplitArrow:
					ChangePlayerState(CharacterState.Shoot);
					break;
				
				
				case HL_Arrow.ArrowType.RapidArrow:
					ChangePlayerState(CharacterState.RapidFire);
					break;
			}//end switch
		}	
	}
	
	public bool GetBoulderThrown(){
		return _boulderThrown;
	}
	
	public Transform GetCatapult(){
		return _catapult;
	}
	
	public CharacterState GetPrevState(){
		return _prevCharState;
	}
	
	
	// Triggered by key frame set in the rain of arrows animation
	private void ROAAnimComplete()
	{
		m_ROAAnimationComplete = true;
	}
	
	
	bool m_JustOnce = false;
	
	public Transform GetArrowPrefab () {
		return Arrow;
	}
	
	//for the skill effect
	private void SetCamFollowROA()
	{
		if ( GetState() == CharacterState.SupportRainofArrows )
		{
			//set the particle
			m_RainOfArrowsLaunchParticle = Instantiate( m_RainOfArrowsLaunchParticlePrefab,
					    						   ArrowSpawned.position, 
								                   m_RainOfArrowsLaunchParticlePrefab.transform.rotation ) as GameObject;
					
			m_RainOfArrowsLaunchParticle.transform.parent = ArrowSpawned.FindChild("Arrow_J").FindChild("mh_Frntnode");
			m_RainOfArrowsLaunchParticle.transform.localPosition = Vector3.zero;
			
		}//end if
		gameObject.SendMessage ( "SetFollowROA" );
	}//end method
	
	public float GetDamageForBombs () {
		return m_DamageFromBombs;
	}
	
	//for arrow pfx
	private void SetArrowRotation()
	{
		if ( GetState() == CharacterState.SupportRainofArrows )
		{
			
            //set the particle
			m_RainOfArrowsLaunchTrailParticle = Instantiate( m_RainOfArrowsLaunchTrailParticlePrefab,
					    						   ArrowSpawned.position, 
								                   m_RainOfArrowsLaunchTrailParticlePrefab.transform.rotation ) as GameObject;
					
			m_RainOfArrowsLaunchTrailParticle.transform.parent = ArrowSpawned.FindChild("Arrow_J").FindChild("mh_Frntnode");
			m_RainOfArrowsLaunchTrailParticle.transform.localPosition = Vector3.zero;
			
		}//end if
		
		_ROAArrowRotation = true;
	
	}//end method
	
	//for bow
	private void SetBowRotation()
	{
		_ROABowRotation = true;
	
	}//end method
	
	
	/////////////////////////////////////////////////
	private void ROAAinmCompletedEvent()
	{
		m_ROAAnimationComplete2 = true;
		
		switch(_currCoverPt.GetComponent<CoverTrigger1>()._coverAnimation)
		{
		case CoverTrigger1.CPtsCoverAnims.RajiniCrouch :
			animation.CrossFadeQueued("CrouchBreath", 0.3f, QueueMode.PlayNow);
			break;
		case CoverTrigger1.CPtsCoverAnims.RajiniLCover :
			animation.CrossFadeQueued("LCoverIdle", 0.3f, QueueMode.PlayNow);
			break;
		case CoverTrigger1.CPtsCoverAnims.RajiniRCover :
			animation.CrossFadeQueued("RCoverIdle", 0.3f, QueueMode.PlayNow);
			break;
		}//end switch
	}//end method
	
	/// <summary>
	/// Any value above 0 starts the countdown to the scorecard in the Victory state.
	/// </summary>
	private void VictoryAnimationCompleted()
	{
		_tsWinLose = 0.1f;	// so scorecard is shown
	}//end method
	
	private void DefeatedAnimationCompleted()
	{
        m_three3dHudScriptRef.DeafeatedScreen.SetActive(true);
	}//end method
	
	
	public Transform GetVictoryCamObj()
	{
		return _victoryCamAnimObject;
	}
	
	
	public Transform GetDefeatedCamObj()
	{
		return _defeatedCamAnimObject;
	}//end method
	
	float _btnTweenVal = 0.0f;
	float _btnTweenIncrementer = 0.1f;
	
	public Transform _victoryCamAnimObjectRef;
	public Transform _defeatedCamAnimObjectRef;
	
	private Transform _victoryCamAnimObject;
	private Transform _defeatedCamAnimObject;
	
	bool _ROAArrowRotation;
	bool _ROABowRotation;
	
	float _tsWinLose;
	public GameObject m_RainOfArrowsLaunchTrailParticlePrefab;
	private GameObject m_RainOfArrowsLaunchTrailParticle;
}//endclass
