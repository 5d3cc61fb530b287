/*
 * Drags mapObject by touch or mouse-drag deltas, scaled by movementSpeed and frame time, and
 * clamps it to xLimit and yLimit. Update reads the delta, and LateUpdate stores the mouse position
 * that the next frame subtracts.
 */
using UnityEngine;

public class mapMover : MonoBehaviour {
	public Transform mapObject;
	Transform thisTrans;
	public float[] xLimit;
	public float[] yLimit;
	bool canMove;
	public float movementSpeed;
	Vector3 movement;
	Vector3 lastMouse;
	public bool onlyX;
	// Use this for initialization
	void Start () {
		thisTrans = transform;
		Debug.Log ("attached to"+gameObject.name);

	}
	
	// Update is called once per frame
	void Update () {
		// Nothing runs unless this object's x position is exactly 10000.
		if (thisTrans.position.x!=10000) {
			return;
		}
				
		if (Input.touchCount>0) {
			movement = Input.GetTouch(0).deltaPosition;
			
		}
		else {
			movement = Input.mousePosition-lastMouse;
		}
		
		if (Input.GetKeyDown(KeyCode.Mouse0)) {
			canMove = true;
		}
		if (Input.GetKeyUp(KeyCode.Mouse0)) {
			canMove = false;
		}
		
		// Deltas shorter than one unit leave the map where it is.
		if (movement.magnitude<1) {
			return;
		}
		
		if (canMove) {
			Vector3 tmp = mapObject.transform.position+movement*movementSpeed*Time.deltaTime;
			// Index 0 is the minimum and index 1 the maximum, so each limit array needs at least
			// two entries.
			float newX = Mathf.Clamp(tmp.x,xLimit[0],xLimit[1]);
			float newY = Mathf.Clamp(tmp.y,yLimit[0],yLimit[1]);
			Debug.Log("mapMovement "+movement);
			if (!onlyX) {
				mapObject.position = new Vector3(newX,newY,0);
			}
			else {
				mapObject.position = new Vector3(newX,mapObject.position.y,0);
			}
			

		}
	}
	
	void LateUpdate() {
		lastMouse=Input.mousePosition;
	}

	
	
	
	
}
