/*
 * Shows a leaderboard screen with Unity's immediate-mode GUI and fills it from a remote score
 * service. Start launches a connectivity check. The first Update that sees a connection starts
 * coroutines that download the daily, monthly and all-time lists and the player's rank;
 * readMessage and readRank turn each reply into the lists and strings that OnGUI draws. OnGUI
 * slides the panels in while isIntro is true, and shows a pop-up instead of the board when offline
 * or not logged in. The left toggles switch which list cList points at, and Scroll turns touch
 * drags into scrollPosition for OnGUI's scroll view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Unity also runs this component's callbacks while the scene is being edited, not only in play
/// mode.
/// </summary>
[ ExecuteInEditMode ]
public class KochaDiyaanLeaderBoard : MonoBehaviour
{
    /// <summary>
    /// Selects the pop-up PopUp draws; numbering starts at 1, so PlayerNotLoggedIn is 2 and None is
    /// 3. OnGUI passes only the first two.
    /// </summary>
    private enum PopUpMessageType
    {
        NoConnectivity = 1,
        PlayerNotLoggedIn,
        None
    };

    /// <summary>
    /// Assigned to GUI.skin on each OnGUI call; GlobalFontSizeHandler rescales every style in it
    /// each frame.
    /// </summary>
    public GUISkin skin;

    // Left Buttons
    public Rect buttonFinalRect_Daily;
    /// <summary>
    /// Rects in this class hold screen fractions, with x and y as the centre, and
    /// ConvertRectToScreenSpace turns them into pixels. For button and text rects only y, width and
    /// height are drawn; x comes from the animated slide values, whose slide-in targets are the x
    /// of the two Daily rects.
    /// </summary>
    public Rect buttonFinalTextRect_Daily;

    public Rect buttonFinalRect_Monthly;
    public Rect buttonFinalTextRect_Monthly;

    public Rect buttonFinalRect_AllTime;
    public Rect buttonFinalTextRect_AllTime;

    public Rect buttonFacebookleaderboardsRect;
    public Rect facebookLeaderboardsTextRect;

    public Rect buttonFinalRect_Back;
    public Rect buttonFinalTextRect_Back;

    /// <summary>
    /// The Share button and its label both use the button column's animated x; only their y and
    /// size come from these rects.
    /// </summary>
    public Rect buttonRect_facebook;
    public Rect buttonRect_facebook_share;

    /// <summary>
    /// Only y, width and height of the title and stats rects are read; OnGUI supplies x from the
    /// slide positions.
    /// </summary>
    public Rect MainTitleRect;
    public Rect HeadShotTitle;
    public Rect RankTitleRect;
    public Rect NameTitleRect;
    public Rect ScoreTitleRect;
    public Rect statsHeadingRect;

    public GUIStyle facebookbuttonStyle;
    public GUIStyle facebookbuttonTextStyle;

    // Scroling lists
    private Vector2 scrollPosition;
    /// <summary>
    /// Visible list area. Its x is replaced by initialRightXPoForScrollList both when OnGUI draws
    /// the scroll view and when Scroll hit-tests touches.
    /// </summary>
    public Rect scrollRect;
    /// <summary>
    /// Scroll content size; OnGUI rewrites its height and y every call from the row count.
    /// </summary>
    public Rect scrollDimensions;
    /// <summary>
    /// Last touch y in GUI space, where y grows downward, kept to get the per-frame drag delta.
    /// </summary>
    private float _Y;
    /// <summary>
    /// Pixels subtracted from scrollPosition.y by each Scroll call; positive when the finger moves
    /// down the screen.
    /// </summary>
    private float diff;
    /// <summary>
    /// Release speed in pixels per second, multiplied by 0.8 on each glide step.
    /// </summary>
    private float _speed;
    /// <summary>
    /// Per-frame glide step derived from _speed, capped at 25 pixels.
    /// </summary>
    private float acc;
    /// <summary>
    /// True while the list keeps gliding after a flick.
    /// </summary>
    private bool _autoSlide;
    /// <summary>
    /// List panel in pixels, rebuilt by each Scroll call for touch hit tests.
    /// </summary>
    private Rect panelTemplate;
    public GUIStyle itemsInList;
    public GUIStyle mainTitle;
    public GUIStyle HeadShotTitleStyle;

    public Rect LeaderBoardDataTypeStatus;

    private IList<LBItem> itemList;
    /// <summary>
    /// OnGUI draws whatever list this points at. It aliases dailyList, monthlyList or allTime
    /// rather than copying them, so rows parsed later appear without reassigning it.
    /// </summary>
    private IList<LBItem> cList;
    private IList<LBItem> posList;

    /// <summary>
    /// Row count taken from the latest list reply, at most _hCount.
    /// </summary>
    private int _countRead = 0;

    /// <summary>
    /// Hidden in Start and shown again when the slide-out finishes.
    /// </summary>
    public GameObject coinsObj;

    /// <summary>
    /// Scratch text for string and number leaves in RequestData; it is static, so every instance
    /// shares it.
    /// </summary>
    private static string jSonTxt;
    /// <summary>
    /// Each list request keeps its own WWW so its coroutine reads only its own reply.
    /// </summary>
    WWW Daily_www;
    WWW Monthly_www;
    WWW AllTime_www;

    /// <summary>
    /// One leaderboard row. readMessage fills only itemName and itemScore, and SetLeaderList also
    /// copies the image and link. As a struct, a row is copied when it is read from a list.
    /// </summary>
    struct LBItem
    {
        public string itemName;
        public string itemScore;
        public string link;
        public Texture2D itemImage;
        public Rect itemPos;
        public bool locked;
    }

    /// <summary>
    /// Row background in screen fractions: each row is 0.1 screen heights tall and 0.65 screen
    /// widths wide, and row a is centred at y = 0.1 * a.
    /// </summary>
    private Rect ListItemBoxDimensions = new Rect( 0f, 0.1f, 0.65f, 0.1f );
    public Vector3 ListItemTextXPos = new Vector3( 0.15f, 0.25f, 0.52f );

    /// <summary>
    /// Server-check reply text on success, or the WWW error text on failure.
    /// </summary>
    private string internetError;
    /// <summary>
    /// Set in Start for a player who is not logged in. It keeps the log-in pop-up up until Continue
    /// clears it, which is the only place it turns false.
    /// </summary>
    private bool showPlayerLoggedInMessage;
    /// <summary>
    /// Makes Update start the downloads once, on the first frame where IsConnectedToInternet is
    /// true.
    /// </summary>
    private bool executeOperationIfConnectedToInternet;

    /// <summary>
    /// Sizes fonts from screen width every frame. On an 800-pixel-wide screen the skin styles and
    /// list items get 20 px, the title 40 px, and the Share text and HeadShots header 26 px,
    /// because each product is cast down to int.
    /// </summary>
    private void GlobalFontSizeHandler()
    {
        foreach( GUIStyle style in skin )
        {
            style.fontSize = ( int )( 0.025f * Screen.width );
        }

        mainTitle.fontSize = ( int )( 0.05f * Screen.width );
        facebookbuttonTextStyle.fontSize = ( int )( 0.033333333f * Screen.width );
        HeadShotTitleStyle.fontSize = ( int )( 0.033333333f * Screen.width );
        itemsInList.fontSize = ( int )( 0.025f * Screen.width );
    }

    // Use this for initialization
    void Start()
    {
        // The coins object stays hidden while the leaderboard is shown; the exit path in OnGUI
        // activates it again.
        coinsObj.SetActive( false );

        itemList = new List<LBItem>();
        // Creating the lists here keeps cList non-null in OnGUI before Update points it at
        // dailyList.
        cList = new List<LBItem>();
        posList = new List<LBItem>();
        scrollPosition = new Vector2( 0, 0 );
        diff = 0.0f;
        _speed = 0.0f;
        acc = 0.0f;

        _countRead = 0;
        executeOperationIfConnectedToInternet = false;
        // The connection is assumed to be up until CheckInternetConnection reports a failed
        // request.
        IsConnectedToInternet = true;
        timerForMessage = 3.0f;
        // The check runs in the background. Only a failed request changes anything, turning
        // IsConnectedToInternet false, which swaps the board for the offline pop-up.
        StartCoroutine( "CheckInternetConnection" );

        // Login state is read only here; later logins in this scene do not clear the pop-up flag.
        if( !( GCUserDetails.GetInstance().isLoggedIn ) )
        {
            showPlayerLoggedInMessage = true;
        }
    }

    /// <summary>
    /// readMessage appends parsed rows from the matching download to dailyList, monthlyList and
    /// allTime; the screen shows one of them by pointing cList at it.
    /// </summary>
    private List<LBItem> allTime = new List<LBItem>();
    private List<LBItem> dailyList = new List<LBItem>();
    private List<LBItem> monthlyList = new List<LBItem>();
    private List<LBItem> facebookList = new List<LBItem>();

    /// <summary>
    /// GUI.Toggle states for the period buttons. While online, a toggle that is on turns the others
    /// off, so at most one stays selected from the next frame on.
    /// </summary>
    private bool Toggle_Daily;
    private bool Toggle_Monthly;
    private bool Toggle_AllTime;
    private bool Toggle_FaceBook;

    private bool DisableGlobalLeaderboards;

    private string[] fb_FriendScores;
    private string[] fb_FriendNames;
    /// <summary>
    /// List endpoints. Each asks for up to 30 entries, and the monthly and daily ones add a period
    /// flag to the query.
    /// </summary>
    private string linkForAllTime = "http://203.0.113.10/GSCommonBoardDev/leaderboard.php?app_token=YOUR_APP_TOKEN&showMax=30";
    private string linkForMonthly = "http://203.0.113.10/GSCommonBoardDev/leaderboard.php?app_token=YOUR_APP_TOKEN&showMax=30&monthly=true";
    private string linkFordaily = "http://203.0.113.10/GSCommonBoardDev/leaderboard.php?app_token=YOUR_APP_TOKEN&showMax=30&daily=true";
    /// <summary>
    /// Caps the rows readMessage keeps from one reply: a reply with 30 entries yields 15 rows.
    /// </summary>
    private int _hCount = 15;

    /// <summary>
    /// Waits for the daily list request, then parses its text into dailyList. readMessage adds rows
    /// only when the reply holds a high_scores array.
    /// </summary>
    IEnumerator getWeekelyData()
    {
        Daily_www = new WWW( linkFordaily );
        yield return Daily_www;
        readMessage( Daily_www.text, dailyList );
    }

    /// <summary>
    /// Same flow for the monthly list, into monthlyList.
    /// </summary>
    IEnumerator getMonthlyData()
    {
        Monthly_www = new WWW( linkForMonthly );
        yield return Monthly_www;
        readMessage( Monthly_www.text, monthlyList );
    }

    /// <summary>
    /// Same flow for the all-time list, into allTime.
    /// </summary>
    IEnumerator getAllTimeData()
    {
        AllTime_www = new WWW( linkForAllTime );
        yield return AllTime_www;
        readMessage( AllTime_www.text, allTime );
    }

    /// <summary>
    /// Player stats shown in the right-hand heading. readRank sets them, with "--" standing for no
    /// rank; DataTypeStatus names the selected period.
    /// </summary>
    private string rank = string.Empty;
    private string score = string.Empty;
    private string name = string.Empty;
    private string DataTypeStatus = string.Empty;

    /// <summary>
    /// Requests the player's all-time rank, sending GCManager.gc_token as the user id, and passes
    /// the reply text to readRank.
    /// </summary>
    IEnumerator getYourRank()
    {
        // Each rank request reads its own reply. Whichever finishes last decides the rank and
        // score that are shown.
        string temp = "http://203.0.113.10/GSCommonBoardDev/playerRank.php?app_token=YOUR_APP_TOKEN&fid=0&uid=" + GCManager.gc_token;
        WWW rank1 = new WWW( temp );
        yield return rank1;
        readRank( rank1.text );
    }

    /// <summary>
    /// Monthly variant; it overwrites the same rank and score fields through readRank.
    /// </summary>
    IEnumerator getYourMonthlyRank()
    {
        string temp = "http://203.0.113.10/GSCommonBoardDev/playerRank.php?app_token=YOUR_APP_TOKEN&fid=0&uid=" + GCManager.gc_token + "&monthly=true";
        WWW rank1 = new WWW( temp );
        yield return rank1;
        readRank( rank1.text );
    }

    /// <summary>
    /// Daily variant. Update starts it for a logged-in player, and the Daily toggle starts it
    /// again.
    /// </summary>
    IEnumerator getYourDailyRank()
    {
        string temp = "http://203.0.113.10/GSCommonBoardDev/playerRank.php?app_token=YOUR_APP_TOKEN&fid=0&uid=" + GCManager.gc_token + "&daily=true";
        WWW rank1 = new WWW( temp );
        yield return rank1;
        readRank( rank1.text );
    }

    /// <summary>
    /// Read by Update, OnGUI and LeftButtonDraw. Because it starts true, the board is drawn while
    /// the server check is still pending.
    /// </summary>
    bool IsConnectedToInternet = true;
    /// <summary>
    /// Requests the server-check page once. It counts as connected whenever WWW reports no error;
    /// the reply text is stored but not inspected.
    /// </summary>
    IEnumerator CheckInternetConnection()
    {
        WWW www = new WWW( "http://203.0.113.10/GSCommonBoardDev/servercheck.php" );
        yield return www;

        if( ( www.isDone ) && ( www.error == null ) )
        {
            internetError = www.text;
            IsConnectedToInternet = true;
        }
        else
        {
            IsConnectedToInternet = false;
            internetError = www.error;
        }
    }

    /// <summary>
    /// True when more than 11 rows are loaded: 12 rows gives true, 11 gives false.
    /// </summary>
    public bool _autoScroll
    {
        get
        {
            return cList.Count > ( 10 + 1 );
        }
    }

    /// <summary>
    /// Animated x centres in screen fractions. They start off screen, negative for the left column
    /// and above 1 for the right, and OnGUI eases them toward their targets on each call.
    /// </summary>
    float initialLeftXPosForLeftButtons = -0.1f;
    float initialLeftXPosForLeftButtonText = -0.28f;

    float initialleftXPoForMainTitle = -0.30f;

    float initialRightXPoForScrollList = 3f;

    float playerStatsRankRightXPos = 2f;
    float playerStatsNameRightXPos = 2f;
    float playerStatsSCoreRightXPos = 2f;
    float playerStatsStatsRightXPos = 2f;

    /// <summary>
    /// True while the screen slides in. Back, or the pop-up's OK or LogIn, sets it false to start
    /// the slide-out.
    /// </summary>
    bool isIntro = true;
    float timerForMessage = 3f;

    /// <summary>
    /// Last pop-up button pressed, acted on by the next PopUp call; only Continue resets it to
    /// "None".
    /// </summary>
    private string ButtonPressed = "None";

    /// <summary>
    /// Draws a pop-up and handles its buttons across calls. A click counts only once the fade has
    /// reached alpha 1, and it takes effect on the next call. OK starts the slide-out, LogIn stores
    /// a PlayerPrefs flag and loads the login scene, and Continue hides the log-in pop-up. The fade
    /// level is passed by reference to ScorecardScreen, and ScorecardScreen.ResetAlpha runs after
    /// drawing.
    /// </summary>
    private void PopUp( PopUpMessageType message )
    {
        // While a choice is pending the pop-up fades out; otherwise it keeps fading in.
        if( ( ButtonPressed == "OK" ) || ( ButtonPressed == "LogIn" ) || ( ButtonPressed == "Continue" ) )
        {
            ScorecardScreen.FadeOut( ref PopUpMessageAlphaValue, 0.5f );
            if( ButtonPressed == "OK" )
            {
                isIntro = false;
            }
            else if( ButtonPressed == "LogIn" )
            {
                PlayerPrefs.SetInt( "IsNotLoggedIn", 1 );

                isIntro = false;
                Application.LoadLevel( "GSlogin" );
            }
            else if( ButtonPressed == "Continue" )
            {
                showPlayerLoggedInMessage = false;
                ButtonPressed = "None";
            }
        }
        else
        {
            ScorecardScreen.FadeIn( ref PopUpMessageAlphaValue, 0.5f, false );
        }

        GUI.Box( ConvertRectToScreenSpace( PopUpBoxRect ), string.Empty, PopUpGuiStyle );
        GUI.Box( ConvertRectToScreenSpace( PopUpMessageRect ), string.Empty, PopMessageGuiStyle );
        switch( message )
        {
            case PopUpMessageType.NoConnectivity:
                GUI.Label( ConvertRectToScreenSpace( PopUpText ), "Not Connected To Internet", PopUpTextGuiStyle );
                if( GUI.Button( ConvertRectToScreenSpace( PopUpBackButton2 ), "OK" ) && ( PopUpMessageAlphaValue == 1f ) )
                {
                    ButtonPressed = "OK";
                }
                break;
            case PopUpMessageType.PlayerNotLoggedIn:
                GUI.Label( ConvertRectToScreenSpace( PopUpText ), "LogIn To Get Your Leaderboard Details", PopUpTextGuiStyle );
                if( GUI.Button( ConvertRectToScreenSpace( PopUpBackButton ), "LogIn" ) && ( PopUpMessageAlphaValue == 1f ) )
                {
                    ButtonPressed = "LogIn";
                }
                if( GUI.Button( ConvertRectToScreenSpace( PopUpContinueButton ), "Continue" ) && ( PopUpMessageAlphaValue == 1f ) )
                {
                    ButtonPressed = "Continue";
                }
                break;
        }
        ScorecardScreen.ResetAlpha();
    }

    /// <summary>
    /// Appends one row per GameChangerItem, copying name, score, image and link; destList is not
    /// cleared first.
    /// </summary>
    void SetLeaderList( List<GCManager.GameChangerItem> refList, List<LBItem> destList )
    {
        for( int i = 0; i < refList.Count; i++ )
        {
            if( i < refList.Count )
            {
                LBItem lb = new LBItem();
                lb.itemName = refList[ i ].itemName;
                lb.itemScore = refList[ i ].itemScore;
                lb.itemImage = refList[ i ].itemImage;
                lb.link = refList[ i ].link;

                destList.Add( lb );
            }
        }
    }

    /// <summary>
    /// Pop-up layout in screen fractions. PopUp draws PopUpBoxRect and PopUpMessageRect, and places
    /// LogIn on PopUpBackButton, OK on PopUpBackButton2 and Continue on PopUpContinueButton.
    /// </summary>
    public Rect PopUpBox;
    public Rect PopUpText;
    public Rect PopUpBackButton;
    public GUIStyle PopUpGuiStyle;
    public GUIStyle PopMessageGuiStyle;
    public GUIStyle PopUpTextGuiStyle;
    public Rect PopUpBoxRect;
    public Rect PopUpMessageRect;
    public Rect PopUpContinueButton;
    public Rect PopUpBackButton2;
    /// <summary>
    /// Pop-up fade level, changed by reference in PopUp; only at exactly 1 do its buttons respond.
    /// </summary>
    private float PopUpMessageAlphaValue;

    // Update is called once per frame
    public void Update()
    {
        // Runs once, on the first Update where IsConnectedToInternet is true. Because the flag
        // starts true, this is normally the first frame, before the server check has answered.
        if( !( executeOperationIfConnectedToInternet ) )
        {
            if( IsConnectedToInternet )
            {
                StartCoroutine( "getWeekelyData" );
                StartCoroutine( "getMonthlyData" );
                StartCoroutine( "getAllTimeData" );
                if( GCUserDetails.GetInstance().isLoggedIn )
                {
                    StartCoroutine( "getYourDailyRank" );
                }
                else
                {
                    // An empty reply makes readRank put "--" in rank, score and name.
                    readRank( string.Empty );
                }

                // cList aliases dailyList, which is still empty here and fills once
                // getWeekelyData's reply is parsed.
                cList = dailyList;
                DataTypeStatus = "Daily";

                executeOperationIfConnectedToInternet = true;
            }
        }


        // Fonts are rescaled every frame so they follow the screen width; Scroll then applies
        // touch drag and glide to scrollPosition.
        GlobalFontSizeHandler();
        Scroll();
    }

    /// <summary>
    /// x and y are the centre as screen fractions, and width and height are the size as
    /// fractions. Example: (0.5, 0.5, 0.2, 0.1) on a 1000×500 screen gives
    /// Rect(400, 225, 200, 50).
    /// </summary>
    public Rect ConvertRectToScreenSpace( float x, float y, float width, float height )
    {
        float centreX = x * Screen.width;
        float centreY = y * Screen.height;
        float newWidth = width * Screen.width;
        float newHeight = height * Screen.height;

        return new Rect( centreX - ( newWidth / 2f ), centreY - ( newHeight / 2f ), newWidth, newHeight );
    }

    /// <summary>
    /// Same centre-based conversion for a Rect of fractions. Scroll content rects also go through
    /// it, so a row centred at x 0 reaches half its width left of the content origin.
    /// </summary>
    public Rect ConvertRectToScreenSpace( Rect rect )
    {
        float x = rect.x * Screen.width;
        float y = rect.y * Screen.height;
        float width = rect.width * Screen.width;
        float height = rect.height * Screen.height;

        return new Rect( x - ( width / 2f ), y - ( height / 2f ), width, height );
    }

    /// <summary>
    /// Draws nothing while QuitApplication.CanShowQuitScreen is set. Otherwise it eases every slide
    /// position by a fixed fraction per call, and OnGUI runs once per GUI event, so the motion can
    /// advance several times per frame. It then draws a pop-up or the board.
    /// </summary>
    private void OnGUI()
    {
        if( !( QuitApplication.CanShowQuitScreen ) )
        {
            GUI.skin = skin;
            if( isIntro )
            {
                initialLeftXPosForLeftButtons = Mathf.Lerp( initialLeftXPosForLeftButtons, buttonFinalRect_Daily.x, 0.08f );
                initialLeftXPosForLeftButtonText = Mathf.Lerp( initialLeftXPosForLeftButtons, buttonFinalTextRect_Daily.x, 0.08f );

                // Example: the title starts at -0.30 and closes 10% of the gap each call, so one
                // call gives -0.30 + 0.1 * 0.54 = -0.246, approaching 0.24.
                initialleftXPoForMainTitle = Mathf.Lerp( initialleftXPoForMainTitle, 0.24f, 0.1f );

                initialRightXPoForScrollList = Mathf.Lerp( initialRightXPoForScrollList, 0.68f, 0.1f );

                playerStatsRankRightXPos = Mathf.Lerp( playerStatsRankRightXPos, 0.71f, 0.1f );
                playerStatsNameRightXPos = Mathf.Lerp( playerStatsNameRightXPos, 0.89f, 0.1f );
                playerStatsSCoreRightXPos = Mathf.Lerp( playerStatsSCoreRightXPos, 1.20f, 0.1f );
                playerStatsStatsRightXPos = Mathf.Lerp( playerStatsStatsRightXPos, 0.68f, 0.1f );
            }
            else
            {
                // Slide-out targets put every panel off screen: -0.1 and -0.2 on the left, 2 on
                // the right.
                initialLeftXPosForLeftButtons = Mathf.Lerp( initialLeftXPosForLeftButtons, -0.1f, 0.08f );

                initialleftXPoForMainTitle = Mathf.Lerp( initialleftXPoForMainTitle, -0.2f, 0.1f );

                initialRightXPoForScrollList = Mathf.Lerp( initialRightXPoForScrollList, 2f, 0.1f );

                playerStatsRankRightXPos = Mathf.Lerp( playerStatsRankRightXPos, 2f, 0.1f );
                playerStatsNameRightXPos = Mathf.Lerp( playerStatsNameRightXPos, 2f, 0.1f );
                playerStatsSCoreRightXPos = Mathf.Lerp( playerStatsSCoreRightXPos, 2f, 0.1f );
                playerStatsStatsRightXPos = Mathf.Lerp( playerStatsStatsRightXPos, 2f, 0.1f );

                // Starting from 0.71, the rank label's gap of 1.29 shrinks by 0.9 per call and
                // passes 1.9 after 25 calls. Then iTween moves the menu objects back, the camera
                // is repositioned, and this object is destroyed.
                if( playerStatsRankRightXPos > 1.9f )
                {
                    coinsObj.SetActive( true );
                    Camera.main.transform.position = new Vector3( 0f, 0f, -100f );
                    iTween.MoveTo( GameObject.Find( "Title" ), new Vector3( 8.4f, GameObject.Find( "Title" ).transform.position.y, GameObject.Find( "Title" ).transform.position.z ), 1f );
                    iTween.MoveTo( GameObject.Find( "TotalCoinsIcon" ), new Vector3( -14.82935f, 8.871380f, 0f ), 1f );
                    iTween.MoveTo( GameObject.Find( "mapScaler" ), new Vector3( -16.5087f, 10.86f, 138.5142f ), 1f );
                    iTween.MoveTo( GameObject.Find( "buttonContainer" ), new Vector3( -1.02f, 0f, 0f ), 1.3f );
                    iTween.MoveTo( GameObject.Find( "TotalCoinsIcon" ), new Vector3( -14.82935f, 8.871380f, 0f ), 1f );
                    iTween.MoveTo( GameObject.Find( "OptionsContainer" ), new Vector3( -70, 3.59f, -24.41279f ), 1f );
                    Destroy( this.gameObject );
                }
            }

            // The offline pop-up takes priority over the log-in pop-up; the board is drawn only
            // when neither applies.
            if( !IsConnectedToInternet )
            {
                PopUp( PopUpMessageType.NoConnectivity );
            }
            else if( ( showPlayerLoggedInMessage ) && IsConnectedToInternet )
            {
                PopUp( PopUpMessageType.PlayerNotLoggedIn );
            }
            else
            {
                LeftButtonDraw();

                // Title, header and stats labels take y and size from their rects and x from the
                // slide positions.
                GUI.Label( ConvertRectToScreenSpace( initialleftXPoForMainTitle, MainTitleRect.y, MainTitleRect.width, MainTitleRect.height ), "LEADERBOARDS", mainTitle );
                GUI.Button( ConvertRectToScreenSpace( initialRightXPoForScrollList, HeadShotTitle.y, HeadShotTitle.width, HeadShotTitle.height ), "HeadShots", HeadShotTitleStyle );

                GUI.Box( ConvertRectToScreenSpace( playerStatsStatsRightXPos, statsHeadingRect.y, statsHeadingRect.width, statsHeadingRect.height ), string.Empty );
                GUI.Label( ConvertRectToScreenSpace( playerStatsRankRightXPos, RankTitleRect.y, RankTitleRect.width, RankTitleRect.height ), rank );
                GUI.Label( ConvertRectToScreenSpace( playerStatsNameRightXPos, NameTitleRect.y, NameTitleRect.width, NameTitleRect.height ), name );
                GUI.Label( ConvertRectToScreenSpace( playerStatsSCoreRightXPos, ScoreTitleRect.y, ScoreTitleRect.width, ScoreTitleRect.height ), score );

                if( null != cList )
                {
                    // Uses the same rect that Scroll hit-tests touches against.
                    Rect r = new Rect( initialRightXPoForScrollList, scrollRect.y, scrollRect.width, scrollRect.height );
                    // Content is 0.1 screen heights per row plus 0.1. With 15 rows the height is
                    // 1.6 and y is 0.75, so the centred content spans -0.05 to 1.55, and row 0,
                    // centred at 0, starts exactly at its top.
                    scrollDimensions.height = 0.1f * cList.Count + 0.1f;
                    scrollDimensions.y = scrollDimensions.height / 2f - 0.05f;

                    scrollPosition = GUI.BeginScrollView( ConvertRectToScreenSpace( r ), scrollPosition, ConvertRectToScreenSpace( scrollDimensions ) );

                    // Ranks shown are the row index plus one, not a value from the reply, so they
                    // follow the order the server sent.
                    for( int a = 0; a < cList.Count; a++ )
                    {
                        GUI.Button( ConvertRectToScreenSpace( new Rect( 0.0f, ListItemBoxDimensions.y * a, ListItemBoxDimensions.width, ListItemBoxDimensions.height ) ), string.Empty, itemsInList );
                        GUI.Label( ConvertRectToScreenSpace( new Rect( 0.1f, 0.10f * ( a ), 0.7f, 0.1f ) ), ( a + 1 ).ToString() );
                        GUI.Label( ConvertRectToScreenSpace( new Rect( 0.2f, 0.10f * ( a ), 0.7f, 0.1f ) ), cList[ a ].itemName );
                        GUI.Label( ConvertRectToScreenSpace( new Rect( 0.51f, 0.10f * ( a ), 0.7f, 0.1f ) ), cList[ a ].itemScore );
                    }
                }

                GUI.EndScrollView();
            }
        }
    }

    /// <summary>
    /// Draws the period toggles, Back and Share at the animated left-column x. When online, a
    /// selected toggle clears the others, shows its list if it has rows, requests the matching rank
    /// and sets DataTypeStatus. When offline, toggles change state but nothing else happens.
    /// </summary>
    void LeftButtonDraw()
    {
        Toggle_Daily = GUI.Toggle( ConvertRectToScreenSpace( initialLeftXPosForLeftButtons, buttonFinalRect_Daily.y, buttonFinalRect_Daily.width, buttonFinalRect_Daily.height ), Toggle_Daily, string.Empty );
        if( Toggle_Daily )
        {
            if( IsConnectedToInternet )
            {
                Toggle_Monthly = false;
                Toggle_AllTime = false;
                Toggle_FaceBook = false;

                // An empty list is not switched to, so cList keeps the period already on screen.
                if( dailyList.Count > 0 )
                {
                    cList = dailyList;
                }
                StartCoroutine( "getYourDailyRank" );
                DataTypeStatus = "Daily";
            }
        }
        GUI.Label( ConvertRectToScreenSpace( initialLeftXPosForLeftButtonText, buttonFinalTextRect_Daily.y, buttonFinalTextRect_Daily.width, buttonFinalTextRect_Daily.height ), "Daily" );

        Toggle_Monthly = GUI.Toggle( ConvertRectToScreenSpace( initialLeftXPosForLeftButtons, buttonFinalRect_Monthly.y, buttonFinalRect_Monthly.width, buttonFinalRect_Monthly.height ), Toggle_Monthly, string.Empty );
        if( Toggle_Monthly )
        {
            if( IsConnectedToInternet )
            {
                Toggle_Daily = false;
                Toggle_AllTime = false;
                Toggle_FaceBook = false;

                if( monthlyList.Count > 0 )
                {
                    cList = monthlyList;
                }
                StartCoroutine( "getYourMonthlyRank" );
                DataTypeStatus = "Monthly";
            }
        }
        GUI.Label( ConvertRectToScreenSpace( initialLeftXPosForLeftButtonText, buttonFinalTextRect_Monthly.y, buttonFinalTextRect_Monthly.width, buttonFinalTextRect_Monthly.height ), "Monthly" );

        Toggle_AllTime = GUI.Toggle( ConvertRectToScreenSpace( initialLeftXPosForLeftButtons, buttonFinalRect_AllTime.y, buttonFinalRect_AllTime.width, buttonFinalRect_AllTime.height ), Toggle_AllTime, string.Empty );
        if( Toggle_AllTime )
        {
            if( IsConnectedToInternet )
            {
                Toggle_Daily = false;
                Toggle_Monthly = false;
                Toggle_FaceBook = false;

                if( allTime.Count > 0 )
                {
                    cList = allTime;
                }
                StartCoroutine( "getYourRank" );
                DataTypeStatus = "AllTime";
            }
        }
        GUI.Label( ConvertRectToScreenSpace( initialLeftXPosForLeftButtonText, buttonFinalTextRect_AllTime.y, buttonFinalTextRect_AllTime.width, buttonFinalTextRect_AllTime.height ), "AllTime" );


        // Back shows an interstitial through AdMobIntegration and starts the slide-out; clicks
        // while offline are ignored.
        if( GUI.Button( ConvertRectToScreenSpace( initialLeftXPosForLeftButtons, buttonFinalRect_Back.y, buttonFinalRect_Back.width, buttonFinalRect_Back.height ), string.Empty ) && IsConnectedToInternet )
        {
            AdMobIntegration.Get().ShowInterstitial();
            isIntro = false;
        }
        GUI.Label( ConvertRectToScreenSpace( initialLeftXPosForLeftButtonText, buttonFinalTextRect_Back.y, buttonFinalTextRect_Back.width, buttonFinalTextRect_Back.height ), "Back" );

        // Share opens a web share page for a redirect link in the browser; it also needs a
        // connection.
        if( GUI.Button( ConvertRectToScreenSpace( initialLeftXPosForLeftButtons, buttonRect_facebook.y, buttonRect_facebook.width, buttonRect_facebook.height ), string.Empty, facebookbuttonStyle ) && IsConnectedToInternet )
        {
            string tempLink = "https://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2F203.0.113.10%2FkcdnArcher%2Fredir.php";
            Application.OpenURL( tempLink );
        }
        // The Share label uses the button column's x rather than the text column's.
        GUI.Label( ConvertRectToScreenSpace( initialLeftXPosForLeftButtons, buttonRect_facebook_share.y, buttonRect_facebook_share.width, buttonRect_facebook_share.height ), "Share", facebookbuttonTextStyle );
    }


    /// <summary>
    /// Turns touch drags on the list panel into scrollPosition changes. During a drag, diff is the
    /// frame's movement in pixels. A fast enough release starts a glide in which diff keeps the
    /// last drag's sign, takes its size from _speed, and shrinks as _speed decays each frame.
    /// </summary>
    void Scroll()
    {
        if( _autoSlide )
        {
            // Zero deltaTime means time is paused; timeScale is set back to 1 so later frames have
            // a nonzero deltaTime to divide by.
            if( Time.deltaTime == 0.0f )
            {
                Time.timeScale = 1.0f;
            }

            // Example at 60 fps (deltaTime 0.0167): _speed 600 gives 600 / 1.67, about 360, capped
            // to a 25-pixel step. The step stays 25 until _speed falls below about 42.
            acc = ( _speed / ( Time.deltaTime * 100.0f ) );

            if( acc > 25.0f )
            {
                acc = 25.0f;
            }

            _speed *= 0.8f;

            if( diff < 0.0f )
            {
                diff = -acc;
            }
            else
            {
                diff = acc;
            }

            // Once _speed is below 1, the second 0.8 decay keeps it below 1, so the glide ends in
            // this same frame with speed and diff zeroed.
            if( _speed < 1.0f )
            {
                acc = ( _speed / ( Time.deltaTime * 100.0f ) );

                if( acc > 25.0f )
                {
                    acc = 25.0f;
                }

                _speed *= 0.8f;

                if( diff < 0.0f )
                {
                    diff = -acc;
                }
                else
                {
                    diff = acc;
                }

                if( _speed < 1.0f )
                {
                    _autoSlide = false;

                    _speed = 0.0f;
                    diff = 0.0f;
                }
            }

        }

        // Same pixel rect as the scroll view drawn in OnGUI.
        Rect r = new Rect( initialRightXPoForScrollList, scrollRect.y, scrollRect.width, scrollRect.height );
        panelTemplate = ConvertRectToScreenSpace( r );

        foreach( Touch aTouch in Input.touches )
        {
            // Touch y is flipped into GUI space, where y grows downward, before the hit test.
            if( panelTemplate.Contains( new Vector2( aTouch.position.x, Screen.height - aTouch.position.y ) ) )
            {
                if( aTouch.phase == TouchPhase.Began )
                {
                    _autoSlide = false;
                    _Y = Screen.height - aTouch.position.y;
                }

                // Example: a finger moving 12 px down makes diff 12, lowering scrollPosition.y by
                // 12 so the content follows the finger.
                if( aTouch.phase == TouchPhase.Moved )
                {
                    diff = ( Screen.height - aTouch.position.y ) - _Y;
                    _Y = Screen.height - aTouch.position.y;
                }
                else if( aTouch.phase == TouchPhase.Stationary )
                {
                    diff = 0.0f;
                }
                else if( aTouch.phase == TouchPhase.Ended )
                {
                    // The release speed comes from the last move delta per second; a release too
                    // slow to start the slide stops the list.
                    _speed = Mathf.Abs( diff ) / Time.deltaTime;

                    // Casting to int means speeds under 1 px/s do not start a glide.
                    if( ( int )_speed != 0 )
                    {
                        _autoSlide = true;
                    }
                    else
                    {
                        diff = 0.0f;
                    }
                }
            }
            else if( !_autoSlide )
            {
                // A touch outside the panel halts a drag but leaves a running glide alone.
                diff = 0.0f;
            }
        }

        scrollPosition.y -= diff;
    }

    /// <summary>
    /// Name of the entry being visited, shared by RequestData across its recursion and by
    /// RequestJsonObject; being static, it also keeps its value between calls.
    /// </summary>
    static string key = string.Empty;

    /// <summary>
    /// Returns the value stored under refKey directly in an object node. It returns null when obj
    /// is not an object or has no such key, and it does not search nested nodes.
    /// </summary>
    GCJSONObjects RequestJsonObject( GCJSONObjects obj, string refKey )
    {
        switch( obj.type )
        {
            case GCJSONObjects.Type.OBJECT:
            {
                for( int i = 0; i < obj.list.Count; i++ )
                {
                    key = ( string )obj.keys[ i ];
                    GCJSONObjects val = ( GCJSONObjects )( obj.list[ i ] );

                    if( key == refKey )
                    {
                        return val;
                    }
                }
            }
            break;
        }

        return null;
    }

    /// <summary>
    /// Searches depth first for refKey and returns its value as text, or "null" when it is not
    /// found. The static key holds the entry name last entered, so a scalar leaf returns its own
    /// text only when that name matches. Numbers go through Convert.ToString, booleans give "True"
    /// or "False", and an array keeps its last element's result.
    /// </summary>
    string RequestData( GCJSONObjects obj, string refKey )
    {
        string retTxt = "null";

        switch( obj.type )
        {
            case GCJSONObjects.Type.OBJECT:
            {
                for( int i = 0; i < obj.list.Count; i++ )
                {
                    key = ( string )obj.keys[ i ];
                    GCJSONObjects val = ( GCJSONObjects )( obj.list[ i ] );

                    // Example: for {"RANK":5,"SCORE":100} and refKey "SCORE", the RANK leaf yields
                    // "null" because key is "RANK". The next entry sets key to "SCORE", its leaf
                    // returns "100", and this loop returns it.
                    retTxt = RequestData( val, refKey );

                    if( key == refKey )
                    {
                        return retTxt;
                    }
                }
            }
            break;

            case GCJSONObjects.Type.ARRAY:
            {
                foreach( GCJSONObjects val in obj.list )
                {
                    retTxt = RequestData( val, refKey );
                }
            }
            break;

            case GCJSONObjects.Type.STRING:
            {
                jSonTxt = obj.str;
                retTxt = jSonTxt;
                if( key == refKey )
                {
                    Debug.Log( "Requested text:" + jSonTxt );
                    return retTxt;
                }
            }
            break;

            case GCJSONObjects.Type.NUMBER:
            {
                jSonTxt = System.Convert.ToString( obj.n );
                retTxt = jSonTxt;
                if( key == refKey )
                {
                    Debug.Log( "requested numb:" + jSonTxt );
                    return retTxt;
                }
            }
            break;

            case GCJSONObjects.Type.BOOL:
            {
                retTxt = obj.b.ToString();
                if( key == refKey )
                {
                    Debug.Log( obj.b );
                    return retTxt;
                }
            }
            break;

            case GCJSONObjects.Type.NULL:
            {
                Debug.Log( "Requested NULL" );
            }
            break;
        }

        if( key == refKey )
        {
            return retTxt;
        }

        return "null";
    }

    /// <summary>
    /// Fills the stats labels: rank and score come from the RANK and SCORE entries, and name from
    /// GCUserDetails. A rank of "-1" shows "--" for rank and score, and empty text shows "--" for
    /// all three. An entry missing from the reply shows as "null".
    /// </summary>
    void readRank( string msg )
    {
        if( msg != string.Empty )
        {
            GCJSONObjects root = new GCJSONObjects( msg );
            rank = RequestData( root, "RANK" );
            score = RequestData( root, "SCORE" );
            name = GCUserDetails.GetInstance().GetName();
            Debug.Log( rank );
            Debug.Log( score );
            Debug.Log( name );

            if( rank.Equals( "-1" ) )
            {
                rank = "--";
                score = "--";
            }
        }
        else
        {
            rank = "--";
            score = "--";
            name = "--";
        }
    }

    /// <summary>
    /// Takes the top-level high_scores array from a list reply and appends up to _hCount rows,
    /// using gs_login as the name and score as the score text. The list is not cleared, so each
    /// call adds after any rows already there.
    /// </summary>
    void readMessage( string msg, List<LBItem> list )
    {
        GCJSONObjects root = new GCJSONObjects( msg );
        root = RequestJsonObject( root, "high_scores" );
        if( root != null && root.type == GCJSONObjects.Type.ARRAY )
        {
            // Example: 30 entries give _countRead 15; 8 entries give 8.
            if( root.list.Count > _hCount )
            {
                _countRead = _hCount;
            }
            else
            {
                _countRead = root.list.Count;
            }

            for( int i = 0; i < _countRead; i++ )
            {
                GCJSONObjects obj = ( GCJSONObjects )root.list[ i ];
                string itemName = RequestData( obj, "gs_login" );
                string itemScore = RequestData( obj, "score" );

                LBItem item = new LBItem();
                item.itemName = itemName;
                item.itemScore = itemScore;

                list.Add( item );
            }
        }
    }
}
