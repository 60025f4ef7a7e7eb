// Stand-in for the Unity engine: the legacy Animation component, AnimationClip, AnimationState and Animator.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank clip: a name and a length (settable here so a host can make one).</summary>
    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>A clip's state in one Animation component.</summary>
    public sealed class AnimationState
    {
        public AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
            speed = 1f;
        }

        public AnimationClip clip { get; private set; }

        public string name { get; private set; }

        public float speed { get; set; }

        /// <summary>Seconds into the clip.</summary>
        public float time { get; set; }

        /// <summary>time / length.</summary>
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } }

        public float length { get { return clip.length; } }

        /// <summary>Whether the state is playing.</summary>
        public bool enabled { get; set; }

        internal AnimationState Copy()
        {
            AnimationState s = new AnimationState(clip, name);
            s.speed = speed;
            s.time = time;
            s.enabled = enabled;
            return s;
        }

        // Moves time on by the frame; the clip plays once: it stops at its end and keeps that time.
        internal void Advance(float deltaTime)
        {
            time += deltaTime * speed;
            if (speed >= 0f && time >= length)
            {
                time = length;
                enabled = false;
            }
            else if (speed < 0f && time <= 0f)
            {
                time = 0f;
                enabled = false;
            }
        }
    }

    /// <summary>
    /// Plays clips by name: the playing state's time advances by Time.deltaTime * speed each
    /// frame. Play or CrossFade of a clip stops the others; a state already playing goes on, a
    /// stopped one starts again from 0.
    /// </summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
            {
                Debug.LogError("AddClip: the clip is null.");
                return;
            }
            m_States[newName] = new AnimationState(clip, newName);
        }

        /// <summary>The state of that name, or null.</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                return name != null && m_States.TryGetValue(name, out s) ? s : null;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("Animation.Play: " + name + " has no clip called " + animation + ".");
                return false;
            }
            foreach (AnimationState s in m_States.Values)
            {
                if (s != state && s.enabled)
                {
                    s.enabled = false;
                    s.time = 0f;
                }
            }
            if (!state.enabled)
            {
                state.time = state.speed < 0f ? state.length : 0f;
                state.enabled = true;
            }
            return true;
        }

        /// <summary>Switches to the clip (the fade itself is not modelled: the others stop at once).</summary>
        public void CrossFade(string animation)
        {
            Play(animation);
        }

        /// <summary>Stops every clip and rewinds it.</summary>
        public void Stop()
        {
            foreach (AnimationState s in m_States.Values)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        protected internal override void EngineFrame()
        {
            base.EngineFrame();
            float dt = Time.deltaTime;
            foreach (AnimationState s in m_States.Values)
            {
                if (s.enabled) s.Advance(dt);
            }
        }

        protected internal override void AfterClone(Component source)
        {
            base.AfterClone(source);
            Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> pair in m_States) copy[pair.Key] = pair.Value.Copy();
            m_States = copy;
        }
    }

    /// <summary>The animator of the newer animation system; here only its enabled flag is used.</summary>
    public class Animator : Behaviour
    {
    }
}
