// The GSlogin scene: the community sign-in pages, drawn by GCManager, with their placeholder art.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Each path becomes a Resources entry holding a blank texture named after the path, so lookups
    /// by these paths find placeholders.
    /// </summary>
    static readonly string[] SignInArt = { "Contest/Contest BG", "Contest/back button_H", "Contest/back button_N", "Contest/scroll",
        "GcGameList/Bg_lower", "GcGameList/Continue_off", "GcGameList/Continue_on", "GcGameList/Scrolling_bg", "GcGameList/bg", "GcGameList/gameIcon",
        "GcLeader/Achievement_LB_BG", "GcLeader/Achievement_on", "GcLeader/Back_off", "GcLeader/Back_on", "GcLeader/Box_outline", "GcLeader/Leaderboard_off",
        "GcLeader/Leaderboard_on", "GcLeader/Monthly_BG", "GcLeader/Reward_off", "GcLeader/Reward_on", "GcLeader/Thisweek_btn",
        "GcLogin/BG", "GcLogin/BGL", "GcLogin/BGLS", "GcLogin/Engage_off", "GcLogin/Engage_on", "GcLogin/GC_logo", "GcLogin/Login_box", "GcLogin/Login_off",
        "GcLogin/Login_on", "GcLogin/Not now_off", "GcLogin/Not now_on", "GcLogin/Register", "GcLogin/Register0_H", "GcLogin/Register0_N", "GcLogin/RegisterBox",
        "GcLogin/Register_h", "GcLogin/Register_off", "GcLogin/Register_on", "GcLogin/Reset_box", "GcLogin/Text_BG", "GcLogin/facebook_H", "GcLogin/facebook_N",
        "GcLogin/loginAs_off", "GcLogin/loginAs_on", "GcLogin/loginDiff_off", "GcLogin/loginDiff_on", "GcLogin/ok_off", "GcLogin/ok_on", "GcLogin/resetpassword",
        "GcLogin/resetpassword_h", "Merchandise/No_off", "Merchandise/No_on", "black_Alpha", "loadImage" };

    static void RegisterSignInArt()
    {
        // p is copied for each path, so each factory captures its own path.
        foreach (string path in SignInArt) { string p = path; Resources.Register(p, () => Make.Tex(p)); }
    }

    static void GSlogin()
    {
        // The camera is orthographic with half-height 5, 10 units behind the origin where
        // GCManager sits. Make.Camera gives it the MainCamera tag and the AudioListener.
        Make.Camera("Main Camera", new Vector3(0, 0, -10f), true, 5f);
        // Apart from the camera, GCManager is the scene's only object.
        Make.Obj("GCManager", Vector3.zero).AddComponent<GCManager>();
    }
}
