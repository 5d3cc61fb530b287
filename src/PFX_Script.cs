using UnityEngine;

public class PFX_Script : MonoBehaviour {

	float _tsCreated;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Removes the effect about 3 seconds after it starts, whatever it contains.
		_tsCreated += Time.deltaTime;

		if(_tsCreated > 3){
			Destroy(this.gameObject);
		}



	}
}
