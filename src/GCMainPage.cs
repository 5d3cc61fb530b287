/*
 * Shows the entry screen. If GCManager.singleSignOn is set, it offers to continue as the stored
 * user or switch accounts; otherwise it offers a login-page button and a Facebook login. A skip
 * button is drawn in both modes. Start loads the styles, computes centred button rects and reads
 * the stored name. Draw handles all input on each GUI pass, and Update does nothing. Pressing the
 * switch-account button clears singleSignOn, so the next Draw shows the login choices instead.
 */
using UnityEngine;

public class GCMainPage : ScriptableObject
{
    private Texture2D bgImage,
                      logo,
                      welcome,
                      about;

    private GUIStyle GcButton,
                     aboutButton,
                     skipButton,
                     fbButton,
                     loginAs,
                     loginAs2;

    /// <summary>
    /// Each rect is centred by subtracting half its width from MAX_WIDTH / 2. The sign-on pair and
    /// the login pair occupy similar heights because only one pair is drawn at a time.
    /// </summary>
    public Rect gcBtnRect, skipR, loginAsRect, logoRect, aboutRect, welcomeRect, fbrect, loginAsRect2;

    private string loginName;

    public void Start()
    {
        GcButton = new GUIStyle();
        GcButton.normal.background = Resources.Load("GcLogin/Engage_off") as Texture2D;
        GcButton.active.background = Resources.Load("GcLogin/Engage_on") as Texture2D;
        GcButton.hover.background = Resources.Load("GcLogin/Engage_on") as Texture2D;


        fbButton = new GUIStyle();
        fbButton.normal.background = Resources.Load("GcLogin/facebook_N") as Texture2D;
        fbButton.active.background = Resources.Load("GcLogin/facebook_H") as Texture2D;
        fbButton.hover.background = Resources.Load("GcLogin/facebook_H") as Texture2D;

        aboutButton = new GUIStyle();
        aboutButton.alignment = TextAnchor.MiddleLeft;
        aboutButton.normal.background = about;

        skipButton = new GUIStyle();
        skipButton.normal.background = Resources.Load("GcLogin/Not now_off") as Texture2D;
        skipButton.active.background = Resources.Load("GcLogin/Not now_on") as Texture2D;
        skipButton.hover.background = Resources.Load("GcLogin/Not now_on") as Texture2D;

        loginAs = new GUIStyle();
        loginAs.normal.background = Resources.Load("GcLogin/loginAs_off") as Texture2D;
        loginAs.active.background = Resources.Load("GcLogin/loginAs_on") as Texture2D;
        loginAs.hover.background = Resources.Load("GcLogin/loginAs_on") as Texture2D;
        loginAs.normal.textColor = Color.white;
        loginAs.active.textColor = Color.white;
        loginAs.hover.textColor = Color.white;
        loginAs.alignment = TextAnchor.MiddleCenter;

        loginAs2 = new GUIStyle();
        loginAs2.normal.background = Resources.Load("GcLogin/loginDiff_off") as Texture2D;
        loginAs2.active.background = Resources.Load("GcLogin/loginDiff_on") as Texture2D;
        loginAs2.hover.background = Resources.Load("GcLogin/loginDiff_on") as Texture2D;
        loginAs2.normal.textColor = Color.white;
        loginAs2.active.textColor = Color.white;
        loginAs2.hover.textColor = Color.white;
        loginAs2.alignment = TextAnchor.MiddleCenter;

        loginAsRect = new Rect((GCInfo.MAX_WIDTH / 2f) - (354f / 2f), 362f, 354f, 83f);
        loginAsRect2 = new Rect((GCInfo.MAX_WIDTH / 2f) - (354f / 2f), 482f, 354f, 83f);
        // Read once here and used as the sign-on button's label, so a later name change shows only
        // after Start runs again.
        loginName = GCUserDetails.GetInstance().GetName();
        bgImage = Resources.Load("GcLogin/BGL") as Texture2D;
        gcBtnRect = new Rect((GCInfo.MAX_WIDTH / 2f) - (354f / 2f), 358f, 354f, 69f);
        skipR = new Rect((GCInfo.MAX_WIDTH / 2f) - (234f / 2f), 618f, 234f, 69f);
        fbrect = new Rect((GCInfo.MAX_WIDTH / 2f) - (354f / 2f), 470f, 354f, 69f);

        // Top padding pushes the name text down inside the sign-on button's background.
        loginAs.padding.top = GCInfo.ConverterHeight(40f);
        GCManager.loading = false;
    }

