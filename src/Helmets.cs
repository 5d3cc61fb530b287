/*
 * Keeps a helmet riding kinematically on its parent until a weapon trigger or LaunchHelmet
 * detaches it and hands it to physics with an upward and forward impulse.
 */
using UnityEngine;

public class Helmets : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	    rigidbody.isKinematic = true;
	    rigidbody.useGravity = false;
	}

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Weapon")
        {
            // Only the helmet leaves its parent.
            gameObject.transform.parent = null;
            rigidbody.isKinematic = false;
            rigidbody.useGravity = true;
            rigidbody.AddForce(new Vector3(0,3,3), ForceMode.Impulse);
            Destroy(hit.gameObject);
        }
    }

    public void LaunchHelmet()
    {
        gameObject.transform.parent = null;
        rigidbody.isKinematic = false;
        rigidbody.useGravity = true;
        // LaunchHelmet pushes harder upward, 5 against 3, and leaves any weapon alone.
        rigidbody.AddForce(new Vector3(0, 5, 3), ForceMode.Impulse);
    }
}
