/*
 * Shows the store character's saved equipment and plays its animation clips. Start plays the idle
 * clip and turns armour, bow and quiver objects on or off from the "healthUpgrade", "bowUpgrade"
 * and "quiverUpgrade" values in PlayerPrefs. Update falls back to idle whenever no clip is
 * playing. When presentState holds an upgrade state, Update cross-fades that upgrade's clip once,
 * sets the state back to idle and reveals the matching object.
 */
using UnityEngine;

public class storeAnimations : MonoBehaviour {

	public Animation storeAnimation;
	
	public enum animationstates{empty,idle,body_upgrade_1,body_upgrade_2,body_upgrade_3,bowupgrade_1,bowupgrade_2,bowupgrade_3,quiverupgrade_1,quiverupgrade_2,quiverupgrade_3,lookarround};
	/// <summary>
	/// Public. An upgrade state set here takes effect only while a clip is playing, because Update
	/// first turns the state to idle when nothing plays.
	/// </summary>
	public animationstates presentState;
	
	public GameObject [] bodyArmourUpgradeObjects;
	
	// code for showing the upgrade objects while plaing depend on PlayerPrefs :
	
	public GameObject [] bowObjects;
	public GameObject [] quiverObjects;
	
	// Use this for initialization
	void Start () {
		
		presentState = animationstates.idle;
		storeAnimation.Play("Custum_Idle");
		
		int tempCode = PlayerPrefs.GetInt("healthUpgrade",0);
		Debug.Log("health upgrade was "+ (tempCode));
		// Levels above 3 show the level-3 armour.
		if(tempCode > 3)
			tempCode = 3;
		// Armour pieces build up: level 1 shows piece 0, level 2 shows pieces 0 and 1, and level 3
		// shows every piece. Levels 1 and 2 use index 2, so the array needs three entries. A saved
		// 5 is capped to 3, and a negative value matches no case and leaves the scene as it is.
		switch (tempCode) {
			
		case 0:
			for(int i=0; i<bodyArmourUpgradeObjects.Length; i++)
				bodyArmourUpgradeObjects[i].SetActive(false);
			break;
		case 1:
			bodyArmourUpgradeObjects[0].SetActive(true);
			bodyArmourUpgradeObjects[2].SetActive(false);
			bodyArmourUpgradeObjects[1].SetActive(false);
			break;
		case 2:
			bodyArmourUpgradeObjects[0].SetActive(true);
			bodyArmourUpgradeObjects[2].SetActive(false);
			bodyArmourUpgradeObjects[1].SetActive(true);
			break;
		case 3:
			for(int i=0; i<bodyArmourUpgradeObjects.Length; i++)
				bodyArmourUpgradeObjects[i].SetActive(true);
			break;
		}
		
		// Unlike the armour, each bow level turns on only its own object and leaves the others as
		// set in the scene. Values above 3 are not capped and change nothing.
		switch ( PlayerPrefs.GetInt("bowUpgrade",0))
		{
		case 0:
			//set up zero state
			for( int aIndex=0 ; aIndex<bowObjects.Length; aIndex++)
			{
				if( bowObjects[aIndex]!=null)
					bowObjects[aIndex].SetActive(false);
			}
			break;
		case 1:
			if( bowObjects[0]!=null)
				bowObjects[0].SetActive(true);
			break;
		case 2:
			if( bowObjects[1]!=null)
				bowObjects[1].SetActive(true);
			break;
		case  3:
			if( bowObjects[2]!=null)
				bowObjects[2].SetActive(true);
			break;
		}
		
		// Quiver objects follow the same rule as the bow.
		switch (PlayerPrefs.GetInt("quiverUpgrade",0)) {
		case 0:
			// set up zero state
			for( int aIndex=0; aIndex<quiverObjects.Length; aIndex++)
			{
				if( quiverObjects[aIndex]!=null)
					quiverObjects[aIndex].SetActive( false);
			}
			break;
		case 1:
			if( quiverObjects[0]!=null)
				quiverObjects[0].SetActive( true);
			break;
		case 2:
			if( quiverObjects[1]!=null)
				quiverObjects[1].SetActive( true);
			break;
		case 3:
			if( quiverObjects[2]!=null)
				quiverObjects[2].SetActive( true);
			break;	 
		}
	}

