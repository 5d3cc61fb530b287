/*
 * Drives the main camera around the character this component sits on. Each frame, Update reads the
 * character state from the NORVAVOController on the same object and calls AimCamera with a camera
 * mode, which places and turns the camera. In aim mode, touch swipes build up yaw and pitch in
 * _mouseAbsolute, clamped by the current cover point. In catapult mode, swipes move a marker that
 * is passed back to the controller. SetUpRotation and SetXYLookAt write the camera's current
 * rotation back into _mouseAbsolute, so aim mode resumes from the last view. LateUpdate then turns
 * the child transform Spline_02_J to follow camera pitch and applies any camera shake.
 */
using UnityEngine;

public class NORVAVOCameraController : MonoBehaviour {
	
	/// <summary>
	/// Modes handled by AimCamera; Update picks one each frame from the character state.
	/// </summary>
	private enum CameraType {
		AimCamera, 
		LookAtCamera, 
		CatapultCam, 
		RainOfArrowsCamera, 
		IntroRunCam, 
		VictoryCamera, 
		DefeatedCamera,
	};
	// The distance in the x-z plane to the target
	private float distance = 2.3f;
	/// <summary>
	/// AimDist serves two roles: Awake uses it as the height of centerOffset, and it is the default
	/// for _aimDistance.
	/// </summary>
	private const float AimDist = 1.5f;
	private const float ZoomAimDist = 2.0f;
	/// <summary>
	/// SetZoomDist swaps this between AimDist (1.5) and ZoomAimDist (2.0); crouch and
	/// rain-of-arrows use _crouchAimDistance instead.
	/// </summary>
	private float _aimDistance = AimDist;
	private float _crouchAimDistance = 2.5f;
	/// <summary>
	/// Sideways shoulder offset; for a cover point whose side is Left it becomes -1.5 times this,
	/// e.g. 0.4 gives -0.6.
	/// </summary>
	private float _rightOffset = 0.4f;
	// the height we want the camera to be above the target
	private float height;
	/// <summary>
	/// Vertical offset added to the center height in aim and thrown-catapult framing.
	/// OffsetCamHeight derives it from pitch, several modes zero it, and other code can read or
	/// write it through GetInputHeight and SetInputHeight.
	/// </summary>
	private float InputHeight;
	private Transform cameraTransform ;
	Vector3 headOffset = Vector3.zero;
	Vector3 centerOffset = Vector3.zero;
	private Transform _target;
	private NORVAVOController controller;
	public Vector2 _targetDirection;
	
	// Input Related
	public Vector2 sensitivity = new Vector2(0.1f, 0.1f);
	public Vector2 smoothing = new Vector2(3, 3);
	private Vector2 clampInDegrees = new Vector2(90f,90f);
	/// <summary>
	/// Accumulated yaw (x) and pitch (y) in degrees. y is the negated camera pitch, so positive y
	/// means looking up.
	/// </summary>
	private Vector2 _mouseAbsolute;
	private Vector2 _smoothMouse;
	/// <summary>
	/// Index into Input touches of the touch driving the current swipe, or -1 when none. It is
	/// shared by CamAimControl and CatapultMarkerControl.
	/// </summary>
	private int _swipeInputNum = -1;
	private float _preTouchX;
	private float _preTouchY;
	/// <summary>
	/// Accumulated catapult marker offset; x is clamped to -18..18 and y to -6..20 before being
	/// sent as marker x and z.
	/// </summary>
	private Vector2 _markerPosAbsolute;
	private Vector2 _smoothMarkerPos;
	/// <summary>
	/// Lerp factor for the aim camera position. It is reset to 0.2 on a mode or crouch change and
	/// ramps back toward 1.
	/// </summary>
	private float _currSmooth = 1.0f;
	/// <summary>
	/// Seconds since SetUpRotation last ran; Update adds deltaTime to it every unpaused frame.
	/// </summary>
	private float _tsCamStateChange = 0.0f;
	/// <summary>
	/// State seen on the previous CamAimControl call, used to detect entering or leaving the
	/// crouch-distance states.
	/// </summary>
	private NORVAVOController.CharacterState _prevCharState;

	//Spline Vars
	private float _splineLookAtRot = 0f;
	
