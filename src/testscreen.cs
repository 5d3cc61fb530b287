/*
 * While the left mouse button is held, each frame casts a ray from the mouse and moves the
 * assigned transform to an offset of the hit point.
 */
using UnityEngine;

public class testscreen : MonoBehaviour {

    public Transform trans;
    
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Mouse0))
        {
            RaycastHit hitO = new RaycastHit();
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hitO))
            {
                if (hitO.collider != null)
                {
                    Debug.Log(hitO.point);    
                    Vector3 mouse = new Vector3(hitO.point.x, hitO.point.y, -5.5f);
                    // Shifts right and down by half the local scale and sets z to 0; for example,
                    // hit (2,3) with scale (4,2) gives position (4,2,0).
                    trans.position = new Vector3(mouse.x + trans.localScale.x / 2, mouse.y - trans.localScale.y / 2, 0f);
                }
            }
        }
	}
}
