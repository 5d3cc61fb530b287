/*
 * Builds and runs the on-screen touch controls, crosshair and damage overlays for the player
 * object. Awake clones the inspector-assigned _guiTexture into screen-pixel buttons, full-screen
 * damage layers and a zoom overlay. Each unpaused Update then syncs these with the player's
 * NORVAVOController state and fades the damage layers. It also hit-tests every newly begun touch
 * against the buttons and forwards touches that hit no button as swipe input. The HUD keeps its
 * own selected arrow type, stores special-arrow counts in PlayerPrefs, and reports changes to the
 * player through SendMessage.
 */
using UnityEngine;


/// The HUD would deal with the visuals and controls on the screen
public class HUD : MonoBehaviour
{
    public GameObject    _player ;
    public Texture L_btnTexture; // Tilt Left Button Texture
    public Texture R_btnTexture; // Tilt Right Button Texture
    public Texture SingleArrowTexture; // Normal Arrow Button Texture
    public Texture RapidArrowTexture; // Rapid Arrow Button Texture
    public Texture SplitArrowTexture; // Split Arrow Button Texture
    public Texture ExploArrowTexture; // Explosive Arrow Button Texture
    public Texture SwapTexture;         // Swap Arrow Button Texture
    public Texture Crouch_btnTexture; // Crouch button Texture
    public Texture GetUp_btnTexture; // Get Up Button Texture
	public Texture zoom_btnTexture;//zoom btn
	public Texture focusEff_Texture;//zoom eff
	public Texture catapult_Texture;//catapult btn
	public Texture ROA_Texture;//rain of arrows btn

    public Texture Pause_Texture;//pause button Texture

    public Texture SplitCH_Texture;

    Texture C_btnTexture;

    /// <summary>
    /// The HUD's own arrow selection, changed by the swap button and sent to the player by
    /// ArrowTypeChange; the crosshair follows this value, not the player's.
    /// </summary>
    HL_Arrow.ArrowType _currArrowType  = HL_Arrow.ArrowType.RegularArrow;
    /// <summary>
    /// The player's arrow type as read at the end of the last unpaused Update, so leaving the split
    /// arrow unmarks enemies only once.
    /// </summary>
    HL_Arrow.ArrowType _prevCurrArrowType  = HL_Arrow.ArrowType.RegularArrow;

    public GUITexture _guiTexture;  // The GUI Texture of the element
    public GUIText _guiText;        // The GUI text of the element

    GUITexture _arrowBntGUI;        // Shoot/Fire Arrow Button of the HUD
    GUITexture _swapBntGUI;         // Swap Arrow Button of the HUD
    GUITexture _LBntGUI;            // Tilt Left Button of the HUD
    GUITexture _RBntGUI;            // Tilt Right Button of the HUD

    GUITexture _CBntGUI;            // Crouch Button of the HUD
	GUITexture _ZBntGUI;              //zoom btn of the hud

	GUITexture _CatapultBntGUI;              //catapult btn of the hud
	GUITexture _ROABntGUI;              //rain of arrows btn of the hud

    GUITexture _crossHair;          // Reference to the crosshair
	GUITexture _FocusEfxGUI;          // Reference to the focus eff
    GUITexture _splitCHGUI;          // Reference to the split shot crosshair
    
    GUIText _arrowCntGUI;           // The counter GUI Text for arrows

	GUIText _cataCntGUI;           // The counter GUI Text for catapult

	GUIText _roaCntGUI;           // The counter GUI Text for rain of arrows

    
    GUILayer            _guiLayer;  // Reference to the GUI layer
    float _tsButtonClicked = 0.0f;  // The time since the button has been clicked;
    int _shootInputTracker = -1;    // tracker for input which affected with the fire arrow
    string _shootInputTrackerS = "NoTouch";    // tracker for input which affected with the fire arrow

	public Texture m_ArrowDamage;
	public Texture m_AxeDamage;
    public Texture m_AxeDamage2;
	public Texture m_SpearDamage;
	public Texture m_BombDamage;
	public Texture m_BloodSplatter;

