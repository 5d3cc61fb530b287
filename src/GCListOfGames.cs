/*
 * Shows a screen of up to three randomly chosen games from GCManager.gameList, each an image
 * button that opens its link, with the game's name underneath, plus a continue button. Start sets
 * the layout and requests the game list. Update waits for GCManager.listOfGamesDone, builds the
 * items once, then requests the user's details. Draw shows nothing until that build has run. It
 * then draws the background, the game buttons and continue, which calls
 * GCManager.showNotificationAdd or moves to the next scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class GCListOfGames : ScriptableObject
{
	private const float inertiaDuration = 0.5f;
	private Texture2D bgImage;
	private Texture2D GSPointsBG;
	private Texture2D panel;
	private Texture2D button;
	private Rect startPos;
	private Rect scrollEndRect;
	private Rect panelTemplate;
	private GUIStyle buttonStyle;
	private GUIStyle scrollStyle;
	private GUIStyle gcStyle;
	private GUIStyle skipButton;
	private Rect GSPointsRect = new Rect(90, 140, 645, 242);
	private Rect panelRect = new Rect(95, 400, 568, 623);
	private Rect scrollRect = new Rect(170, 460, 475, 550);
	private Rect gcPointRect = new Rect(100, 155, 250, 50);
	private Rect skipRect = new Rect(278, 1040, 212, 68);
	private GCJSONObjects jObject;
	private int ObjectsPerRow = 2;
	private List<GameItem> gameList;
	private float scrollVelocity;
	private float timeTouchPhaseEnded;
	private Vector2 scrollPosition;
	/// <summary>
	/// Set once the items are built; it both stops Update from rebuilding and lets Draw start.
	/// </summary>
	private bool _done;
	private float _Y;
	private float diff;
	private float _speed;
	private float acc;
	/// <summary>
	/// Height of the name label under each game button, also used for scrollEndRect.
	/// </summary>
	private float lableSize;
	private bool _autoSlide;
	
	public void Start()
	{
		button= (Resources.Load("GcGameList/Bg_lower") as Texture2D);
		startPos = new Rect(200f, 500f, 150f, 125f);
		gameList = new List<GameItem>();
		buttonStyle = new GUIStyle();
		scrollStyle = new GUIStyle();
		scrollPosition = new Vector2();
		diff = 0;
		_speed = 0;
		acc = 0;
		lableSize = 45f;
		SetRect();
		
		GCManager.MakeCall(GCManager.APICall.ShowGameList);
	}

	public void SetRect()
	{
		// Fixed layout values, with the continue button centred: its x is half of MAX_WIDTH minus
		// 107, which is half its 214 width.
		startPos = new Rect(260, 400, 150, 125);
		gcPointRect = new Rect(240, 150, 250, 50);
		GSPointsRect = new Rect(145,150,198,48);
		panelRect = new Rect(145,250,990,473);
		scrollRect = new Rect(220,330,1380,275);
		skipRect = new Rect((GCInfo.MAX_WIDTH/2f) - 107, 660, 214, 69);
		bgImage = (Resources.Load("GcGameList/bg") as Texture2D);
		gcStyle = new GUIStyle();
		gcStyle.normal.textColor = Color.black;
		gcStyle.alignment = TextAnchor.MiddleLeft;
		gcStyle.padding.left = 5;
		gcStyle.fontSize = 30;
	}
	
	public void Update()
	{
		// Runs once: after building the items it clears the loading flag and asks GCManager for
		// the user's details.
		if (GCManager.listOfGamesDone && _done==false)
		{
			SetList();
			GCManager.loading = false;
			GCManager.MakeCall(GCManager.APICall.RetrieveDetails);
			_done = true;
		}
	}
	
	public void Draw()
	{
		if (_done)
		{
			GCGUIExt.DrawTexture (new Rect (0, 0, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), bgImage);
			for (int i = 0; i < gameList.Count; i++)
			{
				GameItem currentItem = gameList[i];

				// Without an image the style keeps its previous background, which after the first
				// drawn item is the button texture set for the label below.
				if (currentItem.gameImage != null)
				{
					buttonStyle.normal.background = currentItem.gameImage;
				}

				buttonStyle.normal.textColor =  Color.black;
				buttonStyle.alignment = TextAnchor.UpperCenter;

				if(GCGUIExt.AspectButton(currentItem.itemPos, " ", buttonStyle, button))
				{
					Application.OpenURL(currentItem.gameLink);
				}
				Rect btnRect = GCGUIExt.GetAspectbuttonRect(currentItem.itemPos);
				buttonStyle.normal.background = button;
				buttonStyle.font = GCGUIExt.getRightFont(GCGUIExt.FontType.Small);
				buttonStyle.wordWrap = true;
				// The name sits directly under the button's on-screen rectangle, 5 units wider and
				// lableSize high, wrapping long names.
				GUI.Label (new Rect(btnRect.x,btnRect.y+btnRect.height,btnRect.width+5,lableSize), currentItem.gameName, buttonStyle);
			}

			if (GCGUIExt.Button(skipRect, " ", skipButton))
			{
				
				// Offline, continue goes straight to the next scene; online, it calls
				// showNotificationAdd once GCManager's notification check is done, and otherwise
				// also goes to the next scene.
				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					if(GCManager.notificationCheckDone){
						GCManager.showNotificationAdd();
					}
					else
					{
						GCManager.GoToPage(GCManager.PageName.NextScene);
					}
				}
				else
				{
					GCManager.GoToPage(GCManager.PageName.NextScene);
				}
			}
		}
	}

	private void SetList()
	{
		if (!GCInfo.portraitMode)
		{
			ObjectsPerRow = 3;
		}
		// Shuffling a list of indices gives a random pick without repeats. The loop below reads
		// at most the first three.
		List<int> numberOfApp = new List<int>();
		for (int i = 0; i <GCManager.gameList.Count; i++) {
			numberOfApp.Add(i);
		}
		GSUtil.Shuffle<int>(numberOfApp);
		// Items sit in one row at 85 percent of screen height, stepping 0.2 screen widths from a
		// start at 0.32: on a 1000-pixel-wide screen x is 520, 720 and 920.
		Rect itemPos = startPos;
		itemPos.x = 0.32f*Screen.width;
		itemPos.y = 0f;
		for (int i=0; i<3 && i<numberOfApp.Count; i++) {
			itemPos.x = itemPos.x+(0.2f*Screen.width);
			itemPos.y =0.85f*Screen.height;

			GameItem gItem = new GameItem();
			gItem.gameName = GCManager.gameList[numberOfApp[i]].itemName;
			// The link is read from the source item's itemScore field.
			gItem.gameLink = GCManager.gameList[numberOfApp [i]].itemScore;
			gItem.gameImage = GCManager.gameList[numberOfApp [i]].itemImage;
			gItem.itemPos = itemPos;
			gameList.Add(gItem);
			

		}

		// skipButton is created here rather than in Start; Draw waits for _done, which is set
		// after this runs, so it never draws the button before the style exists.
		scrollEndRect = new Rect(scrollRect.x, scrollRect.y - 10f, scrollRect.width - 45f, itemPos.y + lableSize);
		skipButton = new GUIStyle();
		skipButton.normal.background = Resources.Load("GcGameList/Continue_on") as Texture2D;
		skipButton.active.background = Resources.Load("GcGameList/Continue_off") as Texture2D;
		skipButton.hover.background = Resources.Load("GcGameList/Continue_off") as Texture2D;
		scrollStyle.normal.background = Resources.Load("GcGameList/Scrolling_bg") as Texture2D;
	}
	
	/// <summary>
	/// One game shown: name, image, link to open and button rectangle.
	/// </summary>
	struct GameItem
	{
		public string gameName;
		public Texture2D gameImage;
		public string gameLink;
		public Rect itemPos;
		public Rect namePos;
	}
}
