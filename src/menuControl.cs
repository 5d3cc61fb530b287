/*
 * Runs a store menu by raycasting mouse presses and releases against named colliders. A press
 * shows a highlight texture, and a release on the same object opens a panel, goes back, or buys a
 * power-up. Coin totals and item counts live in PlayerPrefs: coins under "TotalCoins", and each
 * count under the name of its TextMesh's object. Update handles store buttons only while the
 * static canGoBack is set, then always checks the back button through coinsCamera. Panels open and
 * close by rotating this object with iTween, and backControl can move targetCamera and load
 * MainMenu after one second.
 */
using UnityEngine;
using System.Collections;

public class menuControl : MonoBehaviour {
	
	public float translationSpeed = 10f;
	
	public GameObject arrowPowerUps;
	public GameObject upgradesPowerUps;
	public GameObject NoCoinsMsg;
	public TextMesh coinsText;
	public Camera coinsCamera;
	
	Transform thisTrans;
	
	Ray ray;
	RaycastHit hit;
	GameObject clickedObject;
	/// <summary>
	/// Material of the object hit on the last press; the release handler, onHover and
	/// arrowPowerUpAction read and write textures through it.
	/// </summary>
	Material clickedMat;
	
	public Texture[] weaponsButton;
	public Texture[] updradebutton;
	
	public Texture[] buyButton;
	public Texture[] catapultButtonTex;
	public Texture[] explosiveTipButtonTex;
	public Texture[] healthpotionButtonTex;
	public Texture[] rapidFireButtonTex;
	public Texture[] reginoffireButtonTex;
	public Texture[] splitShotButtonTex;
	
	public GameObject catapultButton;
	public GameObject explosiveTipButton;
	public GameObject healthpotionButton;
	public GameObject rapidFireButton;
	public GameObject reginoffireButton;
	public GameObject splitShotButton;
	
	public TextMesh catapultButtonTextMesh;
	public TextMesh explosiveTipButtonTextMesh;
	public TextMesh healthpotionButtonTextMesh;
	public TextMesh rapidFireButtonTextMesh;
	public TextMesh reginoffireButtonTextMesh;
	public TextMesh splitShotButtonTextMesh;
	
	public Camera targetCamera;
	/// <summary>
	/// Static gate read every frame by Update; when false, store button presses are ignored, while
	/// the back button still works and sets it back to true.
	/// </summary>
	public static bool canGoBack=true;
	
	Vector3 tarrgetPosition;
	int i;
	/// <summary>
	/// Start assigns this object's own transform here; its z position of -33 and its rotation
	/// decide which clicks are handled.
	/// </summary>
	Transform camTrans;
	
	void Start(){
		
		// A negative stored total is reset to 0 before the label is filled.
		if(PlayerPrefs.GetInt("TotalCoins")<0)
			{
			PlayerPrefs.SetInt("TotalCoins",0);
			coinsText.text="0";
			}
		
		coinsText.text = string.Empty+PlayerPrefs.GetInt("TotalCoins");
		thisTrans = transform;
		
		camTrans = transform;
		// Hides the no-coins message almost at once, so its alpha reads 0 and arrowPowerUpAction's
		// alpha check can later fade it in.
		iTween.FadeTo(NoCoinsMsg,0f,0.01f);
	}
	
	public GameObject characterParent;
	
	bool buyTexState;
	GameObject lastPowerUp;
	/// <summary>
	/// Texture the pressed object had before its highlight; it is put back on release, so the
	/// highlight lasts only while the button is held.
	/// </summary>
	Texture lastPowerTexture;
	float lastTimeBuyTap;
	Material lastMat;
	/// <summary>
	/// Set by lateLoadtoMainMenu, so repeated back taps within the one-second delay load MainMenu
	/// only once.
	/// </summary>
	bool loadStarted;
	
	public void Update( ){
		// just Delete the all memory...!
		if(Input.GetKey(KeyCode.P))
			PlayerPrefs.DeleteAll();
		
		if(canGoBack)
			{
			buttonClicks(targetCamera);
			}
		
		universialBackButtonNew();
	}
	
	
	#region  Back Button :
	
	
	Hashtable camMoveLeft;
	
