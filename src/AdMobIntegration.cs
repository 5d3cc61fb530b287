/*
 * Lazily created singleton that wraps the AdMobAndroid plugin. Initialisation runs only once, and
 * a flag records whether a banner is out so repeated create or destroy calls do nothing.
 * ShowBanner and HideBanner also set that flag, the same way create and destroy do.
 */
using UnityEngine;

public class AdMobIntegration
{
	
	private static AdMobIntegration m_Instance;
	
	private bool m_InitDone;
	
	private bool m_BannerCreated;
	
	private AdMobIntegration()
	{
		m_InitDone = false;
		m_BannerCreated = false;
	}
	
	public static AdMobIntegration Get()
	{
		if(m_Instance == null)
		{
			m_Instance = new AdMobIntegration();
		}
		
		return m_Instance;
	}
	
	public void InitAdMob()
	{
		if(!m_InitDone)
		{
			AdMobAndroid.init("YOUR_ADMOB_BANNER_UNIT_ID");

	
			m_InitDone = true;
		}
	}
	
	public bool IsInitDone()
	{
		return m_InitDone;
	}
	public void CreateBanner()
	{
		if(!m_BannerCreated)
		{
			Debug.Log("Banner Called" );
			float density = AdMobAndroid.getScreenDensity();
			// The x position comes from half the screen width minus a density-scaled offset: width
			// 720 and density 2 give x = 360 - 320 = 40, and y sits 70 units above the bottom
			// edge.
			AdMobAndroid.createBanner(AdMobAndroidAd.BANNER, (Screen.width / 2 - (160 * density)), Screen.height - 70.0f); 
			m_BannerCreated = true;
		}
		
	}
	
	public void DestroyBanner()
	{
		if(m_BannerCreated)
		{
			AdMobAndroid.hideBanner(true);
			AdMobAndroid.destroyBanner();
			m_BannerCreated = false;
		}
	}
	
	public void ShowBanner()
	{
			Debug.Log("Showing Banner");
			AdMobAndroid.hideBanner(false);
			m_BannerCreated = true;
	}
	
	public void HideBanner()
	{

			Debug.Log("Hiding Banner");
			AdMobAndroid.hideBanner(true);
			// Because the flag is cleared here, a later CreateBanner builds a new banner, and
			// DestroyBanner does nothing until then.
			m_BannerCreated = false;

	}
	
	public bool IsBannerCreated()
	{
		return m_BannerCreated;
	}
	
	private bool IsTablet()
	{
		if(Screen.width >=1000 || Screen.height >=1000)
		{
			return true;
		}
		return false;
	}
	
	public void ShowInterstitial()
	{
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
	}
}
