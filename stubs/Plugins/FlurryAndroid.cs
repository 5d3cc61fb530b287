// Stand-in for the Flurry analytics plug-in: it prints what it is asked and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
    /// <summary>
    /// Both flags are ignored and no session opens, unlike the Flurry plug-in.
    /// </summary>
    public static void onStartSession(string apiKey, bool initializeInGooglePlay, bool enableTestAds) { Debug.Log("[Flurry] onStartSession " + apiKey); }
    public static void onEndSession() { Debug.Log("[Flurry] onEndSession"); }
    public static void logEvent(string eventName) { Debug.Log("[Flurry] logEvent " + eventName); }
    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<string, string> p in parameters) pairs.Add(p.Key + "=" + p.Value);
        Debug.Log("[Flurry] logEvent " + eventName + " {" + string.Join(", ", pairs.ToArray()) + "}");
    }
}
