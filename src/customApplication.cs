using UnityEngine;

public class customApplication : MonoBehaviour {

	public static string gotoLevel;
	// Use this for initialization
	void Start () {
		// A time scale of 0 set in an earlier scene does not carry over.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Both overloads go through the "loading" scene: one sets loadingControl.levelToLoadName, the
	/// other sets gotoLevel.
	/// </summary>
	public static void LoadLevel(string levelName) {
		loadingControl.levelToLoadName=levelName;
		Application.LoadLevel("loading");
	}

	public static void LoadLevel(int levelIdInteger) {
		gotoLevel = ""+levelIdInteger;
		Application.LoadLevel("loading");
	}
}
