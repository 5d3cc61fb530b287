/*
 * Builds a scrolling list of achievement blocks. Start clones the block prefab once for each
 * record in strings, gives each clone its record and the icon at the same index, and stacks the
 * clones downward under this object. Vertical mouse drags seen in OnGUI change the target height
 * held in clamp. Update then eases this object's y toward that target.
 */
using UnityEngine;

public class achivementBlockCreator : MonoBehaviour {

	public Texture[] achiveIcons;
	
	public GameObject achivementBlockObj;
	
	achivementBlock blockScript;
	
	int i=0;
	
	/// <summary>
	/// Each record holds a title, a description and a number, separated by commas. Only the title
	/// is split out here, and it names the clone. The block receives the whole record.
	/// </summary>
	string[] strings = new string[]
	{
	"First blood,First kill \t,200",
	"Bloodlust,Kill 500 enemy soldiers. \t,3000",
	"Between the eyes,Score 100 Headshots \t,1500",
	"Bombs away,10 Kills with Explosive Arrow \t,1800",
	"One for all,50 Kills with Split Shots \t,1500",
	"Highstrung,10 Kills with Rapid Fire \t,1200",
	"Reign of terror,Used Reign Of Arrows 5 times \t,2800",
	"Hellfire,Used  Catapults 10 times \t,5000",
	"Fall of the titan,Take down a Seige unit \t,700",
	"All the kings men,Completed the Courtroom \t,500",
	"Enemy at the gates,Completed the Palace grounds \t,500",
	"Geared up!,Purchased all upgrades \t,5000"
	};
	
	// Use this for initialization
	void Start () {
		
				
		foreach(string value in strings) {
			GameObject instantBlock = Instantiate(achivementBlockObj) as GameObject;
			blockScript = instantBlock.GetComponent<achivementBlock>();
			string[] splitVal = value.Split(',');
			instantBlock.name = splitVal[0];
			blockScript.combinedString = value;
			// achiveIcons must have at least as many entries as strings, because i indexes both.
			blockScript.icon = achiveIcons[i];
			blockScript.initAchivementBlock();
			// Each block sits 3.3 lower than the one before, starting at -5.48. For example, the
			// third block (i=2) moves by -5.48 - 6.6 = -12.08.
			instantBlock.transform.Translate(new Vector3(0,(-5.48f + (-3.3f*i)),0));
			instantBlock.transform.parent = transform;
			i+=1;
		}
		trans = transform;
		
	}
	
	
	Vector2 mLastPos ;
	float deltaVal ;
	bool isTouched;
	public Vector2 limit;
	
	
	Vector3 target;
	Transform trans;
	public float clamp;
	void Update() {
		target = new Vector3(trans.position.x, clamp, trans.position.z);
		// scrollTime is the largest distance moved per frame, not a duration. The clamp on the
		// next line keeps the target between 0 and 27 from the next frame on.
		trans.position = Vector3.MoveTowards(trans.position, target, scrollTime);
		clamp = Mathf.Clamp(clamp, -0f, 27f);

	}

	public float scrollSpeed=1;
	int count;
	public float scrollTime =0.05f;
	void OnGUI() {
		scroll();
	}

	void scroll() {
		// storing initial touch position
		if(Event.current.type==EventType.MouseDown) 
		{
			mLastPos = Input.mousePosition;
			isTouched = true;
			// Setting clamp to the current y makes the target equal the present position, so a new
			// press does not pull the list toward an old target.
			clamp = trans.position.y;
		}
		
		if(Event.current.type==EventType.MouseUp) 
		{ 
			isTouched = false;
		}
		
		// here we calculate the velocity
		if(Event.current.type==EventType.MouseDrag && isTouched ) {
			deltaVal = Input.mousePosition.y - mLastPos.y;
			clamp += deltaVal * 0.1f * scrollSpeed * Time.deltaTime; //this is just a constant
		}
	}
	
	
}
