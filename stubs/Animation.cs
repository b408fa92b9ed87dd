// Stand-in for Unity 4's legacy Animation and the Animator: clips are a name, a length and events
// (a method name and a time). Playing a clip calls each event's method on the object's scripts at
// its time; no curve is sampled.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Here length is a settable field, one second by default, and it decides when playback
        /// stops or wraps; in Unity it is read-only and comes from the clip's curves.
        /// </summary>
        public float length = 1;
        public WrapMode wrapMode;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public class AnimationState
    {
        public float speed = 1;
        internal AnimationClip clip;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState playing;
        float playTime;

        public bool isPlaying { get { return playing != null; } }

        public AnimationState this[string name] { get { AddDefaultClip(); AnimationState s; states.TryGetValue(name, out s); return s; } }

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }

        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

        void AddDefaultClip() { if (clip != null && !states.ContainsKey(clip.name)) states[clip.name] = new AnimationState { clip = clip }; }

        public bool Play()
        {
            AddDefaultClip();
            foreach (AnimationState s in states.Values) if (clip != null && s.clip == clip) return Play(s);
            return false;
        }

        public bool Play(string name) { AnimationState s = this[name]; return s != null && Play(s); }

        bool Play(AnimationState s)
        {
            if (playing == s) return true;
            playing = s;
            playTime = 0;
            Fire(s.clip, -1, 0);
            return true;
        }

        public void Stop() { playing = null; }

        internal override Component CloneTo(GameObject target)
        {
            var a = (Animation)base.CloneTo(target);
            a.states = new Dictionary<string, AnimationState>(states);
            a.playing = null;
            return a;
        }

        internal static void StepAll()
        {
            foreach (GameObject g in Engine.objects.ToArray())
                if (g.activeInHierarchy && g.animation != null && g.animation.enabled) g.animation.Step();
        }

        void Step()
        {
            if (playing == null) return;
            AnimationClip c = playing.clip;
            float from = playTime;
            playTime += Time.deltaTime * playing.speed;
            if (playTime < c.length) { Fire(c, from, playTime); return; }
            if (c.wrapMode == WrapMode.Loop)
            {
                AnimationState s = playing;
                Fire(c, from, c.length);
                if (playing != s) return;
                playTime = c.length > 0 ? playTime % c.length : 0;
                Fire(c, -1, playTime);
                return;
            }
            playing = null;
            Fire(c, from, c.length);
        }

        // Calls the events after `from` up to `to`, until one of them plays or stops a clip.
        void Fire(AnimationClip c, float from, float to)
        {
            AnimationState s = playing;
            foreach (AnimationEvent e in c.events.ToArray())
                if (e.time > from && e.time <= to && !destroyed && playing == s) Engine.SendAll(gameObject, e.functionName, null);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// SetFloat only stores the value and no state machine reads it, unlike Unity's Animator,
        /// whose parameters drive its transitions and blend trees.
        /// </summary>
        public void SetFloat(string name, float value) { floats[name] = value; }
    }
}
