// Stand-in for the Unity engine: ParticleSystem (Play and Stop; no particles are made).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