	private GUITexture m_ArrowDamageGUI;
	private GUITexture m_AxeDamageGUI;
    private GUITexture m_AxeDamageGUI2;
	private GUITexture m_SpearDamageGUI;
	private GUITexture m_BombDamageGUI;
	private GUITexture m_BloodSplatterGUI;
	/// <summary>
	/// Six overlay slots: 0 arrow, 1 axe, 2 spear, 3 bomb, 4 blood splatter (shown with every hit),
	/// 5 the second axe layer.
	/// </summary>
	private GUITexture[] m_DamageGUI;
	private GUITexture m_ActiveDamageGUI;

	/// <summary>
	/// Countdown that also serves as the active overlay's alpha; UpdateDamageHUD fades while it is
	/// above zero.
	/// </summary>
	private float m_ElapsedSinceDamage;
    /// <summary>
    /// Countdown and alpha for the second axe layer in slot 5; UpdateDamageHUD sets it to 1 near
    /// the end of an axe fade.
    /// </summary>
    private float m_ElapsedSinceSecondAxe;
    /// <summary>
    /// Set each frame while the second axe fade runs, so the blood splatter in slot 4 stays shown
    /// after the first fade ends.
    /// </summary>
    private bool m_SecondAxeDamageActive;

	public GUIText m_MonetizationText;
	public GameObject m_GameEndingPrefab;

    public Texture SplitShotCrossHair;
    public Texture ExplosiveCrossHair;
    public Texture RapidCrossHair;
    Texture NormalCrossHair;

    public GameObject BgmusicHandler;

    void Start()
    {
        // Start runs after Awake, so every clone made there has already been copied from
        // _guiTexture before this hides the template crosshair.
        Instantiate(BgmusicHandler);
        _guiTexture.enabled = false;
    }


#region Init
    void Awake()
    {
        // Only logs the first missing reference and returns; the steps below still run whether
        // anything is missing or not.
        CheckAssignments();
        // The array must exist before InitializeDamageGUI writes its six slots into it.
        m_DamageGUI = new GUITexture[6];
        InitializeDamageGUI();
        InitializeButtonGUI();
		m_ElapsedSinceDamage = 0.0f;
        m_SecondAxeDamageActive = false;
		// The zoom overlay is a full-screen clone with no texture; Update shows it by swapping
		// focusEff_Texture in and out, not by toggling enabled.
		_FocusEfxGUI = (GUITexture)Instantiate( _guiTexture, Vector3.zero, _guiTexture.transform.rotation );
		_FocusEfxGUI.transform.localScale = Vector3.zero;
		_FocusEfxGUI.texture = null;
		_FocusEfxGUI.pixelInset = new Rect(0,0,Screen.width,Screen.height);
        // Taken here, before any Update runs ChangeCrossHair, so the template's own texture is
        // kept as the regular-arrow crosshair.
        NormalCrossHair = _guiTexture.texture;

    }
#endregion

    void Update()
    {
        // While paused nothing below runs, including touch handling, so a touch that begins during
        // a pause is never seen by CheckInput.
        if (GameStateManager.GetInstance().IsGamePaused() == true)
        {
            return;
        }

        ChangeCrossHair();

        // Enemy marking follows the player's arrow type rather than _currArrowType. Split-shot
        // marking is re-sent to every tagged enemy each frame.
        if (_player.GetComponent<NORVAVOController>().GetCurrArrowType() == HL_Arrow.ArrowType.SplitArrow)
        {
            MarkEnemiesInScope();
        }
        else
        {
            // Runs only on the first frame after the player leaves the split arrow, because
            // _prevCurrArrowType is refreshed further down.
            if (_prevCurrArrowType == HL_Arrow.ArrowType.SplitArrow)
            {
                UnAllMarkEnemies();
            }
        }

		if (_player.GetComponent<NORVAVOController>().GetZoomedStatus () == true) {
				_FocusEfxGUI.texture = focusEff_Texture;
		} else {
			_FocusEfxGUI.texture = null;
		}

        UpdateDamageHUD();
        // Keeping the crouch button's texture in line with the hero's state is what lets
        // CheckInput tell crouch from get-up.
        _CBntGUI.texture = _player.GetComponent<NORVAVOController>().GetState() == NORVAVOController.CharacterState.Crouch ? GetUp_btnTexture : Crouch_btnTexture;

        _prevCurrArrowType = _player.GetComponent<NORVAVOController>().GetCurrArrowType();

        _tsButtonClicked += Time.deltaTime;
        for( int i=0; i < Input.touchCount; i++ )
        {
            // Check for finger touches and the status
            if( Input.GetTouch(i).phase == TouchPhase.Began )
            {
                Vector3 touchPosition = new Vector3( Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0 );
                // A touch is hit-tested only in the frame it begins. If it lands on no button, its
                // index in the touch list goes to the player as swipe input.
                bool consumeInput = CheckInput( touchPosition );
                if (!consumeInput)
                {
                    _player.SendMessage("SetSwipeInputNum", i);
                }
            }
        }
    }