	public GameObject coinIcon;
	/// <summary>
	/// Collapses both power-up panels, fades the two panel buttons back in and rotates this object
	/// to zero. When the rotation has a nonzero y component a panel is open, so only the characters
	/// reappear. At zero rotation the characters reappear after one second. If this object is also
	/// at z -33, the camera moves, the buttons fade out and MainMenu loads one second later.
	/// </summary>
	public void  backControl (){
		
		AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
		if(camTrans.rotation.y!=0){
			
			iTween.ScaleTo ( arrowPowerUps, iTween.Hash("scale", new Vector3(0,0,0), "easetype", iTween.EaseType.easeInOutExpo, "time",1.0f)  );
			iTween.FadeTo(GameObject.Find("weaponsButton"),1.0f,1.0f);
			iTween.FadeTo(GameObject.Find("upgradeButton"),1.0f,1.0f);
			iTween.ScaleTo ( upgradesPowerUps, iTween.Hash("scale", new Vector3(0,0,0), "easetype", iTween.EaseType.easeInOutExpo, "time",1.0f)  );
			iTween.RotateTo( gameObject, iTween.Hash("rotation",new Vector3(0,0,0),"islocal",false,"easetype",iTween.EaseType.easeInOutExpo,"time",1.0f));
			characterParent.SetActive(true);
			
		}else{
			iTween.ScaleTo ( arrowPowerUps, iTween.Hash("scale", new Vector3(0,0,0), "easetype", iTween.EaseType.easeInOutExpo, "time",1.0f)  );
			iTween.FadeTo(GameObject.Find("weaponsButton"),1.0f,1.0f);
			iTween.FadeTo(GameObject.Find("upgradeButton"),1.0f,1.0f);
			iTween.ScaleTo ( upgradesPowerUps, iTween.Hash("scale", new Vector3(0,0,0), "easetype", iTween.EaseType.easeInOutExpo, "time",1.0f)  );
			iTween.RotateTo( gameObject, iTween.Hash("rotation",new Vector3(0,0,0),"islocal",false,"easetype",iTween.EaseType.easeInOutExpo,"time",1.0f));
			
			Invoke("showChactersIcons",1f);
			
			if(camTrans.rotation.y==0)
				{
				if(camTrans.position.z==-33f)
					{
					iTween.MoveTo(targetCamera.gameObject,iTween.Hash("position",new Vector3(1.643f,2.2051f,-14.35403f),"easetype",iTween.EaseType.easeInOutExpo,"time",1.0f));
					iTween.FadeTo(GameObject.Find("weaponsButton"),0f,0.6f);
					iTween.FadeTo(GameObject.Find("upgradeButton"),0f,0.6f);
					
					Invoke("lateLoadtoMainMenu",1f);
					}
				}
			
		}
		
	}
	
	
	void showChactersIcons(){
		characterParent.SetActive(true);
	}
	
	
	
	void lateLoadtoMainMenu(){
		if(!loadStarted)
			customApplication.LoadLevel("MainMenu");
		loadStarted=true;
		
	}
	#endregion
	
	/// <summary>
	/// Checked every frame whatever canGoBack holds, on mouse release only; a hit on a collider
	/// whose name contains "backToArmour" runs backControl and turns store clicks back on.
	/// </summary>
	void universialBackButtonNew(){
		ray = coinsCamera.ScreenPointToRay(Input.mousePosition);
		if( Input.GetKeyUp(KeyCode.Mouse0) ){
			if( Physics.Raycast(ray.origin, ray.direction, out hit)) {
				string tempName=hit.collider.name;
				clickedObject = hit.collider.gameObject;
				if(tempName.Contains("backToArmour"))
					{
					backControl();
					menuControl.canGoBack=true;
					Debug.Log("clicked on new back");
					}
				return;
			}
		}
		
	}
	