	//RainOfArrows vars
	private bool followArrowROA = false;
	private bool ROACamActive = false;

	// Shake vars
	private Vector3 originPosition;
	/// <summary>
	/// Captured each shaken frame just before the random offset is added.
	/// </summary>
	private Quaternion originRotation;
	private float shake_decay;
	private float shake_intensity;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	/// <summary>
	/// Requires a camera, either already set or Camera.main, and a Collider on this object;
	/// otherwise the lines below throw.
	/// </summary>
	void Awake () 
	{
		if (!cameraTransform && Camera.main) {
			cameraTransform = Camera.main.transform;
		}
		
		// Without a camera the script is disabled and Awake stops here.
		if (!cameraTransform) {
			Debug.Log("Please assign a camera to the ThirdPersonCamera script.");
			enabled = false;	
			return;
		}
		// The Vector3 Euler angles are stored in a Vector2, so roll is dropped. CamAimControl
		// later uses pitch and yaw as its base rotation, with z as 0.
		_targetDirection = cameraTransform.rotation.eulerAngles;
		_target = transform;

		if (_target) {
			controller = _target.GetComponent<NORVAVOController>();
		}
		
		centerOffset = new Vector3(0, AimDist, 0);
		headOffset = centerOffset;
		// headOffset.y is the height from this object's pivot to the top of its collider bounds.
		headOffset.y = _target.GetComponent<Collider>().bounds.max.y - _target.position.y;
	}
	
	// Update is called once per frame
	private int _chk = 0;
	private int _chk2 = 0;
	
