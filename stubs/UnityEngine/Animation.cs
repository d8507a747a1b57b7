// Stand-in for the Unity engine: legacy animation (only what the game scripts call).
// No sampling: named clips with lengths, whose states' time advances with Time.deltaTime.
// Host: Animation.AddClip(string name, float length) adds a named clip (returns it, e.g. to set its wrapMode).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

    public class TrackedReference
    {
        public static implicit operator bool(TrackedReference r) { return !ReferenceEquals(r, null); }
    }

    /// <summary>
    /// Length is settable here, unlike Unity, where an AnimationClip's length is read-only and
    /// comes from the clip's curves.
    /// </summary>
    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState : TrackedReference
    {
        AnimationState() { }
        internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }
        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public float length { get { return clip.length; } }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public bool enabled { get; set; }
    }

    public class Animation : Behaviour
    {
        // The states belong to one component: a copy made by Instantiate rebuilds its own from the clips.
        class States { public Animation owner; public List<AnimationState> list = new List<AnimationState>(); public Queue<string> queued = new Queue<string>(); }
        States set;
        WrapMode mode;

        List<AnimationState> List
        {
            get
            {
                if (set == null || set.owner != this)
                {
                    var old = set;
                    set = new States { owner = this };
                    if (old != null)
                        foreach (AnimationState s in old.list) set.list.Add(new AnimationState(s.clip, s.name) { wrapMode = s.wrapMode });
                }
                return set.list;
            }
        }
        Queue<string> queued { get { return List == null ? null : set.queued; } }

        public WrapMode wrapMode
        {
            get { return mode; }
            set { mode = value; foreach (AnimationState s in List) s.wrapMode = value; }
        }
        public AnimationState this[string name] { get { return List.FirstOrDefault(s => s.name == name); } }
        public bool isPlaying { get { return List.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { return List.Any(s => s.enabled && s.name == name); }

        public void AddClip(AnimationClip clip, string newName)
        {
            List.RemoveAll(s => s.name == newName);
            List.Add(new AnimationState(clip, newName) { wrapMode = mode });
        }
        public AnimationClip AddClip(string name, float length)
        {
            var c = new AnimationClip { name = name, length = length };
            AddClip(c, name);
            return c;
        }

        /// <summary>
        /// Stops every other state, since this stub has no layers, where Unity by default stops
        /// only the states in the same layer.
        /// </summary>
        public bool Play(string animation)
        {
            AnimationState st = this[animation];
            if (st == null) return false;
            foreach (AnimationState s in List) if (s != st) Rewind(s);
            st.enabled = true;
            return true;
        }
        /// <summary>
        /// Ignores fadeLength and switches at once, unlike Unity, which blends the two states over
        /// that time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }
        /// <summary>
        /// Returns the named state itself, unlike Unity, which plays a queued copy of it.
        /// </summary>
        public AnimationState PlayQueued(string animation)
        {
            AnimationState st = this[animation];
            if (st == null) return null;
            if (!isPlaying) { Rewind(st); Play(animation); }
            else queued.Enqueue(animation);
            return st;
        }
        public void Stop()
        {
            queued.Clear();
            foreach (AnimationState s in List) Rewind(s);
        }
        public void Stop(string name)
        {
            AnimationState st = this[name];
            if (st != null) Rewind(st);
        }
        static void Rewind(AnimationState s) { s.enabled = false; s.time = 0f; }

        void Update()
        {
            foreach (AnimationState s in List.Where(s => s.enabled).ToArray())
            {
                s.time += Time.deltaTime * s.speed;
                WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : mode;
                if (w == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0f, s.length);
                else if ((w == WrapMode.Once || w == WrapMode.Default) && (s.time >= s.length || s.time < 0f)) Rewind(s);
            }
            if (queued.Count > 0 && !isPlaying) Play(queued.Dequeue());
        }
    }
}