    /// <summary>
    /// Asks the player to toggle zoom only while the hero is in the Aim, Crouch or GetUp state, the
    /// same rule the zoom button applies in CheckInput.
    /// </summary>
    public void zoom()//zoom
    {
		bool onZoomTouch = false;
		if (_player.GetComponent<NORVAVOController>().GetState() == NORVAVOController.CharacterState.Aim) {
			onZoomTouch = true;
	    }
		if (_player.GetComponent<NORVAVOController>().GetState() == NORVAVOController.CharacterState.Crouch) {
			onZoomTouch = true;
		}
		if (_player.GetComponent<NORVAVOController>().GetState() == NORVAVOController.CharacterState.GetUp) {
			onZoomTouch = true;
		}
		if (onZoomTouch) {
			_player.SendMessage ("ChangeZoomMode");
		}
		
    }


    /// <summary>
    /// Steps _currArrowType once, wrapping RapidArrow to RegularArrow, then notifies the player.
    /// Unlike the swap button, it does not pass over types whose count is zero.
    /// </summary>
    public void swap()
    {
        int cnt =0 ;
        if(_currArrowType == HL_Arrow.ArrowType.RapidArrow)
        {
            _currArrowType = HL_Arrow.ArrowType.RegularArrow;
        }
        else if( _currArrowType == HL_Arrow.ArrowType.RapidArrow)
        {
            _currArrowType = HL_Arrow.ArrowType.RegularArrow;
        }
        else
        {
            _currArrowType = _currArrowType + 1 ;
            switch( _currArrowType )
            {
                case HL_Arrow.ArrowType.RegularArrow :
                    cnt = 10000;
                    break;
                case HL_Arrow.ArrowType.ExplosiveArrow :
                    cnt = PlayerPrefs.GetInt("explosiveTipCount");
                    break;
                case HL_Arrow.ArrowType.SplitArrow :
                    cnt = PlayerPrefs.GetInt("splitShotCount");
                    break;
                case HL_Arrow.ArrowType.RapidArrow :
                    cnt = PlayerPrefs.GetInt("rapidFireCount");
                    break;
            }
            
        }
        ArrowTypeChange();
    }

    /// <summary>
    /// Used to force the regular arrow and notify the player at once, which ReduceArrowCnt does not
    /// do.
    /// </summary>
    public void ResetToRegularArrow()
    {
        _currArrowType = HL_Arrow.ArrowType.RegularArrow;
        ArrowTypeChange();
    }

