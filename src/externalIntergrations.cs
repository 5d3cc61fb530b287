using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One place for the calls to the outside services: AdMob through AdMobIntegration, and Flurry analytics.
/// </summary>
public static class externalIntergrations
{
	public static void bannerAtTop()
	{
		AdMobIntegration.Get().CreateBanner();
	}

	public static void showFullScreenAd()
	{
		AdMobIntegration.Get().ShowInterstitial();
	}

	public static void flurryLogEvent(string eventName)
	{
		FlurryAndroid.logEvent(eventName);
	}

	/// <summary>
	/// Each dictionary holds one named value; its key names the event.
	/// </summary>
	public static void flurryLogDict(Dictionary<string, string> parameters)
	{
		foreach (string key in parameters.Keys)
		{
			FlurryAndroid.logEvent(key, parameters);
			break;
		}
	}
}
