using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Leaderboard panel drawn with immediate-mode GUI calls. Start loads textures and styles, then
/// asks GCManager for the contest leaderboard and rank. Update waits for GCManager.leaderBoardReady
/// before building the rows. Draw shows nothing until those rows exist.
/// </summary>
public class GCContestLeaderBoard : ScriptableObject
{
	/// <summary>
	/// One leaderboard row. itemPos is fixed when the row is built, so scrolling moves the scroll
	/// view rather than the rows.
	/// </summary>
	private struct LBItem
	{
		public string itemName;

		public string itemScore;

		public string link;

		public Texture2D itemImage;

		public Rect itemPos;

		public bool locked;
	}

	private const float inertiaDuration = 0.5f;

	/// <summary>
	/// Draw shows Myrank, name and score in the header row above the list.
	/// </summary>
	public static string Myrank = "N/A";

	public static string score = "N/A";

	public static string name = "N/A";

	public static string Levelheighscore = "N/A";

	private static string key = string.Empty;

	/// <summary>
	/// Start calls SetRect, which replaces the starting values of panelRect, startPos, okRect and
	/// several others. logoRect and the three tab rectangles keep these values.
	/// </summary>
	public Rect panelRect = new Rect(119f, 390f, 562f, 640f);

	public Rect leaderButRect = new Rect(120f, 390f, 275f, 58f);

	public Rect achieveButRect = new Rect(395f, 390f, 275f, 58f);

	public Rect startPos = new Rect(120f, 260f, 550f, 110f);

	public Rect logoRect = new Rect(90f, 140f, 645f, 242f);

	public Rect gcPointRect = new Rect(100f, 155f, 250f, 50f);

	public Rect panelTemplate;

	public Rect tabsPanelRect = new Rect(120f, 460f, 555f, 75f);

	public Rect todayTabRect = new Rect(165f, 475f, 115f, 45f);

	public Rect weeklyTabRect = new Rect(345f, 475f, 115f, 45f);

	public Rect alltimeTabRect = new Rect(520f, 475f, 115f, 45f);

	public Rect okRect = new Rect(278f, 1040f, 212f, 68f);

	private float scrollVelocity;

	private float timeTouchPhaseEnded;

	private Vector2 scrollPosition;

	private Rect scrollRect;

	private bool readyToDisplay;

	private Texture2D loginBG;

	private Texture2D panel;

	private Texture2D leaderTabActive;

	private Texture2D achievTabActive;

	private Texture2D tabsPanel;

	private Texture2D textFrame;

	private GUIStyle buttonStyle;

	private GUIStyle emptyStyle;

	private GUIStyle scoreStyle;

	private GUIStyle okButton;

	private GUIStyle leaderButton;

	private GUIStyle achieveButton;

	private GUIStyle empty;

	/// <summary>
	/// _Y is the last touch height measured from the top of the screen. diff is the scroll step
	/// applied this frame.
	/// </summary>
	private float _Y;

	private float diff;

	/// <summary>
	/// _speed is the inertia speed after release, and acc is the capped step derived from it.
	/// _autoSlide marks that inertia is running.
	/// </summary>
	private float _speed;

	private float acc;

	private bool _autoSlide;

	public static bool isIngame;

	private WWW rank;

	private static string jSonTxt;

	private List<LBItem> itemList;

	private List<LBItem> allTime;

	private List<LBItem> weeklyList;

	private List<LBItem> monthlyList;

	/// <summary>
	/// cList is the list Draw iterates. Update points it at allTime once data arrives.
	/// </summary>
	private List<LBItem> cList;

	private List<LBItem> posList;