    /// <summary>
    /// Each inset is centred on the element's position by offsetting half its size. For example, on
    /// a 1920x1080 screen the split crosshair is 960 by 108 pixels with inset (-480, -54, 960,
    /// 108).
    /// </summary>
    void ChangeCrossHair()
    {
        if( _guiTexture != null )
        {
            if( _currArrowType == HL_Arrow.ArrowType.SplitArrow )
            {
                _guiTexture.texture = SplitShotCrossHair;
                float width = Screen.width*0.5f;
                float height = Screen.height*0.1f;
                _guiTexture.pixelInset = new Rect ( -width/2.0f, -height/2.0f, width, height );
            }
            else if( _currArrowType == HL_Arrow.ArrowType.RapidArrow)
            {
                _guiTexture.texture = RapidCrossHair;
                float width = Screen.width*0.07f;
                float height = Screen.height*0.14f;
                _guiTexture.pixelInset = new Rect ( -width/2.0f, -height/2.0f, width, height );
            }
            else if( _currArrowType == HL_Arrow.ArrowType.ExplosiveArrow )
            {
                _guiTexture.texture = ExplosiveCrossHair;
                float width = Screen.width*0.04f;
                float height = Screen.height*0.07f;
                _guiTexture.pixelInset = new Rect ( -width/2.0f, -height/2.0f, width, height );
            }
            else
            {
                _guiTexture.texture = NormalCrossHair;
                float width = Screen.width*0.02f;
                float height = Screen.height*0.03f;
                _guiTexture.pixelInset = new Rect ( -width/2.0f, -height/2.0f, width, height );
            }
        }
    }

    /// <summary>
    /// Each button is tested on its own, not in an else-if chain, so a touch on overlapping buttons
    /// fires all of them. Returns true if any button was hit.
    /// </summary>
    bool CheckInput( Vector3 touchPosition)
    {
        bool consumeInput = false;

        if (_swapBntGUI.HitTest(touchPosition))
        {
            int cnt =0 ;
            // The code treats RapidArrow as the last type in the cycle and wraps it straight back
            // to RegularArrow.
            if(_currArrowType == HL_Arrow.ArrowType.RapidArrow)
            {
                _currArrowType = HL_Arrow.ArrowType.RegularArrow;
            }
            else
            {
                // Steps forward and skips any type whose PlayerPrefs count is zero or less. The
                // loop always ends because RegularArrow is given a count of 10000. For example, if
                // the next type has a count of 0 and the one after has 3, it passes over the first
                // and stops on the second.
                do
                {
                    if( _currArrowType == HL_Arrow.ArrowType.RapidArrow)
                    {
                        _currArrowType = HL_Arrow.ArrowType.RegularArrow;
                    }
                    else
                    {
                        _currArrowType = _currArrowType + 1 ;
                    }
                    switch( _currArrowType )
                    {
                        case HL_Arrow.ArrowType.RegularArrow :
                            cnt = 10000;
                            break;
                        case HL_Arrow.ArrowType.ExplosiveArrow :
                            cnt = PlayerPrefs.GetInt("explosiveTipCount");
                            break;
                        case HL_Arrow.ArrowType.SplitArrow :
                            cnt = PlayerPrefs.GetInt("splitShotCount");
                            break;
                        case HL_Arrow.ArrowType.RapidArrow :
                           cnt = PlayerPrefs.GetInt("rapidFireCount");
                           break;
                    }
                }while ( cnt <= 0 );
            }
            consumeInput = true;
            ArrowTypeChange();
        }
        
        if(_arrowBntGUI.HitTest(touchPosition))
        {
            _player.SendMessage("FireShootLaunch");
            // Fires first, then charges the shot to the HUD's current type; for a special arrow
            // this may send the HUD back to the regular arrow.
            ReduceArrowCnt();
            consumeInput = true;
        }

        if(_LBntGUI.HitTest(touchPosition))
        {
            _player.SendMessage("ChangePlayerState", NORVAVOController.CharacterState.RunLeft);
            consumeInput = true;
        }

        if(_RBntGUI.HitTest(touchPosition))
        {
            _player.SendMessage("ChangePlayerState", NORVAVOController.CharacterState.RunRight);
            consumeInput = true;
        }

        if(_CBntGUI.HitTest(touchPosition))
        {
            // The button's current texture, which Update keeps in line with the hero's state, decides
            // between crouch and get-up.
            if( _CBntGUI.texture == Crouch_btnTexture )
            {
                _player.SendMessage("ChangePlayerState", NORVAVOController.CharacterState.Crouch);
            }
            else
            {
                _player.SendMessage("ChangePlayerState", NORVAVOController.CharacterState.GetUp);
            }
            consumeInput = true;
        }

		if(_ZBntGUI.HitTest(touchPosition))
        {
			bool onZoomTouch = false;
			// Zoom needs the hero in Aim, Crouch or GetUp, but the touch is consumed in any state,
			// so it never turns into a swipe.
			if (_player.GetComponent<NORVAVOController>().GetState() == NORVAVOController.CharacterState.Aim) {
				onZoomTouch = true;
			}
			if (_player.GetComponent<NORVAVOController>().GetState() == NORVAVOController.CharacterState.Crouch) {
				onZoomTouch = true;
			}
			if (_player.GetComponent<NORVAVOController>().GetState() == NORVAVOController.CharacterState.GetUp) {
				onZoomTouch = true;
			}
			if (onZoomTouch) {
				_player.SendMessage ("ChangeZoomMode");
			}
            consumeInput = true;
        }


        if(_CatapultBntGUI.HitTest(touchPosition))
        {
            // With a stored count of zero the catapult is not started, yet the touch is still
            // consumed.
            if( PlayerPrefs.GetInt("catapultCount") > 0 )
            {
			    _player.SendMessage("ChangePlayerState", NORVAVOController.CharacterState.SupportCatapult);
            }

            consumeInput = true;
        }


        if(_ROABntGUI.HitTest(touchPosition))
        {
            // Same gate as the catapult, using the PlayerPrefs key spelled exactly as shown here.
            if( PlayerPrefs.GetInt("reginofFireCount") > 0 )
            {
			    _player.SendMessage("ChangePlayerState", NORVAVOController.CharacterState.SupportRainofArrows);
            }

            consumeInput = true;
        }



        
        
        return consumeInput;
    }

