// Stand-in for Unity's engine (not Unity's code): Animation and AnimationState hold what is set on
// them. A state plays from Play/CrossFade; IsPlaying is computed from game time and the clip length
// (a looping state plays until stopped). Clips exist only if added with AddClip. AnimationCurve
// holds keys and interpolates them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Evaluate interpolates linearly between keys (the engine uses tangents; not needed here).
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            Keyframe[] k = keys.OrderBy(x => x.time).ToArray();
            if (time <= k[0].time) return k[0].value;
            for (int i = 1; i < k.Length; i++)
                if (time <= k[i].time)
                {
                    float span = k[i].time - k[i - 1].time;
                    float t = span <= 0f ? 1f : (time - k[i - 1].time) / span;
                    return k[i - 1].value + (k[i].value - k[i - 1].value) * t;
                }
            return k[k.Length - 1].value;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        public AnimationClip() { name = ""; }
    }

    public class AnimationState
    {
        internal bool playing;
        internal float startTime;
        float setTime;

        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float weight;
        public float speed = 1f;
        public bool enabled;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
        internal readonly List<Transform> mixingTransforms = new List<Transform>();

        public float time
        {
            get { return playing ? setTime + (Time.time - startTime) * speed : setTime; }
            set { setTime = value; startTime = Time.time; }
        }

        internal bool IsPlaying
        {
            get
            {
                if (!playing) return false;
                // Only Loop keeps a state playing past its length here. In Unity, PingPong and
                // ClampForever states also keep playing until stopped.
                if (wrapMode == WrapMode.Loop) return true;
                return time < length;
            }
        }

        public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }
        public void RemoveMixingTransform(Transform mix) { mixingTransforms.Remove(mix); }
    }

    public class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public WrapMode wrapMode;

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode, weight = 1f });
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState other in states) if (other != s) { other.playing = false; other.enabled = false; }
            Begin(s);
            return true;
        }

        /// <summary>
        /// The fade length is ignored: the state starts at once and the other states stop, whereas
        /// Unity blends over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null) { s.playing = false; s.enabled = false; s.time = 0f; }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.IsPlaying;
        }

        static void Begin(AnimationState s)
        {
            s.playing = true;
            s.enabled = true;
            s.time = 0f;
        }
    }
}
