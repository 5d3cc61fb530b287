// Stand-in for Unity's immediate-mode GUI: each frame's OnGUI calls are recorded (kind, screen rect, text) for the host,
// and a Button/Toggle answers the host's click that falls inside its rect.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8, Used = 12 }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class Event
    {
        static Event cur = new Event { type = EventType.Repaint };
        public static Event current { get { return cur; } }
        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
        public int button { get; set; }
        public Vector2 delta { get; set; }
        public void Use() { type = EventType.Used; }
        internal static EventType frameType;
        internal static Vector2 framePoint;
        internal static void SetFrameEvent(bool down, bool up, bool drag, Vector2 guiPoint)
        {
            frameType = down ? EventType.MouseDown : up ? EventType.MouseUp : drag ? EventType.MouseDrag : EventType.Repaint;
            framePoint = guiPoint;
        }
        internal static void Fresh() { cur = new Event { type = frameType, mousePosition = framePoint }; }
    }

    public class GUIContent
    {
        public string text = "";
        public Texture image;
        public string tooltip = "";
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public static GUIContent none { get { return new GUIContent(); } }
    }
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int l, int r, int t, int b) { left = l; right = r; top = t; bottom = b; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }
    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }
    [Serializable]
    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
        public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState();
        public RectOffset padding = new RectOffset(), margin = new RectOffset(), border = new RectOffset(), overflow = new RectOffset();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap, richText;
        public float fixedWidth, fixedHeight;
        public Vector2 contentOffset;
        public GUIStyle() { }
        public GUIStyle(GUIStyle o)
        {
            if (o == null) return;
            name = o.name; normal = o.normal; hover = o.hover; active = o.active; focused = o.focused; onNormal = o.onNormal;
            padding = o.padding; margin = o.margin; border = o.border; font = o.font; fontSize = o.fontSize; fontStyle = o.fontStyle;
            alignment = o.alignment; wordWrap = o.wordWrap; richText = o.richText; fixedWidth = o.fixedWidth; fixedHeight = o.fixedHeight;
            contentOffset = o.contentOffset;
        }
        public static GUIStyle none { get { return new GUIStyle(); } }
        public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }
    }
    public class GUISkin : Object, System.Collections.IEnumerable
    {
        public System.Collections.IEnumerator GetEnumerator() { return new[] { box, label, button, toggle, textField, textArea, window, horizontalScrollbar, verticalScrollbar, horizontalSlider, verticalSlider, scrollView }.Concat(customStyles).GetEnumerator(); }
        public Font font;
        public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle(), toggle = new GUIStyle(), textField = new GUIStyle(),
            textArea = new GUIStyle(), window = new GUIStyle(), horizontalScrollbar = new GUIStyle(), verticalScrollbar = new GUIStyle(),
            horizontalSlider = new GUIStyle(), verticalSlider = new GUIStyle(), scrollView = new GUIStyle();
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle GetStyle(string name)
        {
            GUIStyle s = customStyles.FirstOrDefault(x => x != null && x.name == name);
            if (s != null) return s;
            switch (name.ToLowerInvariant())
            {
                case "button": return button;
                case "box": return box;
                case "textfield": return textField;
                case "textarea": return textArea;
                case "toggle": return toggle;
                default: return label;
            }
        }
    }

    /// <summary>One thing OnGUI drew in the last frame, with its rect on the screen (origin top left).</summary>
    public class GUIItem
    {
        public string kind, text;
        public Rect rect;
        public override string ToString() { return kind + " " + rect + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\""); }
    }

    public static class GUI
    {
        static readonly List<GUIItem> frameItems = new List<GUIItem>();
        static List<GUIItem> lastFrame = new List<GUIItem>();
        static readonly Stack<Vector2> offsets = new Stack<Vector2>();
        static int fieldIndex, focusedField = -1, clickedField = -1;
        static string typed;
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static int depth { get; set; }
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }
        public static string tooltip { get; set; }

        /// <summary>What the last frame drew, for the host.</summary>
        public static IList<GUIItem> LastFrame { get { return lastFrame; } }
        /// <summary>The host's "type": text for the focused text field.</summary>
        public static void Type(string text) { if (TouchScreenKeyboard.Type(text)) return; typed = (typed ?? "") + text; }

        internal static void BeginFrame() { frameItems.Clear(); fieldIndex = 0; clickedField = -1; }
        internal static void BeginBehaviour()
        {
            Event.Fresh();
            skin = defaultSkin; color = Color.white; backgroundColor = Color.white; contentColor = Color.white;
            matrix = Matrix4x4.identity; enabled = true; offsets.Clear();
        }
        static readonly GUISkin defaultSkin = skin;
        internal static void EndFrame()
        {
            lastFrame = frameItems.ToList();
            if (Event.frameType == EventType.MouseDown) focusedField = clickedField;
        }

        static Rect ToScreen(Rect r)
        {
            Vector2 o = offsets.Count > 0 ? offsets.Peek() : Vector2.zero;
            Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x + o.x, r.y + o.y, 0));
            Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.x + o.x + r.width, r.y + o.y + r.height, 0));
            return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
        }
        static Rect Record(string kind, Rect r, string text)
        {
            Rect s = ToScreen(r);
            frameItems.Add(new GUIItem { kind = kind, rect = s, text = text ?? "" });
            return s;
        }
        static bool Clicked(Rect screen)
        {
            Event e = Event.current;
            if (!enabled || e.type != EventType.MouseUp || !screen.Contains(e.mousePosition)) return false;
            e.Use();
            return true;
        }
        static bool Pressed(Rect screen) { return enabled && Input.GetMouseButton(0) && screen.Contains(Event.framePoint); }
        static string Text(GUIContent c) { return c == null ? "" : c.text; }

        public static void Label(Rect r, string text) { Record("Label", r, text); }
        public static void Label(Rect r, string text, GUIStyle style) { Record("Label", r, text); }
        public static void Label(Rect r, Texture image) { Record("Label", r, ""); }
        public static void Label(Rect r, Texture image, GUIStyle style) { Record("Label", r, ""); }
        public static void Label(Rect r, GUIContent c) { Record("Label", r, Text(c)); }
        public static void Label(Rect r, GUIContent c, GUIStyle style) { Record("Label", r, Text(c)); }
        public static void Box(Rect r, string text) { Record("Box", r, text); }
        public static void Box(Rect r, string text, GUIStyle style) { Record("Box", r, text); }
        public static void Box(Rect r, Texture image) { Record("Box", r, ""); }
        public static void Box(Rect r, Texture image, GUIStyle style) { Record("Box", r, ""); }
        public static void Box(Rect r, GUIContent c, GUIStyle style) { Record("Box", r, Text(c)); }
        public static void DrawTexture(Rect r, Texture t) { Record("Texture", r, ""); }
        public static void DrawTexture(Rect r, Texture t, ScaleMode m) { Record("Texture", r, ""); }
        public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alphaBlend) { Record("Texture", r, ""); }
        public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alphaBlend, float aspect) { Record("Texture", r, ""); }
        public static void DrawTextureWithTexCoords(Rect r, Texture t, Rect coords) { Record("Texture", r, ""); }
        public static bool Button(Rect r, string text) { return Clicked(Record("Button", r, text)); }
        public static bool Button(Rect r, string text, GUIStyle style) { return Clicked(Record("Button", r, text)); }
        public static bool Button(Rect r, Texture image) { return Clicked(Record("Button", r, "")); }
        public static bool Button(Rect r, Texture image, GUIStyle style) { return Clicked(Record("Button", r, "")); }
        public static bool Button(Rect r, GUIContent c) { return Clicked(Record("Button", r, Text(c))); }
        public static bool Button(Rect r, GUIContent c, GUIStyle style) { return Clicked(Record("Button", r, Text(c))); }
        public static bool RepeatButton(Rect r, string text) { return Pressed(Record("RepeatButton", r, text)); }
        public static bool RepeatButton(Rect r, string text, GUIStyle style) { return Pressed(Record("RepeatButton", r, text)); }
        public static bool RepeatButton(Rect r, Texture image, GUIStyle style) { return Pressed(Record("RepeatButton", r, "")); }
        public static bool Toggle(Rect r, bool value, string text) { return Clicked(Record("Toggle", r, text)) ? !value : value; }
        public static bool Toggle(Rect r, bool value, string text, GUIStyle style) { return Clicked(Record("Toggle", r, text)) ? !value : value; }
        public static bool Toggle(Rect r, bool value, Texture image, GUIStyle style) { return Clicked(Record("Toggle", r, "")) ? !value : value; }
        public static bool Toggle(Rect r, bool value, GUIContent c, GUIStyle style) { return Clicked(Record("Toggle", r, Text(c))) ? !value : value; }
        static string Field(string kind, Rect r, string text, int max, string shown)
        {
            int index = fieldIndex++;
            Rect s = Record(kind, r, shown ?? text);
            if (Event.frameType == EventType.MouseDown && s.Contains(Event.framePoint)) clickedField = index;
            if (index == focusedField && typed != null)
            {
                text = (text ?? "") + typed;
                typed = null;
                if (max > 0 && text.Length > max) text = text.Substring(0, max);
                changed = true;
            }
            return text;
        }
        public static string TextField(Rect r, string text) { return Field("TextField", r, text, -1, null); }
        public static string TextField(Rect r, string text, int max) { return Field("TextField", r, text, max, null); }
        public static string TextField(Rect r, string text, GUIStyle style) { return Field("TextField", r, text, -1, null); }
        public static string TextField(Rect r, string text, int max, GUIStyle style) { return Field("TextField", r, text, max, null); }
        public static string TextArea(Rect r, string text) { return Field("TextArea", r, text, -1, null); }
        public static string TextArea(Rect r, string text, GUIStyle style) { return Field("TextArea", r, text, -1, null); }
        public static string PasswordField(Rect r, string text, char mask) { return Field("PasswordField", r, text, -1, new string(mask, (text ?? "").Length)); }
        public static string PasswordField(Rect r, string text, char mask, GUIStyle style) { return PasswordField(r, text, mask); }
        public static string PasswordField(Rect r, string text, char mask, int max, GUIStyle style) { return Field("PasswordField", r, text, max, new string(mask, (text ?? "").Length)); }
        public static void BeginGroup(Rect r) { Vector2 o = offsets.Count > 0 ? offsets.Peek() : Vector2.zero; offsets.Push(new Vector2(o.x + r.x, o.y + r.y)); }
        public static void BeginGroup(Rect r, GUIStyle style) { BeginGroup(r); }
        public static void EndGroup() { if (offsets.Count > 0) offsets.Pop(); }
        public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view) { BeginGroup(new Rect(r.x - scroll.x, r.y - scroll.y, 0, 0)); return scroll; }
        public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view, bool h, bool v) { return BeginScrollView(r, scroll, view); }
        public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view, GUIStyle hs, GUIStyle vs) { return BeginScrollView(r, scroll, view); }
        public static void EndScrollView() { EndGroup(); }
        public static void EndScrollView(bool handle) { EndGroup(); }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot) { }
    }
}
