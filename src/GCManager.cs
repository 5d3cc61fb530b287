using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The community sign-in: the signed-in user's token, and the rows of the community leaderboards.
/// </summary>
public class GCManager : MonoBehaviour
{
	public static string gc_token = string.Empty;
	public static string _fbtoken = string.Empty;

	public class GameChangerItem
	{
		public string itemName;
		public string itemScore;
		public Texture2D itemImage;
		public string link;
	}
}