    void ArrowTypeChange()
    {
        // The player is told only through this message; the HUD does not read the player's type
        // back here.
        _player.SendMessage("ChangeCurrArrowType",_currArrowType);
    }

    void SetCatapultCntText(bool catapult)
    {
    }
    
    /// <summary>
    /// The regular arrow leaves cnt at 0 but is excluded by the type check below. For example,
    /// explosive count 1 becomes 0, is saved, and sets the HUD to RegularArrow. A count already at
    /// 0 is saved as -1 and still resets the type.
    /// </summary>
    public void ReduceArrowCnt()
    {
        int cnt = 0;
        // Only special arrows are counted. Spending the last one sends the HUD back to the regular
        // arrow, which the player takes with the next arrow nocked (the one in hand goes as it is).
        switch ( _currArrowType )
        {
            case HL_Arrow.ArrowType.ExplosiveArrow :
                cnt = PlayerPrefs.GetInt("explosiveTipCount");
                cnt--;
                PlayerPrefs.SetInt("explosiveTipCount",cnt);
                break;
            case HL_Arrow.ArrowType.SplitArrow :
                cnt = PlayerPrefs.GetInt("splitShotCount");
                cnt--;
                PlayerPrefs.SetInt("splitShotCount",cnt);
                break;
            case HL_Arrow.ArrowType.RapidArrow :
                cnt = PlayerPrefs.GetInt("rapidFireCount");
                cnt--;
                PlayerPrefs.SetInt("rapidFireCount",cnt);
                break;
        }  
        if (cnt <= 0 && _currArrowType != HL_Arrow.ArrowType.RegularArrow)
        {
            _currArrowType = HL_Arrow.ArrowType.RegularArrow;
            _player.SendMessage("WaitingForApproval");
        }
    }
    
    
    /// Check for assignments on the inspector view
    void CheckAssignments()
    {
        // The checks run in order and each returns on failure, so each run logs at most one
        // missing assignment.
        if(!_guiTexture)
        {
            Debug.LogError("Please assign the GUI texture on the inspector");
            return; // this would return NULL Ref
        }
        
        if(!_player)
        {
            Debug.LogError("Please assign the Player gameobject on the inspector");
            return; // this would return NULL Ref
        }
        
        if(!L_btnTexture)
        {
           Debug.LogError("Please assign the Left Button texture on the inspector");
            return; // this would return NULL Ref
        }
        
        if(!R_btnTexture)
        {
           Debug.LogError("Please assign the Right Button texture on the inspector");
            return; // this would return NULL Ref
        }
        
        if( !SingleArrowTexture || !RapidArrowTexture || !ExploArrowTexture )
        {
           Debug.LogError("Please assign the Arrow textures on the inspector");
            return; // this would return NULL Ref
        }
        
        if(!Crouch_btnTexture)
        {
           Debug.LogError("Please assign the Crouch Button texture on the inspector");
            return; // this would return NULL Ref
        }
        
        if(!GetUp_btnTexture)
        {
           Debug.LogError("Please assign the GetUp Button texture on the inspector");
            return; // this would return NULL Ref
        }
        
        if(!zoom_btnTexture)
        {
           Debug.LogError("Please assign the zoom Button texture on the inspector");
            return; // this would return NULL Ref
        } 
        
        if(!focusEff_Texture)
        {
           Debug.LogError("Please assign the focusEff Button texture on the inspector");
            return; // this would return NULL Ref
        }
        
        if(!catapult_Texture)
        {
           Debug.LogError("Please assign the Support-Catapult Button texture on the inspector");
            return; // this would return NULL Ref
        }
        
        if(!ROA_Texture)
        {
           Debug.LogError("Please assign the Support-RainOfArrows Button texture on the inspector");
            return; // this would return NULL Ref
        }

        if(!SwapTexture)
        {
           Debug.LogError("Please assign the Swap Arrow Button texture on the inspector");
            return; // this would return NULL Ref
        }
        
    }


