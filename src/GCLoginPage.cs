/*
 * Runs a login screen with three panels (login form, registration form and password reset form),
 * and at most one is shown at a time, chosen by registerPop and resetPop. Start loads textures,
 * builds the GUI styles and calls SetRect, so it must run before Draw. Draw renders the chosen
 * panel on each GUI pass and starts API requests through GCManager.MakeCall, raising loginClick,
 * registerClick or resetClick so repeat clicks are ignored. Update polls GCManager's completion
 * flags and errorMsg to lower those flags and close panels. A successful login sets loginStatus in
 * Update, and the next Draw routes to a page picked from GCInfo flags.
 */
using UnityEngine;

public class GCLoginPage : ScriptableObject
{
    /// <summary>
    /// Prefilled from the stored login name, so the email field already holds it when the login
    /// panel first shows.
    /// </summary>
    private string uName = GCUserDetails.GetInstance().GetGCLoginName();
    private string uPassword = string.Empty;

    private string rName = string.Empty;
    private string rPassword = string.Empty;
    private string rConfirm = string.Empty;
    private string rEmail = string.Empty;
    private string uEmail = string.Empty;

    private Texture2D bgImage,
                      logo,
                      loginForm,
                      registerForm,
                      resetForm;

    private GUIStyle loginButton,
                     skipButton,
                     textStyle,
                     noBtn,
                     okBtn,
                     textMiddle,
                     textTerms,
                     textTermsgray,
                     backButton,
                     registerStyle,
                     resetStyle;

    /// <summary>
    /// registerPop and resetPop pick the panel. loginClick, registerClick and resetClick mark a
    /// request in flight. loginStatus is set by Update after a successful login and consumed once
    /// by Draw.
    /// </summary>
    private bool loginClick, registerClick, popUp, loginStatus, registerPop, termsPop, resetPop, resetClick;

    private Rect resetMessageRect;
    private Rect resetOk;

    /// <summary>
    /// Start calls SetRect, which replaces every layout in this block and in the two that follow,
    /// so these initial values only hold until then.
    /// </summary>
    private Rect logoRect = new Rect(90f, 140f, 645f, 242f),
                 loginFormRect = new Rect(70f, 475f, 660f, 568f),
                 loginNameRect = new Rect(125f, 595f, 550f, 80f),
                 loginPassRect = new Rect(125f, 780f, 550f, 80f),
                 loginBtnRect = new Rect(470f, 945f, 212f, 68f),
                 regBtnRect = new Rect(115f, 945f, 200f, 50f),
                 backBtnRect = new Rect(555f, 1185f, 171f, 72f);

    private Rect regFormRect = new Rect(70f, 475f, 660f, 568f),
                 regEmailRect = new Rect(190f, 520f, 385f, 80f),
                 regNameRect = new Rect(190f, 650f, 385f, 80f),
                 regPassRect = new Rect(190f, 780f, 385f, 80f),
                 regConfirmRect = new Rect(190f, 910f, 385f, 80f),
                 regOkBtnRect = new Rect(125f, 1075f, 212f, 68f),
                 regTermsRect = new Rect(400f, 1095f, 660f, 30f),
                 regTermsRect1 = new Rect(400f, 1125f, 660f, 30f);

    private Rect resetPassBtn = new Rect(480f, 1160f, 300f, 50f);

    /// <summary>
    /// Side length of the square loading spinner, used for both width and height of rotateRect.
    /// </summary>
    private int loadimagedimension = 68;
    private Rect rotateRect;

