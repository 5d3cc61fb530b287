/*
 * Loading screen object that survives the scene change. It cycles a dotted "loading" label every
 * 0.3 seconds and a random tip every 4 seconds, and starts an asynchronous load of the level named
 * in the static levelToLoadName. It destroys itself once the load reports full progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class loadingControl : MonoBehaviour 
{
	string levelname;
	public static string levelToLoadName;
	public TextMesh tipsMesh;
	public TextMesh loadingText;

	
	string[]	Tips	=	new	string[]{	" Take cover to avoid getting hit by arrows, spears and axes.",
										" Taking cover won't protect you from bombs and catapult.",
										" Dive from cover to cover to explore new angles to take out enemies from.",
										" Zoom-in to place more accurate shots.",
										" Use explosive arrows to take down siege weapons faster.",
										" Use Split Shot to take out multiple enemies at once.",
										" Use Rapid Fire ability to launch a barrage of attacks at heavily armoured enemies.",
										" Find yourself outnumbered? Call in support abilities to take out entire squads of enemy troops.",
										" Tit for tat. Use your catapult support to take out enemy siege weapons.",
										" Purchase weapons and abilities in the pause menu any time in the game.",
										" Upgrade armours and bow types in the armoury to sustain yourself in battle.",
										" Get superior protection with Sentinel Shield's chest plate.",
										" Win extra coins by sharing your score with friends on Facebook."	};

	AsyncOperation async;
	int count=0;
	
	/// <summary>
	/// count runs 1, 2, 3 and then resets, so the label cycles through one to three dots. The first
	/// call, at count 0, changes nothing.
	/// </summary>
	void changeLoadingText()
	{
		if(count==1)
		{
			loadingText.text="loading.";
		}
		if(count==2)
		{
			loadingText.text="loading..";
		}
			
		if(count ==3)
		{
			loadingText.text="loading...";
			count=0;
		}
		count++;
		
		
		
	}
	void changeTips()
	{
		tipsMesh.text	=	Tips[Random.Range(0,Tips.Length)];
	}
	IEnumerator Start()
	{

		// Kept alive across the load so that Update can destroy it after the new level is in.
		DontDestroyOnLoad(this.gameObject);
		InvokeRepeating("changeLoadingText",0.0f,0.3f);
		InvokeRepeating("changeTips",0, 4);
		yield return new WaitForSeconds(0.1f);
		
		levelname=levelToLoadName;
		
		// Short strings are parsed as a build index, so "3" loads index 3 while "MainMenu" loads
		// by name.
		if(levelname.Length < 4)
		{
			int	levelInt	=	int.	Parse(levelname);
			async =	Application.LoadLevelAsync(levelInt);
		}
		else
		{
			async =	Application.LoadLevelAsync(levelname);
		}
		yield return async;
		Debug.Log("Loading complete");
	}
	
	void Update () 
	{
		if(async!=null)
		{
			if(async.progress==1)
			{	
				Destroy(this.gameObject);
			}
		}
	}
}
