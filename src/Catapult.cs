/*
 * Runs one catapult, either the player's or an enemy's, and keeps a boulder loaded on it.
 * Ownership is decided once in Awake from where the catapult sits relative to the Player-tagged
 * object; enemy catapults also create a model whose Catapult_AI reports destruction. Enemies fire
 * on a timer at a spot near the player: SetBoulderToFly plays the Throw animation, the model
 * forwards ThrowBoulder back here, and ThrowBoulder detaches the boulder and tells it to Fly. The
 * player's boulder is shown and thrown at once, and a thrown boulder that is destroyed is replaced
 * in Update.
 */
using UnityEngine;
using System;

public class Catapult : MonoBehaviour {
	
	public int _maxFireInterval = 5;
	public Transform _boulder;
	public Transform _catapultModel;
	private Transform _boulderSpawned;
	private bool _boulderThrown;
	private bool _isPlayerOwned;
	private Transform _model;
	private GameObject _player;
	
	float _tsFireInterval;
	
	public Transform GetCatapultModelTransform()
	{
		return _model;	
	}
	
	void Start () {
	}
	
	void Awake () {
		if(!_boulder)
			Debug.LogError("Assign the boulder model");
		_player = GameObject.FindWithTag("Player");
		
		// This must run before the branch below, because it sets _isPlayerOwned and, for enemies,
		// creates the _model that the else branch reads.
		IsPlayerOwned();
		
		if(_isPlayerOwned)
		{
			//boulder on the player catapult
			_boulderSpawned = Instantiate(_boulder, transform.position, transform.rotation) as Transform;
			_boulderSpawned.GetComponent<MeshRenderer>().enabled = false;
			_boulderSpawned.GetComponent<ParticleSystem>().Stop ();
			_boulderSpawned.parent = transform;
			
			_boulderSpawned.SendMessage("SetPlayerOwned");
		}
		else 
		{
			_boulderSpawned = Instantiate(_boulder, _model.FindChild("Root_J").FindChild("Catapult_Stone_J").position, _model.FindChild("Root_J").FindChild("Catapult_Stone_J").rotation) as Transform;
			_boulderSpawned.parent = _model.FindChild("Root_J").FindChild("Catapult_Stone_J");
		}
		
		_boulderThrown = false;
	}
	
	void Update () {
		if (GameStateManager.GetInstance().IsGamePaused ())
		{
			return;	
		}
		// While a throw is pending, a boulder back in state 0 clears the flag, and a boulder
		// destroyed before that point is replaced.
		if(_boulderThrown)
		{
			if(_boulderSpawned)
			{	
				if(_boulderSpawned.GetComponent<Boulder>().GetState() == 0 )//if this state, means this boulder is out of air time
				{
					_boulderThrown = false;
				}
			} 
			else
			{
				SpawnNewBoulder();
			}
		}
		
		if(!_isPlayerOwned)
		{
			//Fire every xyz seconds for enemey Catapult. AI
			//Fire target loc is player loc(randomized a bit) for this enemy catapult
			_tsFireInterval += Time.deltaTime;
			if(_tsFireInterval > _maxFireInterval)
			{
				// The int form of Random.Range excludes its upper bound, so the x offset runs from
				// -5 to 4. The z offset of 5 places the aim point on the far side of the player
				// from the catapult.
				int rand = UnityEngine.Random.Range(-5,5);
				int fwdOrBack;
				if(transform.position.z > _player.transform.position.z)
				{
					fwdOrBack = -5;
				}
				else
				{
					fwdOrBack = 5;
				}
				SetTargetLoc(new Vector3(_player.transform.position.x + rand, _player.transform.position.y, _player.transform.position.z + fwdOrBack));
				SetBoulderToFly();
				
				// The timer is reset even when SetBoulderToFly refuses the shot, so a refused shot
				// waits a full interval before the next try.
				_tsFireInterval = 0;
			}
		}
	}
	
