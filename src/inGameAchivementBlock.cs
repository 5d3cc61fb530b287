/*
 * Holds references to an icon renderer and a title text mesh.
 */
using UnityEngine;

public class inGameAchivementBlock : MonoBehaviour {
	public Renderer iconRender;
	public TextMesh titleText;

	void Starts () {
	
	}
	
	void Updates () {
	
	}
}
