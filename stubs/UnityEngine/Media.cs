// Stand-in for the Unity engine's animation, particle, sound and navigation components (UnityEngine): Animator, Animation, ParticleSystem, AudioSource, NavMeshAgent, as plain state.
namespace UnityEngine
{
    public class Animator : Behaviour { }

    public class Animation : Behaviour
    {
        // The clip last played; nothing runs it.
        public string playing;
        public bool isPlaying => playing != null;
        public bool Play(string name) { playing = name; return true; }
        public void Stop() { playing = null; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        // As in Unity, the particle systems below this one play with it.
        public void Play(bool withChildren = true)
        {
            if (!withChildren) isPlaying = true;
            else foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = true;
        }
    }

    public class AudioSource : Behaviour { }

    public class NavMeshAgent : Behaviour { }
}
