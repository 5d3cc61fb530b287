/*
 * Clones a stored status template to show a text message; from two seconds into a level, this
 * object also slides up 13 units and back down 3.5 seconds later.
 */
using UnityEngine;

public class ingamestatusDisplay : MonoBehaviour 
{
	public GameObject statusObject;
	public string statusText = string.Empty;
	static GameObject staticObj;
	public static void showMessage(string message)
	{
		Debug.Log("Cloned at 1");
		GameObject cObj = Instantiate(staticObj) as GameObject;
		cObj.GetComponent<TextMesh>().text = message;
		Debug.Log("Cloned at"+cObj.transform.position);
	}

	// Use this for initialization
	void Start () 
	{
		// showMessage clones staticObj, so it needs this assignment first.
		staticObj = statusObject;
		showMessage("WORKING");
		if(Time.timeSinceLevelLoad < 2.0f)
		{
			return;
		}
		iTween.MoveTo(gameObject,transform.position+new Vector3(0,13,0),0.5f);
		Invoke("lateFade",3.5f);
	}
	void lateFade()
	{
		iTween.MoveTo(gameObject,transform.position+new Vector3(0,-13,0),0.5f);
	}
	
	void Updates () 
	{
	}
}
