using UnityEngine;

/// <summary>
/// The level's scorecard, on the HUD object. Its static fades move an alpha towards 1 or 0 (exactly) and
/// draw the GUI with it; ResetAlpha gives the GUI its full colour back.
/// </summary>
public class ScorecardScreen : MonoBehaviour
{
	private const float SemiTransparentAlpha = 0.75f;

	public static bool FadeIn(ref float alpha, float speed = 1f, bool scaledTime = true)
	{
		return Fade(ref alpha, 1f, speed, scaledTime);
	}

	public static bool FadeOut(ref float alpha, float speed = 1f)
	{
		return Fade(ref alpha, 0f, speed, true);
	}

	public static bool FadeInSemiTransparent(ref float alpha)
	{
		return Fade(ref alpha, SemiTransparentAlpha, 1f, true);
	}

	private static bool Fade(ref float alpha, float target, float speed, bool scaledTime)
	{
		float step = (scaledTime ? Time.deltaTime : Time.unscaledDeltaTime) * speed;
		alpha = Mathf.MoveTowards(alpha, target, step);
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;
		return alpha == target;
	}

	public static void ResetAlpha()
	{
		Color color = GUI.color;
		color.a = 1f;
		GUI.color = color;
	}

	/// <summary>
	/// Treats rect.x and rect.y as the centre, and every value as a fraction of the screen.
	/// </summary>
	public static Rect ConvertRectToScreenSpace(Rect rect)
	{
		float width = rect.width * Screen.width;
		float height = rect.height * Screen.height;
		return new Rect(rect.x * Screen.width - width / 2f, rect.y * Screen.height - height / 2f, width, height);
	}
}