	/// <summary>
	/// Treats a press and a release as one click: the press records the hit object and swaps in its
	/// highlight, and the release acts only if the ray hits that same object again. Both halves run
	/// only while this object sits exactly at z -33.
	/// </summary>
	void buttonClicks(Camera cam) {
		ray = cam.ScreenPointToRay(Input.mousePosition);
		if( Input.GetKeyDown(KeyCode.Mouse0) &&  camTrans.position.z == -33f) {
			
			if(buyTexState)
				{
				lastPowerUp.renderer.material.mainTexture=lastPowerTexture;
				buyTexState=false;
				}
			
			if( Physics.Raycast(ray.origin, ray.direction, out hit)) {
				string tempName=hit.collider.name;
				clickedObject = hit.collider.gameObject;
				clickedMat = clickedObject.renderer.material;
				
				if(tempName.Contains("backToArmour"))
					lastPowerTexture=clickedObject.renderer.material.mainTexture;
					
				if(camTrans.rotation.y>2f){
					return;
				}
				// Press-time highlights: the two panel buttons show texture 1 and hide the
				// characters, and the power-up buttons go through onHover.
				switch (tempName) {
				case "weaponsButton":
					lastPowerTexture=clickedMat.mainTexture;
					clickedMat.mainTexture = weaponsButton[1] ;
					characterParent.SetActive(false);
					break;
				case "upgradeButton":
					lastPowerTexture=clickedMat.mainTexture;
					clickedMat.mainTexture = updradebutton[1] ;
					characterParent.SetActive(false);
					break;
				case "backToArmour":
					lastPowerTexture=clickedObject.renderer.material.mainTexture;
					break;
				case "catapultButton":
					onHover(catapultButtonTex[1]);
					break;
				case "explosiveTipButton":
					onHover(explosiveTipButtonTex[1]);
					break;	
				case "healthpotionButton":
					onHover(healthpotionButtonTex[1]);
					break;	
				case "rapidFireButton":
					onHover(rapidFireButtonTex[1]);
					break;	
				case "reginoffireButton":
					onHover(reginoffireButtonTex[1]);
					break;	
				case "splitShotButton":
					onHover(splitShotButtonTex[1]);
					break;	
					
				}
			}
		}else if(Input.GetKeyUp(KeyCode.Mouse0)){
			if(camTrans.position.z == -33f) {
				
				// Puts back the texture from before the highlight, so arrowPowerUpAction sees the
				// item's real texture, such as the buy texture left by an earlier tap.
				if(clickedObject!=null && clickedObject.renderer!=null)
					clickedObject.renderer.material.mainTexture=lastPowerTexture;
				
				if( Physics.Raycast(ray.origin, ray.direction, out hit)) {
					
					// A release over a different object than the one pressed cancels the click.
					if(clickedObject!=hit.collider.gameObject)
						return;
					
					string tempName=hit.collider.name;
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					clickedMat = clickedObject.renderer.material;
					if(tempName.Contains("backToArmour"))
						{
						iTween.ScaleTo ( arrowPowerUps, iTween.Hash("scale", new Vector3(0,0,0), "easetype", iTween.EaseType.easeInOutExpo, "time",1.0f)  );
						iTween.FadeTo(GameObject.Find("weaponsButton"),1.0f,1.0f);
						iTween.FadeTo(GameObject.Find("upgradeButton"),1.0f,1.0f);
						iTween.ScaleTo ( upgradesPowerUps, iTween.Hash("scale", new Vector3(0,0,0), "easetype", iTween.EaseType.easeInOutExpo, "time",1.0f)  );
						iTween.RotateTo( gameObject, iTween.Hash("rotation",new Vector3(0,0,0),"islocal",false,"easetype",iTween.EaseType.easeInOutExpo,"time",1.0f));
						characterParent.SetActive(true);
						Debug.Log("clicked on backButton");
						}
					
					if(camTrans.rotation.y>2f){
						return;
					}
					
					switch (tempName) {
					// Opening the weapons panel fades the button out, turns this object to y -34
					// and grows the arrow panel, then refreshes affordability and counts.
					case "weaponsButton":
						
						clickedMat.mainTexture = weaponsButton[0] ;
						
						iTween.FadeTo(clickedObject,0.0f,1.0f);
						arrowPowerUps.SetActive(true);
						iTween.RotateTo( gameObject, iTween.Hash("rotation",new Vector3(0,-34,0),"islocal",false,"easetype",iTween.EaseType.easeInOutExpo,"time",1.0f));
						iTween.ScaleTo ( arrowPowerUps, iTween.Hash("scale", new Vector3(1.2f,1.2f,1), "easetype", iTween.EaseType.easeInOutExpo, "time",1.0f)  );
						startUnfitBuy();
						break;
					// The upgrades panel mirrors this, turning to y +34.
					case "upgradeButton":
						clickedMat.mainTexture = updradebutton[0] ;
						
						iTween.FadeTo(clickedObject,0.0f,1.0f);
						
						iTween.RotateTo( gameObject, iTween.Hash("rotation",new Vector3(0,34,0),"islocal",false,"easetype",iTween.EaseType.easeInOutExpo,"time",1.0f));
						iTween.ScaleTo ( upgradesPowerUps, iTween.Hash("scale", new Vector3(1.1f,1.1f,1.1f), "easetype", iTween.EaseType.easeInOutExpo, "time",1.0f)  );
						startUnfitBuy();
						break;
					case "backToArmour":
						iTween.ScaleTo ( arrowPowerUps, iTween.Hash("scale", new Vector3(0,0,0), "easetype", iTween.EaseType.easeInOutExpo, "time",1.0f)  );
						iTween.ScaleTo ( upgradesPowerUps, iTween.Hash("scale", new Vector3(0,0,0), "easetype", iTween.EaseType.easeInOutExpo, "time",1.0f)  );
						iTween.FadeTo(GameObject.Find("weaponsButton"),1.0f,1.0f);
						iTween.FadeTo(GameObject.Find("upgradeButton"),1.0f,1.0f);
				
							fadeTo(arrowPowerUps,0);
						iTween.FadeTo(GameObject.Find("upgradeButton"),1.0f,1.0f);
						break;
				
					
					case "catapultButton":
						arrowPowerUpAction(catapultButton,catapultButtonTex[0], 700, catapultButtonTextMesh);				
						break;
					case "explosiveTipButton":
						arrowPowerUpAction(explosiveTipButton, explosiveTipButtonTex[0], 150, explosiveTipButtonTextMesh);				
						break;	
					case "healthpotionButton":
						arrowPowerUpAction(healthpotionButton,healthpotionButtonTex[0], 150, healthpotionButtonTextMesh);				
						break;	
					case "rapidFireButton":
						arrowPowerUpAction(rapidFireButton,rapidFireButtonTex[0], 100, rapidFireButtonTextMesh);				
						break;	
					case "reginoffireButton":
						arrowPowerUpAction(reginoffireButton,reginoffireButtonTex[0], 500, reginoffireButtonTextMesh);				
						break;	
					case "splitShotButton":
						arrowPowerUpAction(splitShotButton,splitShotButtonTex[0], 200, splitShotButtonTextMesh);				
						break;
					}	
				}
			}
		}
		
	}
	
	
	#region iTweenHashes :
	