    /// <summary>
    /// Each button style uses one texture for normal and a second, shared texture for active and
    /// hover, so a button changes image when pressed or pointed at.
    /// </summary>
    public void Start()
    {
        bgImage = Resources.Load("GcLogin/BG") as Texture2D;
        logo = Resources.Load("GcLogin/GC_logo") as Texture2D;
        loginForm = Resources.Load("GcLogin/Login_box") as Texture2D;
        registerForm = Resources.Load("GcLogin/RegisterBox") as Texture2D;
        resetForm = Resources.Load("GcLogin/Reset_box") as Texture2D;
        loginButton = new GUIStyle();
        loginButton.normal.background = Resources.Load("GcLogin/Login_on") as Texture2D;
        loginButton.active.background = Resources.Load("GcLogin/Login_off") as Texture2D;
        loginButton.hover.background = Resources.Load("GcLogin/Login_off") as Texture2D;

        skipButton = new GUIStyle();
        skipButton.normal.background = Resources.Load("GcLogin/Register_off") as Texture2D;
        skipButton.active.background = Resources.Load("GcLogin/Register_on") as Texture2D;
        skipButton.hover.background = Resources.Load("GcLogin/Register_on") as Texture2D;

        textStyle = new GUIStyle();
        textStyle.normal.textColor = new Color(0f, 0f, 0f);
        textStyle.hover.textColor = new Color(0f, 0f, 0f);
        textStyle.active.textColor = new Color(0f, 0f, 0f);
        textStyle.alignment = TextAnchor.MiddleLeft;

        textMiddle = new GUIStyle();
        textMiddle.normal.textColor = new Color(0f, 0f, 0f);
        textMiddle.hover.textColor = new Color(0f, 0f, 0f);
        textMiddle.active.textColor = new Color(0f, 0f, 0f);
        textMiddle.alignment = TextAnchor.MiddleCenter;
        textMiddle.padding.left = 5;
        textMiddle.padding.right = 5;
        textMiddle.wordWrap = true;

        textTerms = new GUIStyle();
        textTerms.normal.textColor = Color.red;
        textTerms.hover.textColor = new Color(1f, 0.83f, 0.75f);
        textTerms.active.textColor = new Color(1f, 0.83f, 0.75f);
        textTerms.alignment = TextAnchor.MiddleCenter;
        textTerms.padding.left = 5;
        textTerms.padding.right = 5;

        textTerms.wordWrap = true;

        textTermsgray = new GUIStyle();
        textTermsgray.normal.textColor = Color.gray;
        textTermsgray.alignment = TextAnchor.MiddleCenter;
        textTermsgray.padding.left = 5;
        textTermsgray.padding.right = 5;
        textTermsgray.wordWrap = true;

        noBtn = new GUIStyle();
        noBtn.normal.background = Resources.Load("Merchandise/No_on") as Texture2D;
        noBtn.active.background = Resources.Load("Merchandise/No_off") as Texture2D;
        noBtn.hover.background = Resources.Load("Merchandise/No_off") as Texture2D;

        okBtn = new GUIStyle();
        okBtn.normal.background = Resources.Load("GcLogin/Register0_N") as Texture2D;
        okBtn.active.background = Resources.Load("GcLogin/Register0_H") as Texture2D;
        okBtn.hover.background = Resources.Load("GcLogin/Register0_H") as Texture2D;

        registerStyle = new GUIStyle();
        registerStyle.normal.background = Resources.Load("GcLogin/Register") as Texture2D;
        registerStyle.active.background = Resources.Load("GcLogin/Register_h") as Texture2D;
        registerStyle.hover.background = Resources.Load("GcLogin/Register_h") as Texture2D;

        resetStyle = new GUIStyle();
        resetStyle.normal.background = Resources.Load("GcLogin/resetpassword") as Texture2D;
        resetStyle.active.background = Resources.Load("GcLogin/resetpassword_h") as Texture2D;
        resetStyle.hover.background = Resources.Load("GcLogin/resetpassword_h") as Texture2D;

        backButton = new GUIStyle();
        backButton.normal.background = Resources.Load("GcLeader/Back_on") as Texture2D;
        backButton.active.background = Resources.Load("GcLeader/Back_off") as Texture2D;
        backButton.hover.background = Resources.Load("GcLeader/Back_off") as Texture2D;

        // SetRect has to come first because rotateRect is placed from logoRect.y, which SetRect
        // sets to 149, so the spinner's top edge lands at 449. Its x of (MAX_WIDTH - 68) / 2
        // centres it horizontally.
        SetRect();
        GCManager.loading = false;
        rotateRect = new Rect((GCInfo.MAX_WIDTH - loadimagedimension) / 2f, logoRect.y + 300f, loadimagedimension, loadimagedimension);
    }