	void SetBoulderToFly()
	{
		//play the animation for enemy catapults only
		if(!_isPlayerOwned && _model!=null && _model.GetComponent<Catapult_AI>().isCatapultDestroyed)
		{	
			//Do not proceed if enemy catapult is destroyed
			return;	
		}
		
		// State 0 means the boulder is idle on the catapult; any other state means it is already
		// flying, so the call is ignored.
		if(_boulderSpawned!=null && _boulderSpawned.GetComponent<Boulder>().GetState() == 0)
		{
			if(!_isPlayerOwned)
			{	
				// For enemies the boulder leaves later, when Catapult_AI.ThrowBoulder on the model
				// forwards ThrowBoulder to this object, which is its parent.
				if(!_model.animation.IsPlaying("Throw"))
					_model.animation.Play("Throw");
			}
			else
			{
				_boulderSpawned.GetComponent<MeshRenderer>().enabled = true;
				ThrowBoulder();
			}
		}
	}
	
	void ThrowBoulder()
	{
		//Fire the boulder, detach it and make it heavy
		_boulderSpawned.rigidbody.isKinematic = false;
		_boulderSpawned.rigidbody.useGravity = true;
		_boulderSpawned.GetComponent<ParticleSystem>().Play ();
		
		if(!_isPlayerOwned){
			// Detaching from the stone joint, or from this transform for the player, frees the
			// boulder so its rigidbody no longer follows the catapult.
			_model.FindChild("Root_J").FindChild("Catapult_Stone_J").DetachChildren();
		}
		else
		{
			transform.DetachChildren();
		}
		
		// Fly sets the boulder's state to 1, and the boulder's next Update launches it at the
		// target given earlier through SetTargetLoc.
		_boulderSpawned.SendMessage("Fly");
		_boulderThrown = true;
		
	}
	
	void SetTargetLoc(Vector3 loc)
	{
		if(_boulderSpawned!=null)
		{
			_boulderSpawned.SendMessage("SetTargetLoc", loc);
		}
	}
	
	void SpawnNewBoulder()
	{
		if(_isPlayerOwned)
		{
			// Puts the player catapult back at offset (0, +5, -5) from the player, the same offset
			// that IsPlayerOwned checks for ownership.
			transform.position = new Vector3(_player.transform.position.x, _player.transform.position.y+5, _player.transform.position.z-5);
			_boulderSpawned = Instantiate(_boulder, new Vector3(0,0,0), transform.rotation) as Transform;
			_boulderSpawned.parent = transform;
			_boulderSpawned.localPosition = new Vector3(0,0,0);
			_boulderSpawned.GetComponent<MeshRenderer>().enabled = false;
			_boulderSpawned.GetComponent<ParticleSystem>().Stop ();
			_boulderSpawned.SendMessage("SetPlayerOwned");
		}
		else if(_model!=null && !_model.GetComponent<Catapult_AI>().isCatapultDestroyed)//spawn only if catapult is still alive
		{
			// Only the enemy branch checks for destruction, so a destroyed enemy catapult stops
			// reloading.
			_boulderSpawned = Instantiate(_boulder, _model.FindChild("Root_J").FindChild("Catapult_Stone_J").position, _model.FindChild("Root_J").FindChild("Catapult_Stone_J").rotation) as Transform;
			_boulderSpawned.parent = _model.FindChild("Root_J").FindChild("Catapult_Stone_J");
		}
	}
	
	public Transform GetBoulder()
	{
		return _boulderSpawned;
	}
	
	private void IsPlayerOwned()
	{
		float deltaOfX = Mathf.Abs(_player.transform.position.x - transform.position.x);
		float deltaOfY = Mathf.Abs(_player.transform.position.y - transform.position.y);
		float deltaOfZ = Mathf.Abs(_player.transform.position.z - transform.position.z);

		// Ownership requires sitting exactly above and behind the player. A player at (2, 0, 10)
		// and a catapult at (2, 5, 5) give deltas of 0, 5 and 5, so that catapult is the player's;
		// any other placement makes an enemy with its own model.
		if(Mathf.Approximately(0.0f, deltaOfX) && Mathf.Approximately (5.0f, deltaOfY) && Mathf.Approximately (5.0f, deltaOfZ)){
			_isPlayerOwned = true;	
		}
		else
		{
			if(!_catapultModel)
			{
				Debug.Log ("Catapult model not found.");
			}
			_model = (Transform)Instantiate(_catapultModel, transform.position, transform.rotation);
			_model.parent = transform;
			_model.localPosition = new Vector3(0,0,0);
			_model.localRotation = new Quaternion(0, 180, 0, 0);
		}
	}
}
