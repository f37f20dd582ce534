// Stand-in for the Unity engine's animation, particle, sound and navigation components (UnityEngine): Animator, Animation, ParticleSystem, AudioSource, NavMeshAgent, as plain state; AudioSource prints when a sound starts or stops.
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

    // Nothing sounds: a sound that starts or stops prints a line. As in Unity, a source with no clip plays nothing and
    // a sound stops when its object is switched off or destroyed.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Stop();
            isPlaying = clip != null;
            if (isPlaying) Debug.Log("[sound] " + clip.name + (loop ? " loops" : " plays") + " on " + name);
        }

        public void PlayOneShot(AudioClip c)
        {
            if (c != null) Debug.Log("[sound] " + c.name + " plays on " + name);
        }

        public void Stop()
        {
            if (isPlaying) Debug.Log("[sound] " + clip.name + " stops on " + name);
            isPlaying = false;
        }

        void OnDisable() { Stop(); }
    }

    public class NavMeshAgent : Behaviour { }
}
