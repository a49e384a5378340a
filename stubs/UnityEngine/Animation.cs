// Stand-in for Unity's legacy Animation: states whose normalizedTime advances each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        [NonSerialized]
        readonly List<AnimationState> states = new List<AnimationState>();

        // States exist for clip and for the clips added by AddClip.
        public AnimationState this[string name]
        {
            get
            {
                if (clip != null && clip.name == name && !states.Exists(s => s.name == name)) AddClip(clip, name);
                return states.Find(s => s.name == name);
            }
        }

        public AnimationClip GetClip(string name) => this[name]?.clip;
        public bool IsPlaying(string name) => this[name]?.enabled == true;
        public bool Play() => clip != null && Play(clip.name);
        public void CrossFade(string animation, float fadeLength) => Play(animation);

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { clip = clip, name = newName });
        }

        // Enables that state (from 0 unless it is already playing) and stops the others.
        public bool Play(string animation)
        {
            var state = this[animation];
            if (state is null) return false;
            foreach (var s in states)
                if (s != state && s.enabled) (s.enabled, s.normalizedTime) = (false, 0f);
            if (!state.enabled) (state.enabled, state.normalizedTime) = (true, 0f);
            return true;
        }

        // ClampForever holds 1; the others stop at the end. Length <= 0 ends at once.
        internal override void OnEngine(string message)
        {
            if (message == "OnEnable" && playAutomatically) Play();
            if (message != "Update") return;
            foreach (var s in states.ToArray())
            {
                if (!s.enabled) continue;
                s.normalizedTime = s.length > 0f ? s.normalizedTime + Time.deltaTime / s.length : 1f;
                if (s.normalizedTime < 1f) continue;
                if (s.wrapMode == WrapMode.ClampForever) s.normalizedTime = 1f;
                else (s.enabled, s.normalizedTime) = (false, 0f);
            }
        }
    }
}
