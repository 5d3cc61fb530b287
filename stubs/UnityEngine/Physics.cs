// Stand-in for Unity's physics: colliders as boxes in world space, Physics.Raycast against them, rigidbodies moved by
// velocity and gravity, OnTriggerEnter/Exit and OnCollisionEnter on overlap, and CharacterController.Move.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }
    public struct ContactPoint { public Vector3 point { get; set; } public Vector3 normal { get; set; } public Collider thisCollider { get; set; } public Collider otherCollider { get; set; } }
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
        /// <summary>The world box around the collider's local box, through the object's whole transform.</summary>
        public Bounds bounds
        {
            get
            {
                // Every collider, spheres and capsules included, is treated as the axis-aligned
                // world box around its local box. Unity tests the collider's real shape, so here
                // rays and overlaps also hit the box corners that a sphere leaves empty.
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 c = LocalCenter, h = LocalSize * 0.5f;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = m.MultiplyPoint3x4(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
        public bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            float d = bounds.IntersectRay(ray);
            if (d < 0 || d > distance) return false;
            hit = Physics.MakeHit(this, ray, d);
            return true;
        }
        public Vector3 ClosestPointOnBounds(Vector3 p) { Bounds b = bounds; return new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z)); }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * radius * 2f; } }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { Vector3 s = Vector3.one * radius * 2f; s[direction] = Math.Max(height, radius * 2f); return s; } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool detectCollisions { get; set; } = true;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f); } }
        /// <summary>Moves by the motion one axis at a time; a step that would newly overlap a solid collider of another
        /// object is not taken, and the side it met is reported.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            // Unity's CharacterController sweeps a capsule, slides along surfaces and honours
            // slope limit and step offset. This one moves along x, y and z in turn and undoes any
            // axis whose step would deepen an overlap with a solid.
            CollisionFlags flags = CollisionFlags.None;
            Vector3 start = transform.position;
            for (int axis = 0; axis < 3; axis++)
            {
                if (motion[axis] == 0f) continue;
                List<Collider> others = Physics.Solids().Where(c => c != this && !c.transform.IsChildOf(transform)).ToList();
                Dictionary<Collider, float> before = others.ToDictionary(c => c, c => Depth(c.bounds, bounds, axis));
                Vector3 step = Vector3.zero; step[axis] = motion[axis];
                transform.position += step;
                Collider blocker = others.FirstOrDefault(c => c.bounds.Intersects(bounds) && Depth(c.bounds, bounds, axis) > Math.Max(before[c], 0f) + 1e-5f);
                if (blocker == null) continue;
                transform.position -= step;
                flags |= axis == 1 ? (motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above) : CollisionFlags.Sides;
            }
            velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            collisionFlags = flags;
            return flags;
        }
        static float Depth(Bounds a, Bounds b, int axis) { return Math.Min(a.max[axis], b.max[axis]) - Math.Max(a.min[axis], b.min[axis]); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public bool detectCollisions { get; set; } = true;
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            // Every mode changes velocity at once, whereas Unity gathers the forces and applies
            // them at the next physics step.
            if (mode == ForceMode.Impulse) velocity += f / mass;
            else if (mode == ForceMode.VelocityChange) velocity += f;
            else if (mode == ForceMode.Acceleration) velocity += f * Time.deltaTime;
            else velocity += f / mass * Time.deltaTime;
        }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        /// <summary>
        /// The mode is ignored and the torque is added to angularVelocity as it is, with no inertia
        /// and no time step, unlike Unity.
        /// </summary>
        public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force) { angularVelocity += t; }
        public void Sleep() { velocity = Vector3.zero; }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = -5;
        static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();

        internal static IEnumerable<Collider> All() { return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled); }
        internal static IEnumerable<Collider> Solids() { return All().Where(c => !c.isTrigger); }
        internal static RaycastHit MakeHit(Collider c, Ray ray, float d)
        {
            Vector3 p = ray.GetPoint(d); Bounds b = c.bounds; Vector3 rel = p - b.center;
            Vector3 n = Vector3.zero; float best = -1;
            for (int i = 0; i < 3; i++) { float f = b.extents[i] > 0 ? Math.Abs(rel[i]) / b.extents[i] : 0; if (f > best) { best = f; n = Vector3.zero; n[i] = Math.Sign(rel[i]); } }
            return new RaycastHit { collider = c, point = p, distance = d, normal = n };
        }
        static bool InMask(Collider c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in All())
            {
                Bounds b = c.bounds;
                if (!InMask(c, layerMask) || b.Contains(ray.origin)) continue;
                float d = b.IntersectRay(ray);
                if (d >= 0 && d <= distance) hits.Add(MakeHit(c, ray, d));
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return RaycastAll(new Ray(origin, direction), distance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            hit = hits.FirstOrDefault();
            return hits.Length > 0;
        }
        public static bool Raycast(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Raycast(ray, out _, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hit, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out _, distance, layerMask); }
        public static bool Linecast(Vector3 a, Vector3 b) { return Raycast(a, b - a, (b - a).magnitude); }
        public static bool Linecast(Vector3 a, Vector3 b, out RaycastHit hit) { return Raycast(a, b - a, out hit, (b - a).magnitude); }

        /// <summary>One physics step a frame: rigidbodies move, then overlaps that began or ended send their messages.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            // Bodies only integrate velocity, gravity and drag, and nothing resolves contacts.
            // Unlike in Unity, they pass through colliders and through each other; only
            // CharacterController.Move is ever blocked.
            foreach (Rigidbody r in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
            {
                if (r.isKinematic) continue;
                if (r.useGravity) r.velocity += gravity * dt;
                if (r.drag > 0) r.velocity *= Math.Max(0f, 1f - r.drag * dt);
                r.transform.position += r.velocity * dt;
                if (!r.freezeRotation && r.angularVelocity != Vector3.zero) r.transform.rotation = Quaternion.Euler(r.angularVelocity * Mathf.Rad2Deg * dt) * r.transform.rotation;
            }
            // Each collider's box and rigidbody are found once a step, not once a pair.
            List<Collider> cols = All().ToList();
            Bounds[] boxes = cols.Select(c => c.bounds).ToArray();
            Rigidbody[] bodies = cols.Select(c => c.attachedRigidbody).ToArray();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (bodies[i] == null && bodies[j] == null && !(a is CharacterController) && !(b is CharacterController)) continue;
                    if (bodies[i] != null && bodies[i] == bodies[j]) continue;
                    if (ignored.Contains(Tuple.Create(a, b))) continue;
                    if (boxes[i].Intersects(boxes[j])) now.Add(Tuple.Create(a, b));
                }
            foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Begin(p.Item1, p.Item2);
            // Only the Enter messages and OnTriggerExit are sent here. OnTriggerStay,
            // OnCollisionStay and OnCollisionExit, which Unity sends, never are.
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList())
                if (p.Item1 && p.Item2 && (p.Item1.isTrigger || p.Item2.isTrigger)) { Engine.SendTo(p.Item1.gameObject, "OnTriggerExit", p.Item2); Engine.SendTo(p.Item2.gameObject, "OnTriggerExit", p.Item1); }
            touching.Clear();
            foreach (var p in now) touching.Add(p);
        }
        static void Begin(Collider a, Collider b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendTo(a.gameObject, "OnTriggerEnter", b);
                if (a && b) Engine.SendTo(b.gameObject, "OnTriggerEnter", a);
                return;
            }
            Vector3 rel = (a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero) - (b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero);
            Vector3 point = b.ClosestPointOnBounds(a.bounds.center);
            // The contact normal is left at zero, and the contact point is the closest point on
            // the other box to this box's centre, unlike Unity's computed contact points.
            Engine.SendTo(a.gameObject, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = rel, contacts = new[] { new ContactPoint { point = point, thisCollider = a, otherCollider = b } } });
            if (a && b) Engine.SendTo(b.gameObject, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = -rel, contacts = new[] { new ContactPoint { point = point, thisCollider = b, otherCollider = a } } });
        }
    }
}
