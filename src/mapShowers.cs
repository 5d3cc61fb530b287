/*
 * Shows the saved unlock flag when enabled: if it is 1, the maps get their first textures, level2
 * is shown and the lock is hidden; otherwise only the lock is shown.
 */
using UnityEngine;

public class mapShowers : MonoBehaviour {

	public Renderer semiMap;
	public Renderer detailMap;
	public Texture[] miniMaps;
	public Texture[] fullmaps;
	public GameObject level2;
	public GameObject lockObject;

	// Use this for initialization
	void OnEnable () {
	if(PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock",0)==1){
		semiMap.material.mainTexture=miniMaps[0];
		detailMap.material.mainTexture=fullmaps[0];
		level2.SetActive(true);
		lockObject.SetActive(false);
	}else{
			lockObject.SetActive(true);
		}
	}

	
	// Update is called once per frame
	void Update () {
	
	}


}
