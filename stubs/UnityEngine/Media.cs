// Stand-in for Unity's audio (sound plays nowhere), animation (clips with lengths, wrap modes and events that really
// advance with the frame), particles (plain flags) and NavMeshAgent (walks straight to its destination).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { public float length { get; set; } = 1f; }
    public class AudioListener : Behaviour { public static float volume { get; set; } = 1f; public static bool pause { get; set; } }
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        /// <summary>
        /// The delay is ignored and the source starts at once, unlike Unity, which starts it only
        /// after the given delay.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        /// <summary>
        /// The delay is ignored here too, so the source reports playing at once, unlike Unity,
        /// which starts it after the given number of seconds.
        /// </summary>
        public void PlayDelayed(float delay) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        /// <summary>
        /// Does nothing and leaves isPlaying as it was, unlike Unity, which plays the clip once at
        /// the scaled volume.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) { }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationEvent
    {
        public float time;
        public string functionName = "";
        public string stringParameter;
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;
    }
    public class AnimationClip : Object
    {
        internal List<AnimationEvent> eventList = new List<AnimationEvent>();
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public void AddEvent(AnimationEvent e) { eventList.Add(e); }
        public AnimationEvent[] events { get { return eventList.ToArray(); } }
    }
    public class AnimationState
    {
        internal Animation owner;
        internal bool playing;
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public int layer { get; set; }
        public bool enabled { get { return playing; } set { playing = value; } }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip.length; } }
        internal WrapMode Wrap { get { WrapMode w = wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode; return w; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        readonly List<string> queue = new List<string>();
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
        public bool isPlaying { get { return states.Any(s => s.playing); } }
        public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
        public void AddClip(AnimationClip c, string name)
        {
            states.RemoveAll(s => s.name == name);
            states.Add(new AnimationState { owner = this, name = name, clip = c });
            if (clip == null) clip = c;
        }
        /// <summary>
        /// The first and last frames are ignored, so the state gets the whole clip, unlike Unity,
        /// which adds only that frame range as a new clip.
        /// </summary>
        public void AddClip(AnimationClip c, string name, int first, int last) { AddClip(c, name); }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        /// <summary>As Unity: starts the clip at once, stops the others of its layer; a clip still playing keeps its time.</summary>
        public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState s = this[name];
            if (s == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.playing = false;
            queue.Clear();
            if (!s.playing) { s.time = s.speed < 0 ? s.length : 0f; s.playing = true; s.weight = 1f; }
            return true;
        }
        public void CrossFade(string name) { Play(name); }
        /// <summary>
        /// The fade length is ignored and the switch happens at once, unlike Unity, which blends
        /// the weights over the fade time.
        /// </summary>
        public void CrossFade(string name, float fade, PlayMode mode = PlayMode.StopSameLayer) { Play(name, mode); }
        /// <summary>
        /// The fade is ignored and the weight is set at once; a clip that is already playing keeps
        /// its old weight.
        /// </summary>
        public void Blend(string name, float weight = 1f, float fade = 0.3f)
        {
            AnimationState s = this[name];
            if (s != null && !s.playing) { s.time = 0f; s.playing = true; s.weight = weight; }
        }
        public AnimationState PlayQueued(string name, QueueMode q = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            if (this[name] == null) return null;
            if (q == QueueMode.PlayNow || !isPlaying) { Play(name, mode); if (this[name].playing) this[name].time = 0f; }
            else queue.Add(name);
            return this[name];
        }
        public AnimationState CrossFadeQueued(string name, float fade = 0.3f, QueueMode q = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer) { return PlayQueued(name, q, mode); }
        public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0f; } queue.Clear(); }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.playing = false; s.time = 0f; } }
        public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }

        internal override void AfterClone(Func<object, object> map)
        {
            List<AnimationState> old = states;
            states = new List<AnimationState>();
            foreach (AnimationState s in old)
                states.Add(new AnimationState { owner = this, name = s.name, clip = s.clip, time = s.time, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode, playing = s.playing });
        }

        internal static void StepAll()
        {
            foreach (Animation a in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Animation>()).ToList())
                if (a.enabled && !a.destroyed) a.Step(Time.deltaTime);
        }
        /// <summary>Advances each playing clip, sends the events it passes, ends a clip that does not loop, and starts the queued one.</summary>
        void Step(float dt)
        {
            foreach (AnimationState s in states.ToList())
            {
                if (!s.playing) continue;
                float before = s.time;
                s.time += dt * s.speed;
                WrapMode w = s.Wrap;
                bool loops = w == WrapMode.Loop || w == WrapMode.PingPong;
                foreach (AnimationEvent e in s.clip.eventList.ToList())
                {
                    bool passed = loops && s.length > 0
                        ? PassedLooping(before, s.time, e.time, s.length)
                        : (e.time > before || (before == 0f && e.time == 0f)) && e.time <= s.time;
                    if (!passed || destroyed || !gameObject.activeInHierarchy) continue;
                    Engine.SendEvent(gameObject, e);
                }
                if (destroyed) return;
                if (loops && s.length > 0 && s.time >= s.length) s.time %= s.length;
                else if (!loops && s.time >= s.length)
                {
                    if (w == WrapMode.ClampForever) s.time = s.length;
                    else { s.playing = false; s.time = 0f; }
                }
            }
            if (queue.Count > 0 && !states.Any(s => s.playing && s.Wrap != WrapMode.Loop && s.Wrap != WrapMode.ClampForever && s.Wrap != WrapMode.PingPong))
            {
                string next = queue[0]; queue.RemoveAt(0);
                List<string> rest = queue.ToList();
                Play(next);
                this[next].time = 0f;
                queue.AddRange(rest);
            }
        }
        static bool PassedLooping(float before, float after, float t, float len)
        {
            float b = before % len, span = after - before;
            if (span <= 0) return false;
            float d = t - b; if (d <= 0 && !(before == 0 && t == 0)) d += len;
            return d <= span;
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        public float duration { get; set; } = 1f;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
        public void Emit(int count) { }
    }
    public class ParticleEmitter : Component
    {
        public bool enabled { get; set; } = true;
        public void Emit() { }
        public void Emit(int count) { }
    }

    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }
    public class NavMeshAgent : Behaviour
    {
        Vector3 dest;
        bool hasDest, stopped;
        public float speed { get; set; } = 3.5f;
        /// <summary>
        /// Acceleration is never read, so the agent moves at full speed from its first step, unlike
        /// Unity, which speeds up over time.
        /// </summary>
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public bool updateRotation { get; set; } = true;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>
        /// Always complete in this stub, unlike Unity, which reports a partial or invalid path when
        /// the destination cannot be reached.
        /// </summary>
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
        public Vector3 destination { get { return dest; } set { SetDestination(value); } }
        public Vector3 velocity { get; set; }
        public float remainingDistance { get { return hasDest ? Vector3.Distance(Flat(transform.position), Flat(dest)) : 0f; } }
        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }
        public bool SetDestination(Vector3 d) { dest = d; hasDest = true; stopped = false; return true; }
        public void Stop() { stopped = true; velocity = Vector3.zero; }
        public void Stop(bool stopUpdates) { Stop(); }
        public void Resume() { stopped = false; }
        public void ResetPath() { hasDest = false; velocity = Vector3.zero; }
        internal static void StepAll()
        {
            foreach (NavMeshAgent a in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<NavMeshAgent>()).ToList())
                if (a.enabled && a.hasDest && !a.stopped) a.Step(Time.deltaTime);
        }
        void Step(float dt)
        {
            Vector3 to = Flat(dest) - Flat(transform.position);
            float left = to.magnitude;
            if (left <= Math.Max(stoppingDistance, 0.01f)) { velocity = Vector3.zero; return; }
            float move = Math.Min(speed * dt, left);
            velocity = to / left * speed;
            transform.position += to / left * move;
            if (updateRotation) transform.rotation = Quaternion.LookRotation(to);
        }
    }
}