	/// <summary>
	/// The touch buttons, made from _guiTexture as the damage overlays are, each at its own place on the screen
	/// (pixel rects, origin bottom left).
	/// </summary>
	private void InitializeButtonGUI() {
		_arrowBntGUI = ButtonGUI("FireButton", SingleArrowTexture, 0.82f, 0.05f, 0.14f, 0.22f);
		_swapBntGUI = ButtonGUI("SwapButton", SwapTexture, 0.86f, 0.32f, 0.1f, 0.15f);
		_LBntGUI = ButtonGUI("LeftButton", L_btnTexture, 0.02f, 0.45f, 0.08f, 0.15f);
		_RBntGUI = ButtonGUI("RightButton", R_btnTexture, 0.9f, 0.55f, 0.08f, 0.15f);
		_CBntGUI = ButtonGUI("CrouchButton", Crouch_btnTexture, 0.68f, 0.05f, 0.1f, 0.15f);
		_ZBntGUI = ButtonGUI("ZoomButton", zoom_btnTexture, 0.68f, 0.25f, 0.1f, 0.15f);
		_CatapultBntGUI = ButtonGUI("CatapultButton", catapult_Texture, 0.02f, 0.05f, 0.1f, 0.15f);
		_ROABntGUI = ButtonGUI("RainOfArrowsButton", ROA_Texture, 0.14f, 0.05f, 0.1f, 0.15f);
	}

	/// <summary>
	/// Localscale zero makes pixelInset alone set size and place. Positions are fractions of the
	/// screen, e.g. fire at (0.82, 0.05, 0.14, 0.22) on 1920x1080 gives the rect (1574.4, 54,
	/// 268.8, 237.6). Rects use the screen size at creation.
	/// </summary>
	private GUITexture ButtonGUI(string name, Texture texture, float x, float y, float width, float height) {
		GUITexture button = (GUITexture)Instantiate(_guiTexture, Vector3.zero, _guiTexture.transform.rotation);
		button.name = name;
		button.transform.localScale = Vector3.zero;
		button.texture = texture;
		button.pixelInset = new Rect(x * Screen.width, y * Screen.height, width * Screen.width, height * Screen.height);
		button.enabled = true;
		return button;
	}

