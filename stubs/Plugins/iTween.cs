// Stand-in for the iTween plug-in: the MoveTo, ScaleTo, RotateTo, FadeTo/FadeFrom, PunchScale, ShakePosition and
// CameraFade forms that the game calls. Each tween is a component on its object that really moves, scales, rotates or
// fades it over game time after its delay, with its ease; when one starts, it ends the running tween of its kind there.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only part of iTween's ease types; names it lacks, such as the bounce, back and elastic
    /// eases, make Enum.Parse in Launch throw instead of easing.
    /// </summary>
    public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, linear, spring, punch }

    string kind;
    float duration, delay, elapsed;
    bool local, started, ignoreTimeScale;
    EaseType ease = EaseType.easeOutExpo;
    Vector3 from, to;
    float fromAlpha, toAlpha;
    Vector3 shakeAmount;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        // An odd count silently drops the last unpaired argument, where iTween's Hash logs an
        // error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, (Vector3)args["position"]); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, (Vector3)args["scale"]); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args, (Vector3)args["rotation"]); }
    public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args, new Vector3(Num(args, "alpha", Num(args, "amount", 0f)), 0, 0)); }
    /// <summary>Sets the alpha at once and fades back to what it was.</summary>
    public static void FadeFrom(GameObject target, float alpha, float time)
    {
        if (target == null) return;
        float was = Alpha(target);
        SetAlpha(target, alpha);
        FadeTo(target, was, time);
    }
    public static void PunchScale(GameObject target, Vector3 amount, float time) { Launch(target, "punchscale", Hash("amount", amount, "time", time), amount); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, "shake", Hash("amount", amount, "time", time), amount); }

    static GameObject cameraFade;
    /// <summary>A full-screen GUITexture whose alpha covers the screen, starting clear.</summary>
    public static GameObject CameraFadeAdd()
    {
        if (cameraFade) return cameraFade;
        cameraFade = new GameObject("iTween Camera Fade");
        cameraFade.transform.position = new Vector3(0.5f, 0.5f, 1000f);
        GUITexture t = cameraFade.AddComponent<GUITexture>();
        t.texture = new Texture2D(1, 1);
        t.color = new Color(0.5f, 0.5f, 0.5f, 0f);
        t.pixelInset = new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height);
        return cameraFade;
    }
    public static void CameraFadeTo(float amount, float time) { CameraFadeTo(Hash("amount", amount, "time", time)); }
    /// <summary>
    /// Without CameraFadeAdd first this does nothing, where iTween logs an error.
    /// </summary>
    public static void CameraFadeTo(Hashtable args) { if (cameraFade) FadeTo(cameraFade, args); }

    static float Num(Hashtable args, string key, float def) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : def; }
    /// <summary>
    /// Reads only time (1 s if absent), delay, islocal, ignoretimescale and easetype; iTween's
    /// other keys, among them oncomplete with its callbacks, looptype and speed, are ignored, so no
    /// completion message is ever sent.
    /// </summary>
    static void Launch(GameObject target, string kind, Hashtable args, Vector3 to)
    {
        if (target == null) return;
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.to = to;
        t.duration = Num(args, "time", 1f);
        t.delay = Num(args, "delay", 0f);
        t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        t.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        if (args.ContainsKey("easetype")) t.ease = args["easetype"] is EaseType ? (EaseType)args["easetype"] : (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString(), true);
        if (kind == "fade") t.toAlpha = to.x;
        if (kind == "punchscale" || kind == "shake") { t.shakeAmount = to; t.ease = EaseType.linear; }
    }

    void Begin()
    {
        started = true;
        string family = kind == "punchscale" ? "scale" : kind == "shake" ? "move" : kind;
        foreach (iTween other in GetComponents<iTween>())
        {
            string f = other.kind == "punchscale" ? "scale" : other.kind == "shake" ? "move" : other.kind;
            if (other != this && other.started && f == family) other.Finish(false);
        }
        switch (kind)
        {
            case "move": from = local ? transform.localPosition : transform.position; break;
            case "scale": from = transform.localScale; break;
            case "rotate": from = local ? transform.localEulerAngles : transform.eulerAngles; break;
            case "fade": fromAlpha = Alpha(gameObject); break;
            case "punchscale": from = transform.localScale; break;
            case "shake": from = local ? transform.localPosition : transform.position; break;
        }
    }

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started)
        {
            delay -= dt;
            if (delay > 0f) return;
            Begin();
            dt = -delay;
        }
        elapsed += dt;
        float p = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        Apply(p);
        if (p >= 1f) Finish(true);
    }

    void Finish(bool complete)
    {
        if (complete) Apply(1f);
        kind = "done";
        Destroy(this);
    }

    void Apply(float p)
    {
        float e = Ease(ease, p);
        switch (kind)
        {
            case "move": SetPos(from + (to - from) * e); break;
            case "scale": transform.localScale = from + (to - from) * e; break;
            case "rotate":
                Vector3 r = p >= 1f ? to : new Vector3(from.x + Delta(from.x, to.x) * e, from.y + Delta(from.y, to.y) * e, from.z + Delta(from.z, to.z) * e);
                if (local) transform.localEulerAngles = r; else transform.eulerAngles = r;
                break;
            case "fade": SetAlpha(gameObject, fromAlpha + (toAlpha - fromAlpha) * e); break;
            // Two full sine swings (sin of 4πp) shrinking linearly to nothing, not iTween's punch
            // curve: at p = 0.125 the scale is the start plus 0.875 times the amount, and at the
            // end exactly the start again.
            case "punchscale": transform.localScale = from + shakeAmount * (p >= 1f ? 0f : Mathf.Sin(p * Mathf.PI * 4f) * (1f - p)); break;
            case "shake":
                Vector3 s = p >= 1f ? Vector3.zero : Vector3.Scale(UnityEngine.Random.insideUnitSphere, shakeAmount) * (1f - p);
                SetPos(from + s);
                break;
        }
    }
    void SetPos(Vector3 v) { if (local) transform.localPosition = v; else transform.position = v; }
    static float Delta(float a, float b) { float d = Mathf.Repeat(b - a, 360f); return d > 180f ? d - 360f : d; }

    static float Ease(EaseType t, float p)
    {
        switch (t)
        {
            case EaseType.linear: return p;
            case EaseType.easeInQuad: return p * p;
            case EaseType.easeOutQuad: return -p * (p - 2f);
            case EaseType.easeInOutQuad: return p < 0.5f ? 2f * p * p : -1f + (4f - 2f * p) * p;
            case EaseType.easeInCubic: return p * p * p;
            case EaseType.easeOutCubic: { float q = p - 1f; return q * q * q + 1f; }
            case EaseType.easeInOutCubic: return p < 0.5f ? 4f * p * p * p : (p - 1f) * (2f * p - 2f) * (2f * p - 2f) + 1f;
            case EaseType.easeInSine: return 1f - Mathf.Cos(p * Mathf.PI / 2f);
            case EaseType.easeOutSine: return Mathf.Sin(p * Mathf.PI / 2f);
            case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * p) - 1f);
            case EaseType.easeInExpo: return p <= 0f ? 0f : Mathf.Pow(2f, 10f * (p - 1f));
            case EaseType.easeOutExpo: return p >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * p);
            case EaseType.easeInOutExpo:
                if (p <= 0f || p >= 1f) return p;
                return p < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * p - 10f) : 1f - 0.5f * Mathf.Pow(2f, -20f * p + 10f);
            case EaseType.spring:
                if (p >= 1f) return 1f;
                return (Mathf.Sin(p * Mathf.PI * (0.2f + 2.5f * p * p * p)) * Mathf.Pow(1f - p, 2.2f) + p) * (1f + 1.2f * (1f - p));
            default: return p;
        }
    }

    /// <summary>The alpha of the object's own renderer, GUITexture or GUIText.</summary>
    static float Alpha(GameObject g)
    {
        if (g.guiTexture != null) return g.guiTexture.color.a;
        if (g.guiText != null) return g.guiText.color.a;
        if (g.renderer != null) return g.renderer.material.color.a;
        TextMesh tm = g.GetComponent<TextMesh>();
        return tm != null ? tm.color.a : 1f;
    }
    /// <summary>Fades the object and its children.</summary>
    static void SetAlpha(GameObject g, float a)
    {
        foreach (GUITexture t in g.GetComponentsInChildren<GUITexture>(true)) { Color c = t.color; c.a = a; t.color = c; }
        foreach (GUIText t in g.GetComponentsInChildren<GUIText>(true)) { Color c = t.color; c.a = a; t.color = c; }
        foreach (Renderer r in g.GetComponentsInChildren<Renderer>(true)) { Color c = r.material.color; c.a = a; r.material.color = c; }
    }
}
