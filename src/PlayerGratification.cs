/*
 * Queues text messages and shows the one at the head on screen as a blood smear. The smear wipes
 * in, throws off a growing, fading ghost of itself, then shows the text for two more seconds.
 * GratificationMessage appends plain messages or puts custom-sized ones in front. Update starts
 * the head message only when nothing is showing and the player has a current cover point, and
 * plain messages also wait for isObjectiveOver. OnGUI drives AnimateBloodSmear and AnimateText,
 * then removes the shown text from both lists and returns to InitState so the next message can
 * start.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerGratification : MonoBehaviour {

    public Texture m_BloodSmearRef;
    Texture m_BloodSmearBase;
    Texture m_BloodSmearGhost;
    /// <summary>
    /// Revealed width of the smear in pixels, grown from 0 up to the smear width.
    /// </summary>
    float m_BloodSmearBaseUV;
    /// <summary>
    /// Pixels the ghost copy reaches past each edge of the smear, which also sets how faded it is.
    /// </summary>
    float m_BloodSmearGhostScale;

    int m_FontSizeScaled;
    GameObject m_TextObject;

    public GUISkin m_GUISkin;

    /// <summary>
    /// Set by AnimateText once the text is drawn, which starts the two-second hold in OnGUI.
    /// </summary>
    bool m_IsDone;
    bool m_ShouldDo;

    bool m_shouldDoCustom;
    float customwidth;
    float customheight;

    float m_Elapsed = 0.0f;

    string m_Text;
    
    public bool isObjectiveOver;

    public enum GratificationDisplayStates
    {
        InitState,
        UpdateState
    };
    /// <summary>
    /// InitState means free to start the next message; UpdateState means one is animating, so
    /// Update starts no other.
    /// </summary>
    private GratificationDisplayStates gratStates = GratificationDisplayStates.InitState;

    
    /// <summary>
    /// These are parallel lists: index i in both describes the same message, so every add, insert
    /// and remove touches both.
    /// </summary>
    List<string> GratificationStack = new List<string>();
    List<bool> IsCustomGratification = new List<bool>();

	// Use this for initialization
	void Start () 
    {
        m_BloodSmearBaseUV = 0.0f;
        m_BloodSmearGhostScale = 0.0f;

        m_BloodSmearBase = m_BloodSmearRef;
        m_BloodSmearGhost = m_BloodSmearRef;

        m_GUISkin.label.fontSize = 100;

        m_IsDone = false;
        m_ShouldDo = false;
        m_shouldDoCustom = false;

        m_Text = "CHECK";

        //Check if there are any enemy catapults in the scene
        if (GameObject.Find("Catapult") == null)
        {
            // With no object named Catapult, plain messages can show at once; otherwise they wait
            // until isObjectiveOver becomes true, which a custom message also does.
            isObjectiveOver = true;
        }

	}
	
	// Update is called once per frame
	void Update () 
    {
        // A message only starts while the player's cover point is non-null, and only the head of
        // the queue is ever tried.
        if (GratificationStack.Count > 0 && gratStates == GratificationDisplayStates.InitState && GetComponent<NORVAVOController>().GetCurrCoverPt() != null)
        {
            if (!IsCustomGratification[0])
            {
                if (isObjectiveOver)
                {
                    CallGratifyEvent(GratificationStack[0]);
                }
                    
            }
            else
            {
                CallCustomGratifyEvent(GratificationStack[0]);
            }
        }
	}

    public GratificationDisplayStates GetDisplayState()
    {
        return gratStates;
    }

    //To show gratification messages
    public void GratificationMessage(string text)
    {
        GratificationStack.Add(text);
        IsCustomGratification.Add(false);
    }

    public void GratificationMessage(string text, float GratificationWidth, float GratificationHeight)
    {
        // Custom messages go ahead of all queued ones. Their width and height are screen
        // percentages held in single fields shared by every custom message.
        GratificationStack.Insert(0,text);
        IsCustomGratification.Insert(0,true);
        isObjectiveOver = true;
        
        customwidth = GratificationWidth;
        customheight = GratificationHeight;
    }

    void CallGratifyEvent(string text)
    {
        m_Text = text;
        m_ShouldDo = true;
        gratStates = GratificationDisplayStates.UpdateState;
    }

    void CallCustomGratifyEvent(string text)
    {
        m_Text = text;
        m_shouldDoCustom = true;
        gratStates = GratificationDisplayStates.UpdateState;

    }

    void OnGUI()
    {
        // Skips drawing while time is slowed or paused, which also freezes the animation timers.
        // OnGUI runs for each GUI event of a frame, so the timers move on the repaint alone.
        if (Time.timeScale != 1.0f)
        {
            return;
        }

        if (m_ShouldDo == true)
        {
            Color origColor = GUI.color;
            
            if (m_IsDone == false)
            {
                AnimateBloodSmear();
            }
            else
            {
                // Once the text is up, the smear stays drawn while m_Elapsed counts the two-second
                // hold.
                if (Event.current.type == EventType.Repaint) m_Elapsed += Time.deltaTime;
                if (m_Elapsed > 2.0f)
                {
                    m_IsDone = false;
                    m_ShouldDo = false;
                    m_Elapsed = 0.0f;

                    m_BloodSmearBaseUV = 0.0f;
                    m_BloodSmearGhostScale = 0.0f;

                    m_GUISkin.label.fontSize = 100;
					
					if(GratificationStack.Count > 0)
					{
	                    // A custom message may have been put ahead of the shown one meanwhile.
	                    int shown = GratificationStack.IndexOf(m_Text);
	                    GratificationStack.RemoveAt(shown);
	                    IsCustomGratification.RemoveAt(shown);
	                    gratStates = GratificationDisplayStates.InitState;
					}

                    
                }

                AnimateBloodSmear();
            }

            GUI.color = origColor;
        }

        if (m_shouldDoCustom == true)
        {
            Color origColor = GUI.color;

            // Custom messages share m_IsDone, m_Elapsed and the smear values with plain ones; the
            // state gate keeps only one animating at a time.
            if (m_IsDone == false)
            {
                AnimateBloodSmear(customwidth, customheight);
            }
            else
            {
                if (Event.current.type == EventType.Repaint) m_Elapsed += Time.deltaTime;
                if (m_Elapsed > 2.0f)
                {
                    m_IsDone = false;
                    m_shouldDoCustom = false;
                    m_Elapsed = 0.0f;

                    m_BloodSmearBaseUV = 0.0f;
                    m_BloodSmearGhostScale = 0.0f;

                    m_GUISkin.label.fontSize = 100;

                    
                    if(GratificationStack.Count > 0)
					{
						
						int shown = GratificationStack.IndexOf(m_Text);
						GratificationStack.RemoveAt(shown);
                    	IsCustomGratification.RemoveAt(shown);
                    	gratStates = GratificationDisplayStates.InitState;
						
					}
                }

                AnimateBloodSmear(customwidth, customheight);
            }

            GUI.color = origColor;
        }

    }

    void AnimateBloodSmear(float smearwidth = 50.0f, float smearheight = 25.0f)
    {
        // At 1920x1080 with the defaults, the smear is 960 by 270 pixels at x 480, y 675, centered
        // with its bottom 135 pixels above the screen's bottom edge.
        float totalWidth = Screen.width * smearwidth / 100.0f;
        float totalHeight = Screen.height * smearheight / 100.0f;

        //Save the original color to restore later
        Color origColor = GUI.color;

        Rect rect = new Rect((Screen.width / 2.0f) - (totalWidth / 2.0f), (Screen.height) - (totalHeight * 1.5f), totalWidth * (m_BloodSmearBaseUV / totalWidth), totalHeight);
        m_BloodSmearBaseUV = Mathf.Clamp(m_BloodSmearBaseUV, 0, totalWidth);
        // The UV width matches the revealed fraction, so the texture is cropped rather than
        // squeezed while it wipes in.
        Rect uv = new Rect(0, 0, m_BloodSmearBaseUV / totalWidth, 1);

        GUI.DrawTextureWithTexCoords(rect, m_BloodSmearBase, uv);

        if (m_BloodSmearBaseUV < totalWidth)
        {
            // At 2200 pixels per second, a 960-pixel smear is fully revealed in about 0.44
            // seconds.
            if (Event.current.type == EventType.Repaint) m_BloodSmearBaseUV += Time.deltaTime * 2200.0f;
        }
        else
        {
            float maxScaleValue = 0.25f;
            if (m_BloodSmearGhostScale < totalWidth * maxScaleValue)
            {
                // The ghost grows to a quarter of the smear width, 240 pixels at 960, which takes
                // 1.2 seconds at 200 pixels per second.
                if (Event.current.type == EventType.Repaint) m_BloodSmearGhostScale += Time.deltaTime * 200.0f;
            }
            
            m_BloodSmearGhostScale = Mathf.Clamp(m_BloodSmearGhostScale, 0, totalWidth * maxScaleValue);

            Color ghostColor = GUI.color;
            // Alpha falls from 1 to 0 as the ghost reaches its full size.
            ghostColor.a = 1.0f - (m_BloodSmearGhostScale/(totalWidth * maxScaleValue));
            GUI.color = ghostColor;

            rect = new Rect((Screen.width / 2.0f) - (totalWidth / 2.0f) - m_BloodSmearGhostScale, (Screen.height) - (totalHeight * 1.5f) - m_BloodSmearGhostScale, totalWidth * (m_BloodSmearBaseUV / totalWidth) + m_BloodSmearGhostScale * 2, totalHeight + m_BloodSmearGhostScale * 2);
            GUI.DrawTexture(rect, m_BloodSmearBase);

            // The text is drawn on every pass once the smear is full, and the first draw sets
            // m_IsDone.
            AnimateText(m_Text);
        }

        GUI.color = origColor;
    }

    void AnimateText(string Text)
    {
        Color origColor = GUI.color;
        Color newColor = GUI.color;

        // The font is scaled to a thirtieth of the screen width; on a 1920-pixel screen that is
        // 64, giving alpha 0.36 below; wider screens keep that alpha, so the text never fades out.
        m_GUISkin.label.fontSize = (int)(Screen.width * 0.033333335f);
        newColor.a = Mathf.Max(0.36f, 1.0f - (m_GUISkin.label.fontSize / 100.0f));
        GUI.color = newColor;

        GUISkin previousSkin = GUI.skin;

        m_IsDone = true;

        GUI.skin = m_GUISkin;

        // The text box is half the screen wide and centered across it, near the smear's area.
        Rect area = new Rect((Screen.width / 2.0f) - ((Screen.width * 50.0f / 100.0f) / 2.0f),
                             (Screen.height) - ((Screen.height * 24.0f / 100.0f) * 1.5f),
                             Screen.width * 50.0f / 100.0f,
                             Screen.height * 25.0f / 100.0f);
        
        GUI.Label(area, Text);        

        GUI.skin = previousSkin;

        GUI.color = origColor;

    }

}