	/// <summary>
	/// Both the pause flag and a zero timeScale stop all camera work for the frame.
	/// </summary>
	void Update () {
		if(GameStateManager.GetInstance().IsGamePaused())
		return;
		
		if(Time.timeScale == 0f)
		return;
		
		// Aim, Shoot, Crouch, GetUp, GetHit and RapidFire use the aim camera; RunLeft and RunRight
		// use the look-at camera. Any state not listed gets no camera update from this chain.
		if (controller.GetState () == NORVAVOController.CharacterState.Aim) 
		{
			_chk ++;
			if (_chk > 100)
			_chk = 0;
			AimCamera(CameraType.AimCamera);
		}
		
		else if (controller.GetState () == NORVAVOController.CharacterState.Shoot) 
		{
			AimCamera(CameraType.AimCamera);
		}
		
		else if (controller.GetState () == NORVAVOController.CharacterState.RunLeft) 
		{
			AimCamera(CameraType.LookAtCamera);
		}
		
		else if (controller.GetState () == NORVAVOController.CharacterState.RunRight) 
		{
			AimCamera(CameraType.LookAtCamera);
		}
		
		else if (controller.GetState () == NORVAVOController.CharacterState.Crouch) 
		{
			AimCamera(CameraType.AimCamera);
		}
		
		else if (controller.GetState () == NORVAVOController.CharacterState.GetUp) 
		{
			AimCamera(CameraType.AimCamera);
		}
		
		else if (controller.GetState () == NORVAVOController.CharacterState.GetHit) 
		{
			AimCamera(CameraType.AimCamera);
		}
		
		else if (controller.GetState () == NORVAVOController.CharacterState.RapidFire) 
		{
			AimCamera(CameraType.AimCamera);
		}
		
		else if (controller.GetState () == NORVAVOController.CharacterState.SupportCatapult) 
		{
			AimCamera(CameraType.CatapultCam);
		}
		
		else if (controller.GetState () == NORVAVOController.CharacterState.SupportRainofArrows) 
		{
			AimCamera(CameraType.RainOfArrowsCamera);
		}
		else if (controller.GetState () == NORVAVOController.CharacterState.Victory) 
		{
			AimCamera(CameraType.VictoryCamera);
		}
		else if (controller.GetState () == NORVAVOController.CharacterState.Defeated) 
		{
			AimCamera(CameraType.DefeatedCamera);
		}
		else if (controller.GetState () == NORVAVOController.CharacterState.IntroRun) 
		{
			AimCamera(CameraType.IntroRunCam);
		}
		// NoState with no cover point also uses the intro view; this check is separate from the state
		// chain above.
		if (controller.GetState () == NORVAVOController.CharacterState.NoState && controller.GetCurrCoverPt () == null) {
			AimCamera(CameraType.IntroRunCam);
		}
		// Casts from the viewport center through Camera.main up to 50 units. Hitting a collider
		// named AI_HeadCollider or AI_BodyCollider flags its root's AIHealth as visible.
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5F, 0.5F, 0));
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit, 50))
		{
			if(hit.transform.gameObject.name == "AI_HeadCollider" || hit.transform.gameObject.name == "AI_BodyCollider")
			{
				if(hit.transform.root.gameObject.GetComponent<AIHealth>() !=null)
				{
					hit.transform.root.gameObject.GetComponent<AIHealth>().m_IsVisible = true;
				}
			}
		}

		_tsCamStateChange += Time.deltaTime;
	}
	
	/// <summary>
	/// Shared values are computed first. dampingSpeed is 5 times deltaTime, about 0.083 at 60 fps,
	/// so each damped lerp covers roughly 8% of the remaining gap per frame.
	/// </summary>
	void AimCamera(CameraType camType) 
	{
		Vector3 centerPos = _target.position + centerOffset;
		Vector3 headPos = _target.position + headOffset;
		
		// Yaw from the controller's crouch camera transform; only the thrown-catapult branch uses
		// it, through camYRotation.
		float yRotationDegrees = controller.GetCrouchCamController().eulerAngles.y ;
		
		float cameraTargetY = centerPos.y + height;
		
		float dampingSpeed = 5 * Time.deltaTime;
		
		Quaternion camYRotation = Quaternion.Euler(0, yRotationDegrees, 0);
		
		if (camType == CameraType.AimCamera) 
		{
			followArrowROA = false;
			ROACamActive = false;
			CamAimControl();
		}
		
		else if (camType == CameraType.LookAtCamera) 
		{
			followArrowROA = false;
			ROACamActive = false;
			
			Vector3 newPos = centerPos;
			
			// Places the camera 2 × 2.3 = 4.6 units behind the center along world -Z, regardless
			// of which way the character faces.
			newPos += new Vector3(0, 0, -1) * distance * 2;
			newPos.y = cameraTargetY; //char pos y + camera should follow
			
			
			cameraTransform.position = Vector3.Lerp(cameraTransform.position, newPos, dampingSpeed);
			
			// Besides turning the camera, SetUpRotation syncs _mouseAbsolute and resets the
			// smoothing ramp, so aim mode starts from this view.
			SetUpRotation(centerPos, headPos);
			
			InputHeight = 0f;
		}
		
		else if(camType == CameraType.VictoryCamera) 
		{
			followArrowROA = false;
			ROACamActive = false;
			
			// Victory and defeat snap position and rotation to the nested Death_Camera_J transform
			// with no damping.
			Vector3 newPos = controller.GetVictoryCamObj().FindChild("Death_Camera_Root").FindChild("Death_Camera_J").position;
			
			cameraTransform.position = newPos;
			cameraTransform.rotation = controller.GetVictoryCamObj().FindChild("Death_Camera_Root").FindChild("Death_Camera_J").rotation;
			InputHeight = 0f;
		}
		
		else if(camType == CameraType.DefeatedCamera) 
		{
			followArrowROA = false;
			ROACamActive = false;
			
			Vector3 newPos = controller.GetDefeatedCamObj().FindChild("Death_Camera_Root").FindChild("Death_Camera_J").position;
			
			cameraTransform.position = newPos;
			cameraTransform.rotation = controller.GetDefeatedCamObj().FindChild("Death_Camera_Root").FindChild("Death_Camera_J").rotation;
			InputHeight = 0f;
		}
		
		else if(camType == CameraType.IntroRunCam) 
		{
			followArrowROA = false;
			ROACamActive = false;
			
			// Snaps 3 × 2.3 = 6.9 units behind Cover3 along world -Z, at the target height, then
			// faces Cover3.
			Vector3 newPos = controller.Cover3.position;
			
			newPos += new Vector3(0, 0, -1) * distance * 3.0f;
			newPos.y = cameraTargetY;
			
			cameraTransform.position = newPos;
			cameraTransform.LookAt(controller.Cover3);
			InputHeight = 0f;
		}
		
		else if(camType == CameraType.CatapultCam) 
		{
			followArrowROA = false;
			ROACamActive = false;
			
			// The look target stays at the world origin when the controller has no area marker.
			Vector3 lookAtPos = Vector3.zero;
			
			if(controller.GetAreaMarker() != null)
				lookAtPos = controller.GetAreaMarker().position;
			
			// After the boulder is thrown, the camera sits behind the character as in aim mode and
			// faces the boulder. Before the throw, it eases toward the fixed world point (0, 12,
			// -18) facing the marker.
			if(controller.GetBoulderThrown())
			{	
				lookAtPos = controller.GetCatapult().GetComponent<Catapult>().GetBoulder().position;
				
				cameraTargetY = centerPos.y + InputHeight;
				
				Vector3 newPos = centerPos;
				if (controller.GetState () == NORVAVOController.CharacterState.Crouch) 
				{
					
					newPos += camYRotation * Vector3.back * _crouchAimDistance;
				}
				else 
				{
					newPos += camYRotation * Vector3.back * _aimDistance;
				}

				float rightOffset = _rightOffset;
				if (controller.GetCurrCoverPt () && controller.GetCurrCoverPt ().GetComponent<CoverTrigger1> ()._camOffsetSide == CoverTrigger1.CameraOffsetSide.Left) {
					rightOffset = -1.5f * _rightOffset;
				}
				newPos += camYRotation * Vector3.right * rightOffset;
				newPos.y = cameraTargetY;

				cameraTransform.position = newPos;
				
				// Passing true keeps the look target's z at -6 or greater.
				SetXYLookAt(lookAtPos, true);
			}
			
			else
			{
				Vector3 newPos = new Vector3(0, 12, -18);
				cameraTransform.position = Vector3.Lerp(cameraTransform.position, newPos, dampingSpeed);
				SetXYLookAt(lookAtPos, false);
			}
			// Marker input is read in both catapult sub-cases, so swipes keep moving the marker
			// after the throw.
			CatapultMarkerControl();
		}
		
		else if(camType == CameraType.RainOfArrowsCamera) 
		{
			// The first object tagged Weapon, or null when none exists; only the arrow-follow
			// branch reads it.
			GameObject arrows = GameObject.FindGameObjectWithTag("Weapon");
			if(!ROACamActive)
			{	
				if(!followArrowROA)
				{
					float distToKill = 2.5f;
					float yOffset = 0.6f;

					// Requires a current cover point. Covers using the crouch animation named in
					// this string keep 2.5 distance and 0.6 look drop; all others use 1.5 and 0.3.
					if(controller.GetCurrCoverPt().GetComponent<CoverTrigger1>()._coverAnimation.ToString() != "RajiniCrouch"){

						distToKill = AimDist;
						yOffset = 0.3f; 

					}
					
					Vector3 newPos = new Vector3(centerPos.x, centerPos.y, centerPos.z - distToKill);
					cameraTransform.position = Vector3.Lerp(cameraTransform.position, newPos, dampingSpeed);
					
					Vector3 newLookPos = new Vector3(centerPos.x, centerPos.y - yOffset, centerPos.z);
					cameraTransform.LookAt(Vector3.Lerp(cameraTransform.position, newLookPos, dampingSpeed));
					
					// Yaw and roll are zeroed, keeping only pitch, so the camera faces world +Z.
					cameraTransform.eulerAngles = new Vector3(cameraTransform.eulerAngles.x,0,0);
				}
				
				else if(controller.ElapsedAfterRainOfArrowsAnimation <= controller.DelayAfterRainOfArrowsAnimation)
				{
					if(controller.RainOfArrowsAnimationComplete2 && arrows!=null)
					{
						cameraTransform.LookAt(Vector3.Lerp(cameraTransform.position, arrows.transform.position, dampingSpeed));
						cameraTransform.eulerAngles = new Vector3(cameraTransform.eulerAngles.x,0,0);
					}
				}
				
				else
				{
					// After the delay, pitch rises by 5 × dt × 10, about 0.83° per frame at 60
					// fps, until eulerAngles.x reads 8.5 or less. Because that value lies in
					// 0..360, an upward tilt such as 340 climbs past 360 and wraps near 0.
					float limit = 8.5f;
					float speed = 10f;
					
					if(cameraTransform.eulerAngles.x > limit)
					{
						cameraTransform.eulerAngles += new Vector3(dampingSpeed * speed, 0,0);
					}
					
					else
					{	
						// _mouseAbsolute is taken from looking at (2, 0, 0). Only then is the
						// rotation overwritten with a fixed 2° pitch facing +Z.
						SetXYLookAt(new Vector3(2, 0, 0),false);
						cameraTransform.eulerAngles = new Vector3(2f, 0, 0);

						Vector3 newPos = new Vector3(centerPos.x, centerPos.y, centerPos.z - 2f);
						cameraTransform.position = Vector3.Lerp(cameraTransform.position, newPos, dampingSpeed);
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// First lerps the rotation toward a yaw facing the center, tilted by the forward-and-down
	/// offset.
	/// </summary>
	private void SetUpRotation(Vector3 centerPos, Vector3 headPos) {
		Vector3 cameraPos = cameraTransform.position;
		Vector3 offsetToCenter = centerPos - cameraPos;	
		
		float smooth = 5 * Time.deltaTime;		

		Quaternion yRotation = Quaternion.LookRotation(new Vector3(offsetToCenter.x, 0, offsetToCenter.z));
		Vector3 relativeOffset = Vector3.forward * distance + Vector3.down * height;
		cameraTransform.rotation = Quaternion.Lerp(cameraTransform.rotation, yRotation * Quaternion.LookRotation(relativeOffset), smooth);

		// Two rays through the viewport center and the 75% height line measure how many degrees
		// one world unit of height spans at depth distance.
		Ray centerRay = cameraTransform.GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.5f, 1f));
		Ray topRay = cameraTransform.GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.75f, 1f));

		Vector3 centerRayPos = centerRay.GetPoint(distance);
		Vector3 topRayPos = topRay.GetPoint(distance);

		float centerToTopAngle = Vector3.Angle(centerRay.direction, topRay.direction);

		// The top ray point is higher, so this ratio is negative. extraLookAngle is therefore
		// positive when the center-ray point lies below centerPos.
		float heightToAngle = centerToTopAngle / (centerRayPos.y - topRayPos.y);

		float extraLookAngle = heightToAngle * (centerRayPos.y - centerPos.y);
		// Correction applies only when centerPos would sit above the 75% line. For example, with a
		// 10° spread, a top point 2 units higher (-5°/unit) and a center point 3 units below
		// centerPos, the result is 15°; 5° of excess pitches the camera up 5°.
		if (extraLookAngle < centerToTopAngle) {
			extraLookAngle = 0;
		} else {
			extraLookAngle = extraLookAngle - centerToTopAngle;
			cameraTransform.rotation *= Quaternion.Euler(-extraLookAngle, 0, 0);
		}
		// Converts 0..360 Euler angles to the signed form of _mouseAbsolute. Yaw 270 becomes -90;
		// pitch x 10 (looking down) becomes y -10, and x 350 becomes 10.
		if(cameraTransform.rotation.eulerAngles.y <= 180.0f)
			_mouseAbsolute.x = cameraTransform.rotation.eulerAngles.y ;
		else
			_mouseAbsolute.x = cameraTransform.rotation.eulerAngles.y  - 360.0f;

		if(cameraTransform.rotation.eulerAngles.x <= 180.0f)
			_mouseAbsolute.y = - (cameraTransform.rotation.eulerAngles.x);
		else
			_mouseAbsolute.y = 360.0f  - (cameraTransform.rotation.eulerAngles.x);

		// The aim camera then starts at a 0.2 lerp factor and waits 0.5 s before ramping.
		_currSmooth = 0.2f;
		_tsCamStateChange = 0f;
	}
	
	public float GetInputHeight()
	{
		return InputHeight;
	}
	
	public void SetInputHeight(float height)
	{
		InputHeight = height;
	}
	
	void SetSwipeInputNum(int num)
	{
		// Claims a touch only when no swipe is tracked, and records its position so the first
		// delta is measured from here.
		if(_swipeInputNum == -1)
		{
			_swipeInputNum = num;
			_preTouchX = Input.GetTouch(num).position.x;
			_preTouchY = Input.GetTouch(num).position.y;
		}
	}
	
	void CamAimControl() 
	{
		Quaternion camYRotation = Quaternion.Euler(_targetDirection);
		Vector2 mouseDelta = Vector2.zero;
		
		if(_swipeInputNum != -1)
		{
			// If its touch is gone without an Ended phase being seen (all lifted, or a lower
			// touch lifted), the swipe is released here so a stale index is not read.
			if (Input.touchCount <= _swipeInputNum) 
			{
				_swipeInputNum = -1;
			}
			else
			{
				// Delta is in screen pixels since the previous frame.
				mouseDelta = new Vector2(Input.GetTouch(_swipeInputNum).position.x - _preTouchX, Input.GetTouch(_swipeInputNum).position.y - _preTouchY);
				_preTouchX = Input.GetTouch(_swipeInputNum).position.x ;
				_preTouchY = Input.GetTouch(_swipeInputNum).position.y ;
				
				if(Input.GetTouch(_swipeInputNum).phase == TouchPhase.Ended)
				{
					_swipeInputNum = -1;
				}
			}
		}
		
		// Scaling by sensitivity × smoothing gives 0.3 with the defaults, so a 10-pixel move
		// becomes 3.
		mouseDelta = Vector2.Scale(
			mouseDelta,
			new Vector2(
				sensitivity.x * smoothing.x,
				sensitivity.y * smoothing.y));
		
		_chk2 ++;
		if (_chk2 > 100)
		_chk2 = 0;
		// interpolate mouse movement over time to apply smoothing delta.
		_smoothMouse.x = Mathf.Lerp(_smoothMouse.x, mouseDelta.x, 1f / smoothing.x);
		_smoothMouse.y = Mathf.Lerp(_smoothMouse.y, mouseDelta.y, 1f / smoothing.y);
		_mouseAbsolute += _smoothMouse;
		
		
		// clampInDegrees is 90, so both clamps run every call. Yaw stays within the current cover
		// point's _minAngle.._maxAngle, which requires a cover point to exist.
		if (clampInDegrees.x < 360)
		_mouseAbsolute.x =  Mathf.Clamp(_mouseAbsolute.x, controller.GetCurrCoverPt().GetComponent<CoverTrigger1>()._minAngle, controller.GetCurrCoverPt().GetComponent<CoverTrigger1>()._maxAngle);
		if (clampInDegrees.y < 360)
		_mouseAbsolute.y =  Mathf.Clamp(_mouseAbsolute.y, -20f, 35f);
		
		// Pitch turns about the base rotation's right axis and yaw about up in the camera's local
		// frame; the _targetDirection base rotation is applied last.
		Quaternion yRotation = Quaternion.AngleAxis(-_mouseAbsolute.y, camYRotation * Vector3.right);
		cameraTransform.localRotation = yRotation;
		
		Quaternion xRotation = Quaternion.AngleAxis(_mouseAbsolute.x, cameraTransform.InverseTransformDirection(Vector3.up));
		cameraTransform.localRotation *= xRotation;
		
		cameraTransform.rotation *=  camYRotation;
		
		// InputHeight follows the pitch just set, so looking down raises the camera and looking up
		// lowers it.
		OffsetCamHeight ();
		
		Vector3 centerPos = _target.position + centerOffset;
		
		float cameraTargetY = centerPos.y + InputHeight;
		
		Vector3 newPos = centerPos;
		if (controller.GetState () == NORVAVOController.CharacterState.Crouch || controller.GetState () == NORVAVOController.CharacterState.SupportRainofArrows) 
		{		
			newPos += xRotation * Vector3.back * _crouchAimDistance;
			// Crouch and rain-of-arrows share the longer distance. Moving into or out of that pair
			// resets the lerp factor to 0.2 for a smooth slide.
			if (_prevCharState != NORVAVOController.CharacterState.Crouch && _prevCharState != NORVAVOController.CharacterState.SupportRainofArrows) 
			{
				_currSmooth = 0.2f;
			}
		}
		else 
		{
			newPos += xRotation * Vector3.back * _aimDistance;
			if (_prevCharState == NORVAVOController.CharacterState.Crouch || _prevCharState == NORVAVOController.CharacterState.SupportRainofArrows ) 
			{
				_currSmooth = 0.2f;
			}
		}
		_prevCharState = controller.GetState ();
		float rightOffset = _rightOffset;
		if (controller.GetCurrCoverPt () && controller.GetCurrCoverPt ().GetComponent<CoverTrigger1> ()._camOffsetSide == CoverTrigger1.CameraOffsetSide.Left) {
			rightOffset = -1.5f * _rightOffset;
		}
		newPos += xRotation * Vector3.right * rightOffset;
		newPos.y = cameraTargetY;
		
		// _tsCamStateChange resets only in SetUpRotation, so after a crouch toggle the ramp can
		// start at once. From 0.2 at 60 fps it reaches 1 in about 48 frames.
		if(_currSmooth < 1f && _tsCamStateChange > 0.5f)
		{
			_currSmooth += Time.deltaTime;
		}
		
		// A factor of 1 or more snaps the camera straight to newPos.
		cameraTransform.position = Vector3.Lerp(cameraTransform.position, newPos, _currSmooth);
	}
	
	void CatapultMarkerControl()
	{
		Vector2 mouseDelta = Vector2.zero;
		// A swipe whose touch is gone is released, as in CamAimControl.
		if(_swipeInputNum >= Input.touchCount)
			_swipeInputNum = -1;
		if(_swipeInputNum == -1)
		{
			// Picks the first touch in the Moved phase. The frame it is picked only records its
			// position, so the delta stays zero.
			for (int i=0; i<Input.touchCount; i++)
			{
				if(Input.GetTouch(i).phase == TouchPhase.Moved)
				{
					_preTouchX = Input.GetTouch(i).position.x;
					_preTouchY = Input.GetTouch(i).position.y;
					_swipeInputNum = i;
					break;
				}
			}
		}
		
		else
		{
			mouseDelta = new Vector2(Input.GetTouch(_swipeInputNum).position.x - _preTouchX, Input.GetTouch(_swipeInputNum).position.y - _preTouchY);
			_preTouchX = Input.GetTouch(_swipeInputNum).position.x ;
			_preTouchY = Input.GetTouch(_swipeInputNum).position.y ;
			
			if(Input.GetTouch(_swipeInputNum).phase == TouchPhase.Ended)
			{
				_swipeInputNum = -1;
			}
		}
		mouseDelta = Vector2.Scale(
			mouseDelta,
			new Vector2(
				sensitivity.x * smoothing.x,
				sensitivity.y * smoothing.y));
		
		_smoothMarkerPos.x = Mathf.Lerp(_smoothMarkerPos.x, mouseDelta.x, 1f / smoothing.x);
		_smoothMarkerPos.y = Mathf.Lerp(_smoothMarkerPos.y, mouseDelta.y, 1f / smoothing.y);
		_markerPosAbsolute += _smoothMarkerPos;
		
		// Limits are in marker units, not degrees; y is sent as the marker's z.
		_markerPosAbsolute.x = Mathf.Clamp(_markerPosAbsolute.x, -18, 18);
		_markerPosAbsolute.y = Mathf.Clamp(_markerPosAbsolute.y, -6, 20);
		
		controller.SetMarkerXZ(_markerPosAbsolute.x, _markerPosAbsolute.y);
	}
	
	/// <summary>
	/// thrown clamps the look target's z; either way _mouseAbsolute is synced from the resulting
	/// rotation, as in SetUpRotation.
	/// </summary>
	void SetXYLookAt(Vector3 pos, bool thrown)
	{
		
		if(thrown)
		{
			if(pos.z < -6.0f)
				pos = new Vector3(pos.x, pos.y, -6.0f);
		}
		cameraTransform.LookAt(pos);
		
		if(cameraTransform.rotation.eulerAngles.y <= 180.0f)
			_mouseAbsolute.x = cameraTransform.rotation.eulerAngles.y ;
		else
			_mouseAbsolute.x = cameraTransform.rotation.eulerAngles.y  - 360.0f;
		
		if(cameraTransform.rotation.eulerAngles.x <= 180.0f)
			_mouseAbsolute.y = - (cameraTransform.rotation.eulerAngles.x);
		else
			_mouseAbsolute.y = 360.0f  - (cameraTransform.rotation.eulerAngles.x);
	}
	
	/// <summary>
	/// Runs after Update has placed the camera, so the bone and shake below see this frame's
	/// rotation.
	/// </summary>
	public void LateUpdate() {

		if(GameStateManager.GetInstance().IsGamePaused())
			return;
		
		if(Time.timeScale == 0f)
			return;

		// The path is searched every frame, and a missing child throws at the next FindChild.
		Transform weaponT = transform.FindChild ("Root_J").FindChild ("Spline_01_J").FindChild ("Spline_02_J");
		if (controller.GetState () == NORVAVOController.CharacterState.Aim ||
			controller.GetState () == NORVAVOController.CharacterState.Shoot ||
			controller.GetState () == NORVAVOController.CharacterState.RapidFire ||
			controller.GetState () == NORVAVOController.CharacterState.GetUp) 
		{
			// Camera pitch plus 10, wrapped into -180..180. For example, x 355 gives 365, wrapped
			// to 5; x 20 gives 30.
			float rot = cameraTransform.rotation.eulerAngles.x + 10;
			if(rot > 180)
				rot -= 360;
			// GetUp eases toward the angle at deltaTime × 10 per frame; the other aim states snap
			// to it.
			if(controller.GetState() == NORVAVOController.CharacterState.GetUp)
				_splineLookAtRot = Mathf.Lerp(_splineLookAtRot, rot,Time.deltaTime * 10);
			else
				_splineLookAtRot = rot;
			
			weaponT.localEulerAngles = new Vector3 (weaponT.localEulerAngles.x, _splineLookAtRot, weaponT.localEulerAngles.z);
		}
		
		else 
		{
			// Outside aim states, the stored angle tracks the transform's own signed y, so
			// re-entering GetUp eases from where it is.
			float angle = weaponT.localEulerAngles.y;
			if(angle > 180)
				angle -= 360;
			_splineLookAtRot = angle;
			weaponT.localEulerAngles = new Vector3 (weaponT.localEulerAngles.x, weaponT.localEulerAngles.y, weaponT.localEulerAngles.z);
		}

		// Shake offsets the camera by a random point within a sphere of radius shake_intensity and
		// nudges each quaternion component by up to ±0.2 × shake_intensity.
		if (shake_intensity > 0)
		{
			originPosition = cameraTransform.position;
			originRotation = cameraTransform.rotation;

			cameraTransform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			cameraTransform.rotation = new Quaternion(	
				originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f, 
				originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f, 
				originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f, 
				originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
			// Decay is per frame, not per second; intensity 0.5 with decay 0.05 lasts 10 frames.
			shake_intensity -= shake_decay;
		}
	}
	
	void OffsetCamHeight()
	{
		float yRot;
		if(cameraTransform.rotation.eulerAngles.x < 180)
		{	
			yRot = cameraTransform.rotation.eulerAngles.x ;
		}
		else
		{
			yRot = cameraTransform.rotation.eulerAngles.x - 360;
		}
		
		// Half a unit per 30° of signed pitch: x 30 gives 0.5, x 330 (-30) gives -0.5.
		InputHeight = yRot * 0.5f/30;
	}
	
	/// <summary>
	/// Starts or restarts the shake that LateUpdate applies and decays.
	/// </summary>
	public void CameraRumble(float intensityVal, float decayVal)
	{
		shake_intensity = intensityVal;
		shake_decay = decayVal;
	}
	
	/// <summary>
	/// Switches the rain-of-arrows camera from framing the character to its arrow-follow and return
	/// phases.
	/// </summary>
	public void SetFollowROA()
	{
		followArrowROA = true;
	}
	
	public void SetZoomDist (bool isZoomed) {
		if (isZoomed) {
			_aimDistance = ZoomAimDist;
		} else {
			_aimDistance = AimDist;
		}
	}
	#region "Animation Handling -Shake"
	public float m_TimeToIncrease;
	#endregion
	private float m_Elapsed;
	private bool m_HitThresh;
}
