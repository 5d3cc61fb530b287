/*
 * Moves an arrow one unit along its facing each frame toward the point given to SetDestination,
 * then destroys it a second after it comes within one unit; it stays still until SetDestination is
 * called.
 */
using UnityEngine;

public class RainOfArrows_Arrow : MonoBehaviour {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(m_Initiate){
			if(Vector3.Distance(this.gameObject.transform.position, m_Destination) > 1.0f){
	            this.gameObject.transform.position += this.gameObject.transform.forward;
	            this.gameObject.transform.rotation = Quaternion.LookRotation(this.gameObject.transform.forward);

			}
			else{
				Destroy(this.gameObject, 1.0f);
			}
		}
	
	}
	
	Vector3 m_Destination;
	bool m_Initiate = false;
	
	public void SetDestination(Vector3 destination){
		m_Destination = destination;
		m_Initiate = true;
		this.gameObject.transform.LookAt(m_Destination);
	}	
}
