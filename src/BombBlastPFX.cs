using UnityEngine;

public class BombBlastPFX : MonoBehaviour {
	float _tsSpawned;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GameStateManager.GetInstance().IsGamePaused ())
		{
			return;	
		}
		// Lifetime counts only unpaused frames; the effect removes itself after three seconds.
		_tsSpawned += Time.deltaTime;
		if ( _tsSpawned > 3.0f )
		{
			Destroy (gameObject);	
		}
	}
}
