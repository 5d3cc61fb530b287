using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The community sign-in, in the GSlogin scene. It shows one page at a time (the pages are ScriptableObjects with
/// Start, Update and Draw), makes the community server's calls and keeps their replies in the statics that the
/// pages read.
/// </summary>
public class GCManager : MonoBehaviour
{
	public enum PageName { Main_Page, Login_Page, ListOfGames_Page, GSProfile, GSContestTC_Page, NextScene, None }

	public enum APICall
	{
		LoginUser,
		RegisterUser,
		ResetPassword,
		ShowGameList,
		RetrieveDetails,
		GetUserDetail,
		LeaderAllTime,
		LeaderWeekly,
		LeaderMonthly,
		RewardList,
		ContestLeaderBoard,
		GetContestRank1,
		IsContestTimeExpired
	}

	public class GameChangerItem
	{
		public string itemName;
		public string itemScore;
		public Texture2D itemImage;
		public string link;
	}

	private const string API_URL = "http://203.0.113.10/GSCommonBoardDev/gcapi.php";

	public static string gc_token = string.Empty;
	public static string _fbtoken = string.Empty;
	public static string errorMsg = string.Empty;
	public static bool loading;
	public static bool singleSignOn;
	public static bool notificationCheckDone;
	public static bool loginAPIDone;
	public static bool resetAPIDone;
	public static bool registerAPIDone;
	public static bool listOfGamesDone;
	public static bool leaderBoardReady;
	public static float angle;
	public static List<GameChangerItem> gameList = new List<GameChangerItem>();
	public static List<GameChangerItem> alltimeList = new List<GameChangerItem>();
	public static List<GameChangerItem> weeklyList = new List<GameChangerItem>();
	public static List<GameChangerItem> monthlyList = new List<GameChangerItem>();
	public static List<GameChangerItem> rewardList = new List<GameChangerItem>();

	private static GCManager instance;
	private static PageName currentPage = PageName.Main_Page;
	private PageName shownPage = PageName.None;
	private ScriptableObject page;
	private System.Action pageUpdate;
	private System.Action pageDraw;
	private GUIStyle messageStyle;

	void Awake()
	{
		instance = this;
		currentPage = PageName.Main_Page;
		singleSignOn = GCUserDetails.GetInstance().isLoggedIn;
		messageStyle = new GUIStyle();
		messageStyle.alignment = TextAnchor.MiddleCenter;
		messageStyle.normal.textColor = Color.red;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public static void GoToPage(PageName pageName)
	{
		errorMsg = string.Empty;
		currentPage = pageName;
		if (pageName == PageName.NextScene)
		{
			customApplication.LoadLevel("MainMenu");
		}
	}

	/// <summary>
	/// Only the newest GCManager shows pages; one made to carry a call elsewhere keeps only its requests.
	/// </summary>
	void Update()
	{
		if (instance != this)
		{
			return;
		}
		angle = (angle + 360f * Time.deltaTime) % 360f;
		if (currentPage != shownPage)
		{
			ShowPage(currentPage);
		}
		if (pageUpdate != null)
		{
			pageUpdate();
		}
	}

	void OnGUI()
	{
		if (instance == this && pageDraw != null)
		{
			pageDraw();
		}
		if (page != null && errorMsg != string.Empty)
		{
			GCGUIExt.Label(new Rect(0f, GCInfo.MAX_HEIGHT - 60f, GCInfo.MAX_WIDTH, 40f), errorMsg, messageStyle);
		}
	}

	/// <summary>
	/// Creates the page and calls its Start once; None and NextScene show no page.
	/// </summary>
	private void ShowPage(PageName pageName)
	{
		shownPage = pageName;
		page = null;
		pageUpdate = null;
		pageDraw = null;
		switch (pageName)
		{
			case PageName.Main_Page:
				GCMainPage mainPage = ScriptableObject.CreateInstance<GCMainPage>();
				Use(mainPage, mainPage.Start, mainPage.Update, mainPage.Draw);
				break;
			case PageName.Login_Page:
				GCLoginPage loginPage = ScriptableObject.CreateInstance<GCLoginPage>();
				Use(loginPage, loginPage.Start, loginPage.Update, loginPage.Draw);
				break;
			case PageName.ListOfGames_Page:
				GCListOfGames gamesPage = ScriptableObject.CreateInstance<GCListOfGames>();
				Use(gamesPage, gamesPage.Start, gamesPage.Update, gamesPage.Draw);
				break;
			case PageName.GSProfile:
				GCLeaderBoard profilePage = ScriptableObject.CreateInstance<GCLeaderBoard>();
				Use(profilePage, profilePage.Start, profilePage.Update, profilePage.Draw);
				break;
			case PageName.GSContestTC_Page:
				GCContestLeaderBoard contestPage = ScriptableObject.CreateInstance<GCContestLeaderBoard>();
				Use(contestPage, contestPage.Start, contestPage.Update, contestPage.Draw);
				break;
		}
	}

	private void Use(ScriptableObject shown, System.Action start, System.Action update, System.Action draw)
	{
		start();
		page = shown;
		pageUpdate = update;
		pageDraw = draw;
	}

	/// <summary>
	/// Empties the leaderboard lists, so the next page asks for them again.
	/// </summary>
	public static void ResetLeader()
	{
		alltimeList.Clear();
		weeklyList.Clear();
		monthlyList.Clear();
		rewardList.Clear();
		leaderBoardReady = false;
	}

	/// <summary>
	/// The notice shown before leaving the pages; it leads on to the next scene.
	/// </summary>
	public static void showNotificationAdd()
	{
		externalIntergrations.showFullScreenAd();
		GoToPage(PageName.NextScene);
	}

	/// <summary>
	/// Facebook sign-in is a plain stand-in: it reports that it cannot sign in here.
	/// </summary>
	public static void FBLoginDo()
	{
		Debug.Log("[Facebook] login is not available");
		errorMsg = "Facebook login is not available";
	}

	/// <summary>
	/// Sends the call with its arguments and the user's token; the reply lands in the statics when it comes, and a
	/// register or reset call lowers its done flag until then.
	/// Without a GCManager in the scene, one is made to carry the request.
	/// </summary>
	public static void MakeCall(APICall call, string[] args = null)
	{
		if (instance == null)
		{
			GameObject carrier = new GameObject("GCManager");
			DontDestroyOnLoad(carrier);
			carrier.AddComponent<GCManager>().shownPage = currentPage = PageName.None;
		}
		errorMsg = string.Empty;
		registerAPIDone &= call != APICall.RegisterUser;
		resetAPIDone &= call != APICall.ResetPassword;
		instance.StartCoroutine(instance.Call(call, args ?? new string[0]));
	}

	private IEnumerator Call(APICall call, string[] args)
	{
		WWWForm form = new WWWForm();
		form.AddField("call", call.ToString());
		form.AddField("token", gc_token);
		for (int i = 0; i < args.Length; i++)
		{
			form.AddField("a" + i, args[i] ?? string.Empty);
		}
		WWW www = new WWW(API_URL, form);
		yield return www;

		GCJSONObjects reply = new GCJSONObjects(www.error == null ? www.text : string.Empty);
		bool ok = reply.type == GCJSONObjects.Type.OBJECT && Text(reply, "status") == "ok";
		errorMsg = www.error != null ? "Could not reach the server" : Text(reply, "message");
		switch (call)
		{
			case APICall.LoginUser:
				if (ok)
				{
					gc_token = Text(reply, "token");
					ReadUser(reply);
					GCUserDetails.GetInstance().isLoggedIn = true;
				}
				loginAPIDone = true;
				break;
			case APICall.RegisterUser:
				registerAPIDone = true;
				break;
			case APICall.ResetPassword:
				resetAPIDone = true;
				break;
			case APICall.ShowGameList:
				gameList = Items(reply);
				listOfGamesDone = true;
				break;
			case APICall.RetrieveDetails:
			case APICall.GetUserDetail:
				if (ok)
				{
					ReadUser(reply);
				}
				notificationCheckDone = true;
				break;
			case APICall.LeaderAllTime:
			case APICall.ContestLeaderBoard:
				alltimeList = Items(reply);
				leaderBoardReady = true;
				break;
			case APICall.LeaderWeekly:
				weeklyList = Items(reply);
				leaderBoardReady = true;
				break;
			case APICall.LeaderMonthly:
				monthlyList = Items(reply);
				leaderBoardReady = true;
				break;
			case APICall.RewardList:
				rewardList = Items(reply);
				leaderBoardReady = true;
				break;
			case APICall.GetContestRank1:
				if (ok)
				{
					GCContestLeaderBoard.Myrank = Text(reply, "RANK");
					GCContestLeaderBoard.name = Text(reply, "NAME");
					GCContestLeaderBoard.score = Text(reply, "SCORE");
				}
				break;
		}
		loading = false;
	}

	private static void ReadUser(GCJSONObjects reply)
	{
		GCUserDetails user = GCUserDetails.GetInstance();
		user.name = Text(reply, "name");
		user.gcLoginName = Text(reply, "login");
		GCJSONObjects points = reply.GetField("points");
		user.gcPoints = points == null ? 0 : (int)points.n;
	}

	private static string Text(GCJSONObjects reply, string field)
	{
		GCJSONObjects value = reply.GetField(field);
		if (value == null)
		{
			return string.Empty;
		}
		return value.type == GCJSONObjects.Type.NUMBER ? value.n.ToString() : value.str;
	}

	/// <summary>
	/// The reply's "items": name, score and link of each, with a blank image.
	/// </summary>
	private static List<GameChangerItem> Items(GCJSONObjects reply)
	{
		List<GameChangerItem> items = new List<GameChangerItem>();
		GCJSONObjects list = reply.GetField("items");
		if (list == null)
		{
			return items;
		}
		foreach (GCJSONObjects entry in list.list)
		{
			GameChangerItem item = new GameChangerItem();
			item.itemName = Text(entry, "name");
			item.itemScore = Text(entry, "score");
			item.link = Text(entry, "link");
			item.itemImage = Resources.Load("GcGameList/gameIcon") as Texture2D;
			items.Add(item);
		}
		return items;
	}
}