	public void Start()
	{
		panel = Resources.Load("Contest/Contest BG") as Texture2D;
		itemList = new List<LBItem>();
		allTime = new List<LBItem>();
		monthlyList = new List<LBItem>();
		weeklyList = new List<LBItem>();
		cList = new List<LBItem>();
		posList = new List<LBItem>();
		okButton = new GUIStyle();
		okButton.normal.background = Resources.Load("Contest/back button_N") as Texture2D;
		okButton.active.background = Resources.Load("Contest/back button_H") as Texture2D;
		okButton.hover.background = Resources.Load("Contest/back button_H") as Texture2D;
		leaderButton = new GUIStyle();
		leaderButton.normal.background = Resources.Load("GcLeader/Leaderboard_off") as Texture2D;
		leaderButton.active.background = Resources.Load("GcLeader/Leaderboard_on") as Texture2D;
		leaderButton.hover.background = Resources.Load("GcLeader/Leaderboard_on") as Texture2D;
		textFrame = Resources.Load("Contest/scroll") as Texture2D;
		emptyStyle = new GUIStyle();
		emptyStyle.alignment = TextAnchor.MiddleCenter;
		empty = new GUIStyle();
		empty.normal.textColor = Color.white;
		empty.active.textColor = Color.white;
		empty.alignment = TextAnchor.MiddleCenter;
		buttonStyle = new GUIStyle();
		buttonStyle.normal.textColor = Color.white;
		buttonStyle.alignment = TextAnchor.MiddleLeft;
		buttonStyle.fixedHeight = 40f;
		scoreStyle = new GUIStyle();
		scoreStyle.normal.textColor = Color.white;
		scoreStyle.alignment = TextAnchor.MiddleRight;
		scrollPosition = Vector2.zero;
		diff = 0f;
		_speed = 0f;
		acc = 0f;
		// startPos must be set before the rows are built, because SetLeaderList copies it as the
		// first row's position.
		SetRect();
		GCManager.MakeCall(GCManager.APICall.ContestLeaderBoard);
		GCManager.MakeCall(GCManager.APICall.GetContestRank1);
	}

	private void SetRect()
	{
		panelRect = new Rect(290f, 60f, 774f, 708f);
		leaderButRect = new Rect(290f, 80f, 350f, 58f);
		achieveButRect = new Rect(640f, 80f, 350f, 58f);
		startPos = new Rect(325f, 258f, 690f, 110f);
		gcPointRect = new Rect(5f, 80f, 250f, 50f);
		tabsPanelRect = new Rect(395f, 160f, 695f, 75f);
		okRect = new Rect(315f, 660f, 70f, 58f);
		scrollRect = new Rect(0f, 365f, 1300f, 280f);
	}

	/// <summary>
	/// Scroll runs first so touch input is handled every frame, even before data arrives.
	/// </summary>
	public void Update()
	{
		Scroll();
		if (GCManager.leaderBoardReady)
		{
			// The lists are recreated so a second ready signal replaces the rows instead of
			// appending to them. Clearing the flag makes the rebuild happen once per signal.
			allTime = new List<LBItem>();
			monthlyList = new List<LBItem>();
			weeklyList = new List<LBItem>();
			cList = new List<LBItem>();
			SetLeaderList(GCManager.alltimeList, allTime);
			cList = allTime;
			GCManager.leaderBoardReady = false;
			readyToDisplay = true;
			GCManager.loading = false;
		}
	}

	public void Draw()
	{
		if (readyToDisplay)
		{
			GCGUIExt.DrawTexture(panelRect, panel);
			buttonStyle.padding.left = 5;
			GCGUIExt.Label(new Rect(330f, 236f, 70f, 70f), Myrank, scoreStyle);
			GCGUIExt.Label(new Rect(300f, 236f, 400f, 70f), name, scoreStyle);
			GCGUIExt.Label(new Rect(760f, 236f, 200f, 70f), score, scoreStyle);
			// Content height is 60 per row while rows are spaced 55 apart. With 10 rows the
			// content is 600 high.
			scrollPosition = GUI.BeginScrollView(GCInfo.Converter(scrollRect), scrollPosition, GCInfo.Converter(new Rect(0f, 240f, 760f, cList.Count * 60)));
			for (int i = 0; i < cList.Count; i++)
			{
				LBItem currentItem = cList[i];
				buttonStyle.padding.left = GCInfo.ConverterWidth(300f);
				buttonStyle.normal.background = textFrame;
				GCGUIExt.Button(currentItem.itemPos, currentItem.itemName, buttonStyle);
				// The score rectangle is 25 higher than the frame and 50 narrower, so the
				// right-aligned score ends 50 inside the frame's right edge.
				Rect scorePos = new Rect(currentItem.itemPos.x, currentItem.itemPos.y - 25f, currentItem.itemPos.width - 50f, currentItem.itemPos.height);
				GCGUIExt.Label(scorePos, currentItem.itemScore, scoreStyle);
				Rect rankPos = new Rect(currentItem.itemPos.x - 570f, currentItem.itemPos.y - 25f, currentItem.itemPos.width - 50f, currentItem.itemPos.height);
				// The rank shown is the list index plus one, so ranks follow the order of the
				// source list.
				GCGUIExt.Label(rankPos, (i + 1).ToString(), scoreStyle);
			}
			GUI.EndScrollView();
			// isIngame picks where the back button leads. It is cleared afterwards, so the next
			// opening defaults to the contest page path.
			if (GCGUIExt.Button(okRect, " ", okButton))
			{
				if (isIngame)
				{
					GCManager.GoToPage(GCManager.PageName.None);
				}
				else
				{
					GCManager.ResetLeader();
					GCManager.GoToPage(GCManager.PageName.GSContestTC_Page);
				}
				isIngame = false;
			}
		}
	}

