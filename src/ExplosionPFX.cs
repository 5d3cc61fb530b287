using UnityEngine;

public class ExplosionPFX : MonoBehaviour {
	
	Transform _parentArrow;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GameStateManager.GetInstance().IsGamePaused ())
		{
			return;	
		}
	
		// Follows the arrow on unpaused frames and stays put once the arrow is destroyed.
		if(_parentArrow)
		{
			transform.position = _parentArrow.position;
		}
	}
	
	public void SetParentObj(Transform parent)
	{
		_parentArrow = parent;
	}
}
