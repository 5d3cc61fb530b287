// The leaderboard screen prefab of the MainMenu: KochaDiyaanLeaderBoard with its skin, its rects (centres and sizes
// as fractions of the screen) and its styles.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the screen object and sets every rect and style on its one script.
    /// </summary>
    static GameObject LeaderBoardScreen()
    {
        GameObject g = Make.Obj("LeaderBoardScreen", Vector3.zero);
        KochaDiyaanLeaderBoard b = g.AddComponent<KochaDiyaanLeaderBoard>();
        // The skin and every style below start empty, with no art or fonts set here.
        b.skin = new GUISkin();
        // Each button shares its rect with its label, so the text sits exactly on the button. The
        // four buttons stack at x 0.1, 0.11 apart: 0.3, 0.41, 0.52, 0.63.
        b.buttonFinalRect_Daily = b.buttonFinalTextRect_Daily = new Rect(0.1f, 0.3f, 0.15f, 0.09f);
        b.buttonFinalRect_Monthly = b.buttonFinalTextRect_Monthly = new Rect(0.1f, 0.41f, 0.15f, 0.09f);
        b.buttonFinalRect_AllTime = b.buttonFinalTextRect_AllTime = new Rect(0.1f, 0.52f, 0.15f, 0.09f);
        b.buttonFinalRect_Back = b.buttonFinalTextRect_Back = new Rect(0.1f, 0.63f, 0.15f, 0.09f);
        // The two social buttons share one rect at 0.8, below the stack.
        b.buttonRect_facebook = b.buttonRect_facebook_share = new Rect(0.1f, 0.8f, 0.15f, 0.09f);
        b.MainTitleRect = new Rect(0.24f, 0.08f, 0.4f, 0.1f);
        b.HeadShotTitle = new Rect(0.68f, 0.18f, 0.6f, 0.08f);
        b.scrollRect = new Rect(0.68f, 0.52f, 0.6f, 0.56f);
        b.scrollDimensions = new Rect(0.3f, 0f, 0.6f, 1f);
        b.statsHeadingRect = new Rect(0.68f, 0.9f, 0.6f, 0.08f);
        // The rank, name and score headings share the stats heading's y of 0.9 and height of 0.08,
        // spaced along x at 0.71, 0.89 and 1.2.
        b.RankTitleRect = new Rect(0.71f, 0.9f, 0.1f, 0.08f);
        b.NameTitleRect = new Rect(0.89f, 0.9f, 0.2f, 0.08f);
        b.ScoreTitleRect = new Rect(1.2f, 0.9f, 0.5f, 0.08f);
        b.PopUpBoxRect = new Rect(0.5f, 0.5f, 0.6f, 0.5f);
        b.PopUpMessageRect = new Rect(0.5f, 0.45f, 0.55f, 0.2f);
        b.PopUpText = new Rect(0.5f, 0.45f, 0.5f, 0.1f);
        // The back and continue buttons sit side by side at 0.4 and 0.6; PopUpBackButton2, at 0.5,
        // is centred between them.
        b.PopUpBackButton = new Rect(0.4f, 0.65f, 0.15f, 0.08f);
        b.PopUpContinueButton = new Rect(0.6f, 0.65f, 0.15f, 0.08f);
        b.PopUpBackButton2 = new Rect(0.5f, 0.65f, 0.15f, 0.08f);
        b.facebookbuttonStyle = new GUIStyle();
        b.facebookbuttonTextStyle = new GUIStyle();
        b.itemsInList = new GUIStyle();
        b.mainTitle = new GUIStyle();
        b.HeadShotTitleStyle = new GUIStyle();
        b.PopUpGuiStyle = new GUIStyle();
        b.PopMessageGuiStyle = new GUIStyle();
        b.PopUpTextGuiStyle = new GUIStyle();
        return g;
    }
}