	/// <summary>
	/// Appends one row per source item, with positions stepping down by 55 from startPos. With
	/// startPos.y 258, rows sit at 258, 313, 368. Callers pass an empty list to avoid duplicate
	/// rows.
	/// </summary>
	private void SetLeaderList(List<GCManager.GameChangerItem> refList, List<LBItem> destList)
	{
		Rect rect = startPos;
		for (int i = 0; i < refList.Count; i++)
		{
			if (i < refList.Count)
			{
				LBItem item = new LBItem();
				item.itemName = refList[i].itemName;
				item.itemImage = refList[i].itemImage;
				item.itemPos = rect;
				item.itemScore = refList[i].itemScore;
				item.link = refList[i].link;
				rect.y += 55f;
				destList.Add(item);
			}
		}
	}

	/// <summary>
	/// Builds 25 placeholder rows into posList, spaced 115 apart, with scores 0, 100, … 2400.
	/// </summary>
	private void SetList()
	{
		Rect rect = startPos;
		for (int i = 0; i < 25; i++)
		{
			LBItem item = new LBItem();
			item.itemName = "null";
			item.itemImage = loginBG;
			item.itemPos = rect;
			item.itemScore = (i * 100).ToString();
			rect.y += 115f;
			posList.Add(item);
		}
	}

	/// <summary>
	/// Inertia step: acc is _speed divided by deltaTime times 100, capped at 25. _speed then
	/// shrinks by 0.8 each step. For example, a speed of 600 at 0.02 s gives 300, which is capped
	/// to 25, and the speed falls to 480.
	/// </summary>
	private void Scroll()
	{
		if (_autoSlide)
		{
			// deltaTime is zero while timeScale is 0. Restoring timeScale lets later frames divide
			// by a nonzero time.
			if (Time.deltaTime == 0f)
			{
				Time.timeScale = 1f;
			}
			acc = _speed / (Time.deltaTime * 100f);
			if (acc > 25f)
			{
				acc = 25f;
			}
			_speed *= 0.8f;
			// diff keeps the sign of the last drag, so inertia continues in the same direction.
			if (diff < 0f)
			{
				diff = -acc;
			}
			else
			{
				diff = acc;
			}
			// Once speed drops below 1, a second decay step runs in the same frame. If speed is
			// still below 1, inertia stops and the scroll step is zeroed.
			if (_speed < 1f)
			{
				acc = _speed / (Time.deltaTime * 100f);
				if (acc > 25f)
				{
					acc = 25f;
				}
				_speed *= 0.8f;
				if (diff < 0f)
				{
					diff = -acc;
				}
				else
				{
					diff = acc;
				}
				if (_speed < 1f)
				{
					_autoSlide = false;
					_speed = 0f;
					diff = 0f;
				}
			}
		}
		// Recomputed every frame so the touch test uses the current converted panel rectangle.
		panelTemplate = GCInfo.Converter(panelRect);
		foreach (Touch touch in Input.touches)
		{
			// Only touches inside the converted panel rectangle scroll the list. A drag that
			// leaves the panel stops it.
			if (panelTemplate.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
			{
				// Touch y is flipped because touch positions count from the bottom, while GUI
				// rectangles count from the top. A new touch cancels any running inertia.
				if (touch.phase == TouchPhase.Began)
				{
					_autoSlide = false;
					_Y = Screen.height - touch.position.y;
				}
				if (touch.phase == TouchPhase.Moved)
				{
					// diff is positive when the finger moves down. Subtracting it from
					// scrollPosition.y moves the content with the finger.
					diff = Screen.height - touch.position.y - _Y;
					_Y = Screen.height - touch.position.y;
				}
				else if (touch.phase == TouchPhase.Stationary)
				{
					diff = 0f;
				}
				else if (touch.phase == TouchPhase.Ended)
				{
					// Release speed is the last frame's drag distance divided by that frame's
					// time, so a 12 px move in a 0.02 s frame gives 600. Truncating to int means a
					// speed below 1 starts no inertia and stops the list.
					_speed = Mathf.Abs(diff) / Time.deltaTime;
					if ((int)_speed != 0)
					{
						_autoSlide = true;
					}
					else
					{
						diff = 0f;
					}
				}
			}
			else if (!_autoSlide)
			{
				diff = 0f;
			}
		}
		// This runs every frame, touch or not; diff is nonzero only while a drag moves or the
		// inertia runs.
		scrollPosition.y -= diff;
	}
}
