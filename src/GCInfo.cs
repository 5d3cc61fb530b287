using UnityEngine;

/// <summary>
/// The community pages' layout and flow settings. Their rects are drawn on a MAX_WIDTH x MAX_HEIGHT reference screen,
/// which the converters scale to the real one.
/// </summary>
public static class GCInfo
{
	public enum PageToShow { Leader, Reward }

	public const float MAX_WIDTH = 1280f;
	public const float MAX_HEIGHT = 800f;

	public static bool portraitMode = false;
	public static PageToShow leaderTab = PageToShow.Leader;
	public static bool _isUserClickedprofile;
	public static bool _isUserClickedContest;
	public static bool _isLoggedInForContest;

	public static Rect Converter(Rect rect)
	{
		return new Rect(ConverterWidth(rect.x), ConverterHeight(rect.y), ConverterWidth(rect.width), ConverterHeight(rect.height));
	}

	public static int ConverterWidth(float width)
	{
		return (int)(width * Screen.width / MAX_WIDTH);
	}

	public static int ConverterHeight(float height)
	{
		return (int)(height * Screen.height / MAX_HEIGHT);
	}
}
