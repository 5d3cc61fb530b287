/*
 * Turns _nodeToRotate about its local Y axis while the first touch moves, by the touch's vertical
 * delta times AimControlSpeed, and does nothing while the game is paused.
 */
using UnityEngine;

public class LookAtCrossHair : MonoBehaviour {

	
	private Vector3 prevMousePos;
	
	private bool _mouseDown;
	
	public Transform _nodeToRotate;
	public Transform _target;
	
	public float AimControlSpeed = 1;

	void Start () {
	
	}
	
	void Awake()
	{
		prevMousePos = Input.mousePosition;
	}
	
	// Update is called once per frame
	void Update () {
        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }
		
		if (Input.GetMouseButtonDown(0))
		{	
	        _mouseDown = true;
		}
		if (Input.GetMouseButtonUp(0))
		{
	        _mouseDown = false;
		}
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)				
			{
	       		// Rotate takes degrees, so a 20-pixel upward drag at speed 1 turns the node 20
	       		// degrees.
	       		Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
		    	//Hack for adjusting mouse sensitivity
		        _nodeToRotate.Rotate(new Vector3(0, touchDeltaPosition.y * AimControlSpeed, 0));
	    	}
		}
	}
}
