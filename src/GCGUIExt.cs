using UnityEngine;

/// <summary>
/// The community pages' drawing calls: each takes a rect on GCInfo's reference screen and draws it scaled to the
/// real one.
/// </summary>
public static class GCGUIExt
{
	public enum FontType { Small, Medium, Large }

	public static void DrawTexture(Rect rect, Texture2D texture)
	{
		if (texture != null)
		{
			GUI.DrawTexture(GCInfo.Converter(rect), texture);
		}
	}

	/// <summary>
	/// Draws the texture at its own aspect, fitted and centred in the rect.
	/// </summary>
	public static void DrawTextureAspect(Rect rect, Texture2D texture)
	{
		GUI.DrawTexture(GCInfo.Converter(rect), texture, ScaleMode.ScaleToFit);
	}

	public static bool Button(Rect rect, string text, GUIStyle style)
	{
		return GUI.Button(GCInfo.Converter(rect), text, style);
	}

	public static bool Button(Rect rect, string text, GUIStyle style, int fontSize)
	{
		style.fontSize = GCInfo.ConverterHeight(fontSize);
		return Button(rect, text, style);
	}

	/// <summary>
	/// A button with small text, as the tab buttons are.
	/// </summary>
	public static bool ButtonSmall(Rect rect, string text, GUIStyle style)
	{
		style.font = getRightFont(FontType.Small);
		return Button(rect, text, style, 24);
	}

	public static void Label(Rect rect, string text, GUIStyle style)
	{
		GUI.Label(GCInfo.Converter(rect), text, style);
	}

	public static void Label(Rect rect, string text, GUIStyle style, int fontSize)
	{
		style.fontSize = GCInfo.ConverterHeight(fontSize);
		Label(rect, text, style);
	}

	/// <summary>
	/// A text field with its label drawn in it while the text is empty.
	/// </summary>
	public static string TextAreaLabled(Rect rect, string text, string label, GUIStyle style)
	{
		if (string.IsNullOrEmpty(text))
		{
			Label(rect, label, style);
		}
		return GUI.TextField(GCInfo.Converter(rect), text, style);
	}

	public static string PasswordLabled(Rect rect, string text, string label, GUIStyle style)
	{
		if (string.IsNullOrEmpty(text))
		{
			Label(rect, label, style);
		}
		return GUI.PasswordField(GCInfo.Converter(rect), text, '*', style);
	}

	/// <summary>
	/// Draws the texture turned by angle degrees about the rect's centre.
	/// </summary>
	public static void RotatingTexture(Rect rect, Texture2D texture, float angle)
	{
		Rect screenRect = GCInfo.Converter(rect);
		Matrix4x4 matrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(angle, screenRect.center);
		GUI.DrawTexture(screenRect, texture);
		GUI.matrix = matrix;
	}

	/// <summary>
	/// The largest rect of the frame texture's aspect that fits in the rect, centred in it.
	/// </summary>
	public static Rect GetAspectbuttonRect(Rect rect)
	{
		Rect screenRect = GCInfo.Converter(rect);
		float side = Mathf.Min(screenRect.width, screenRect.height);
		return new Rect(screenRect.x + (screenRect.width - side) / 2f, screenRect.y + (screenRect.height - side) / 2f, side, side);
	}

	public static bool AspectButton(Rect rect, string text, GUIStyle style, Texture2D frame)
	{
		Rect buttonRect = GetAspectbuttonRect(rect);
		bool pressed = GUI.Button(buttonRect, text, style);
		GUI.DrawTexture(buttonRect, frame);
		return pressed;
	}

	public static Font getRightFont(FontType type)
	{
		return Resources.Load("Fonts/" + type) as Font;
	}
}