	/// <summary>
	/// Each overlay is a full-screen clone of _guiTexture. Slot 5 is filled out of order so slot
	/// numbers match DisplayDamageHUD's mapping from damage type.
	/// </summary>
	private void InitializeDamageGUI() {
		m_ArrowDamageGUI = (GUITexture)Instantiate(_guiTexture, Vector3.zero, _guiTexture.transform.rotation);
		m_ArrowDamageGUI.transform.localScale = Vector3.zero;
		m_ArrowDamageGUI.texture = m_ArrowDamage;
		m_ArrowDamageGUI.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		m_DamageGUI[0] = m_ArrowDamageGUI;

		m_AxeDamageGUI = (GUITexture)Instantiate(_guiTexture, Vector3.zero, _guiTexture.transform.rotation);
		m_AxeDamageGUI.transform.localScale = Vector3.zero;
		m_AxeDamageGUI.texture = m_AxeDamage;
		m_AxeDamageGUI.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		m_DamageGUI[1] = m_AxeDamageGUI;

        m_AxeDamageGUI2 = (GUITexture)Instantiate(_guiTexture, Vector3.zero, _guiTexture.transform.rotation);
        m_AxeDamageGUI2.transform.localScale = Vector3.zero;
        m_AxeDamageGUI2.texture = m_AxeDamage2;
        m_AxeDamageGUI2.pixelInset = new Rect(0,0,Screen.width,Screen.height);
        m_DamageGUI[5] = m_AxeDamageGUI2;

		m_SpearDamageGUI = (GUITexture)Instantiate(_guiTexture, Vector3.zero, _guiTexture.transform.rotation);
		m_SpearDamageGUI.transform.localScale = Vector3.zero;
		m_SpearDamageGUI.texture = m_SpearDamage;
		m_SpearDamageGUI.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		m_DamageGUI[2] = m_SpearDamageGUI;

		m_BombDamageGUI = (GUITexture)Instantiate(_guiTexture, Vector3.zero, _guiTexture.transform.rotation);
		m_BombDamageGUI.transform.localScale = Vector3.zero;
		m_BombDamageGUI.texture = m_BombDamage;
		m_BombDamageGUI.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		m_DamageGUI[3] = m_BombDamageGUI;

		m_BloodSplatterGUI = (GUITexture)Instantiate(_guiTexture, Vector3.zero, _guiTexture.transform.rotation);
		m_BloodSplatterGUI.transform.localScale = Vector3.zero;
		m_BloodSplatterGUI.texture = m_BloodSplatter;
		m_BloodSplatterGUI.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		m_DamageGUI[4] = m_BloodSplatterGUI;

		// All overlays start hidden with zero alpha; only DisplayDamageHUD and UpdateDamageHUD
		// show them again.
		for (int i = 0; i < m_DamageGUI.Length; i++) {
			Color tempColor = m_DamageGUI[i].color;
			tempColor.a = 0.0f;
			m_DamageGUI[i].color = tempColor;
			m_DamageGUI[i].enabled = false;
		}
	}


	/// <summary>
	/// The damage type's integer value minus one picks the slot, so it must lie between 1 and 6.
	/// Every hit also shows the blood splatter in slot 4.
	/// </summary>
	public void DisplayDamageHUD(DamageType damageType) {
		for (int i = 0; i < m_DamageGUI.Length; i++) {
			m_DamageGUI[i].enabled = false;
		}
		m_DamageGUI[(int)damageType - 1].enabled = true;
		m_DamageGUI[4].enabled = true;
		m_ActiveDamageGUI = m_DamageGUI[(int)damageType - 1];
		m_ActiveDamageGUI.enabled = true;
		// Axe hits start the timer at 2 and others at 1. UpdateDamageHUD clamps both to 0.5 on its
		// next frame, so both fades begin at half alpha.
		if (damageType == DamageType.eDT_AxeDamage) {
			m_ElapsedSinceDamage = 2.0f;
		} else {
			m_ElapsedSinceDamage = 1.0f;
		}
	}

