/*
 * Scrolls a text asset's contents upward on a TextMesh every frame, wrapping back below once it
 * rises past a set height.
 */
using UnityEngine;

public class Credits : MonoBehaviour {

    public TextAsset m_CreditsTextFile;
    public TextMesh m_CreditsDisplay;
    public float speed = 5f;

    // Use this for initialization
    void Start () {
	    m_CreditsDisplay.renderer.material.color = Color.white;
	    if(m_CreditsTextFile.text != null)
	    {
		    m_CreditsDisplay.text = m_CreditsTextFile.text;
	    }
    }
	
	// Update is called once per frame
	void Update () {
	    // Scale, x and z are reapplied every frame, so only y carries over between frames.
	    m_CreditsDisplay.transform.localScale = new Vector3(0.1f,0.1f,1);
	    Vector3 tempPos = m_CreditsDisplay.transform.localPosition;
	    tempPos.x = -10;
	    tempPos.z = 0;
	    // At speed 5 and a 0.02-second frame, y rises 0.1 units.
	    tempPos.y += speed*Time.deltaTime;
	    m_CreditsDisplay.transform.localPosition =tempPos;
	if(m_CreditsDisplay.transform.localPosition.y>150){
		m_CreditsDisplay.transform.localPosition = new Vector3(-10,-15,0);
		
	}
}
  void OnEnable()
		{
		// The first Update resets x to -10, so only the starting y of -15 persists.
		m_CreditsDisplay.transform.localPosition = new Vector3(10,-15,0);
		}
}
