/*
 * Downloads one asset bundle through Unity's cache and shows progress by scaling this object as a
 * bar, along with a text and a base renderer found in Start. Static flags and the instance let
 * other code query the download, and the parent object is kept across scene loads. When the
 * download finishes without error, the view hides and the level-two buttons are activated. On
 * quit, the cache is cleared for an unfinished download, or a loaded bundle is unloaded.
 */
using UnityEngine;
using System.Collections;

public class DownloadAssetBundles : MonoBehaviour {
	
	private string URL = "http://203.0.113.10/norvavoArcher/Kochadiyaan_PLG_Android.unity3d";
	
	private GameObject downloadBar;
	private GameObject downloadText;
	private GameObject mainObject;
	private GameObject downloadBase;
	
	private GameObject level2Buttons;

	
	private WWW stream;
	
	private AssetBundle bundle;
	
	private Vector3 downloadBarInitSize;
	private Vector3 downloadBarInitPos;
	
	public static bool m_IsDone;

	public static bool isStarted;
	
	public bool justOnce;

	private static DownloadAssetBundles instance;
	public static DownloadAssetBundles Get()
	{
		return instance;
	}

	void Start () {
		
		downloadBar = gameObject;
		
		downloadText = GameObject.Find("downloading");
		
		mainObject = gameObject.transform.root.gameObject;
		
		downloadBase = mainObject.transform.FindChild("base").gameObject;
		
		// The full-size scale and starting position are saved before any progress scaling, because
		// Update rebuilds the bar from them every frame.
		downloadBarInitSize = downloadBar.transform.localScale;
		
		downloadBarInitPos = downloadBar.transform.localPosition;
		
		DisableView();

		DontDestroyOnLoad(transform.parent);

		instance = this;

		m_IsDone = false;

		isStarted = false;

		if(level2Buttons == null)
		     level2Buttons = ReturnInstanceOfGameobject.Get();
		
		// Update repeats this parenting after each load of a MainMenu scene, since the object
		// survives scene changes.
		mainObject.transform.parent = GameObject.Find("levelMap1").transform;
		mainObject.transform.localPosition = Vector3.zero;
		justOnce = false;
		StartDownload();
	}
	
	public void StartDownload()
	{
		EnableView();
		StartCoroutine("DownloadLevel");
		isStarted = true;
	}
	
	IEnumerator DownloadLevel()
	{
		// Version 0 is passed along with the URL, so a cached copy for that version is reused when
		// present.
		stream =   WWW.LoadFromCacheOrDownload(URL,0);
		
		yield return stream;

		if (stream.error != null)
		{
		    Debug.LogError("ASSET BUNDLE ERROR" +  stream.error);
		    // CancelDownload also sets stream to null, which stops Update from tracking progress,
		    // and it clears the whole cache.
		    CancelDownload();
		    DisableView();
		    yield break;
		}
	
		if(stream.assetBundle != null )
		{
			bundle = stream.assetBundle;
		}
	}
	
	public void DisableView()
	{
		gameObject.renderer.enabled = false;
		downloadText.renderer.enabled = false;
		downloadBase.renderer.enabled = false;
	}
	
	public void EnableView()
	{
		gameObject.renderer.enabled = true;
		downloadText.renderer.enabled = true;
		downloadBase.renderer.enabled = true;
	}
	
	public void CancelDownload()
	{
			StopCoroutine("DownloadLevel");
			stream = null;
			isStarted = false;
			Caching.CleanCache();
	}
	
	void Update () {
		
		if(!justOnce)
		{
			if(!Application.loadedLevelName.Contains("MainMenu"))
			{
				DisableView();
				justOnce = true;
			}
			else
			{
				mainObject.transform.parent = GameObject.Find("levelMap1").transform;
				mainObject.transform.localPosition = Vector3.zero;
				justOnce = true;
			}
		}
		
		if(stream != null)
		{
			if(!stream.isDone)
			{
				//Reduce the scale of the target downloadbar
				downloadBar.transform.localScale = new Vector3(downloadBarInitSize.x * stream.progress,
					                                          	downloadBarInitSize.y * 1,
					                                           	downloadBarInitSize.z * 1);
				//Shift the target in opposite direction of its scaling to give effect like its filling the containter
				downloadBar.transform.localPosition = new Vector3(downloadBarInitPos.x - (downloadBarInitSize.x - downloadBar.transform.localScale.x)/2,
															  		downloadBarInitPos.y,
																  	downloadBarInitPos.z);
			
			}else if(!m_IsDone && stream.error == null)
			{
				// m_IsDone makes this completion step run only once.
				DisableView();

				if(level2Buttons != null)
				{
				Debug.Log("####################-------------> CHECK!#!#!#!#!##");
					level2Buttons.SetActive(true);
				}
				m_IsDone = true;
			}
		}
	}

	void OnLevelWasLoaded(int level)
	{
		justOnce = false;
	}

	void OnApplicationQuit()
	{
		// Only a download that started but did not finish clears the cache; a finished one unloads
		// its bundle together with every object loaded from it.
		if(!m_IsDone && isStarted)
			Caching.CleanCache();
		else if(m_IsDone && bundle != null)
			bundle.Unload(true);
			
	}
}
