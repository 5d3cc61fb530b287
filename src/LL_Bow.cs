using UnityEngine;
using System.Collections;

/// <summary>
/// Maps bow states to their animation clips.
/// </summary>
public class LL_Bow : MonoBehaviour {

	public enum BowState
	{
		Idle,
        Shoot,
		Normal,
		ROA_C,
		ROA_R,
		RapidFire,
	};
	
	public BowState _bowState;

	void Start () {
		
	}
	
	void Awake()
	{	
		//Queue bow normal Animation
		animation.CrossFadeQueued("Bownormal", 0.1f, QueueMode.PlayNow);
		//Set the speed of the bow shoot animation
		animation["BowShoot"].speed = 0.65f;
	
	}
	
	// Update is called once per frame
	void Update () {
		
		//Stop animating the bow after awhile when shooting
		if(_bowState == BowState.Normal && animation.IsPlaying("BowShoot") && animation["BowShoot"].time > 0.2f )
		{
			// Normal reuses the shoot clip but cuts it at 0.2 seconds, leaving the bow partly
			// drawn.
			animation.Stop();
		}
		
	}
	
	public void ChangeBowState(BowState state)
	{
		_bowState = state;
		
		switch (_bowState)
	    {
		case BowState.Idle:
			
	        animation.Play("Strech");
            break;
			
        case BowState.Shoot:
	         animation.Play("BowShoot");
            break;
		
		case BowState.Normal:
			
	        // Normal deliberately plays the same clip as Shoot; Update stops it early.
	        animation.Play("BowShoot");
            break;
			
		case BowState.ROA_C:
			
	        animation.Play("Bow_ROA_C");
            break;
			
		case BowState.ROA_R:
			
	        animation.Play("Bow_ROA_R");
            break;
			
			
		case BowState.RapidFire:
			
	        animation.Play("RapidFire");
            break;
	        
	    }
	}
	
	
}
