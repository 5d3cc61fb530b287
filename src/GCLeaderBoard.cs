/*
 * Shows a screen with two tabs: a leaderboard with monthly, weekly and all-time views, and a
 * reward list whose rows open links. Start loads textures and styles, lays out the rectangles for
 * the current orientation and asks GCManager for the first list. Update drives touch scrolling
 * every frame. Once GCManager.leaderBoardReady is set, it copies all of GCManager's lists into
 * local rows and clears the flag. Draw renders nothing until that first copy has happened. After
 * that it draws the active list in a scroll view and handles the tab, period and OK buttons, some
 * of which request more data from GCManager.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode()]
public class GCLeaderBoard : ScriptableObject
{
	private const float inertiaDuration = 0.5f;
	/// <summary>
	/// Panel area in screen coordinates, recomputed from panelRect on every Scroll call; only
	/// touches inside it drag the list.
	/// </summary>
	public Rect panelTemplate;
	private float scrollVelocity;
	private float timeTouchPhaseEnded;
	private Vector2 scrollPosition;
	/// <summary>
	/// Which top tab is shown; before Start assigns it, its value is the enum default, leaderBoard.
	/// </summary>
	private State currentTab;
	private Rect scrollRect;
	/// <summary>
	/// Stays false until Update has copied data from GCManager once; Draw draws nothing before
	/// that.
	/// </summary>
	private bool readyToDisplay;
	private Texture2D bgImage;
	private Texture2D logo;
	private Texture2D textFrame;
	private Texture2D loginBG;
	private Texture2D panel;
	private Texture2D leaderTabActive;
	private Texture2D achievTabActive;
	private Texture2D tabsPanel;
	private GUIStyle buttonStyle;
	private GUIStyle redStyle;
	private GUIStyle emptyStyle;
	private GUIStyle scoreStyle;
	private GUIStyle okButton;
	private GUIStyle leaderButton;
	private GUIStyle achieveButton;
	private GUIStyle empty;
	/// <summary>
	/// Layout rectangles; SetRect overwrites each of them in Start, so these initial values are
	/// replaced before any drawing.
	/// </summary>
	public Rect panelRect = new Rect(119f, 390f, 562f, 640f);
	public Rect leaderButRect = new Rect(120f, 390f, 275f, 58f);
	public Rect achieveButRect = new Rect(395f, 390f, 275f, 58f);
	public Rect startPos = new Rect(120f, 230f, 550f, 110f);
	public Rect logoRect = new Rect(90f, 140f, 645f, 242f);
	public Rect gcPointRect = new Rect(100f, 155f, 250f, 50f);
	public Rect tabsPanelRect = new Rect(120f, 460f, 555f, 75f);
	public Rect todayTabRect = new Rect(165f, 475f, 115f, 45f);
	public Rect weeklyTabRect = new Rect(345f, 475f, 115f, 45f);
	public Rect alltimeTabRect = new Rect(520f, 475f, 115f, 45f);
	public Rect okRect = new Rect(278f, 1040f, 212f, 68f);
	/// <summary>
	/// Touch-scroll state: _Y is the last touch height in GUI coordinates (origin at top), diff the
	/// distance scrolled this frame, _speed the release speed that decays during the inertial
	/// slide, acc the per-frame step derived from it, and _autoSlide whether that slide is running.
	/// </summary>
	private float _Y;
	private float diff;
	private float _speed;
	private float acc;
	private bool _autoSlide;
	/// <summary>
	/// Period shown on the leaderboard tab; Start switches it to AllTime when the screen opens on
	/// the leaderboard.
	/// </summary>
	private LeaderType _leaderType = LeaderType.Week;
	/// <summary>
	/// Rows per source: itemList for rewards, one list per leaderboard period, cList pointing at
	/// whichever period list is displayed, and posList holding placeholder rows used only to
	/// measure scroll content height.
	/// </summary>
	private List<LBItem> itemList;
	private List<LBItem> allTime;
	private List<LBItem> weeklyList;
	private List<LBItem> monthlyList;
	private List<LBItem> cList;
	private List<LBItem> posList;

	/// <summary>
	/// Must run before Update and Draw, since it creates every list and style they use.
	/// </summary>
	public void  Start()
	{
		bgImage = (Resources.Load("GcLogin/BG") as Texture2D);
		logo = (Resources.Load("GcLogin/GC_logo") as Texture2D);
		textFrame = (Resources.Load("GcLeader/Box_outline") as Texture2D);
		panel = (Resources.Load("GcLeader/Achievement_LB_BG") as Texture2D);
		loginBG = (Resources.Load("GcLogin/Text_BG") as Texture2D);
		leaderTabActive = (Resources.Load("GcLeader/Leaderboard_on") as Texture2D);
		achievTabActive = (Resources.Load("GcLeader/Achievement_on") as Texture2D);
		tabsPanel = (Resources.Load("GcLeader/Monthly_BG") as Texture2D);
		itemList = new List<LBItem>();
		allTime = new List<LBItem>();
		monthlyList = new List<LBItem>();
		weeklyList = new List<LBItem>();
		cList = new List<LBItem>();
		posList = new List<LBItem>();

		// Each button style shows its off texture normally and its on texture when pressed or
		// hovered.
		okButton = new GUIStyle();
		okButton.normal.background = Resources.Load("GcLogin/ok_off") as Texture2D;
		okButton.active.background = Resources.Load("GcLogin/ok_on") as Texture2D;
		okButton.hover.background = Resources.Load("GcLogin/ok_on") as Texture2D;

		leaderButton = new GUIStyle();
		leaderButton.normal.background = Resources.Load("GcLeader/Leaderboard_off") as Texture2D;
		leaderButton.active.background = Resources.Load("GcLeader/Leaderboard_on") as Texture2D;
		leaderButton.hover.background = Resources.Load("GcLeader/Leaderboard_on") as Texture2D;

		achieveButton = new GUIStyle();
		achieveButton.normal.background = Resources.Load("GcLeader/Reward_off") as Texture2D;
		achieveButton.active.background = Resources.Load("GcLeader/Reward_on") as Texture2D;
		achieveButton.hover.background = Resources.Load("GcLeader/Reward_on") as Texture2D;

		// redStyle is drawn over the selected period tab to mark it.
		redStyle = new GUIStyle();
		redStyle.normal.background = Resources.Load("GcLeader/Thisweek_btn") as Texture2D;
		redStyle.normal.textColor = Color.white;
		redStyle.alignment = TextAnchor.MiddleCenter;

		emptyStyle = new GUIStyle();
		emptyStyle.alignment = TextAnchor.MiddleCenter;

		empty = new GUIStyle();
		empty.normal.textColor = Color.white;
		empty.active.textColor = Color.white;
		empty.alignment = TextAnchor.MiddleCenter;

		buttonStyle = new GUIStyle();
		buttonStyle.normal.textColor = Color.white;
		buttonStyle.alignment = TextAnchor.MiddleLeft;

		scoreStyle = new GUIStyle();
		scoreStyle.normal.textColor = Color.white;
		scoreStyle.alignment = TextAnchor.MiddleRight;

		scrollPosition = new Vector2();
		diff = 0;
		_speed = 0;
		acc = 0;

		// SetRect runs before currentTab is assigned, so it sees the default leaderBoard and picks
		// the leaderboard scroll area; the reward branch below therefore sets scrollRect itself.
		SetRect();
		// Only the first list is requested here; the others are fetched when the user switches
		// period or tab.
		if (GCInfo.leaderTab==GCInfo.PageToShow.Leader)
		{
			GCManager.MakeCall(GCManager.APICall.LeaderAllTime);
			_leaderType = LeaderType.AllTime;
			currentTab = State.leaderBoard;
		}
		else
		{
			GCManager.MakeCall(GCManager.APICall.RewardList);
			currentTab = State.achievementList;
			if (GCInfo.portraitMode)
			{
				scrollRect = new Rect(0, 450, 900, 580);
			}
			else
			{
				scrollRect = new Rect(0, 120, 1300, 580);
			}
		}
	}
	
	/// <summary>
	/// Picks portrait or landscape positions for every layout rectangle and the scroll area for the
	/// current tab; in landscape it also loads a different background and gives the logo a
	/// zero-size rectangle.
	/// </summary>
	private void SetRect()
	{
		if (GCInfo.portraitMode)
		{
			panelRect = new Rect(119f, 390f, 562f, 640f);
			leaderButRect = new Rect(120f, 390f, 275f, 58f);
			achieveButRect = new Rect(395f, 390f, 275f, 58f);
			startPos = new Rect(120, 120, 550, 110);
			logoRect = new Rect(90f, 140f, 645f, 242f);
			gcPointRect = new Rect(100f, 155f, 250f, 50f);
			tabsPanelRect = new Rect(120f, 460f, 555f, 75f);
			todayTabRect = new Rect(119f, 475f, 185f, 45f);
			weeklyTabRect = new Rect(305f, 475f, 185f, 45f);
			alltimeTabRect = new Rect(490f, 475f, 185f, 45f);
			okRect = new Rect(278f, 1040f, 212f, 68f);
			// The leaderboard scroll area starts lower than the reward one to leave room for the
			// period tabs above it (portrait tabs end at 475 + 45 = 520, the area starts at 535).
			if (currentTab == State.leaderBoard)
			{
				scrollRect = new Rect(0, 535, 900, 480);
			}
			else
			{
				scrollRect = new Rect(0, 450, 900, 580);
			}
		}
		else
		{
			panelRect = new Rect(290f, 80f, 700f, 640f);
			leaderButRect = new Rect(290f, 80f, 350f, 58f);
			achieveButRect = new Rect(640f, 80f, 350f, 58f);
			startPos = new Rect(295f, 140f, 690f, 110f);
			logoRect = new Rect(0f, 0, 0f, 0f);
			gcPointRect = new Rect(5f, 80f, 250f, 50f);
			tabsPanelRect = new Rect(295f, 160f, 695f, 75f);
			todayTabRect = new Rect(290f, 175f, 232f, 45f);
			weeklyTabRect = new Rect(523f, 175f, 232f, 45f);
			alltimeTabRect = new Rect(756f, 175f, 232f, 45f);
			okRect = new Rect(1021f, 706f, 171f, 72f);
			if (currentTab == State.leaderBoard)
			{
				scrollRect = new Rect(0, 230, 1300, 460);
			}
			else
			{
				scrollRect = new Rect(0, 120, 1300, 580);
			}
			bgImage = (Resources.Load("GcLogin/BGLS") as Texture2D);
		}
	}
	
	/// <summary>
	/// Scroll runs every frame; the copy from GCManager runs once per completed request, because
	/// the flag is cleared afterwards.
	/// </summary>
	public void Update()
	{
		Scroll();
		if (GCManager.leaderBoardReady)
		{
			// Every local list is replaced rather than appended to, and the view returns to the
			// top, so each response rebuilds all periods and the reward list at once.
			allTime = new List<LBItem>();
			monthlyList = new List<LBItem>();
			weeklyList = new List<LBItem>();
			cList = new List<LBItem>();
			itemList = new List<LBItem>();
			scrollPosition.y = 0;
			// SetList appends 25 placeholder rows laid out from startPos like the real rows, so
			// posList[i] has the same rectangle as row i of any list for i up to 24.
			SetList();
			SetLeaderList(GCManager.alltimeList, allTime);
			SetLeaderList(GCManager.weeklyList, weeklyList);
			SetLeaderList(GCManager.monthlyList, monthlyList);
			SetLeaderList(GCManager.rewardList, itemList);
			// Keeps the period the user last chose, so a refresh shows the same view.
			if (_leaderType == LeaderType.Monthly)
			{
				cList = monthlyList;
			}
			else if (_leaderType == LeaderType.AllTime)
			{
				cList = allTime;
			}
			else
			{
				cList = weeklyList;
			}
			GCManager.leaderBoardReady = false;
			readyToDisplay = true;
			GCManager.loading = false;
		}
	}
	
	/// <summary>
	/// Immediate-mode drawing: every widget is drawn and tested for clicks on each call, so a
	/// click's state change shows on the next call.
	/// </summary>
	public void Draw()
	{
		if (readyToDisplay)
		{
			GCGUIExt.DrawTexture(new Rect(0, 0, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), bgImage);
			GCGUIExt.DrawTexture(logoRect, logo);
			GCGUIExt.DrawTexture(panelRect, panel);
			// buttonStyle is shared with the rows below, which widen its left padding, so it is
			// set back to 5 for the points label on each call.
			buttonStyle.padding.left = 5;
			GCGUIExt.Label(gcPointRect, "GS: " + GCUserDetails.GetInstance().gcPoints, buttonStyle);
			if (currentTab == State.leaderBoard && cList.Count > 0)
			{
				// Content height is the bottom of the placeholder row at the last row's index:
				// with the portrait startPos y of 120 and rows 115 apart, three rows give 120 + 2
				// × 115 + 110 = 460.
				scrollPosition = GUI.BeginScrollView(GCInfo.Converter(scrollRect), scrollPosition, GCInfo.Converter(new Rect(0, 100f, 760f, posList[cList.Count - 1].itemPos.y + posList[cList.Count - 1].itemPos.height)));
				// The two top-tab images are chosen here and in the reward branch, so they only
				// change while the active list has rows; otherwise the last chosen images stay.
				leaderTabActive = leaderButton.active.background;
				achievTabActive = achieveButton.normal.background;
				for (int i = 0; i < cList.Count; i++)
				{
					LBItem currentItem = cList[i];
					buttonStyle.padding.left = GCInfo.ConverterWidth(100);
					buttonStyle.normal.background = textFrame;

					GCGUIExt.Button(currentItem.itemPos, currentItem.itemName, buttonStyle);
					// The score is right-aligned in a rectangle 50 units narrower than the row,
					// keeping it off the right edge; the image sits 20 units in from the row's
					// top-left corner.
					Rect LBTextPos = new Rect(currentItem.itemPos.x, currentItem.itemPos.y, currentItem.itemPos.width - 50, currentItem.itemPos.height);
					GCGUIExt.Label(LBTextPos, currentItem.itemScore, scoreStyle);
					Rect LBImagePos = new Rect(currentItem.itemPos.x + 20, currentItem.itemPos.y + 20, 70, 70);

					if (currentItem.itemImage != null)
						GCGUIExt.DrawTextureAspect(LBImagePos, currentItem.itemImage);
				}
				GUI.EndScrollView();
			}
			else if (currentTab == State.achievementList && GCManager.rewardList.Count > 0)
			{
				// The reward view is sized from GCManager.rewardList, so it is drawn only when that
				// list is non-empty.
				scrollPosition = GUI.BeginScrollView(GCInfo.Converter(scrollRect), scrollPosition, GCInfo.Converter(new Rect(0, 100f, 760f, posList[GCManager.rewardList.Count - 1].itemPos.y + posList[GCManager.rewardList.Count - 1].itemPos.height)));
				leaderTabActive = leaderButton.normal.background;
				achievTabActive = achieveButton.active.background;
				for (int i = 0; i < itemList.Count; i++)
				{
					LBItem currentItem = itemList[i];
					// Entries whose name is the literal text "null", the name SetList gives its
					// placeholders, are left out; every other entry opens its link when pressed.
					if (currentItem.itemName != "null")
					{
						buttonStyle.normal.background = textFrame;
						buttonStyle.padding.left = GCInfo.ConverterWidth(100);
						if (GCGUIExt.Button(currentItem.itemPos, currentItem.itemName, buttonStyle))
						{
							Application.OpenURL(currentItem.link);
						}
						Rect LBTextPos = new Rect(currentItem.itemPos.x, currentItem.itemPos.y, currentItem.itemPos.width - 50, currentItem.itemPos.height);
						GCGUIExt.Label(LBTextPos, currentItem.itemScore, scoreStyle);
						Rect LBImagePos = new Rect(currentItem.itemPos.x + 20, currentItem.itemPos.y + 15, 70, 70);
						if (currentItem.itemImage != null)
							GCGUIExt.DrawTextureAspect(LBImagePos, currentItem.itemImage);
					}
				}
				GUI.EndScrollView();
			}

			// Each period tab is first drawn as a plain button to catch clicks, then the chosen
			// one is drawn again on top in redStyle as a highlight.
			if (currentTab == State.leaderBoard)
			{
				if (GCGUIExt.ButtonSmall(todayTabRect, "MONTHLY", empty))
				{
					// A period with no rows yet is requested from GCManager and appears when
					// Update next copies data; otherwise the cached rows are shown at once.
					// Choosing the already-shown period while it has no rows just shows that empty
					// list.
					if (_leaderType != LeaderType.Monthly && monthlyList.Count == 0)
					{
						GCManager.MakeCall(GCManager.APICall.LeaderMonthly);
						_leaderType = LeaderType.Monthly;
					}
					else
					{
						cList = monthlyList;
						_leaderType = LeaderType.Monthly;
					}
				}
				else if (GCGUIExt.ButtonSmall(weeklyTabRect, "WEEKLY", empty))
				{
					if (_leaderType != LeaderType.Week && weeklyList.Count == 0)
					{
						GCManager.MakeCall(GCManager.APICall.LeaderWeekly);
						_leaderType = LeaderType.Week;
					}
					else
					{
						_leaderType = LeaderType.Week;
						cList = weeklyList;
					}
				}
				else if (GCGUIExt.ButtonSmall(alltimeTabRect, "ALL TIME", empty))
				{
					if (_leaderType != LeaderType.AllTime && allTime.Count == 0)
					{
						GCManager.MakeCall(GCManager.APICall.LeaderAllTime);
						_leaderType = LeaderType.AllTime;
					}
					else
					{
						_leaderType = LeaderType.AllTime;
						cList = allTime;
					}
				}
				if (_leaderType == LeaderType.Monthly)
				{
					GCGUIExt.ButtonSmall(todayTabRect, "MONTHLY", redStyle);
				}
				else if (_leaderType == LeaderType.Week)
				{
					GCGUIExt.ButtonSmall(weeklyTabRect, "WEEKLY", redStyle);
				}
				else if (_leaderType == LeaderType.AllTime)
				{
					GCGUIExt.ButtonSmall(alltimeTabRect, "ALL TIME", redStyle);
				}
			}

			// The top tab buttons are invisible click areas; their images are drawn over them
			// afterwards from leaderTabActive and achievTabActive.
			if (GCGUIExt.Button(leaderButRect, " ", empty))
			{
				if (currentTab != State.leaderBoard)
				{
					// Switching to the leaderboard always opens the weekly view and fetches it
					// only when nothing is cached. Clearing leaderBoardReady first stops Update
					// from copying until the flag is set again.
					_leaderType = LeaderType.Week;
					if (weeklyList.Count == 0)
					{
						GCManager.leaderBoardReady = false;
						GCManager.MakeCall(GCManager.APICall.LeaderWeekly);
					}
					else
					{
						cList = weeklyList;
					}
				}
				currentTab = State.leaderBoard;
				if (GCInfo.portraitMode)
				{
					scrollRect = new Rect(0, 535, 900, 480);
				}
				else
				{
					scrollRect = new Rect(0, 230, 1300, 460);
				}
			}
			if (GCGUIExt.Button(achieveButRect, " ", empty))
			{
				if (currentTab != State.achievementList)
				{
					// The reward list is requested only when no rewards are cached; otherwise the
					// stored rows are shown.
					if (itemList.Count == 0)
					{
						GCManager.MakeCall(GCManager.APICall.RewardList);
					}
				}
				currentTab = State.achievementList;
				if (GCInfo.portraitMode)
				{
					scrollRect = new Rect(0, 450, 900, 580);
				}
				else
				{
					scrollRect = new Rect(0, 120, 1300, 580);
				}
			}
			GCGUIExt.DrawTexture(leaderButRect, leaderTabActive);
			GCGUIExt.DrawTexture(achieveButRect, achievTabActive);
			// OK resets GCManager's leaderboard data and moves on to the next scene.
			if (GCGUIExt.Button(okRect," ",okButton))
			{
				GCManager.ResetLeader();
				GCManager.GoToPage(GCManager.PageName.NextScene);
			}
		}
	}
	
	/// <summary>
	/// Appends one row per source item, copying its fields and stacking rows 115 units apart from
	/// startPos; rows are 110 high, which leaves a 5-unit gap. An empty source adds nothing.
	/// </summary>
	void SetLeaderList(List<GCManager.GameChangerItem> refList, List<LBItem> destList)
	{
		Rect itemRect = startPos;
		for (int i = 0; i < refList.Count; i++)
		{
			if (i < refList.Count)
			{
				LBItem lItem = new LBItem();
				lItem.itemName = refList[i].itemName;
				lItem.itemImage = refList[i].itemImage;
				lItem.itemPos = itemRect;
				lItem.itemScore = refList[i].itemScore;
				lItem.link = refList[i].link;
				itemRect.y += 115;
				destList.Add(lItem);
			}
		}
	}
	
	/// <summary>
	/// Builds the placeholder rows Draw uses to size the scroll content: 25 rows on the same
	/// 115-unit grid, named "null", with loginBG as image and scores 0, 100 and so on up to 2400.
	/// </summary>
	void SetList()
	{
		Rect itemRect = startPos;
		for (int i = 0; i < 25; i++)
		{
			LBItem lItem = new LBItem();
			lItem.itemName = "null";
			lItem.itemImage = loginBG;
			lItem.itemPos = itemRect;
			lItem.itemScore = (i * 100).ToString();
			itemRect.y += 115;
			posList.Add(lItem);
		}
	}
	
	/// <summary>
	/// Turns touch drags inside the panel into changes of scrollPosition.y, then continues a
	/// released drag as a decaying slide.
	/// </summary>
	private void Scroll()
	{
		if (_autoSlide)
		{
			if (Time.deltaTime == 0)
			{
				Time.timeScale = 1;
			}
			// Each frame the slide moves acc units in the direction of the last drag. acc is the
			// speed divided by deltaTime × 100, capped at 25, and the speed then shrinks by a
			// fifth. At 60 fps, a release at 600 px/s gives 600 / 1.67 ≈ 360, which is capped to
			// 25.
			acc = _speed / (Time.deltaTime * 100f);
			if (acc > 25)
				acc = 25;
			_speed *= 0.8f;
			if (diff < 0)
				diff = -acc;
			else
				diff = acc;
			// Once the speed drops below 1, one more decay step runs and leaves it still below 1,
			// so the slide stops in that same frame with diff zeroed.
			if (_speed < 1)
			{
				acc = _speed / (Time.deltaTime * 100f);
				if (acc > 25)
					acc = 25;
				_speed *= 0.8f;
				if (diff < 0)
					diff = -acc;
				else
					diff = acc;
				if (_speed < 1)
				{
					_autoSlide = false;
					_speed = 0;
					diff = 0;
				}
			}
		}
		
		panelTemplate = GCInfo.Converter(panelRect);
		
		foreach (Touch touch in Input.touches)
		{
			// Touch y is flipped with Screen.height because touch positions count from the bottom
			// of the screen while GUI rectangles count from the top.
			if (panelTemplate.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
			{
				if (touch.phase == TouchPhase.Began)
				{
					_autoSlide = false;
					_Y = Screen.height - touch.position.y;
				}
				if (touch.phase == TouchPhase.Moved)
				{
					// Dragging down gives a positive diff, which lowers scrollPosition.y below, so
					// the content follows the finger.
					diff = Screen.height - touch.position.y - _Y;
					_Y = Screen.height - touch.position.y;
				}
				else if (touch.phase == TouchPhase.Stationary)
				{
					diff = 0;
				}
				else if (touch.phase == TouchPhase.Ended)
				{
					// Release speed in pixels per second comes from the last frame's drag
					// distance. Any speed that truncates to a nonzero integer starts the inertial
					// slide; a slower release stops the list.
					_speed = Mathf.Abs(diff) / Time.deltaTime;
					if ((int)_speed != 0)
					{
						_autoSlide = true;
					}
					else
					{
						diff = 0;
					}
				}
			}
			else if (!_autoSlide)
			{
				diff = 0;
			}
		}
		// Applied every frame, so during a slide the decaying diff keeps moving the view.
		scrollPosition.y -= diff;
		
	}
	
	/// <summary>
	/// One drawn row: display name, score text, link opened from the reward list, image and its
	/// rectangle.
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

	private enum LeaderType
	{
		Monthly,
		Week,
		AllTime
	}

	private enum State
	{
		leaderBoard,
		achievementList
	}
}
