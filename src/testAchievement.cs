using UnityEngine;

public class testAchievement : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Pressing J unlocks Firstblood on each key press.
		if(Input.GetKeyDown(KeyCode.J))
		{
			Achivement.unlock(Achivement.achivements.Firstblood);
		} 
	}
}
