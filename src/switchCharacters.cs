using UnityEngine;

/// <summary>
/// Holds no state or behaviour; both methods are empty.
/// </summary>
public class switchCharacters : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
