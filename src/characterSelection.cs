/*
 * Runs a character-selection screen by raycasting mouse clicks through targetCamera, but only
 * while the camera sits at z = -33. Releasing on characterButton activates ranaModel and swaps in
 * characterButton2. Releasing on characterButton2 does the reverse, activating rajniModel.
 * Releasing on an object tagged Player fades in weaponsButton and upgradeButton, moves the camera
 * to (0,0,-33) and fades both character buttons out. Pressing on a collider whose name contains
 * comingSoon shows text, which afterxSec clears five seconds later.
 */
using System;
using UnityEngine;

public class characterSelection : MonoBehaviour {
	public float 	horizontalSpeed = 2.0F;
	public float 	verticalSpeed = 2.0F;

	
	Ray 		ray;
	RaycastHit 	hit;
	public Camera targetCamera;
	string 		name2;
	GameObject 	clickedobject;
	
	Vector3 startPosition;
	Transform playerTrans;
	
	
	public Texture[] ranaTex;
	public Texture[] kochadianTex;
	
	
	public GameObject characterButton;
	public GameObject characterButton2;
	public Material charButmat;
	public Material charButmat2;
	public TextMesh comingSoonTextMesh;

	public GameObject ranaModel;
	public GameObject rajniModel;
	private float h = 0.0F;
	bool canRotate = false;
	private float targetOrthGraphicSize=10f;


	// Use this for initialization
	void Start () {
		
		playerTrans =targetCamera.transform;
		startPosition= playerTrans.position; 
		
		iTween.FadeTo(GameObject.Find("weaponsButton"),1f,1.2f);
		iTween.FadeTo(GameObject.Find("upgradeButton"),1f,1.2f);
		
		iTween.FadeTo(characterButton,1f,0.1f);
		iTween.FadeTo(characterButton2,1f,0.1f);
	}
	
	// Update is called once per frame
	void Update () {
		if (canRotate) {
			// h starts changing on the frame after the press, because canRotate is only set
			// further down. It stops on the release frame.
			h -= horizontalSpeed * Input.GetAxis ("Mouse X");
		}
		if (Input.GetKeyDown (KeyCode.Mouse0)) {
			canRotate = true;
		} else if (Input.GetKeyUp (KeyCode.Mouse0)) {
			canRotate = false;
		}
		// This object's rotation is reset to identity every frame unless the camera is at exactly
		// that z.
		if (playerTrans.position.z == -14.35403f) {
		} else {
			transform.rotation = Quaternion.identity;
		}

		
		ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		if(Input.GetKeyDown(KeyCode.Mouse0)) {

			if(playerTrans.position.z==-33f) {
				if(Physics.Raycast(ray.origin, ray.direction, out hit)) {
					name2=hit.collider.name;
					if(name2.Contains(characterButton.name)) {
					}
					if(name2.Contains(characterButton2.name)) {
						Debug.Log("changed tex");
					} else if(name2.Contains("comingSoon")) {
						comingSoonTextMesh.text="coming soon!";
						Invoke("afterxSec",5f);
					}
				}			
			}
		}
		
		if(Input.GetKeyUp(KeyCode.Mouse0)) {
			if(playerTrans.position.z==-33f) {
				if(Physics.Raycast(ray.origin, ray.direction, out hit)) {
					name2=hit.collider.name;
					string tag= hit.collider.gameObject.tag;
					if(name2.Contains(characterButton.name)) {
						
						ranaModel.SetActive(true);
						rajniModel.SetActive(false);
						
						characterButton.SetActive(false);
						characterButton2.SetActive(true);
						iTween.PunchScale(characterButton2,new Vector3(0.5f,0.5f,0f),1f);
						
					}
					// These checks look at the hit collider's name. The Player-tag branch only
					// runs when that name does not contain characterButton2's name.
					if(name2.Contains(characterButton2.name)) {
						
						ranaModel.SetActive(false);
						rajniModel.SetActive(true);
						
						characterButton2.SetActive(false);
						characterButton.SetActive(true);
						iTween.PunchScale(characterButton,new Vector3(0.5f,0.5f,0f),1f);
						
					}else if(tag.Contains("Player")) {
						
						iTween.FadeTo(GameObject.Find("weaponsButton"),1f,1.2f);
						iTween.FadeTo(GameObject.Find("upgradeButton"),1f,1.2f);
						
						iTween.MoveTo(targetCamera.gameObject,iTween.Hash("position",new Vector3(0,0f,-33f),"easetype",iTween.EaseType.easeInOutExpo,"time",1f)); 
						iTween.FadeTo(characterButton,0f,1.2f);
						iTween.FadeTo(characterButton2,0f,1.2f);
					}
				}
			}
		}
	}
	
	void afterxSec() {
		comingSoonTextMesh.text="";
	}
}
