/*
 * Runs the main menu scene, handling pointer input on menu buttons and campaign level tiles. Start
 * sets up saved preferences, the coin display, the music and sound toggle textures and ads, and it
 * opens the campaign map at once if a palace-unlock flag was saved. Each Update casts a ray from
 * targetCamera under the pointer, highlights a button's texture on press and acts on release
 * according to the collider's name, moving panels with iTween, moving the camera, toggling saved
 * audio settings or choosing a level. A level opens on the second release on an already active,
 * enlarged tile: that release stores levelId, lateLoad loads the scene, and Update then ignores
 * input. currentMenuSelectedOption is the menu state that MoveStoreButton reacts to once per
 * change, and the drag flag that OnGUI maintains blocks taps while the pointer is dragging.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class mainMenuNew : MonoBehaviour
{
    /// <summary>
    /// Prefab instantiated on every LEADERBOARDS release; only the most recent instance stays
    /// referenced in LeaderBoardScreen.
    /// </summary>
    public GameObject LeaderBoardScreenPrefab;
	private  GameObject LeaderBoardScreen;
    /// <summary>
    /// Activated when the achievements screen opens; deactivated again by the backButton and
    /// TotalCoinsIcon handlers.
    /// </summary>
    public GameObject achieveBackButton;
    /// <summary>
    /// Rebuilt every Update from the pointer position; every later raycast in the same frame reuses
    /// it.
    /// </summary>
    private Ray ray;
    /// <summary>
    /// Overwritten by each Physics.Raycast in Update, so its contents always belong to the most
    /// recent cast.
    /// </summary>
    private RaycastHit hit;
    /// <summary>
    /// Turns the pointer position into rays; its x position of 10000 is also how showLevelSelection
    /// and the backButton handler tell that the level-selection view is showing.
    /// </summary>
    public Camera targetCamera;
    public TextMesh coinText;

    /// <summary>
    /// Instantiated by ACHIEVMENTS only while achiveInstance is null; the backButton handler
    /// destroys the instance, so the next press builds a fresh one.
    /// </summary>
    public GameObject achiveCreator;
    private GameObject achiveInstance;

    /// <summary>
    /// Only index 0 is used here, put back on backMat on every release.
    /// </summary>
    public Texture[] backTex;
    /// <summary>
    /// Index 0 is the off look and index 1 the on look, matching the saved "music" value 0 or 1;
    /// the release handler reads the shown texture as the toggle's current state.
    /// </summary>
    public Texture[] musicTex;
    /// <summary>
    /// Same 0 = off, 1 = on layout as musicTex, tied to the saved "sound" value.
    /// </summary>
    public Texture[] soundTex;    
    /// <summary>
    /// Index 0 is shown while the share or invite button is held and index 1 otherwise.
    /// </summary>
    public Texture[] FshareActive;    

    /// <summary>
    /// Parallel to level1Render: tile i rests on level1normal[i] and switches to level1active[i]
    /// after its first tap, so both arrays must be at least as long as level1Render.
    /// </summary>
    public Texture[] level1normal;
    public Texture[] level1active;
    /// <summary>
    /// Parallel to level2Render in the same way as the level1 arrays.
    /// </summary>
    public Texture[] level2normal;
    public Texture[] level2active;

    /// <summary>
    /// Index 0 is the resting store button texture and index 1 the pressed one.
    /// </summary>
    public Texture[] storeTex;
    public Material backMat;
    public static int Version = 1;

    /// <summary>
    /// Menu state values that MoveStoreButton turns into armoury button moves and visibility
    /// changes.
    /// </summary>
    private enum SelectedOption
    {
        Campaign = 0,
        CampaignBack = 1,
        FadeOut = 2,
        FadeIn = 3,
        None = 4
    }

    /// <summary>
    /// Written by Start and the release handlers; MoveStoreButton reacts to it on the next Update.
    /// </summary>
    private SelectedOption currentMenuSelectedOption = SelectedOption.None;
    /// <summary>
    /// The last value MoveStoreButton saw, so each change of state is acted on only once.
    /// </summary>
    private SelectedOption PrevMenuSelectedOption = SelectedOption.None;

    public TextMesh soundText;
    public TextMesh musicText;
    public GameObject backObject;
    public GameObject totalCoins;
    public GameObject optionScreen;
    public GameObject optionContainer;
    public GameObject storeButton;

    /// <summary>
    /// Renderers of the courtroom level tiles; the position in the array is the id passed to
    /// level1DownState and level1UpState.
    /// </summary>
    public Renderer[] level1Render;
    public Renderer[] level2Render;
    /// <summary>
    /// Press highlights use fixed slots: 0 CAMPAIGN, 1 SETTINGS, 2 LEADERBOARDS, 3 ControlsButton,
    /// 4 CreditsButton, 5 ACHIEVMENTS, 6 STORE, so at least seven entries are required.
    /// </summary>
    public Renderer[] menuButtonsRender;
    /// <summary>
    /// Slots used: 0 Back_Controls, 1 Back_Credits, 2 backButton, 3 Back_Settings, 4
    /// achievementbackButton and backButton, so at least five entries are required.
    /// </summary>
    public Renderer[] backButtonsRender;
    /// <summary>
    /// Swapped onto menu and back buttons while pressed; every release puts menuButtonNormal back
    /// on all of them.
    /// </summary>
    public Texture menuButtonActive;
    public Texture menuButtonNormal;
    GameObject scrollObject;

    public GameObject m_ArmouryButtonObject;
	
    /// <summary>
    /// Called at the top of every Update. Comparing with PrevMenuSelectedOption means a state set
    /// during one frame's release is applied once on the next frame and then ignored until it
    /// changes again. If the state is set twice in one frame, only the last value is applied. None
    /// has no case, so a change to None only updates the remembered value.
    /// </summary>
    void MoveStoreButton()
    {
        if (PrevMenuSelectedOption != currentMenuSelectedOption)
        {
            switch (currentMenuSelectedOption)
            {
                case SelectedOption.Campaign:
                    {
                        // Slides the armoury button to coordinates around 10000, beside the view
                        // that showLevelSelection moves the camera to, so it stays visible on the
                        // campaign map.
                        iTween.MoveTo(m_ArmouryButtonObject ,new Vector3(10013f, 9993.6f, 10069f), 1f );
                        break;
                    }
                case SelectedOption.CampaignBack:
                    {
                        // Leaving the campaign re-activates the button first, since level1Button
                        // and level2Button may have hidden it through FadeOut, then brings it back
                        // to its menu spot in 0.1 s.
                        m_ArmouryButtonObject.SetActive(true);
                        iTween.MoveTo(m_ArmouryButtonObject ,new Vector3( 24.95434f, -7.57f , 0f), 0.1f );
                        break;
                    }
                case SelectedOption.FadeOut:
                    {
                        m_ArmouryButtonObject.SetActive(false);
                        break;
                    }
                case SelectedOption.FadeIn:
                    {
                        m_ArmouryButtonObject.SetActive(true);
                        break;
                    }
            }
         }

        // Updated every call, whether or not a case ran, so the comparison above only fires on a
        // real change.
        PrevMenuSelectedOption = currentMenuSelectedOption;
    }

    private void OnEnable()
    {
    }

    void OnDisable()
    {        
        // OnDisable also runs when the scene unloads, so scrollObject is destroyed whenever this
        // menu goes away.
        Destroy(scrollObject);
    }

    void Start()
    {
		// Starts the analytics session and logs the app-open event before any menu setup.
		FlurryAndroid.onStartSession ("YOUR_FLURRY_API_KEY", true, true);
		FlurryAndroid.logEvent ("Game Opened");
        // GetInt returns 0 for a missing key, so this branch runs on the very first launch. It
        // wipes every saved key, including music, sound and level unlocks, grants 400 starting
        // coins and sets the flag so it never repeats.
        if (PlayerPrefs.GetInt("IsThisRunForTheFirstTime") == 0)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("TotalCoins", 400);
            PlayerPrefs.SetInt("IsThisRunForTheFirstTime", 1);
        }
        // A flag stored as 1 by code outside this file. It is cleared right away so that it opens
        // the campaign map only once, using the same animation sequence as the CAMPAIGN release
        // handler.
        if (PlayerPrefs.GetInt("UnlockedPalaceGround") == 1)
        {
            PlayerPrefs.SetInt("UnlockedPalaceGround", 0);

            // Makes the next Update's MoveStoreButton slide the armoury button over to the
            // level-selection area.
            currentMenuSelectedOption = SelectedOption.Campaign;

            iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(25f, 0f, 0f), 1f);
            iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-30f, 8.87138f, 0f), 1f);

            // mapScaler first grows toward 1.75 over 2 s, then a second tween delayed by 1.1 s
            // returns it to 1 within 0.1 s, which lines up with the camera jump scheduled below.
            iTween.ScaleTo(GameObject.Find("mapScaler"), new Vector3(1.75f, 1.75f, 1f), 2f);
            iTween.ScaleTo(GameObject.Find("mapScaler"), iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 1.1f, "time", 0.1f));

            iTween.ScaleTo(GameObject.FindGameObjectWithTag("Finish"), iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 1.3f, "time", 1.100f));
            // Fades the screen to fully covered over 1 s and starts clearing it after 0.8 s, so
            // the camera move at 1.1 s happens while the screen is mostly covered.
            iTween.CameraFadeAdd(); iTween.CameraFadeTo(1f, 1f);
            iTween.CameraFadeTo(iTween.Hash("amount", 0, "delay", 0.8f, "time", 1f));
            // Invoked by name, so renaming showLevelSelection breaks this call without a compile
            // error.
            this.Invoke("showLevelSelection", 1.1f);
			if(DownloadAssetBundles.Get() && DownloadAssetBundles.isStarted)
			{
				DownloadAssetBundles.Get().EnableView();
			}
            // Puts mapMover at the same height that the level2Button handler uses, so the map
            // opens on the palace grounds area.
            iTween.MoveTo(GameObject.Find("mapMover"), new Vector3(8.39f, 18.4f, 0f), 0.6f);
        }
       
        // PlayerPrefs stores coins as an int; concatenating with an empty string turns it into
        // display text.
        coinText.text = string.Empty + PlayerPrefs.GetInt("TotalCoins");

        // Restores normal speed in case a level left the game paused or slowed before returning
        // here.
        Time.timeScale = 1;

        // A missing "music" key counts as on (default 1); the toggle's parent renderer shows
        // musicTex[1] for on and musicTex[0] for off.
        if (PlayerPrefs.GetInt("music", 1)==1)
        {
            musicText.transform.parent.renderer.material.mainTexture = musicTex[1];
        }
        else
        {
            musicText.transform.parent.renderer.material.mainTexture = musicTex[0];
        }
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            soundText.transform.parent.renderer.material.mainTexture = soundTex[1];
        }
        else
        {
            soundText.transform.parent.renderer.material.mainTexture = soundTex[0];
        }
		// Places the banner ad at the top before deciding below whether to show an interstitial.
		externalIntergrations.bannerAtTop();
        // When ads are already initialised, for example on returning from a level, an interstitial
        // is shown and the banner hidden; on the first visit the ads are only initialised.
        if (AdMobIntegration.Get().IsInitDone())
        {
            AdMobIntegration.Get().ShowInterstitial();
            AdMobIntegration.Get().HideBanner();
        }
        else
        {
            AdMobIntegration.Get().InitAdMob();
        }
    }

    /// <summary>
    /// Invoked 1.1 s after the campaign transition starts. It moves the main camera to the
    /// level-selection view at (10000, 10001, 10000) unless targetCamera is already at x 10000, so
    /// repeated calls do not jump again.
    /// </summary>
    private void showLevelSelection()
    {
		if(targetCamera.transform.position.x != 10000f)
		{
			Camera.mainCamera.transform.position = new Vector3(10000f, 10001f, 10000f );
		}
    }

    /// <summary>
    /// Index of the scene lateLoad should open; -1 means none. Once set, Update returns early every
    /// frame, so no further input is handled while the level loads.
    /// </summary>
    int levelId = -1;
    /// <summary>
    /// Invoked by name from level1UpState and level2UpState. Ids 0 to 10 map to scene names; any
    /// other value loads nothing.
    /// </summary>
    private void lateLoad()
    {
        Debug.Log("levelload called");
        switch (levelId)
        {
            // Id 0 comes from the LevelSelection_Courtroom_Level1 tile, so the first courtroom
            // tile opens the tutorial and each later courtroom tile opens the scene one number
            // below its tile name, e.g. Level6_A gives id 5 and CourtRoom_Lvl05.
            case 0:
                {
                    customApplication.LoadLevel("Tutorial_Level");
                    break;
                }
            case 1:
                {
                    customApplication.LoadLevel("CourtRoom_Lvl01");
                    break;
                }
            case 2:
                {
                    customApplication.LoadLevel("CourtRoom_Lvl02");
                    break;
                }
            case 3:
                {
                    customApplication.LoadLevel("CourtRoom_Lvl03");
                    break;
                }
            case 4:
                {
                    customApplication.LoadLevel("CourtRoom_Lvl04");
                    break;
                }
            case 5:
                {
                    customApplication.LoadLevel("CourtRoom_Lvl05");
                    break;
                }
            case 6:
                {
                    // Ids 6 to 10 come from the five palace tiles through level2UpState, e.g.
                    // PalaceGrounds_Level3 passes 8 and loads PalaceGrounds_Lvl03.
                    customApplication.LoadLevel("PalaceGrounds_Lvl01");
                    break;
                }
            case 7:
                {
                    customApplication.LoadLevel("PalaceGrounds_Lvl02");
                    break;
                }
            case 8:
                {
                    customApplication.LoadLevel("PalaceGrounds_Lvl03");
                    break;
                }
            case 9:
                {
                    customApplication.LoadLevel("PalaceGrounds_Lvl04");
                    break;
                }
            case 10:
                {
                    customApplication.LoadLevel("PalaceGrounds_Lvl05");
                    break;
                }
				
        }
    }

    #region levels
    /// <summary>
    /// Per-level buttons of the courtroom map, shown by the level1Button release and hidden again
    /// by backButton.
    /// </summary>
    public GameObject level1Buttons;
    public GameObject level1; 
    public GameObject level2;
    /// <summary>
    /// Per-level buttons of the palace map, shown only after the asset bundle download has finished
    /// (see the level2Button handler).
    /// </summary>
    public GameObject level2Buttons;


    /// <summary>
    /// Sets the given alpha on the direct children whose names contain "Medal" (through the
    /// renderer material) or "Time" (through a TextMesh). A "Time" child must have a TextMesh. A
    /// name containing both words is treated as a Medal.
    /// </summary>
    private void SetStatAlpha(GameObject obj, float alphaValue)
    {
        foreach (Transform item in obj.transform)
        {
            if (item.gameObject.name.Contains("Medal"))
            {
                Color color = item.renderer.material.color;
                color.a = alphaValue;
               item.renderer.material.color = color;
            }
            else if (item.gameObject.name.Contains("Time"))
            {
                Color color = item.GetComponent<TextMesh>().color;
                color.a = alphaValue;
                item.GetComponent<TextMesh>().color = color;
            }
        }
    }

    private bool levelScaled;
    public GameObject level1Lock;
    /// <summary>
    /// Handles a press on courtroom tile id. It first restores every tile to the normal texture,
    /// resting scale -8 and full stat alpha, then springs the pressed tile toward the enlarged
    /// scale of -10 over 0.2 s. A tile whose x scale already reads -10 is switched to its active
    /// texture and its medal and time stats are hidden.
    /// </summary>
    private void level1DownState(int id,GameObject hitObj)
        {
            resetLevelTexturesTonormal();
            // The negative x and y scale is the tiles' normal orientation here; -8 is resting and
            // -10 is enlarged, and the up-state handlers test for exactly -10.
            iTween.ScaleTo(hitObj, iTween.Hash("scale", new Vector3(-10f, -10f, 1.05f), "easetype", iTween.EaseType.spring, "time", 0.2f));

            if (level1Render[id].material.mainTexture == level1active[id] && hitObj.transform.localScale.x != -10f)
            {
                level1Render[id].material.mainTexture = level1normal[id];
                SetStatAlpha(LevelStatDetails[id], 1f);
            }
            else if (hitObj.transform.localScale.x == -10f)
            {
                level1Render[id].material.mainTexture = level1active[id];
                SetStatAlpha(LevelStatDetails[id], 0f);
            }

        }
        /// <summary>
        /// Same as level1DownState for palace tiles. Their stats sit after the six courtroom
        /// entries in LevelStatDetails, so palace tile id uses index id + 6, e.g.
        /// PalaceGrounds_Level2 (id 1) uses entry 7.
        /// </summary>
        private void level2DownState(int id,GameObject hitObj)
        {
            resetLevelTexturesTonormal();
            iTween.ScaleTo(hitObj, iTween.Hash("scale", new Vector3(-10f, -10f, 1.05f), "easetype", iTween.EaseType.spring, "time", 0.2f));
            if (level2Render[id].material.mainTexture == level2active[id] && hitObj.transform.localScale.x != -10f)
            {
                level2Render[id].material.mainTexture = level2normal[id];
                SetStatAlpha(LevelStatDetails[id+6], 1f);
            }
            else if (hitObj.transform.localScale.x == -10f)
            {
                level2Render[id].material.mainTexture = level2active[id];
                SetStatAlpha(LevelStatDetails[id+6], 0f);
            }
        }
        /// <summary>
        /// Handles a release on courtroom tile id in two steps. A tile not yet showing its active
        /// texture is activated and its stats are hidden. A tile that is already active and fully
        /// enlarged (x scale exactly -10) stores levelid and starts lateLoad. Every caller in
        /// Update passes levelid explicitly.
        /// </summary>
        private void level1UpState(int id,Transform hitTransform, int levelid = 2)
        {
            if (level1Render[id].material.mainTexture != level1active[id])
            {
                level1Render[id].material.mainTexture = level1active[id];
                SetStatAlpha(LevelStatDetails[id], 0f);
            }
            else if(level1Render[id].material.mainTexture == level1active[id])
            {
                // An exact float compare, so a tile still mid-tween toward -10 does not start a
                // level; the tap has to come after the spring tween has settled.
                if (hitTransform.localScale.x == -10f)
                {
                    SetStatAlpha(LevelStatDetails[id], 0f);
                    level1Render[id].material.mainTexture = level1active[id];
                    // Setting levelId also makes Update return early from the next frame on, which
                    // blocks further taps during loading.
                    levelId = levelid;
                    // A zero-delay Invoke runs lateLoad on a later frame instead of inside this
                    // input handling.
                    this.Invoke("lateLoad", 0f);
                }
            }
        }
        /// <summary>
        /// Palace counterpart of level1UpState, using stats entry id + 6 and level ids 6 to 10.
        /// </summary>
        private void level2UpState(int id, Transform hitTransform, int levelid = 2)
        {
            if (level2Render[id].material.mainTexture != level2active[id])
            {
                SetStatAlpha(LevelStatDetails[id + 6], 0f);
                level2Render[id].material.mainTexture = level2active[id];
            }
            else if (level2Render[id].material.mainTexture == level2active[id])
            {
                if (hitTransform.localScale.x == -10f)
                {
                    SetStatAlpha(LevelStatDetails[id + 6], 0f);
                    level2Render[id].material.mainTexture = level2active[id];
                    levelId = levelid;
                    this.Invoke("lateLoad", 0f);
                }
            }
        }
        #endregion
        /// <summary>
        /// Stat groups in tile order: six courtroom entries at 0 to 5, then palace entries from 6;
        /// SetStatAlpha fades their Medal and Time children.
        /// </summary>
        public List<GameObject> LevelStatDetails;
        public GameObject[] lockObjects;
    /// <summary>
    /// Closes the analytics session and removes the banner ad when the app quits.
    /// </summary>
    void OnApplicationQuit()
    {
		FlurryAndroid.onEndSession ();
        AdMobIntegration.Get().DestroyBanner();
    }

    /// <summary>
    /// Runs per frame in this order: armoury button state, early exit while a level loads, press
    /// highlights, share button hover and click, then release actions. Press and release handling
    /// are skipped while isdrag is true, so dragging the map does not trigger buttons.
    /// </summary>
    void Update()
    {

        // Runs before the levelId check, so a state set on the frame a level was chosen still gets
        // applied.
        MoveStoreButton();

        if (levelId != -1)
        {
            return;
        }

        // Pressing the O key or touching with three or more fingers re-reads the saved coin total
        // into the display.
        if (Input.GetKeyUp(KeyCode.O) || Input.touchCount >= 3)
        {
            coinText.text = string.Empty + PlayerPrefs.GetInt("TotalCoins");
        }

        // Input.mousePosition also follows the primary touch on mobile, so one ray serves both
        // kinds of input.
        ray = targetCamera.ScreenPointToRay(Input.mousePosition);

        // GetKeyDown is true only on the frame the button goes down, so the highlights below are
        // set once per press.
        if (Input.GetKeyDown(KeyCode.Mouse0) && !isdrag)
        {
            levelScaled = false;
            if (Physics.Raycast(ray.origin, ray.direction, out hit))
            {
                string name = hit.collider.name;

                Debug.Log("down on buton name" + name);

                // The press switch only changes highlight textures and tile scale; the actions
                // happen on release in the if/else chain further down.
                switch (name)
                {
                    // Slot 4 of backButtonsRender is shared with the backButton case below.
                    case "achievementbackButton":
                        {
                            backButtonsRender[4].material.mainTexture = menuButtonActive;
                            break;
                        }
                    case "backButton":
                        {
                            backButtonsRender[2].material.mainTexture = menuButtonActive;
                            backButtonsRender[4].material.mainTexture = menuButtonActive;
                            break;
                        }
                    // The store button has its own texture pair as well as the shared highlight in
                    // slot 6.
                    case "STORE":
                        {
                            storeButton.renderer.material.mainTexture = storeTex[1];
                            menuButtonsRender[6].material.mainTexture = menuButtonActive;
                            break;
                        }
               


                    // Courtroom tile names map to ids 0 to 5, which index level1Render, the level1
                    // texture arrays and LevelStatDetails.
                    case "LevelSelection_Courtroom_Level1":
                        {
                            level1DownState(0, hit.collider.gameObject);
                            break;
                        }
                    case "LevelSelection_Courtroom_Level2":
                        {
                            level1DownState(1, hit.collider.gameObject);

                            break;
                        }
                    case "LevelSelection_Courtroom_Level3":
                        {
                            level1DownState(2, hit.collider.gameObject);

                            break;
                        }
                    case "LevelSelection_Courtroom_Level4":
                        {
                            level1DownState(3, hit.collider.gameObject);

                            break;
                        }
                    case "LevelSelection_Courtroom_Level5":
                        {
                            level1DownState(4, hit.collider.gameObject);

                            break;
                        }
                    case "LevelSelection_Courtroom_Level6_A":
                        {
                            level1DownState(5, hit.collider.gameObject);

                            break;
                        }


                    // Palace tile names map to ids 0 to 4 of level2Render; their stats are offset
                    // by six inside level2DownState.
                    case "LevelSelection_PalaceGrounds_Level1":
                        {
                            level2DownState(0, hit.collider.gameObject);

                            break;
                        }
                    case "LevelSelection_PalaceGrounds_Level2":
                        {
                            level2DownState(1, hit.collider.gameObject);

                            break;
                        }
                    case "LevelSelection_PalaceGrounds_Level3":
                        {
                            level2DownState(2, hit.collider.gameObject);

                            break;
                        }
                    case "LevelSelection_PalaceGrounds_Level4":
                        {
                            level2DownState(3, hit.collider.gameObject);

                            break;
                        }
                    case "LevelSelection_PalaceGrounds_Level5":
                        {
                            level2DownState(4, hit.collider.gameObject);

                            break;
                        }
                    case "CAMPAIGN":
                        {
                            menuButtonsRender[0].material.mainTexture = menuButtonActive;
                            break;
                        }
                    case "SETTINGS":
                        {
                            menuButtonsRender[1].material.mainTexture = menuButtonActive;

                            break;
                        }
                    case "LEADERBOARDS":
                        {
                            menuButtonsRender[2].material.mainTexture = menuButtonActive;

                            break;
                        }
                    case "ACHIEVMENTS":
                        {
                            menuButtonsRender[5].material.mainTexture = menuButtonActive;
                            break;
                        }
                    case "ControlsButton":
                        {
                            menuButtonsRender[3].material.mainTexture = menuButtonActive;

                            break;
                        }
                    case "CreditsButton":
                        {
                            menuButtonsRender[4].material.mainTexture = menuButtonActive;

                            break;
                        }
                    // The three sub-screen back buttons show a full-screen ad as soon as they are
                    // pressed, before the release moves the screens.
                    case "Back_Controls":
                        {
                            backButtonsRender[0].material.mainTexture = menuButtonActive;
                            externalIntergrations.showFullScreenAd();
                            break;
                        }
                    case "Back_Credits":
                        {
                            backButtonsRender[1].material.mainTexture = menuButtonActive;
                            externalIntergrations.showFullScreenAd();

                            break;
                        }
                    case "Back_Settings":
                        {
                            backButtonsRender[3].material.mainTexture = menuButtonActive;
                            externalIntergrations.showFullScreenAd();
                            break;
                        }
                    default:
                        {
                            break;

                        }

                }
            }
            else
            {
                // A press that hits no collider restores all level tiles to their resting look,
                // dropping any tile that was active.
                resetLevelTexturesTonormal();
            }
        }
        // This raycast runs every frame, not only on clicks, so the share button can show its held
        // texture while the pointer is down over it.
        if (Physics.Raycast(ray.origin, ray.direction, out hit))
        {
            string name = hit.collider.name;

            // Matching with Contains catches every collider whose name includes either word, so
            // more than one share or invite button can use this handling.
            if (name.Contains("Fshare") || name.Contains("Finvite"))
            {
                // Opens the share page on the frame of the press, independent of the release chain
                // below and of the drag flag.
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2F203.0.113.10%2FkcdnArcher%2Fredir.php");
                }
                if (Input.GetKey(KeyCode.Mouse0))
                {
                    hit.collider.renderer.material.mainTexture = FshareActive[0];
                }
                else
                {
                    hit.collider.renderer.material.mainTexture = FshareActive[1];
                }
            }
        }
            // The release chain is the only place menu actions run; a release that ends a drag is
            // ignored.
            if (Input.GetKeyUp(KeyCode.Mouse0) && !isdrag)
            {
                #region resetting textures to normal state 
                // All highlights are cleared before the raycast, so a press that slid off its
                // button still returns to the normal look wherever the release lands.
                storeButton.renderer.material.mainTexture = storeTex[0];
                backMat.mainTexture = backTex[0];
                foreach (Renderer render in menuButtonsRender)
                {
                    render.material.mainTexture = menuButtonNormal;
                }
                foreach (Renderer render in backButtonsRender)
                {
                    render.material.mainTexture = menuButtonNormal;
                }
                #endregion
                // The branches are tested in order and most use Contains, so a name that contains
                // several keys takes the first matching branch; for example a collider named
                // achievementbackButton takes the backButton branch.
                if (Physics.Raycast(ray.origin, ray.direction, out hit))
                {
                    string name = hit.collider.name;
                    string tagName = hit.collider.gameObject.tag;
                    Transform hitTransform = hit.collider.transform;

                    // Toggles music by reading which texture is shown: off becomes on with a saved
                    // 1, on becomes off with a saved 0. A texture matching neither leaves the
                    // setting unchanged but still plays the click.
                    if (name.Contains("Music"))
                    {
                        if (hit.collider.renderer.material.mainTexture == musicTex[0])
                        {
                            hit.collider.renderer.material.mainTexture = musicTex[1];
                            PlayerPrefs.SetInt("music", 1);
                        }
                        else if (hit.collider.renderer.material.mainTexture == musicTex[1])
                        {
                            hit.collider.renderer.material.mainTexture = musicTex[0];
                            PlayerPrefs.SetInt("music", 0);
                        }
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                    }
                    else if (name.Contains("Sound"))
                    {
                        if (hit.collider.renderer.material.mainTexture == soundTex[0])
                        {
                            hit.collider.renderer.material.mainTexture = soundTex[1];
                            PlayerPrefs.SetInt("sound", 1);
                        }
                        else if (hit.collider.renderer.material.mainTexture == soundTex[1])
                        {
                            hit.collider.renderer.material.mainTexture = soundTex[0];

                            PlayerPrefs.SetInt("sound", 0);
                        }
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                    }
                    else if (name.Contains("ControlsButton"))
                    {
                        // Opening the controls screen collapses the options panel to zero scale
                        // and expands ControlScreen with a spring.
                        iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
                        iTween.ScaleTo(GameObject.Find("ControlScreen"), iTween.Hash("scale", new Vector3(-3.82f, -1.72f, 1f), "easetype", iTween.EaseType.spring, "time", 1f));
                        // The 15.94 s duration makes OptionsContainer drift out slowly while the
                        // other moves finish in 1 s.
                        iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-71.81f, 0f, -24.41279f), 15.94f);
                        iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-32.43f, 8.02f, -115.94f), 1f);
                        // x -120.97 is the parking spot for whichever back button is not in use;
                        // Back_Controls comes into view at x -16 while Back_Credits is parked.
                        iTween.MoveTo(GameObject.Find("Back_Credits"), new Vector3(-120.97f, -7.33f, 25.027f), 1f);
                        iTween.MoveTo(GameObject.Find("Back_Controls"), new Vector3(-16f, -9, 25.027f), 1f);
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                    }
                    else if (name.Contains("CreditsButton"))
                    {
                        iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
                        iTween.MoveTo(GameObject.Find("CreditsScreen"), new Vector3(-10, -11, 0), 1f);
                        // The Credits component is enabled only while the credits screen is shown;
                        // the Back_Credits release disables it again.
                        GameObject.Find("CreditsScreen").GetComponent<Credits>().enabled = true;
                        iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-71.81f, 0f, -24.41279f), 15.94f);
                        iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-32.43f, 8.02f, -115.94f), 1f);
                        iTween.MoveTo(GameObject.Find("Back_Controls"), new Vector3(-120.97f, -7.33f, 25.027f), 1f);
                        iTween.MoveTo(GameObject.Find("Back_Credits"), new Vector3(-16f, -8.3f, 25.027f), 1f);
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                    }
                    else if (name.Contains("Back_Controls"))
                    {
                        // Reverses the controls screen: restores the options panel scale, shrinks
                        // ControlScreen, parks Back_Controls at x -120.97 and slides
                        // OptionsContainer back to x -22.48.
                        iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
                        iTween.ScaleTo(GameObject.Find("ControlScreen"), iTween.Hash("scale", new Vector3(0f, 0f, 0f), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
                        iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
                        iTween.MoveTo(GameObject.Find("Back_Controls"), new Vector3(-120.97f, -7.33f, 25.027f), 1f);
                        iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "easetype", iTween.EaseType.easeInExpo, "time", 1f));

                        iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-22.48f, 3.59f, -24.41279f), 1f);

                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                    }
                    else if (name.Contains("Back_Credits"))
                    {
                        // Moves the credits off to (-50, -20, 0) and stops its Credits component,
                        // the mirror of the CreditsButton release.
                        iTween.MoveTo(GameObject.Find("CreditsScreen"), new Vector3(-50, -20, 0), 1f);
                        GameObject.Find("CreditsScreen").GetComponent<Credits>().enabled = false;

                        iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
                        iTween.MoveTo(GameObject.Find("Back_Credits"), new Vector3(-120.97f, -7.33f, 25.027f), 1f);
                        iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "easetype", iTween.EaseType.easeInExpo, "time", 1f));

                        iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-22.48f, 3.59f, -24.41279f), 1f);

                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                    }
                    else if (name.Contains("CAMPAIGN"))
                    {

                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					
                        // Makes the next Update's MoveStoreButton move the armoury button to the
                        // level-selection area.
                        currentMenuSelectedOption = SelectedOption.Campaign;
					
					
     
                             // Same transition as Start's palace-unlock branch: menu buttons slide
                             // out, the map zooms, the screen fades, and showLevelSelection moves
                             // the camera after 1.1 s. Unlike Start, mapMover is not moved here.
                             iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(25f, 0f, 0f), 1f);
                            iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-30f, 8.87138f, 0f), 1f);

                            iTween.ScaleTo(GameObject.Find("mapScaler"), new Vector3(1.75f, 1.75f, 1f), 2f);
                            iTween.ScaleTo(GameObject.Find("mapScaler"), iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 1.1f, "time", 0.1f));

                            iTween.ScaleTo(GameObject.FindGameObjectWithTag("Finish"), iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 1.3f, "time", 1.100f));
                            iTween.CameraFadeAdd(); iTween.CameraFadeTo(1f, 1f);
                            iTween.CameraFadeTo(iTween.Hash("amount", 0, "delay", 0.8f, "time", 1f));
                            this.Invoke("showLevelSelection", 1.1f);
					// The asset download view is enabled only if a downloader exists and has
					// already started.
					if(DownloadAssetBundles.Get() && DownloadAssetBundles.isStarted)
					{
						DownloadAssetBundles.Get().EnableView();
					}
                    }
                    else if (name.Contains("LEADERBOARDS"))
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        // Slides the menu buttons, map and title away before the leaderboard
                        // screen appears.
                        iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(25f, 0f, 0f), 1f);
                        iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-60, GameObject.Find("mapScaler").transform.position.y, GameObject.Find("mapScaler").transform.position.z), 1f);
                        iTween.MoveTo(GameObject.Find("Title"), new Vector3(50.4f, GameObject.Find("Title").transform.position.y, GameObject.Find("Title").transform.position.z), 1f);

                        // A new leaderboard object is created on every release; it is given the
                        // totalCoins object to work with.
                        LeaderBoardScreen =  Instantiate(LeaderBoardScreenPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                        LeaderBoardScreen.GetComponent<KochaDiyaanLeaderBoard>().coinsObj = totalCoins;
                    }


                    else if (name.Contains("STORE"))
                    {
                        #region store
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        // The store is a separate scene, so leaving the menu also triggers
                        // OnDisable's cleanup.
                        customApplication.LoadLevel("store");
                        #endregion
                    }
                    else if (name.Contains("ACHIEVMENTS"))
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        // Unity's null check also holds for a destroyed object, so after the
                        // backButton handler destroys the instance the next release builds a new
                        // one.
                        if (achiveInstance == null)
                        {
                            achiveInstance = Instantiate(achiveCreator) as GameObject;
                        }
                        iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(16f, 0f, 0f), 1f);
                        achieveBackButton.SetActive(true);
                    }
                    else if (name.Contains("SETTINGS"))
                    {
                        // Opens settings with the options panel at scale 1; the backButton handler
                        // checks that scale to tell settings apart from the other screens.
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "easetype", iTween.EaseType.spring, "time", 1f));
                        iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(16f, -8f, 0f), 1f);
                        iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-22f, 3.59f, -24.41279f), 1f);
                        iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-36.5087f, 10.86f, 138.5142f), 1f);
                        iTween.MoveTo(GameObject.Find("Title"), new Vector3(50.4f, GameObject.Find("Title").transform.position.y, GameObject.Find("Title").transform.position.z), 1f);
                    }
                    else if (name.Contains("TotalCoinsIcon"))
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        // Moves the main camera to a separate view at 20000 and closes any open
                        // settings or achievements.
                        Camera.mainCamera.transform.position = new Vector3(20000f, 20000f, 20000f);
                        iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "easetype", iTween.EaseType.spring, "time", 1f));
                        achieveBackButton.SetActive(false);
                        iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(25f, 0f, 0f), 1f);
                    }
                    else if (name.Contains("backButton"))
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        // The camera's x position selects the mode: anywhere other than 10000
                        // means a menu sub-screen is open, 10000 means the level-selection view.
                        if (targetCamera.transform.position.x != 10000f)
                        {
                            // An options panel scale other than 1 means settings is not the open
                            // screen. In that case any achievements screen is destroyed, its back
                            // button hidden and a full-screen ad shown, so backing out of settings
                            // shows no ad.
                            if (optionContainer.transform.localScale.x != 1f)
                            {
                                Destroy(achiveInstance);
                                achieveBackButton.SetActive(false);
                                externalIntergrations.showFullScreenAd();
                            }
                            iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
                            iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
                            iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.95f, 0f, 0f), 1f);
                            iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
                            iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-70, 3.59f, -24.41279f), 1f);
                        }
                        else
                        {
                            // Shows the armoury button again for the level overviews; the branch
                            // that leaves level selection overrides this with CampaignBack, and
                            // MoveStoreButton only sees the last value set in the frame.
                            currentMenuSelectedOption = SelectedOption.FadeIn;

                            // Recentres the map and gives the mapMover component back its free
                            // movement, which the level1Button and level2Button handlers
                            // restricted to x.
                            iTween.MoveTo(GameObject.Find("mapMover"), Vector3.zero, 0.6f);
                            mapMover mM = this.gameObject.GetComponent<mapMover>();
					
					if(DownloadAssetBundles.Get())
					{
						DownloadAssetBundles.Get().DisableView();
					}
                            mM.onlyX = false;
					
                            // Back steps out one level at a time: from the courtroom buttons to
                            // the map overview, showing the palace overview too if
                            // CourtRoom_Lvl05_unLock is saved as 1; from the palace buttons to the
                            // overview; otherwise out of level selection.
                            if (level1Buttons.activeSelf)
                            {
                                level1Buttons.SetActive(false);
                                level1.SetActive(true);
                                if (PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock") == 1)
                                {
                                    level2Buttons.SetActive(false);
                                    level2.SetActive(true);
                                }
                                // Ends Update early; nothing after this branch would run for this
                                // release anyway.
                                return;
                            }
                            else if (level2Buttons.activeSelf && PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock") == 1)
                            {
                                level2Buttons.SetActive(false);
                                level2.SetActive(true);
                                level1.SetActive(true);
                            }
                            else
                            {
                                // Leaving level selection returns the camera to (0, 0, -100) and
                                // the menu items to their positions, and CampaignBack makes
                                // MoveStoreButton re-activate and move back the armoury button.
                                currentMenuSelectedOption = SelectedOption.CampaignBack;
                                

                                Camera.main.transform.position = new Vector3(0, 0, -100f);
                                iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
                                iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
                                iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.02f, 0f, 0f), 1f);
                                iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
                                iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-70, 3.59f, -24.41279f), 1f);
                                // Shrinks the tagged Finish object to 0.8 after 1.3 s; the
                                // campaign transition scales it back to 1.
                                iTween.ScaleTo(GameObject.FindGameObjectWithTag("Finish"), iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "delay", 1.3f, "time", 1.100f));

                            }
                    }
                    }
                    else if (name == "Back_Settings")
                    {
                        // Closes settings: the camera returns to the menu view, the options panel
                        // collapses in 0.4 s and the title slides back from x 50.4 to x 8.4.
                        Camera.main.transform.position = new Vector3(0, 0, -100f);

                        iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
                        iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.02f, 0f, 0f), 1.300f);
                        iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-70, 3.59f, -24.41279f), 1f);
                        iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "easetype", iTween.EaseType.easeInExpo, "time", 0.4f));
                        iTween.MoveTo(GameObject.Find("Title"), new Vector3(8.4f, GameObject.Find("Title").transform.position.y, GameObject.Find("Title").transform.position.z), 1f);
                    }

                    #region campaign levels Touchs
                   

                    else if (name == "LevelSelection_Courtroom_Level1")
                    {
                        // Tile releases compare names exactly, unlike the Contains checks above,
                        // and pass the level id that lateLoad will use (courtroom 0 to 5, palace 6
                        // to 10).
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        level1UpState(0, hit.collider.transform, 0);
                    }
                    else if (name == "LevelSelection_Courtroom_Level2")
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        level1UpState(1, hit.collider.transform,1);
                    }
                    else if (name == "LevelSelection_Courtroom_Level3")
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        level1UpState(2, hit.collider.transform,2);
                    }
                    else if (name == "LevelSelection_Courtroom_Level4")
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        level1UpState(3, hit.collider.transform,3);
                    }
                    else if (name == "LevelSelection_Courtroom_Level5")
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        level1UpState(4, hit.collider.transform,4);
                    }
                    else if (name == "LevelSelection_Courtroom_Level6_A")
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        level1UpState(5, hit.collider.transform,5);

                    }
                    else if (name == "LevelSelection_PalaceGrounds_Level1")
                    {
                        // Palace tiles use level2UpState, which offsets the stats index by six;
                        // the level ids continue from 6.
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        level2UpState(0, hit.collider.transform,6);
                    }
                    else if (name == "LevelSelection_PalaceGrounds_Level2")
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        level2UpState(1, hit.collider.transform,7);

                    }
                    else if (name == "LevelSelection_PalaceGrounds_Level3")
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        level2UpState(2, hit.collider.transform,8);
                    }
                    else if (name == "LevelSelection_PalaceGrounds_Level4")
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        level2UpState(3, hit.collider.transform,9);
                    }
                    else if (name == "LevelSelection_PalaceGrounds_Level5")
                    {
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        level2UpState(4, hit.collider.transform,10);
                    }
                    else if (name == "level1Button")
                    {
                        // Opens the courtroom map: the clicked overview button is hidden, its
                        // level buttons shown and both overviews hidden, and mapMover is limited
                        // to x movement.
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        hit.collider.gameObject.SetActive(false);
                        level1Buttons.SetActive(true);
                        level2.SetActive(false);
                        level1.SetActive(false);
                        iTween.MoveTo(GameObject.Find("mapMover"), new Vector3(8.39f, 0f, 0f), 0.6f);
                        mapMover mM = this.gameObject.GetComponent<mapMover>();
                        mM.onlyX = true;
                        // FadeOut makes the next MoveStoreButton hide the armoury button while
                        // per-level buttons are shown.
                        currentMenuSelectedOption = SelectedOption.FadeOut;
                    }
                    else if (name == "level2Button")
                    {
                        // Opens the palace map: FadeOut hides the armoury button and mapMover
                        // moves to y 18.4 with x-only movement.
                        currentMenuSelectedOption = SelectedOption.FadeOut;
                        AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                        hit.collider.gameObject.SetActive(false);
                        iTween.MoveTo(GameObject.Find("mapMover"), new Vector3(8.39f, 18.4f, 0f), 0.6f);
                        mapMover mM = this.gameObject.GetComponent<mapMover>();
                        mM.onlyX = true;
					
					// If no downloader exists, the download bar prefab is loaded from Resources.
					// Once the download has finished, later releases here show the palace level
					// buttons; while it is still running, only the map moves.
					if(DownloadAssetBundles.Get() == null)
					{
						GameObject item = Instantiate(Resources.Load("downloadBarContainer")) as GameObject;
					}
					else if(DownloadAssetBundles.m_IsDone && !level2Buttons.activeSelf)
					{
						level2Buttons.SetActive(true);
					}
                    }

                    #endregion
                }
            }
        }
        /// <summary>
        /// Invoked by name from OnGUI 0.3 s after each non-drag GUI event.
        /// </summary>
        public void lateDragOff()
        {
            isdrag = false;
        }
        /// <summary>
        /// True while the pointer is dragging; Update skips both press and release handling while
        /// it is set.
        /// </summary>
        private bool isdrag;
        /// <summary>
        /// OnGUI runs for every GUI event, several per frame. A MouseDrag event sets isdrag, and
        /// every other event, repaints included, schedules a lateDragOff 0.3 s later, so the flag
        /// clears once drag events stop long enough for a pending call to run.
        /// </summary>
        public void OnGUI()
        {
            if (Event.current.type == EventType.MouseDrag)
            {
                isdrag = true;
            }
            else
            {
                this.Invoke("lateDragOff", 0.3f);
            }
        }
        /// <summary>
        /// Sets every stats group in LevelStatDetails back to fully visible.
        /// </summary>
        private void ResetAlpha()
        {
            for (int i = 0; i < LevelStatDetails.Count; i++)
            {
                SetStatAlpha(LevelStatDetails[i], 1f);
            }
        }
        /// <summary>
        /// Returns every level tile to its resting state: full stat alpha, normal texture and a 0.5
        /// s tween back to scale -8 for tiles not already there. Both down-state handlers and a
        /// press on empty space call it.
        /// </summary>
        public void resetLevelTexturesTonormal()
        {
                ResetAlpha();
                int i = 0;
                // i walks level1normal in step with level1Render, so both arrays must keep the
                // same order and level1normal must be at least as long.
                foreach (Renderer render in level1Render)
                {
                    render.material.mainTexture = level1normal[i];
                    i++;
                    // Skipping tiles already at -8 avoids starting a tween on tiles that are
                    // already at rest.
                    if (render.transform.localScale.x != -8)
                    {
                        iTween.ScaleTo(render.gameObject, new Vector3(-8f, -8f, 1f), 0.5f);
                    }
                }

                i = 0;
                foreach (Renderer render in level2Render)
                {
                    render.material.mainTexture = level2normal[i];
                    i++;
                    if (render.transform.localScale.x != -8)
                    {
                        iTween.ScaleTo(render.gameObject, new Vector3(-8f, -8f, 1f), 0.5f);
                    }
                }

        }
    }
