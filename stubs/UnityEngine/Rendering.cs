// Stand-in for Unity's rendering types: nothing is drawn; textures are blank placeholders, cameras project for real.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Texture : Object
    {
        public int width { get; set; } = 64;
        public int height { get; set; } = 64;
        public TextureWrapMode wrapMode { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int w, int h) { width = w; height = h; }
        public void Apply() { }
        /// <summary>
        /// Any non-empty data counts as success, and width and height stay as they were; Unity
        /// decodes the PNG or JPG and resizes the texture to match it.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }
    public class Font : Object { }
    /// <summary>
    /// Any name gives a new shader here, where Unity returns null for a shader it cannot find.
    /// </summary>
    public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }

    public class Material : Object
    {
        public Material() { }
        public Material(Material m) { color = m.color; mainTexture = m.mainTexture; shader = m.shader; name = m.name; }
        public Material(Shader s) { shader = s; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Shader shader { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public void SetFloat(string prop, float v) { }
    }

    public class Renderer : Component
    {
        Material shared = new Material();
        bool own;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }
        /// <summary>As in Unity, reading it gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get { if (!own && shared != null) { shared = new Material(shared); own = true; } return shared; }
            set { shared = value; own = true; }
        }
        /// <summary>
        /// A unit cube at the object's position, scaled by lossyScale, rather than the bounds of
        /// the rendered mesh as in Unity.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(Vector3.one, transform.lossyScale)); } }
        internal override void AfterClone(Func<object, object> map) { if (own) shared = new Material(shared); }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
        public Font font { get; set; }
    }

    public class GUIElement : Behaviour
    {
        public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
        public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
        /// <summary>The element's rect in Input's screen points: the object's viewport position and scale, plus the pixel inset.</summary>
        public virtual Rect GetScreenRect()
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            Rect inset = Inset;
            float w = s.x * Screen.width, h = s.y * Screen.height;
            return new Rect(p.x * Screen.width - w / 2f + inset.x, p.y * Screen.height - h / 2f + inset.y, w + inset.width, h + inset.height);
        }
        internal virtual Rect Inset { get { return new Rect(); } }
    }
    public class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset { get; set; }
        internal override Rect Inset { get { return pixelInset; } }
    }
    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public Material material { get; set; } = new Material();
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public Font font { get; set; }
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
        public bool richText { get; set; }
    }
    public class GUILayer : Behaviour
    {
        public GUIElement HitTest(Vector3 p)
        {
            return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<GUIElement>()).FirstOrDefault(e => e.enabled && e.HitTest(p));
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
        public static Camera mainCamera { get { return main; } }

        float HalfHeight(float depthZ) { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * depthZ; }
        public Ray ViewportPointToRay(Vector3 v)
        {
            float nx = v.x * 2f - 1f, ny = v.y * 2f - 1f;
            if (orthographic)
                return new Ray(transform.position + transform.rotation * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0f), transform.forward);
            return new Ray(transform.position, transform.rotation * new Vector3(nx * HalfHeight(1f) * aspect, ny * HalfHeight(1f), 1f));
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float hh = HalfHeight(orthographic ? 1f : l.z);
            if (Math.Abs(hh) < 1e-8f) hh = 1e-8f;
            return new Vector3((l.x / (hh * aspect) + 1f) / 2f, (l.y / hh + 1f) / 2f, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w) { return ViewportToScreenPoint(WorldToViewportPoint(w)); }
    }
}
