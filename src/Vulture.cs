/*
 * Moves the object forward along its own z axis at 5 units a second and, while m_Flapping is
 * false, turns it 30 degrees a second so it circles; paused frames are skipped.
 */
using UnityEngine;

public class Vulture : MonoBehaviour {

    bool m_Flapping;

	// Use this for initialization
    void Start()
    {
        m_Flapping = false;
    }

	// Update is called once per frame
	void Update () {

        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }

        transform.Translate(0, 0, Time.deltaTime * 5);

        if (!m_Flapping)
        {
            transform.Rotate(0, Time.deltaTime * 30, 0);

        }

        else
        {
            
        }



	}

    void StartFlying()
    {
        
    }


}
