// Small helpers for the scene builders: named objects, blank placeholder art, button colliders and text.
using System.Linq;
using UnityEngine;

public static class Make
{
    /// <summary>
    /// The parent is set before the position, so position is always a world position, which every
    /// builder here relies on.
    /// </summary>
    public static GameObject Obj(string name, Vector3 position, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        g.transform.position = position;
        return g;
    }

    /// <summary>
    /// Add is a generic shorthand for AddComponent.
    /// </summary>
    public static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

    /// <summary>A blank placeholder texture.</summary>
    public static Texture2D Tex(string name) { Texture2D t = new Texture2D(64, 64); t.name = name; return t; }
    /// <summary>
    /// Names run from name0 to name{count-1}, and a count of 0 gives an empty array.
    /// </summary>
    public static Texture[] Texs(string name, int count) { return Enumerable.Range(0, count).Select(i => (Texture)Tex(name + i)).ToArray(); }

    /// <summary>A flat quad with a renderer and a box collider, as the menus' 3D buttons are.</summary>
    public static GameObject Button(string name, Vector3 position, Vector3 size, Transform parent = null)
    {
        // Each button gets its own material and a texture named after it. size is the collider
        // size in local units, so the object's scale multiplies it.
        GameObject g = Obj(name, position, parent);
        g.AddComponent<MeshRenderer>().sharedMaterial = new Material { mainTexture = Tex(name) };
        g.AddComponent<BoxCollider>().size = size;
        return g;
    }

    public static TextMesh Text(string name, Vector3 position, string text, Transform parent = null)
    {
        GameObject g = Obj(name, position, parent);
        g.AddComponent<MeshRenderer>();
        TextMesh t = g.AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    public static Camera Camera(string name, Vector3 position, bool orthographic, float size)
    {
        GameObject g = Obj(name, position);
        // The MainCamera tag is what Camera.main looks for.
        g.tag = "MainCamera";
        Camera c = g.AddComponent<Camera>();
        c.orthographic = orthographic;
        // size is the orthographic half-height when orthographic is true, and otherwise the field
        // of view in degrees.
        if (orthographic) c.orthographicSize = size; else c.fieldOfView = size;
        g.AddComponent<AudioListener>();
        return c;
    }
}
