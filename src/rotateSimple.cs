using UnityEngine;

public class rotateSimple : MonoBehaviour {
	Transform trans;
	// Use this for initialization
	void Start () {
		trans=transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Scaling by deltaTime gives 1000 degrees per second, about 2.8 turns, whatever the frame
		// rate.
		trans.Rotate(0,-1000*Time.deltaTime,0);
	}
}