	// Update is called once per frame
	void Update () {
		
		// Any state falls back to idle when no clip is playing, so the idle branch below restarts
		// the idle clip.
		if(!storeAnimation.isPlaying)
			presentState = animationstates.idle;
		
		if(presentState == animationstates.idle)
		{ 
			if(!storeAnimation.isPlaying) {
				storeAnimation.CrossFade("Custum_Idle",0.2f);
			}
		} else  if(presentState == animationstates.lookarround)
		{
			if(!storeAnimation.isPlaying) {
				storeAnimation.CrossFade("Custum_Idle",0.2f);
			}
		}
		
		else if(presentState == animationstates.body_upgrade_1)
		{
			storeAnimation.CrossFade("Arm_Bracer",0.2f);
			presentState = animationstates.idle;
			if( bodyArmourUpgradeObjects[0]!=null)
				bodyArmourUpgradeObjects[0].SetActive(true);
		}
		else if(presentState == animationstates.body_upgrade_2) {
			storeAnimation.CrossFade("Leg_Guard",0.2f);
			presentState = animationstates.idle;
			if( bodyArmourUpgradeObjects[1]!=null)
				bodyArmourUpgradeObjects[1].SetActive(true);
		}
		else if(presentState == animationstates.body_upgrade_3) {
			storeAnimation.CrossFade("Custum_Body",0.2f);
			presentState = animationstates.idle;
			if( bodyArmourUpgradeObjects[2]!=null)
				bodyArmourUpgradeObjects[2].SetActive(true);
		}
		else if(presentState == animationstates.bowupgrade_1) {
			storeAnimation.CrossFade("Bow_Upgrade",0.2f);
			presentState = animationstates.idle;
			if( bowObjects[0]!=null)
				bowObjects[0].SetActive(true);
		}
		else if(presentState == animationstates.bowupgrade_2) {
			storeAnimation.CrossFade("Bow_Upgrade",0.2f);
			presentState = animationstates.idle;
			if( bowObjects[1]!=null)
				bowObjects[1].SetActive(true);
		}
		else if(presentState == animationstates.bowupgrade_3) {
			storeAnimation.CrossFade("Bow_Upgrade",0.2f);
			presentState = animationstates.idle;
			if( bowObjects[2]!=null)
				bowObjects[2].SetActive(true);
		}
		else if(presentState == animationstates.quiverupgrade_1)
		{
			// All three quiver levels share the lookaround clip, just as the bow levels share one
			// clip.
			storeAnimation.CrossFade("Custum_Lookaround",0.2f);
			presentState = animationstates.idle;
			if( quiverObjects[0]!=null)
				quiverObjects[0].SetActive(true);
		}
		else if(presentState == animationstates.quiverupgrade_2)
		{
			storeAnimation.CrossFade("Custum_Lookaround",0.2f);
			presentState = animationstates.idle;
			if( quiverObjects[1]!=null)
				quiverObjects[1].SetActive(true);
		}
		else if(presentState == animationstates.quiverupgrade_3) {
			storeAnimation.CrossFade("Custum_Lookaround",0.2f);
			presentState = animationstates.idle;
			if( quiverObjects[2]!=null)
				quiverObjects[2].SetActive(true);
		}
		
		
		
		// The empty state matches no branch, so the bracer clip plays out before the state returns
		// to idle.
		if(Input.GetKeyUp(KeyCode.A))
		{
			//TestingCode:
			presentState = animationstates.empty;
			storeAnimation.CrossFade("Arm_Bracer",0.2f);
		}
		
	}
}
