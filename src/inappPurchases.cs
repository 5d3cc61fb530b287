using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class inappPurchases : MonoBehaviour
{
	Transform thisTrans;
	Ray ray;
	RaycastHit hit;
	GameObject clickedObject;
	Material clickedMat;

	public Texture[] buyButtonTex;
	public Texture[] pouchOfcoinsTex;

	public Texture[] chestOfCoinsTex;

	public Texture[] potOfcoinsTex;
	public Texture[] backButtonTex;

	public GameObject buyButton;
	public GameObject pouchOfcoins;
	public GameObject chestOfCoins;
	public GameObject potOfcoins;
	public GameObject backButton;
	public GameObject pauseMenu;
	public TextMesh coinText;
	public Camera targetCamera;
	public TextMesh emailText;
	public TouchScreenKeyboard keyboard;
	public GameObject screen1;
	public GameObject screen2;
	public TextMesh status;
	public Renderer[] bloodRender;
	private bool isWaitingForResponse = false;
	private float lastTime;
	public GameObject fbshareObj;
	
	public	static	List<GoogleSkuInfo>				_products = new List<GoogleSkuInfo>();		

	void Awake()
	{
		string key = string.Empty;
		key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

		GoogleIAB.init(key);
	}

	void Start()
	{
		updateCoinsText();
		emailText.text = string.Empty;

		string[] productSku = new string[]{"chest_of_coins" , "pot_of_coins" , "pouch_of_coins"};
		GoogleIAB.queryInventory(productSku);
	}

	void fadestatus()
	{
		if(status.gameObject!=null)
			iTween.FadeTo(status.gameObject,0.0f,1.0f);
	}

	static bool inventoryHandlerAdded = false;

	void Update()
	{

		if(!inventoryHandlerAdded)
		{
		inventoryHandlerAdded = true;
		GoogleIABManager.queryInventorySucceededEvent += ( List<GooglePurchase> purList, List<GoogleSkuInfo> skusList ) =>
				{
					_products = skusList;
				};
		}

		if(isKeyboardIsOpened)
		{
			if(keyboard.done)
			{
				emailText.text = keyboard.text;
				isKeyboardIsOpened = false;
			}
			else if (keyboard.wasCanceled)
			{
				emailText.text = "enter email id";
				isKeyboardIsOpened = false;
			}
		}

		ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			if(Physics.Raycast(ray.origin, ray.direction ,out hit))
			{
				if(Time.timeSinceLevelLoad-lastTime < 1.0f)
				{
					return;
				}
				lastTime = Time.timeSinceLevelLoad;
				string hitName = hit.collider.name;
				clickedObject = hit.collider.gameObject;
				if(clickedObject.renderer!=null)
				{
					clickedMat = clickedObject.renderer.material;
				}
				switch(hitName)
				{
					case "backButton":
					Debug.Log("in app backbutton is clicked");
				#if(UNITY_ANDROID)
                AdMobIntegration.Get().ShowInterstitial();
                #endif
					bloodRender[0].material.mainTexture = backButtonTex[1];
					break;

					case "freecoins":
					bloodRender[1].material.mainTexture = backButtonTex[1];
					break;

					case "chestOfCoins":
					if(chestOfCoins.renderer.material.mainTexture == buyButtonTex[0])
					{
						return;
					}
					chestOfCoins.renderer.material.mainTexture = chestOfCoinsTex[1];
					break;

					case "pouchOfCoins":
					if(pouchOfcoins.renderer.material.mainTexture == buyButtonTex[0])
					{
						return;
					}
					pouchOfcoins.renderer.material.mainTexture = pouchOfcoinsTex[1];
					break;

					case "potOfCoins":
					if(potOfcoins.renderer.material.mainTexture == buyButtonTex[0])
					{
						return;
					}
					potOfcoins.renderer.material.mainTexture = potOfcoinsTex[1];
					break;

					case "FBSHARE":
					fbshareObj.renderer.material.mainTexture = fbTexture[1];
					break;
					case "submit":
					bloodRender[2].material.mainTexture = backButtonTex[1];
					break;
				}
			}
		}
		else if(Input.GetKeyUp(KeyCode.Mouse0))
		{
			bloodRender[0].material.mainTexture = backButtonTex[0];
			bloodRender[1].material.mainTexture = backButtonTex[0];
			bloodRender[2].material.mainTexture = backButtonTex[0];
			if(Physics.Raycast(ray.origin, ray.direction ,out hit))
			{
				string hitName = hit.collider.name;
				if(clickedObject != hit.collider.gameObject)
				{
					return;
				}
				switch(hitName)
				{
					
					case "backButton":
					if(screen2.activeSelf)
					{
						screen1.SetActive(true);
						screen2.SetActive(false);
					}
					else
					{
					backButton.renderer.material.mainTexture = backButtonTex[0];
					if(gotoInappScene.fromstore)
					{
						gotoInappScene.fromstore = false;
						customApplication.LoadLevel("store");
					}
					if(Application.loadedLevelName.Contains("MainMenu"))
					{
						if(targetCamera.transform.position.x == 20000)
						{
						Camera.mainCamera.transform.position = new Vector3(0,0,-100);
						return;
						}
					}

					if(Application.loadedLevelName.Contains("MainMenu"))
					{
						if(targetCamera.transform.position.x != 10000)
						{
							customApplication.LoadLevel("MainMenu");
							return;
						}
					}  
					if(pauseMenu != null)
					{				
						gameObject.SetActive(false);
						pauseMenu.SetActive(true);
					}
					}
					break;
					

					case "chestOfCoins":
					inappAction(chestOfCoins,chestOfCoinsTex[0],15000);
					break;
					
					case "potOfCoins":
					inappAction(potOfcoins,potOfcoinsTex[0],5000);
					break;
					
					case "pouchOfCoins":
					inappAction(pouchOfcoins,pouchOfcoinsTex[0],2000);
					break;
					
					case "freecoins":
						screen1.SetActive(false);
						screen2.SetActive(true);
					break;

					case "Textbox":
						Debug.Log("Textbox is clicked");
					keyboard = TouchScreenKeyboard.Open("EnterYourEmail");
					isKeyboardIsOpened = true;
					break;


					case "FBSHARE":
					fbshareObj.renderer.material.mainTexture = fbTexture[0];

					Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2F203.0.113.10%2Fshare%2Fredir.php");
					PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+50);
					updateCoinsText();
					break;


					case "submit":

					if(emailText.text.Contains("@") && emailText.text.Contains("."))
					{
						StartCoroutine("submitData");
					}
					else
					{
						
						keyboard = TouchScreenKeyboard.Open("wroung id ,Enter Again");
						isKeyboardIsOpened = true;
					}
					break;

					case "download":

					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.planner");
					if(PlayerPrefs.GetInt("isDownloaded",0)==0)
					{
						PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+75);
						updateCoinsText();
						PlayerPrefs.SetInt("isDownloaded",1);
					}
					updateCoinsText();
					break;
				}
			}
		}
	}

	IEnumerator submitData()
	{
		WWWForm form = new WWWForm();
		if(GCUserDetails.GetInstance().isLoggedIn)
		{
			GCManager.MakeCall(GCManager.APICall.GetUserDetail);
			string name = GCUserDetails.GetInstance().GetName();
			form.AddField("name",string.Empty+name);
		}
		else
		{
			form.AddField("name",string.Empty);
		}

		form.AddField("email",string.Empty+emailText.text);
		
		WWW w2= new WWW("http://203.0.113.10/promo/submit.php",form);
		yield return w2;
		if(w2.isDone && w2.error == null)
		{
			PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+30);
			updateCoinsText();
			emailText.text = "Submited";
		}
		Debug.Log(w2.text);
	}

	void inappAction(GameObject inappObj,Texture objNormalTex,int coinsToGive)
	{
		if(inappObj.renderer.material.mainTexture == buyButtonTex[0])
				{
					inappObj.renderer.material.mainTexture = objNormalTex;
					CancelInvoke("resetToOriginTexutes");
					Invoke("resetToOriginTexutes",4.0f);

					iTween.PunchScale(inappObj,new Vector3(1,1,1),1);
					if(coinsToGive==2000)
					{
						GoogleIAB.purchaseProduct("pouch_of_coins");
					}
					else if(coinsToGive==5000)
					{
						GoogleIAB.purchaseProduct("pot_of_coins");
					}
					else if(coinsToGive==15000)
					{
						GoogleIAB.purchaseProduct("chest_of_coins");
					}
				}
				else
				{
					resetToOriginTexutes();
					inappObj.renderer.material.mainTexture = buyButtonTex[0];
				}
	}

	void resetToOriginTexutes()
	{
		backButton.renderer.material.mainTexture = backButtonTex[0];
		chestOfCoins.renderer.material.mainTexture = chestOfCoinsTex[0];
		potOfcoins.renderer.material.mainTexture = potOfcoinsTex[0];
		pouchOfcoins.renderer.material.mainTexture = pouchOfcoinsTex[0];
		fbshareObj.renderer.material.mainTexture = fbTexture[0];
	}

	void updateCoinsText()
	{
		coinText.text = string.Empty+PlayerPrefs.GetInt("TotalCoins");
		iTween.PunchScale(coinText.gameObject,new Vector3(0.2f,0.2f,1),1);
	}

	public string emailLink;

	public Texture[] fbTexture;
	private bool isKeyboardIsOpened;
}
