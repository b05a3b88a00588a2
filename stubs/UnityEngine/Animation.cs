// Stand-in for Unity's engine: legacy Animation with clips and states (time advances; no curves are applied).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }

    /// <summary>A clip: a name and a length in seconds.</summary>
    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>Playback state of one clip in an Animation.</summary>
    public sealed class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public float length => clip != null ? clip.length : 0f;
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }

        internal AnimationState Copy() => (AnimationState)MemberwiseClone();
    }

    /// <summary>Plays clips by name; a playing state advances by deltaTime*speed each frame and stops at its end unless it loops.</summary>
    public sealed class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        bool touched;

        /// <summary>The default clip, played by Play() and automatically when playAutomatically.</summary>
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying => states.Any(s => s.enabled);
        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip });
        }
        public AnimationClip GetClip(string name) => this[name]?.clip;

        public bool Play()
        {
            if (clip == null) return false;
            var s = states.FirstOrDefault(x => x.clip == clip);
            if (s == null) AddClip(clip, clip.name);
            return Play(s?.name ?? clip.name);
        }

        /// <summary>Stops the other states and plays this one from its current time.</summary>
        public bool Play(string animation)
        {
            touched = true;
            var s = this[animation];
            if (s == null) return false;
            foreach (var o in states) if (o != s)
            {
                o.enabled = false;
                o.time = 0;
            }
            s.enabled = true;
            return true;
        }

        public void Stop()
        {
            touched = true;
            foreach (var s in states)
            {
                s.enabled = false;
                s.time = 0;
            }
        }
        public bool IsPlaying(string name) => this[name]?.enabled == true;

        /// <summary>Clips carry no curves here, so there is no pose to apply; callable as in Unity.</summary>
        public void Sample() { }

        public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();

        /// <summary>Moves the enabled states on by dt; a state at its end loops, clamps or stops (time back to 0).</summary>
        internal void Advance(float dt)
        {
            foreach (var s in states.ToArray())
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                float len = s.length;
                if (s.speed >= 0 ? s.time < len : s.time > 0) continue;
                var mode = s.wrapMode;
                if ((mode == WrapMode.Loop || mode == WrapMode.PingPong) && len > 0) s.time = Mathf.Repeat(s.time, len);
                else if (mode == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0, len);
                else
                {
                    s.enabled = false;
                    s.time = 0;
                }
            }
        }

        internal override void OnEngineEnable() { if (playAutomatically && clip != null) Play(); }
        internal override void OnEngineStart() { if (playAutomatically && clip != null && !touched) Play(); }
        internal override void AfterClone()
        {
            base.AfterClone();
            states = states.Select(s => s.Copy()).ToList();
            touched = false;
        }
    }
}
