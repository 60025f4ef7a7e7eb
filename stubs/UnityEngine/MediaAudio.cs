// Stand-in for the Unity engine: AudioClip and AudioSource (nothing is heard; what was played is kept).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank clip: a name and a length.</summary>
    public sealed class AudioClip : Object
    {
        AudioClip()
        {
        }

        public int samples { get; private set; }

        public int frequency { get; private set; }

        /// <summary>Seconds: samples / frequency.</summary>
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        /// <summary>A silent clip of lengthSamples samples at frequency per second.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.frequency = frequency;
            return clip;
        }
    }

    /// <summary>
    /// Plays clips: <see cref="Play"/> plays <see cref="clip"/> (isPlaying while it has time left,
    /// or for ever when looping; time runs in real time), <see cref="PlayOneShot(AudioClip)"/>
    /// plays a clip over it without changing isPlaying. Every clip played is added to
    /// <see cref="Played"/>, muted or not.
    /// </summary>
    public class AudioSource : Behaviour
    {
        float m_Volume = 1f;
        bool m_Playing;

        /// <summary>Every clip started on this source, by Play and PlayOneShot, in order.</summary>
        public List<AudioClip> Played = new List<AudioClip>();

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool mute { get; set; }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        /// <summary>Seconds into the clip being played.</summary>
        public float time { get; set; }

        /// <summary>Playing clip; a source that was disabled or deactivated has stopped.</summary>
        public bool isPlaying
        {
            get
            {
                if (m_Playing && !isActiveAndEnabled) Stop();
                return m_Playing;
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("AudioSource: " + name + " is disabled and plays nothing.");
                return;
            }
            if (clip == null) return;
            time = 0f;
            m_Playing = true;
            Played.Add(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("AudioSource: " + name + " is disabled and plays nothing.");
                return;
            }
            Played.Add(clip);
        }

        public void Stop()
        {
            m_Playing = false;
            time = 0f;
        }

        protected internal override void EngineFrame()
        {
            base.EngineFrame();
            if (!m_Playing) return;
            if (clip == null)
            {
                Stop();
                return;
            }
            time += EngineHost.FrameTime;
            if (time >= clip.length)
            {
                if (loop && clip.length > 0f) time %= clip.length;
                else Stop();
            }
        }

        protected internal override void AfterClone(Component source)
        {
            base.AfterClone(source);
            Played = new List<AudioClip>();
        }
    }
}