    public void Update()
    {
    }

    public void Draw()
    {
        GCGUIExt.DrawTexture(new Rect(0f, 0f, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), bgImage);

        if (GCManager.singleSignOn)
        {
            // Clicks are ignored while GCManager.loading is set. The default route raises loading,
            // opens the games list, marks the user logged in and requests IsContestTimeExpired
            // with no arguments. The profile and contest routes only mark the user logged in and
            // navigate, leaving their GCInfo flags set.
            if (GCGUIExt.Button(loginAsRect, loginName, loginAs) && !GCManager.loading)
            {
                if (!GCInfo._isUserClickedprofile && !GCInfo._isUserClickedContest)
                {
                    GCManager.loading = true;
                    GCManager.GoToPage(GCManager.PageName.ListOfGames_Page);
                    GCUserDetails.GetInstance().isLoggedIn = true;
                    GCManager.MakeCall(GCManager.APICall.IsContestTimeExpired, new string[] { });
                }
                else if(GCInfo._isUserClickedprofile)
                {
                    GCUserDetails.GetInstance().isLoggedIn = true;
                    GCManager.GoToPage(GCManager.PageName.GSProfile);
                }
                else if (GCInfo._isUserClickedContest)
                {
                    GCUserDetails.GetInstance().isLoggedIn = true;
                    GCManager.GoToPage(GCManager.PageName.GSContestTC_Page);
                }
            }

            if (GCGUIExt.Button(loginAsRect2, " ", loginAs2) && !GCManager.loading)
            {
                // login dif account
                GCManager.singleSignOn = false;
            }
        }
        else // show login page
        {
            // Opens the login page only when the "User_Name" preference is empty.
            // PlayerPrefs.GetString returns an empty string for a missing key, so a missing key
            // also passes.
            if (GCGUIExt.Button(gcBtnRect, " ", GcButton) && PlayerPrefs.GetString("User_Name") == string.Empty)
            {
                GCManager.GoToPage(GCManager.PageName.Login_Page);
            }

            if (GCGUIExt.Button(fbrect, " ", fbButton))
            {
                GCManager.FBLoginDo();
            }
        }

        // With no contest or profile flag set: when online, show the notification ad if its check
        // has finished, otherwise go to the next scene; when offline, go to the next scene
        // directly. In both cases skipLogin is set. Otherwise, clear the profile flag or the
        // contest-login flag and go to PageName.None.
        if (GCGUIExt.Button(skipR, " ", skipButton))
        {
            if (!GCInfo._isLoggedInForContest && !GCInfo._isUserClickedContest && !GCInfo._isUserClickedprofile)
            {

                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (GCManager.notificationCheckDone)
                    {
                        GCManager.showNotificationAdd();
                    }
                    else
                    {
                        GCManager.GoToPage(GCManager.PageName.NextScene);

                    }


                }
                else
                {
                    GCManager.GoToPage(GCManager.PageName.NextScene);
                }
                GCUserDetails.GetInstance().skipLogin = true;

            }
            else if(GCInfo._isUserClickedprofile)
            {
                GCInfo._isUserClickedprofile = false;
                GCManager.GoToPage(GCManager.PageName.None);

            }
            else
            {
                GCInfo._isLoggedInForContest = false;
                GCManager.GoToPage(GCManager.PageName.None);

            }
        }
    }
}
