// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int nextId = 1;
        readonly int id = nextId++;
        string objName = "";
        internal bool destroyed;
        public virtual string name { get { return objName; } set { objName = value; } }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type t)
        {
            if (typeof(GameObject).IsAssignableFrom(t)) return Engine.Live().Where(g => g.activeInHierarchy).ToArray();
            return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c)).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool selfActive = true, keep, isPrefab;
        Transform tr;
        /// <summary>
        /// Any string can be set as the tag here, unlike Unity, which throws when the tag is not
        /// defined in its tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            isPrefab = Engine.buildingPrefab;
            Engine.Register(this);
            foreach (Type t in types) AddComponent(t);
        }
        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy { get { return selfActive && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (!was && activeInHierarchy) Engine.OnActivated(this);
            else if (was && !activeInHierarchy) Engine.OnDeactivated(this);
        }
        public bool CompareTag(string t) { return tag == t; }

        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t);
            c.go = this;
            components.Add(c);
            Engine.OnAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(string className) { Type t = Engine.FindType(className); return t == null ? null : GetComponent(t); }
        public Component[] GetComponents(Type t) { return components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
        public T[] GetComponents<T>() where T : Component { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component GetComponentInChildren(Type t)
        {
            foreach (Transform x in tr.SelfAndDescendants())
                if (x.gameObject.activeInHierarchy) { Component c = x.gameObject.GetComponent(t); if (c != null) return c; }
            return null;
        }
        public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false)
        {
            return tr.SelfAndDescendants().Where(x => includeInactive || x.gameObject.activeInHierarchy).SelectMany(x => x.gameObject.GetComponents(t)).ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Engine.Send(new[] { this }, method, value, options, value != null); }
        public void SendMessage(string method, SendMessageOptions options) { Engine.Send(new[] { this }, method, null, options, false); }
        public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Engine.Send(tr.SelfAndDescendants().Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToArray(), method, value, options, value != null);
        }
        public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            List<GameObject> up = new List<GameObject>();
            for (Transform t = tr; t != null; t = t.parent) up.Add(t.gameObject);
            Engine.Send(up.ToArray(), method, value, options, value != null);
        }

        public static GameObject Find(string name) { return Engine.Find(name); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public Renderer renderer { get { return go.renderer; } }
        public Collider collider { get { return go.collider; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public Animation animation { get { return go.animation; } }
        public AudioSource audio { get { return go.audio; } }
        public Camera camera { get { return go.camera; } }
        public GUITexture guiTexture { get { return go.guiTexture; } }
        public GUIText guiText { get { return go.guiText; } }
        public ParticleSystem particleSystem { get { return go.particleSystem; } }
        public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component GetComponent(string className) { return go.GetComponent(className); }
        public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
        public Component[] GetComponents(Type t) { return go.GetComponents(t); }
        public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return go.GetComponentsInChildren(t, includeInactive); }
        public bool CompareTag(string t) { return go.tag == t; }
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(method, value, options); }
        public void SendMessage(string method, SendMessageOptions options) { go.SendMessage(method, options); }
        public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(method, value, options); }
        public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(method, value, options); }
        // Deep-copies what a clone must not share with its original.
        internal virtual void AfterClone(Func<object, object> map) { }
    }

    public class Behaviour : Component
    {
        bool en = true;
        internal bool awoken, started;
        public bool enabled
        {
            get { return en; }
            set
            {
                if (en == value) return;
                en = value;
                if (this is MonoBehaviour && awoken && go.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string method, float time) { Engine.AddInvoke(this, method, time, -1f); }
        public void InvokeRepeating(string method, float time, float rate) { Engine.AddInvoke(this, method, time, rate); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == method); }
        public bool IsInvoking(string method) { return Engine.invokes.Any(i => i.owner == this && i.method == method); }
        public bool IsInvoking() { return Engine.invokes.Any(i => i.owner == this); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string method, object value = null)
        {
            MethodInfo m = Engine.FindMethod(GetType(), method, value);
            object r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            return Engine.StartCoroutine(this, (IEnumerator)r, method);
        }
        public void StopCoroutine(string method) { foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.method == method)) c.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.stack.Contains(routine))) c.done = true; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type t) { return (ScriptableObject)Activator.CreateInstance(t); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        Vector3 lp = Vector3.zero, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = Unit(value); } }
        static Quaternion Unit(Quaternion q)
        {
            float m = (float)Math.Sqrt(Quaternion.Dot(q, q));
            return m < 1e-8f ? Quaternion.identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        public Matrix4x4 localToWorldMatrix { get { Matrix4x4 m = Matrix4x4.TRS(lp, lr, ls); return parentT == null ? m : parentT.localToWorldMatrix * m; } }
        public Vector3 position
        {
            get { return parentT == null ? lp : parentT.TransformPoint(lp); }
            set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? lr : parentT.rotation * lr; }
            set { lr = Unit(parentT == null ? value : Quaternion.Inverse(parentT.rotation) * Unit(value)); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = parentT == null ? p : parentT.InverseTransformPoint(p);
            local = Quaternion.Inverse(lr) * (local - lp);
            return new Vector3(ls.x == 0 ? 0 : local.x / ls.x, ls.y == 0 ? 0 : local.y / ls.y, ls.z == 0 ? 0 : local.z / ls.z);
        }
        public void Translate(Vector3 d) { position += rotation * d; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Translate(Vector3 d, Space space) { if (space == Space.World) position += d; else Translate(d); }
        public void Rotate(Vector3 e) { lr = lr * Quaternion.Euler(e); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 e, Space space) { if (space == Space.World) rotation = Quaternion.Euler(e) * rotation; else Rotate(e); }
        public void Rotate(Vector3 axis, float angle) { lr = lr * Quaternion.AngleAxis(angle, axis); }
        public void LookAt(Vector3 target) { Vector3 d = target - position; if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d); }
        /// <summary>
        /// The up vector is ignored and the default up is used, unlike Unity, which turns the
        /// object's up axis toward the given worldUp.
        /// </summary>
        public void LookAt(Vector3 target, Vector3 up) { LookAt(target); }
        public void LookAt(Transform target) { LookAt(target.position); }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 wp = position; Quaternion wr = rotation; Vector3 wsc = lossyScale;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(ps.x == 0 ? 0 : wsc.x / ps.x, ps.y == 0 ? 0 : wsc.y / ps.y, ps.z == 0 ? 0 : wsc.z / ps.z);
            }
        }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.parent = null; }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
        public IEnumerator GetEnumerator() { return children.Where(c => !c.destroyed).ToList().GetEnumerator(); }
        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in children.ToArray()) foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }
    }

    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.All)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The type is not kept, and AddComponent never adds it, unlike Unity, which adds the required
    /// component along with the one that asks for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.All)] public class AddComponentMenu : Attribute { public AddComponentMenu(string s) { } }
    [AttributeUsage(AttributeTargets.All)] public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
}