    /// <summary>
    /// Positions are in the same space as the full-screen background rect (0, 0, MAX_WIDTH,
    /// MAX_HEIGHT) that Draw paints first. This method also swaps bgImage for a different
    /// background than the one Start loaded.
    /// </summary>
    public void SetRect()
    {
        logoRect = new Rect(28f, 149f, 510f, 509f);
        // Centred horizontally: the left edge sits half the box width (247) left of the canvas
        // centre. regFormRect below uses the same formula.
        loginFormRect = new Rect((GCInfo.MAX_WIDTH / 2f) - (494f / 2f), 302f, 494f, 293f);
        resetMessageRect = new Rect(310f, 230f, 600f, 150f);
        loginNameRect = new Rect(447f, 375f, 600f, 80f);
        loginPassRect = new Rect(447f, 445f, 600f, 80f);
        loginBtnRect = new Rect(657f, 602f, 224f, 67f);
        // The reset confirm button shares its position with loginBtnRect and regOkBtnRect, so
        // every panel's confirm button appears in the same spot.
        resetOk = new Rect(657f, 602f, 224f, 67f);
        regBtnRect = new Rect(400f, 624f, 103f, 20f);
        backBtnRect = new Rect(378f, 660f, 77f, 55f);

        regFormRect = new Rect((GCInfo.MAX_WIDTH / 2f) - (494f / 2f), 302f, 494f, 293f);
        regEmailRect = new Rect(447f, 300f, 420f, 80f);
        regNameRect = new Rect(447f, 375f, 420f, 80f);
        regPassRect = new Rect(447f, 450f, 420f, 80f);
        regConfirmRect = new Rect(447f, 525f, 420f, 80f);
        regOkBtnRect = new Rect(657f, 602f, 224f, 67f);
        // The two terms lines are 700 wide, centred, and stacked 20 units apart: text at 720, link
        // at 740.
        regTermsRect = new Rect((GCInfo.MAX_WIDTH / 2f) - (700f/2f), 720f, 700f, 20f);
        regTermsRect1 = new Rect((GCInfo.MAX_WIDTH / 2f) - (700f/2f), 740f, 700f, 20f);

        resetPassBtn = new Rect(687f, 684f, 161f, 20f);

        bgImage = Resources.Load("GcLogin/BGL") as Texture2D;
    }

