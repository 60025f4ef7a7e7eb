// Stand-in for the Unity engine: ParticleSystem (playing or stopped; no particles are made).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}
