/*
 * Draws a health bar that follows the object on screen, as a frame texture with a fill texture
 * over it. Update projects the object's world position to screen space. FixedUpdate clears
 * m_Visible, and OnGUI draws only while it is true. m_HealthValue is a fraction of screen width
 * rather than a health amount; the fill uses it directly as its width.
 */
using UnityEngine;

public class AIHealthBar : MonoBehaviour
{
	public Vector3 m_ScreenPosition;
	
	public Texture m_HealthFrame;
	public Texture m_HealthFill;
	
	public float m_WidgetWidth;
	public float m_WidgetHeight;
	
	public float m_WidgetOffsetX;
	public float m_WidgetOffsetY;
	
	public float m_HealthValue;
	public bool m_Visible;

	void Start ()
	{
		// Width and height are fractions of the screen; the offsets are in pixels. At 1920x1080
		// the frame is about 115 by 22 pixels.
		m_WidgetWidth = 0.06f;
		m_WidgetHeight = 0.02f;
		m_WidgetOffsetX = -20f;
		m_WidgetOffsetY = -40f;		
	}

	void Update ()
	{
		if(GameStateManager.GetInstance().IsGamePaused() == true) {
			return;
		}
		
		m_ScreenPosition = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
	}

	void FixedUpdate()
	{
		if(GameStateManager.GetInstance().IsGamePaused() == true) {
			return;
		}
		
		// The bar is hidden after every physics step, so it shows only if m_Visible is set true
		// again before the next OnGUI.
		m_Visible = false;
	}

	void OnGUI ()
	{
		if(m_Visible == true)
		{
			// Screen points have their origin at the bottom left while GUI rects start at the top
			// left, so y is flipped with Screen.height.
			GUI.DrawTexture(new Rect(m_ScreenPosition.x + m_WidgetOffsetX,
									Screen.height -	m_ScreenPosition.y + m_WidgetOffsetY,									
									m_WidgetWidth * Screen.width,
									m_WidgetHeight * Screen.height),m_HealthFrame);
			
			GUI.DrawTexture(new Rect(m_ScreenPosition.x + m_WidgetOffsetX,
									Screen.height - m_ScreenPosition.y + m_WidgetOffsetY,
									m_HealthValue * Screen.width,
									m_WidgetHeight * Screen.height),m_HealthFill);
			
			// Clamping after drawing keeps the fill just narrower than the frame on the next pass.
			// With a width of 0.06 the fill is capped at 0.059 of the screen width.
			m_HealthValue = Mathf.Clamp(m_HealthValue, 0.0f, m_WidgetWidth - 0.001f);
		}
	}
}