    /// <summary>
    /// Runs each frame and reacts to results that GCManager reports through its static flags, then
    /// handles the Escape key.
    /// </summary>
    public void Update()
    {
        // loginAPIDone is cleared here so each result is handled once. loginClick drops on success
        // or failure alike, which unblocks the buttons for a retry, but only isLoggedIn raises
        // loginStatus.
        if (GCManager.loginAPIDone)
        {
            if (GCUserDetails.GetInstance().isLoggedIn)
                loginStatus = true;
            loginClick = false;
            GCManager.loginAPIDone = false;
        }

        // While a reset request is in flight, both email fields are cleared each frame. The reset
        // panel closes only when errorMsg contains "Sent"; any other message leaves it open for
        // another try.
        if (resetClick)
        {
            uName = string.Empty;
            uEmail = string.Empty;
            if (GCManager.resetAPIDone)
            {
                resetClick = false;

                if (GCManager.errorMsg.Contains("Sent"))
                {
                    resetPop = false;
                }
            }
        }

        // Only the exact message "Successfully Registered" closes the registration panel. Any
        // other result leaves the form open with the entered values intact.
        if (registerClick)
        {
            if (GCManager.registerAPIDone)
            {
                if (GCManager.errorMsg == "Successfully Registered")
                    registerPop = false;
                registerClick = false;
            }
        }
        
        // On the login panel, Escape leaves the page, going to Main_Page unless the user came from
        // a contest. On a sub-panel, Escape only closes that panel and returns to login. The
        // branches are checked in the same order Draw uses.
        if (!registerPop && !resetPop)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!GCInfo._isUserClickedContest)
                {
                    GCManager.GoToPage(GCManager.PageName.Main_Page);
                }
                else
                {
                    GCManager.GoToPage(GCManager.PageName.None);
                }
            }
        }
        else if (registerPop)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                registerPop = false;
        }
        else if (resetPop)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                resetPop = false;
        }
    }

    /// <summary>
    /// Called on each GUI pass. It paints the background and then exactly one panel, performs
    /// post-login navigation, and finally overlays a spinner while a login request is pending.
    /// </summary>
    public void Draw()
    {
        GCGUIExt.DrawTexture(new Rect(0f, 0f, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), bgImage);

        if (!registerPop && !resetPop)
        {
            GCGUIExt.DrawTexture(loginFormRect, loginForm);
            uName = GCGUIExt.TextAreaLabled(loginNameRect, uName, "Email ID", textStyle);
            uPassword = GCGUIExt.PasswordLabled(loginPassRect, uPassword, "Password", textStyle);
            // The button is drawn before !loginClick is tested, so it stays visible during a
            // request, but clicks are ignored until Update clears loginClick.
            if (GCGUIExt.Button(loginBtnRect, " ", loginButton) && !loginClick)
            {
                loginClick = true;
                // Arguments go to the login call in the order email, then password.
                string[] args = { uName, uPassword };
                GCManager.MakeCall(GCManager.APICall.LoginUser, args);
            }
            if (GCGUIExt.Button(regBtnRect, " ", registerStyle) && !loginClick)
            {
                registerPop = true;
                Debug.Log("register");
            }
            if (GCGUIExt.Button(resetPassBtn, " ", resetStyle) && !loginClick)
            {
                resetPop = true;
                Debug.Log("reset password");
            }
            if (GCGUIExt.Button(backBtnRect, " ", backButton) && !loginClick)
            {
                if (!GCInfo._isUserClickedContest)
                {
                    GCManager.GoToPage(GCManager.PageName.Main_Page);
                }
                else
                {
                    GCManager.GoToPage(GCManager.PageName.None);
                }
            }
        }
        else if (registerPop)
        {
            if (!termsPop)
            {
                GCGUIExt.DrawTexture(regFormRect, registerForm);
                rEmail = GCGUIExt.TextAreaLabled(regEmailRect, rEmail, "E-Mail", textStyle);
                rName = GCGUIExt.TextAreaLabled(regNameRect, rName, "User Name", textStyle);
                rPassword = GCGUIExt.PasswordLabled(regPassRect, rPassword, "Password", textStyle);
                rConfirm = GCGUIExt.PasswordLabled(regConfirmRect, rConfirm, "Confirm Password", textStyle);

                // Marks the terms as accepted and opens the terms page in the browser.
                if (GCGUIExt.Button(regTermsRect1, "terms of service.", textTerms, 12) && !registerClick)
                {
                    GCUserDetails.GetInstance().termsAccepted = true;
                    Application.OpenURL("http://203.0.113.10/norvavo/tncRedir.php");
                    GCUserDetails.GetInstance().termsAccepted = true;
                    Debug.Log("terms");
                }

                GCGUIExt.Label(regTermsRect, "By registering,You agree to accept the", textTermsgray, 12);

                // GCManager.loading is raised before Register sends the request. registerClick
                // blocks the other buttons on this panel until Update sees registerAPIDone.
                if (GCGUIExt.Button(regOkBtnRect, " ", okBtn) && !registerClick)
                {
                    registerClick = true;
                    GCManager.loading = true;
                    Register();

                }
                // Returning to the login panel keeps the typed registration fields, so they
                // reappear if the panel is reopened.
                if (GCGUIExt.Button(backBtnRect, " ", backButton) && !registerClick)
                {
                    registerPop = false;
                }
            }
        }
        else if (resetPop)
        {
            GCGUIExt.DrawTexture(loginFormRect, resetForm);
            // This field's rect is a literal, not one of the rects set in SetRect.
            uEmail = GCGUIExt.TextAreaLabled(new Rect(447f, 405f, 600f, 80f), uEmail, "Email ID", textStyle);
            if (GCGUIExt.Button(resetOk, " ", okBtn) && !resetClick)
            {
                resetClick = true;
                GCManager.loading = true;
                Reset();
            }
            if (GCGUIExt.Button(backBtnRect, " ", backButton) && !resetClick)
            {
                resetPop = false;
            }
        }

        // Routing after login: with no contest or profile flag set, go to the games list. With the
        // profile flag set, clear it and go to the profile page. Otherwise, clear
        // _isLoggedInForContest and go to the contest terms page. loginStatus is reset so this
        // runs only once.
        if (loginStatus)
        {
            if (!GCInfo._isLoggedInForContest && !GCInfo._isUserClickedContest&& !GCInfo._isUserClickedprofile)
            {
              GCManager.GoToPage(GCManager.PageName.ListOfGames_Page);
            }
            else if (GCInfo._isUserClickedprofile)
            {
                GCInfo._isUserClickedprofile = false;
                GCManager.GoToPage(GCManager.PageName.GSProfile);
            }
            else
            {
                GCInfo._isLoggedInForContest = false;
                GCManager.GoToPage(GCManager.PageName.GSContestTC_Page);

            }
            loginStatus = false;
        }
        // While loginClick is set, a dark full-screen texture covers the form and a spinner image
        // rotates by GCManager.angle.
        if (loginClick)
        {

            GCGUIExt.DrawTexture(new Rect(0f, 0f, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), Resources.Load("black_Alpha") as Texture2D);
            GCGUIExt.RotatingTexture(rotateRect, Resources.Load("loadImage")as Texture2D, GCManager.angle);

        }
    }
    /// <summary>
    /// Sends the reset email as the single argument. Draw has already raised resetClick before
    /// calling this.
    /// </summary>
    private void Reset()
    {
        resetClick = true;
        string[] args = { uEmail };
        GCManager.MakeCall(GCManager.APICall.ResetPassword, args);
    }

    /// <summary>
    /// Arguments are ordered email, name, password, confirmation. Both password fields are passed
    /// on, and no comparison is made in this method.
    /// </summary>
    private void Register()
    {
        string[] args = { rEmail, rName, rPassword, rConfirm };
        GCManager.MakeCall(GCManager.APICall.RegisterUser, args);
    }

}