	void iTweenHashes(){
		
	}
	#endregion
	
	/// <summary>
	/// Fades the transforms from GetComponentsInChildren to the given alpha over three seconds.
	/// That list begins with obj itself, and the loop stops at the first name that lacks "Button".
	/// </summary>
	void fadeTo(GameObject obj ,int state){
		Transform[] buttons=obj.GetComponentsInChildren<Transform>();
		foreach(Transform but in buttons){
			if(!but.name.Contains("Button"))return;
			iTween.FadeTo(but.gameObject,state,3.0f);
			Debug.Log(string.Empty+ but.name);
		}
	}
	
	
	/// <summary>
	/// Buying takes two taps. On the first tap at an affordable item whose count is under 99, the
	/// final branch resets all six textures and shows the buy texture. A second tap while that
	/// texture is still shown buys one. With 700 coins, a catapult at price 700 takes the middle
	/// branch: its count rises by one, the total drops to 0, the button pulses and textures reset
	/// 2.3 seconds later.
	/// </summary>
	void arrowPowerUpAction(GameObject button, Texture buttonTex, int price,TextMesh countText){
		// Too few coins: the button dims to half alpha and keeps its normal texture, and the
		// no-coins message fades in unless it is already showing.
		if(PlayerPrefs.GetInt("TotalCoins")<price)
			{
			iTween.FadeTo(button,0.5f,0.3f);
			clickedMat.mainTexture = buttonTex ;
			
			if(NoCoinsMsg.renderer.material.color.a<=0f)
				iTween.FadeFrom(NoCoinsMsg,1f,3f);
			}else if(PlayerPrefs.GetInt("TotalCoins")>=price && clickedMat.mainTexture==buyButton[0] && PlayerPrefs.GetInt(countText.name)<99)
			{
			// At a count of 99 this branch is skipped and the buy texture is shown again instead.
			PlayerPrefs.SetInt(countText.name,PlayerPrefs.GetInt(countText.name)+1);
			externalIntergrations.flurryLogEvent(countText.name+"_purchased_Count");
			PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins")-price);
			
			coinsText.text = string.Empty+PlayerPrefs.GetInt("TotalCoins");
			if(PlayerPrefs.GetInt("TotalCoins")<0)
				{
				PlayerPrefs.SetInt("TotalCoins",0);
				coinsText.text="0";
				}
			iTween.FadeTo(button,1.0f,0.3f);
			
			iTween.ScaleTo(button,iTween.Hash("scale",new Vector3(26f,26f,0.0001f),"time",0.3f,"ignoretimescale",true));
			iTween.ScaleTo(button,iTween.Hash("scale",new Vector3(25f,25f,0.0001f),"time",0.3f,"delay",0.3f,"ignoretimescale",true));
			// Cancelling first keeps only the latest scheduled reset, so the buy texture stays for
			// 2.3 seconds after the last purchase.
			CancelInvoke("resetTextures");
				Invoke("resetTextures",2.3f);
			}else{
				resetTextures();
				clickedMat.mainTexture = buyButton[0];
			}
		
		// The total is read again after any purchase, so the coin icon also pulses when a purchase
		// leaves the player below this price.
		if(PlayerPrefs.GetInt("TotalCoins")<price)
		{
			iTween.ScaleTo(coinIcon,iTween.Hash("scale",new Vector3(-6.465599f,-6.465599f,6.465599f),"time",0.3f,"ignoretimescale",true));
			iTween.ScaleTo(coinIcon,iTween.Hash("scale",new Vector3(-4f,-4f,4f),"time",0.3f,"delay",0.3f,"ignoretimescale",true));
		}
		
		countText.text = string.Empty+PlayerPrefs.GetInt(countText.name);
		}
	
