// The start: builds the scenes in code, loads MainMenu, and runs frames while it reads the commands of the README
// (one a line, from the file named on the command line or from standard input).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // Scenes must be registered before the first load, and MainMenu is built before any
        // command is read.
        Scenes.RegisterAll();
        Engine.LoadLevelNow("MainMenu");
        // With a path argument, commands come from that file; otherwise they come from standard
        // input until it ends.
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without an echo.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // Each command is echoed before it runs, quit included.
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            // An error in one command is printed, and the next line is still read.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("host: " + e.Message); }
        }
        Engine.Quit();
        return 0;
    }

    /// <summary>
    /// The invariant culture makes "1.5" parse the same whatever the system locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Run(string line)
    {
        // The split is at the first space: w[0] is the command, arg the trimmed rest, and n that
        // rest as words with repeated spaces dropped. For example, "click 100  200" gives n =
        // {"100", "200"}.
        string[] w = line.Split(new[] { ' ' }, 2);
        string arg = w.Length > 1 ? w[1].Trim() : "";
        string[] n = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "load": Engine.LoadLevelNow(arg); break;
            case "frames": Frames(int.Parse(arg)); break;
            // Seconds become whole frames, rounded up. With 0.02 s frames, "wait 0.1" gives 5 -
            // 0.001, and the ceiling is 5; the 0.001 keeps a quotient such as 5.0000001 from
            // rounding up to 6.
            case "wait": Frames((int)Math.Ceiling(F(arg) / Time.FrameSeconds - 1e-3)); break;
            case "tap": Tap(arg); break;
            case "button": Button(arg); break;
            // Command coordinates count y from the top, while input counts it from the bottom,
            // hence Screen.height - y.
            case "click": Click(new Vector3(F(n[0]), Screen.height - F(n[1]), 0)); break;
            case "drag": Drag(new Vector3(F(n[0]), Screen.height - F(n[1]), 0), new Vector3(F(n[2]), Screen.height - F(n[3]), 0)); break;
            case "key":
                // Key names match case-insensitively, and the press and the release each get one
                // frame.
                KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
                Input.QueueKey(k, true); Engine.Frame();
                Input.QueueKey(k, false); Engine.Frame();
                break;
            case "type": GUI.Type(arg); Engine.Frame(); break;
            case "show": Show(); break;
            // Each value is printed with the invariant culture.
            case "prefs": foreach (var p in PlayerPrefs.All) Console.WriteLine("  " + p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)); break;
            default: Console.WriteLine("host: unknown command " + w[0]); break;
        }
    }

    /// <summary>
    /// A count of zero or less runs no frame.
    /// </summary>
    static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(); }

    /// <summary>A press and, one frame later, a release of the mouse and a touch at a screen point (origin bottom left).</summary>
    static void Click(Vector3 p)
    {
        // Mouse and touch are both queued, so scripts reading either input see the same press.
        Input.QueueMouse(p);
        Input.QueueKey(KeyCode.Mouse0, true);
        Input.QueueTouches(new Touch { fingerId = 0, position = p, phase = TouchPhase.Began, tapCount = 1 });
        Engine.Frame();
        Input.QueueMouse(p);
        Input.QueueKey(KeyCode.Mouse0, false);
        Input.QueueTouches(new Touch { fingerId = 0, position = p, phase = TouchPhase.Ended, tapCount = 1 });
        Engine.Frame();
    }

    static void Drag(Vector3 a, Vector3 b)
    {
        // A drag takes twelve frames in all: the press, ten moves and the release. Each move's
        // deltaPosition is its step from the previous point.
        const int steps = 10;
        Input.QueueMouse(a);
        Input.QueueKey(KeyCode.Mouse0, true);
        Input.QueueTouches(new Touch { position = a, phase = TouchPhase.Began });
        Engine.Frame();
        Vector3 last = a;
        for (int i = 1; i <= steps; i++)
        {
            Vector3 p = Vector3.Lerp(a, b, i / (float)steps);
            Input.QueueMouse(p);
            Input.QueueTouches(new Touch { position = p, deltaPosition = p - last, phase = TouchPhase.Moved, deltaTime = Time.FrameSeconds });
            Engine.Frame();
            last = p;
        }
        Input.QueueMouse(b);
        Input.QueueKey(KeyCode.Mouse0, false);
        Input.QueueTouches(new Touch { position = b, phase = TouchPhase.Ended });
        Engine.Frame();
    }

    static void Tap(string name)
    {
        // Only active objects whose name matches exactly are candidates.
        GameObject[] named = Engine.Live().Where(x => x.name == name && x.activeInHierarchy).ToArray();
        if (named.Length == 0) { Console.WriteLine("host: no active object named " + name); return; }
        // Of several objects with the name, the one in view of a camera.
        GameObject g = named.FirstOrDefault(x => x.GetComponent<GUITexture>() != null || (Camera.main != null && x.GetComponent<Collider>() != null && InView(ScreenPoint(x.GetComponent<Collider>().bounds.center)))) ?? named[0];
        GUITexture t = g.GetComponent<GUITexture>();
        // GUITexture screen rects already count y from the bottom, so no flip is applied here.
        if (t != null) { Rect r = t.GetScreenRect(); Click(new Vector3(r.center.x, r.center.y, 0)); return; }
        Collider c = g.GetComponent<Collider>();
        if (c == null || Camera.main == null) { Console.WriteLine("host: " + name + " has no collider or GUITexture to tap"); return; }
        Vector3 p = ScreenPoint(c.bounds.center);
        // An object that no camera shows is reported rather than clicked.
        if (!InView(p)) { Console.WriteLine("host: " + name + " is off the screen"); return; }
        Click(p);
    }

    /// <summary>
    /// z &gt; 0 means the point is in front of the camera, and points on the screen edges count as
    /// inside.
    /// </summary>
    static bool InView(Vector3 p) { return p.z > 0 && p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height; }

    /// <summary>A world point on the screen: through the main camera, or else through the other camera that has it in view.</summary>
    static Vector3 ScreenPoint(Vector3 world)
    {
        // Callers check Camera.main for null first. If the main camera does not show the point,
        // each active, enabled camera is tried in turn. When none shows it, the main camera's
        // point is returned.
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        if (InView(p)) return p;
        foreach (Camera c in Engine.Live().Where(x => x.activeInHierarchy).Select(x => x.GetComponent<Camera>()).Where(c => c != null && c.enabled))
        {
            Vector3 q = c.WorldToScreenPoint(world);
            if (InView(q)) return q;
        }
        return p;
    }

    static void Button(string text)
    {
        // This picks the first Button, Toggle or RepeatButton of the last frame whose text matches
        // exactly.
        GUIItem item = GUI.LastFrame.FirstOrDefault(i => (i.kind == "Button" || i.kind == "Toggle" || i.kind == "RepeatButton") && i.text == text);
        if (item == null) { Console.WriteLine("host: no button \"" + text + "\" in the last frame"); return; }
        // GUI rects count y from the top, so the centre is flipped for input.
        Click(new Vector3(item.rect.center.x, Screen.height - item.rect.center.y, 0));
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName);
        Camera cam = Camera.main;
        Console.WriteLine("camera: " + (cam == null ? "none" : cam.transform.position.ToString()));
        foreach (GUIItem i in GUI.LastFrame) Console.WriteLine("  gui " + i);
        foreach (GameObject g in Engine.Live().Where(x => x.activeInHierarchy))
        {
            foreach (TextMesh t in g.GetComponents<TextMesh>())
            {
                // A text is skipped when its renderer is disabled or its material colour has zero
                // or negative alpha. Texts without a renderer are listed.
                if (g.renderer != null && (!g.renderer.enabled || g.renderer.sharedMaterial.color.a <= 0f)) continue;
                Vector3 p = cam == null ? Vector3.zero : ScreenPoint(g.transform.position);
                // Positions are printed in whole pixels from the top left, and line breaks show as
                // " | ".
                Console.WriteLine("  text " + g.name + " @(" + (int)p.x + "," + (int)(Screen.height - p.y) + "): " + t.text.Replace("\n", " | "));
            }
            foreach (GUIText t in g.GetComponents<GUIText>()) Console.WriteLine("  guitext " + g.name + ": " + t.text);
            foreach (GUITexture t in g.GetComponents<GUITexture>())
                if (t.enabled && t.texture != null && t.color.a > 0f)
                {
                    Rect r = t.GetScreenRect();
                    // The rect is converted to a top-left origin, like the text positions.
                    Console.WriteLine("  guitexture " + g.name + " " + new Rect(r.x, Screen.height - r.yMax, r.width, r.height) + ": " + t.texture.name);
                }
        }
    }
}
