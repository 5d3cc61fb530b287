// Stand-in for the AdMob plug-in: it prints what it is asked and shows no ad.
using UnityEngine;

public enum AdMobAndroidAd { BANNER, IAB_MRECT, IAB_BANNER, IAB_LEADERBOARD, SMART_BANNER }

public static class AdMobAndroid
{
    public static void init(string unitId) { Debug.Log("[AdMob] init " + unitId); }
    public static float getScreenDensity() { return Screen.dpi / 160f; }
    public static void createBanner(AdMobAndroidAd type, float x, float y) { Debug.Log("[AdMob] createBanner " + type + " at " + x + "," + y); }
    public static void hideBanner(bool hide) { Debug.Log("[AdMob] hideBanner " + hide); }
    public static void destroyBanner() { Debug.Log("[AdMob] destroyBanner"); }
    public static void requestInterstital(string unitId) { Debug.Log("[AdMob] requestInterstital " + unitId); }
}
