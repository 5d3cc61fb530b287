/*
 * Draws the health bar from the static health value. Start picks the maximum health (100, 125, 150
 * or 200) from the saved healthUpgrade level and shows any amount above 100 as an armour bar.
 * Start also resets collected coins and logs a replay event when a level starts for a second time.
 * Update does nothing while the game is paused. Otherwise it shakes anyObj whenever health
 * changes, then rescales the bars: above 100 only the white bar changes, and at or below 100 the
 * red bar follows health directly while the yellow bar trails it.
 */
using UnityEngine;

public class healthControl : MonoBehaviour {
	
	public static float health = 200;
	public Transform redBar;
	public Transform yellbar;
	public Transform whitebar;
	public Transform scarObj;
	public Transform armbase;
	
	public Renderer armbaseRender;
	public Renderer scarRender;
	
	public GameObject anyObj;
	public GameObject maincam;

	
	float lastTime;

	float reduceTime=0.03f;
	float reduce;

	public Material redHealthMat;
	public Material yelloHealthMat;
	
	
	// Use this for initialization
	void Start () {
		
		maincam=Camera.main.gameObject;
		switch(PlayerPrefs.GetInt("healthUpgrade",0))
		{
			case 0:	health = 100;break;
			case 1:	health = 125;break;
			case 2:	health = 150;break;
			case 3:	health = 200;break;
		}
		
		if(health > 100) {
			armbaseRender.enabled = true;
			float temp = health - 100;
			armbase.localScale = new Vector3(temp*0.01f,1,1);
		}
		
		lastHealth = health;
		
		textureScaler(redHealthMat,redBar,1);
		textureScaler(yelloHealthMat,yellbar,1);
		EconomyVisual.collectedCoins = 0;
		
		
		if(PlayerPrefs.GetInt(Application.loadedLevelName+"_Replays",0) == 1)
		{	
			externalIntergrations.flurryLogEvent(Application.loadedLevelName+"_Replays_Count");
		}
		PlayerPrefs.SetInt(Application.loadedLevelName+"_Replays",1);
	}
	
	float lastHealth;
	
	
	// Update is called once per frame
	void Update () {
		if(GameStateManager.GetInstance().IsGamePaused()) {
			return;
		}
		if(lastHealth != health) {
			lastHealth = health;
			iTween.ShakePosition(anyObj,new Vector3(0.1f,0.1f,0.05f),0.3f);
		}
		
		if(health <0 || health == 0) {
			health = 0;
			scarRender.enabled = false;
			yellbar.localScale = Vector3.zero;
			redBar.localScale = Vector3.zero;
		} else 
		if(health <=100 && health != 0) {
			armbaseRender.enabled = false;
			scarRender.enabled  = true;
			whitebar.localScale = Vector3.zero;
			redBar.localScale = new Vector3(health *0.01f,1, 1);
			scarObj.transform.localPosition = new Vector3(health*0.1344f,1.810059f,-1.03418f);
			// The yellow bar closes 3% of its gap to the red bar each frame, so it lags behind.
			// For example, going from 0.8 toward a health of 50, the first frame gives 0.8 + (0.5
			// - 0.8) * 0.03 = 0.791.
			reduce = Mathf.Lerp(yellbar.localScale.x,health*0.01f,reduceTime);
			yellbar.localScale = new Vector3(reduce ,1,1);
			textureScaler(redHealthMat,redBar,health*0.01f);
			textureScaler(yelloHealthMat,yellbar,reduce);
		} else if(health>100) {
			
			scarRender.enabled = false;
			armbaseRender.enabled =true;
			float temp = health-100;
			whitebar.localScale = new Vector3((temp)*0.01f,1,1);
		}
	}
	
	void textureScaler(Material mat, Transform scaler, float health) {
		scaler.localScale = new Vector3(health, scaler.localScale.y, scaler.localScale.z);
		mat.mainTexture.wrapMode = TextureWrapMode.Repeat;
		// An offset of 1 - health together with a scale of health shows the right-hand part of the
		// texture. At 0.6, for example, the bar samples u from 0.4 to 1.0.
		mat.mainTextureOffset = new Vector2(1-health,0);
		mat.mainTextureScale = new Vector2(health,1);
	}
	
}
