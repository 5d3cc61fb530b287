using UnityEngine;

/// <summary>
/// The 3D HUD seen by the UI camera (tagged UIHealthCam): the in-game UI with the health bar, the traversal and
/// catapult buttons, and the defeated screen with its button back to the menu. Its parts are reachable statically
/// once it has woken.
/// </summary>
public class three3dHud : MonoBehaviour
{
	public static GameObject staticInGameUI;
	public static GameObject staticCatapultButton;
	public static GameObject staticLeftButton;
	public static GameObject staticRightButton;

	public GameObject inGameUI;
	public GameObject catapultButton;
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject DeafeatedScreen;

	void Awake()
	{
		staticInGameUI = inGameUI;
		staticCatapultButton = catapultButton;
		staticLeftButton = leftButton;
		staticRightButton = rightButton;
		DeafeatedScreen.SetActive(false);
	}

	/// <summary>
	/// The defeated screen's button leads back to the main menu.
	/// </summary>
	void Update()
	{
		if (!DeafeatedScreen.activeInHierarchy)
		{
			return;
		}
		GUITexture menuButton = DeafeatedScreen.GetComponentInChildren<GUITexture>();
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began && menuButton.HitTest(touch.position))
			{
				customApplication.LoadLevel("MainMenu");
			}
		}
	}

	/// <summary>
	/// After the rain of arrows the hero is back behind cover: the in-game UI shows again without the catapult aim
	/// button.
	/// </summary>
	public void ResetCoverBtnAfterROA()
	{
		staticInGameUI.SetActive(true);
		staticCatapultButton.SetActive(false);
	}
}