	public void UpdateDamageHUD() {
        // The second axe layer fades over about one second. Its alpha is written to slot 4 as
        // well, so the blood splatter fades with it.
        if (m_ElapsedSinceSecondAxe > 0.0f)
        {
            m_SecondAxeDamageActive = true;
            Color tempColor = m_DamageGUI[5].color;
            tempColor.a = Mathf.Clamp(m_ElapsedSinceSecondAxe, 0.0f, 1.0f);
            m_DamageGUI[4].enabled = true;
            m_DamageGUI[5].color = tempColor;
            m_DamageGUI[4].color = tempColor;
            m_ElapsedSinceSecondAxe -= Time.deltaTime;
        }
        else
        {
            m_SecondAxeDamageActive = false;
            m_DamageGUI[4].enabled = false;
        }

		if (m_ElapsedSinceDamage > 0.0f) {
			// The clamp caps the starting alpha at 0.5. At 60 frames a second the value drops by
			// about 0.0167 per frame and reaches zero in about 30 frames.
			m_ElapsedSinceDamage = Mathf.Clamp(m_ElapsedSinceDamage, 0.0f, 0.5f);
			Color tempColor = m_ActiveDamageGUI.color;
			tempColor.a = Mathf.Clamp(m_ElapsedSinceDamage, 0.0f, 1.0f);
			
			m_ActiveDamageGUI.color = tempColor;
			m_DamageGUI[4].enabled = true;
			m_DamageGUI[4].color = tempColor;
            
			m_ElapsedSinceDamage = m_ElapsedSinceDamage - Time.deltaTime / 1.0f;

            // While the axe overlay's countdown is below 0.15 this resets the second axe timer to
            // 1 every frame. So the second layer fades out in full only after the first one ends.
            if (m_ActiveDamageGUI == m_DamageGUI[1] && (m_ElapsedSinceDamage < 0.15f))
            {
                m_ElapsedSinceSecondAxe = 1.0f;
            }
		} else {
			if (m_ActiveDamageGUI != null) {
				m_ActiveDamageGUI.enabled = false;
			}
			// A second axe fade still running keeps the blood splatter it shows.
			m_DamageGUI[4].enabled = m_SecondAxeDamageActive;
			m_ElapsedSinceDamage = 0.0f;
		}

        // Slot 5 shows only while the second axe countdown was positive at the top of this frame.
        if (m_SecondAxeDamageActive == true)
        {
            m_DamageGUI[5].enabled = true;
        }
        else
        {
            m_DamageGUI[5].enabled = false;
        }
	}


    public void DisplayMoney (int amount) 
    {

    }

	private void MarkEnemiesInScope () {
		// Searches the scene for every object tagged AIUnit on each call; Update calls this every
		// unpaused frame while the split arrow is held.
		GameObject[] AIunits = GameObject.FindGameObjectsWithTag ("AIUnit");
		foreach (GameObject AIUnit in AIunits) {
			AIUnit.SendMessage ("MarkAIUnderSplitShotCrossHair");
		}
	}

	private void UnAllMarkEnemies () {
		// Called once when the player leaves the split arrow, telling every tagged enemy to drop
		// its mark.
		GameObject[] AIunits = GameObject.FindGameObjectsWithTag ("AIUnit");
		foreach (GameObject AIUnit in AIunits) {
			AIUnit.SendMessage ("UnMarkAllAI");
		}
	}

	/// <summary>
	/// A true flag hides the static left traversal button held by three3dHud; false shows it again.
	/// </summary>
	private void DisableTraversalLeft (bool flag) {
        if (flag == true)
        {
			three3dHud.staticLeftButton.SetActive(false);
        }
        else
        {
			three3dHud.staticLeftButton.SetActive(true);
        }
	}

	/// <summary>
	/// Mirrors DisableTraversalLeft for the static right button.
	/// </summary>
	private void DisableTraversalRight (bool flag) {
        if (flag == true)
        {
			three3dHud.staticRightButton.SetActive(false);
        }
        else
        {
		    three3dHud.staticRightButton.SetActive(true);
        }
	}

	/// <summary>
	/// Shows or hides the crosshair, which is the _guiTexture template itself, not one of its
	/// clones.
	/// </summary>
	private void CrosshairEnable (bool flag) {
        if (flag == true)
        {
			_guiTexture.enabled = true;
        }
        else
        {
            _guiTexture.enabled = false;
        }
	}
}
