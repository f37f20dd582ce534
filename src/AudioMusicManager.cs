using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound effects by id through the engine's AudioSource: the clip Resources/audio/&lt;id&gt; (nothing plays where no
/// clip ships), on the source given or, with none, on the 2D channel. It keeps the looping effects still on with the
/// source each plays from (null: the 2D channel).
/// With effects switched off (GlobalData.isCloseEffect) nothing starts.
/// </summary>
public static class AudioMusicManager
{
    static readonly Dictionary<string, AudioSource> m_loops = new Dictionary<string, AudioSource>();
    static AudioSource s_channel;

    public static void PlayEffectByID(string id, AudioSource source = null, float delay = 0f, bool loop = false)
    {
        if (GlobalData.isCloseEffect)
        {
            return;
        }
        if (loop)
        {
            m_loops[id] = source;
        }
        AudioClip clip = Resources.Load<AudioClip>("audio/" + id);
        if (clip == null)
        {
            return;
        }
        AudioSource s = source ?? Channel;
        if (loop)
        {
            s.clip = clip;
            s.loop = true;
            s.Play();
        }
        else
        {
            s.PlayOneShot(clip);
        }
    }

    /// <summary>A sound placed in the world at its source.</summary>
    public static void Play3DEffectByID(string id, AudioSource source)
    {
        PlayEffectByID(id, source);
    }

    public static void StopEffectByID(string id)
    {
        AudioSource s;
        if (m_loops.TryGetValue(id, out s))
        {
            s = s ?? s_channel;
            // Only a source still playing this effect stops.
            if (s != null && s.clip != null && s.clip.name == id)
            {
                s.Stop();
            }
            m_loops.Remove(id);
        }
    }

    /// <summary>The 2D channel: a source on an object kept across scenes, made when first needed.</summary>
    static AudioSource Channel
    {
        get
        {
            if (s_channel == null)
            {
                GameObject go = new GameObject("AudioMusicManager");
                Object.DontDestroyOnLoad(go);
                s_channel = go.AddComponent<AudioSource>();
            }
            return s_channel;
        }
    }
}
