/*
 * Turns this object into a button that opens inAppScene, and handles a back button alongside it.
 * On press, a raycast from targetCamera either punches this object's scale or swaps backMat to its
 * pressed texture. On release, backMat is reset, and the hit either sets fromstore and loads
 * inAppScene or sends backControl to the object tagged MainCamera.
 */
using UnityEngine;

public class gotoInappScene : MonoBehaviour {
	public Texture[] back;
	public Material backMat;

	Ray ray ;
	RaycastHit hit ;
	public Camera targetCamera;
	public static bool fromstore = false;

	
	// Use this for initialization
	void Start () {
		
	}

	void Update () {
		ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		if(Input.GetKeyUp(KeyCode.Mouse0)) {
			// back needs at least two textures: index 0 for released and index 1 for pressed.
			backMat.mainTexture=back[0];
			if(Physics.Raycast(ray.origin, ray.direction, out hit)) {
				if(hit.collider.gameObject.name == gameObject.name) {
					fromstore=true;
					Debug.Log("button is okay,but here also comes ");
					customApplication.LoadLevel("inAppScene");
				}else if(hit.collider.gameObject.name.Contains("back")) {
					Debug.Log("back is clicked");
					GameObject.FindWithTag("MainCamera").SendMessage("backControl");
				}
			}
		}
		if(Input.GetKeyDown(KeyCode.Mouse0)) {
			if(Physics.Raycast(ray.origin, ray.direction, out hit)) {
				if(hit.collider.gameObject.name == gameObject.name){
					iTween.PunchScale(gameObject,new Vector3(0.5f,0.5f,0f),1f);
				}else if(hit.collider.gameObject.name.Contains("back")) {
					Debug.Log("back is clicked");
					backMat.mainTexture=back[1];
				}
			}
		}
	}
}
