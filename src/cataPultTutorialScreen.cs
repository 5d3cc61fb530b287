/*
 * Modal tutorial overlay about catapults. While it exists, the game is paused every frame and the
 * "ingameUI" object is hidden. It fades in a background, then the title, the text and a Continue
 * button, each enabled once the layer before it reports its fade done. Pressing Continue fades
 * every layer out. Once the alphas reach zero, Update shows the UI again, resumes the game and
 * destroys the overlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class cataPultTutorialScreen : MonoBehaviour {

	public Rect BgRect;			// rect to show transparent background	
	public Rect TitleSmearRect;	// rect to show title under smear
	public Rect TitleRect;		// rect to show title
	public Rect TextContentRect;	// content to show
	public Rect ButtonRect;		// close button

	private float alphaForTitle;
	private float alphaForBg;
	private float alphaForTextContent;
	private float alphaForButton;


	private bool canShowContent = false;
	private bool canShowButton = false;
	private bool canShowTitle = false;
	private bool canFadeOutCompletely = false;

	public Texture BgTexture;
	public Texture SmearTexture;
	public GUIStyle TitleStyle;
	public GUIStyle ContentStyle;
	public GUIStyle ButtonStyle;

	List<GameObject> ListOfObjectsToDisable;

	void Start () {

		ListOfObjectsToDisable = new List<GameObject> ();
		GameObject obj_to_disable = GameObject.Find ("ingameUI");
		ListOfObjectsToDisable.Add (obj_to_disable);
	}
	
	void Update () {

		// Font sizes follow screen width. At 1920 wide the title is 48 and the text and button are
		// 38.
		float textSizeTitle = Screen.width / 40f;
		float textSizeContent = Screen.width * 0.02f;

		TitleStyle.fontSize = (int)textSizeTitle;
		ContentStyle.fontSize = (int)textSizeContent;
		ButtonStyle.fontSize = (int)textSizeContent;

		GameStateManager.GetInstance().PauseGame(1);

		// Teardown needs the fade-out request and the background, text and button alphas each at
		// exactly zero.
		if (canFadeOutCompletely && (alphaForBg == 0 && alphaForTextContent == 0 && alphaForButton == 0)) {
			// Only the first entry is checked for null before the whole list is re-enabled.
			if (ListOfObjectsToDisable[0] != null) {
				foreach (GameObject obj_to_enable in ListOfObjectsToDisable) {
					if (!obj_to_enable.activeSelf) {
						obj_to_enable.SetActive(true);
					}
				}
			}

			GameStateManager.GetInstance().ResumeGame();
			Destroy (gameObject);
		}
	}

	void OnGUI() {
		// if bg can show!
		if (!canFadeOutCompletely && (ListOfObjectsToDisable[0])) {
			foreach (GameObject obj_to_disable in ListOfObjectsToDisable) {
				if (obj_to_disable.activeSelf) {
					obj_to_disable.SetActive(false);
				}
			}
		}

		if (!canFadeOutCompletely) {
			// The background stops at semi-transparency. Once that is reached, the title section
			// starts.
			if(ScorecardScreen.FadeInSemiTransparent(ref alphaForBg)) {
				canShowTitle = true;
			}
		} else {
			ScorecardScreen.FadeOut (ref alphaForBg);
		}

		GUI.DrawTexture (ScorecardScreen.ConvertRectToScreenSpace(BgRect), BgTexture); // finally draw bgTexture;
		
		ScorecardScreen.ResetAlpha();

		// if can show title div with texttures 
		if (canShowTitle) {

			// if bg can show!
			if(!canFadeOutCompletely) {
				// The title and the body text share alphaForTextContent, so they fade in and out
				// together.
				if(ScorecardScreen.FadeIn(ref alphaForTextContent)) {
					canShowContent = true;
				}
			} else {
				ScorecardScreen.FadeOut(ref alphaForTextContent);
			}

			// draw the smear first
			GUI.DrawTexture(ScorecardScreen.ConvertRectToScreenSpace(TitleSmearRect), SmearTexture);

			// Title of the Tutorial 
			GUI.Label(ScorecardScreen.ConvertRectToScreenSpace(TitleRect), "Destroying Catapults", TitleStyle);
			
			ScorecardScreen.ResetAlpha();
		}

		// if can show content text
		if (canShowContent) {
			
			if(!canFadeOutCompletely) {
				if(ScorecardScreen.FadeIn(ref alphaForTextContent)) {
					canShowButton = true;
				}
			} else {
				ScorecardScreen.FadeOut(ref alphaForTextContent);
			}
			
			string textToShow = "Use explosive arrows and catapult support to take down enemy siege units faster.";

			GUI.Label(ScorecardScreen.ConvertRectToScreenSpace(TextContentRect), textToShow, ContentStyle); // text

			ScorecardScreen.ResetAlpha();
		}
		
		if (canShowButton) {
			
			if(!canFadeOutCompletely) {
				ScorecardScreen.FadeIn(ref alphaForButton);
			} else {
				ScorecardScreen.FadeOut(ref alphaForButton);
			}
			
			// Continue switches every section to fading out; Update removes the overlay when the
			// fades finish.
			if(GUI.Button (ScorecardScreen.ConvertRectToScreenSpace(ButtonRect),"Continue",ButtonStyle)) {
				canFadeOutCompletely = true;
			}

			ScorecardScreen.ResetAlpha();			
		}
	}
}