	/// <summary>
	/// Records the current texture so the release can put it back. A button already showing the buy
	/// texture keeps it; otherwise all six buttons return to texture 0 and this one shows tex.
	/// </summary>
	void onHover(Texture tex){
		lastPowerTexture=clickedMat.mainTexture;
		if(clickedMat.mainTexture==buyButton[0])
			{
			clickedMat.mainTexture = buyButton[0] ;
			}else
			{
				resetTextures();
			clickedMat.mainTexture = tex ;
			}
		
	}
	
	/// <summary>
	/// Texture 0 is each button's normal look; this clears any buy or highlight texture.
	/// </summary>
	void resetTextures(){
		catapultButton.renderer.material.mainTexture = catapultButtonTex[0] ;
		explosiveTipButton.renderer.material.mainTexture = explosiveTipButtonTex[0] ;
		healthpotionButton.renderer.material.mainTexture = healthpotionButtonTex[0] ;
		rapidFireButton.renderer.material.mainTexture = rapidFireButtonTex[0] ;
		reginoffireButton.renderer.material.mainTexture = reginoffireButtonTex[0] ;
		splitShotButton.renderer.material.mainTexture = splitShotButtonTex[0] ;
	}
	
	/// <summary>
	/// Fades all six buttons to full alpha, then dims each whose price is above the stored total,
	/// and refreshes the count labels. With 160 coins, catapult, split shot and reginoffire dim,
	/// while the other three stay at full alpha.
	/// </summary>
	public void startUnfitBuy(){
		int total=PlayerPrefs.GetInt("TotalCoins");
		iTween.FadeTo(catapultButton,1.0f,1.0f);
		iTween.FadeTo(explosiveTipButton,1.0f,1.0f);
		iTween.FadeTo(splitShotButton,1.0f,1.0f);
		iTween.FadeTo(rapidFireButton,1.0f,1.0f);
		iTween.FadeTo(healthpotionButton,1.0f,1.0f);
		iTween.FadeTo(reginoffireButton,1.0f,1.0f);
		// These dimming thresholds are the prices charged in arrowPowerUpAction.
		if(total<700)
			iTween.FadeTo(catapultButton,0.5f,1.0f);
		if(total<150)
			iTween.FadeTo(explosiveTipButton,0.5f,1.0f);
		if(total<200)
			iTween.FadeTo(splitShotButton,0.5f,1.0f);
		if(total<100)
			iTween.FadeTo(rapidFireButton,0.5f,1.0f);
		if(total<150)
			iTween.FadeTo(healthpotionButton,0.5f,1.0f);
		if(total<500)
			iTween.FadeTo(reginoffireButton,0.5f,1.0f);
		
		catapultButtonTextMesh.text = string.Empty+ PlayerPrefs.GetInt(catapultButtonTextMesh.name) ;
		explosiveTipButtonTextMesh.text = string.Empty+ PlayerPrefs.GetInt(explosiveTipButtonTextMesh.name) ;
		reginoffireButtonTextMesh.text = string.Empty+ PlayerPrefs.GetInt(reginoffireButtonTextMesh.name);
		splitShotButtonTextMesh.text = string.Empty+ PlayerPrefs.GetInt(splitShotButtonTextMesh.name);
		rapidFireButtonTextMesh.text = string.Empty+ PlayerPrefs.GetInt(rapidFireButtonTextMesh.name);
		healthpotionButtonTextMesh.text = string.Empty+ PlayerPrefs.GetInt(healthpotionButtonTextMesh.name) ;
		}
	
}
