/*
 * Sets this camera's orthographic size once at start, using the screen's reduced aspect ratio. For
 * 3:2 and 4:3 it also moves the optional upper and lower anchors. Any screen with a side of 1000
 * pixels or more gets size 11 whatever its ratio.
 */
using System.Collections.Generic;
using UnityEngine;

public class changeOrthoSize:MonoBehaviour
{
	public Transform upperAnchor;
	public Transform downAnchor;
	
	private static Dictionary<string,int> dict=new Dictionary<string, int>();
	private float target=10;
	private float multiplier = 1f;
	void Start()
	{
		SetOrthoCamSize();
	}

	private void SetOrthoCamSize()
	{
		switch(GetAspectRatio(Screen.width,Screen.height))
		{
		case "3:2":
			gameObject.camera.orthographicSize=11*multiplier;
			if(upperAnchor!=null) {
				upperAnchor.position=new Vector3(0,1f,0);
			}
			if(downAnchor!=null) {
				downAnchor.position=new Vector3(0,-1.34f,0);
			}
			break;
		case "4:3":
			gameObject.camera.orthographicSize=12.4f*multiplier;
			if(upperAnchor!=null) {
				upperAnchor.position=new Vector3(0,2.4f,0);
			}
			if(downAnchor!=null) {
				downAnchor.position=new Vector3(0,-2.4f,0);
			}
			break;
		case "5:3":
			gameObject.camera.orthographicSize=10.5f*multiplier;
			break;
		case "5:4":
			gameObject.camera.orthographicSize=12.88f*multiplier;
			break;
		case "16:9":
			gameObject.camera.orthographicSize=10.24f*multiplier;
			break;
		case "427:240":
			gameObject.camera.orthographicSize=9.6f*multiplier;
			break;
		default:
			gameObject.camera.orthographicSize=10f*multiplier;
			break;
		}
		if(isTablet()) {
			gameObject.camera.orthographicSize=11f*multiplier;
		}
	}

	bool isTablet() {
		if(Screen.width>=1000||Screen.height>=1000) {
			return true;
		} else {
			return false;
		}
	}
	string GetAspectRatio(int a,int b)
	{
		// Both sides are divided by their greatest common divisor to form the ratio key. For
		// 1920x1080 the divisor is 120, which gives "16:9".
		int gcd=GetGreatestDivider(a,b);
		return a/gcd+":"+b/gcd;
	}
	int GetGreatestDivider(int a,int b)
	{
		int temp;
		// This is Euclid's algorithm: each pass replaces (a, b) with (b, a mod b) until b is zero.
		// For example, (1920, 1080) becomes (1080, 840), then (840, 240), then (240, 120), then
		// (120, 0).
		while (b!=0) {
			temp=a%b;
			a=b;
			b=temp;
		}
		return a;
	}

	public void TweenedSomeValue(float val) {
		target=val;
	}

}
