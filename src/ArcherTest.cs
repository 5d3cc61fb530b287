/*
 * Test unit that falls under gravity through a CharacterController and turns to face the object
 * tagged Player every frame. Every 6 seconds it switches the controller height between 0.5 and
 * 1.8. moveDirection and moveSpeed are never set here, so the only motion it makes is vertical.
 */
using UnityEngine;

public class ArcherTest : MonoBehaviour {
	
	private CollisionFlags collisionFlags;
	
	private float verticalSpeed;
	
	private float moveSpeed;	
	private Vector3 moveDirection = Vector3.zero;
	
	private float Gravity = 9.81f;
    private float _totalTime;
	
	/** Use this for initialization.
	 */
	void Start () {
	}
	
	/** Update is called once per frame.
	 */
	void Update () {
		ApplyGravity();
		
		
		Vector3 stepDistance = moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0);
		stepDistance *= Time.deltaTime;
		
		CharacterController controller =  GetComponent<CharacterController>();
		collisionFlags = controller.Move (stepDistance);
		
		
		GameObject player = GameObject.FindWithTag("Player");
		transform.LookAt(player.transform);
		
		//    Random Body Scaling
		
		_totalTime += Time.deltaTime;
        if(_totalTime>6){

		if(controller.height > 1.0f)
		{
			controller.height = 0.5f;
			
		}
		else
		{
			controller.height = 1.8f;
			// The transform is raised by 0.5 as the capsule grows back to full height.
			transform.position = new Vector3(transform.position.x, transform.position.y+0.5f, transform.position.z);
		}
		_totalTime = 0.0f;
       }
		
		
	}
	
	void ApplyGravity()
	{
		if(IsGrounded())
		{
			verticalSpeed = 0;
		}
		else
		{
			verticalSpeed -= Gravity * Time.deltaTime;
		}
	}
	
	bool IsGrounded()
	{
		// Grounding comes from the flags of the previous Move, so the first frame counts as
		// airborne.
		return ((collisionFlags & CollisionFlags.CollidedBelow) != 0) ? true : false;
	}
}
