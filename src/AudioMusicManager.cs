using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound effects by id. Nothing sounds here: what plays is kept as state — the last effect
/// started, and the looping effects still on with the source each plays from (null: the 2D channel).
/// With effects switched off (GlobalData.isCloseEffect) nothing starts.
/// </summary>
public static class AudioMusicManager
{
    public static string m_lastEffect;
    public static readonly Dictionary<string, AudioSource> m_loops = new Dictionary<string, AudioSource>();

    public static void PlayEffectByID(string id, AudioSource source = null, float delay = 0f, bool loop = false)
    {
        if (GlobalData.isCloseEffect)
        {
            return;
        }
        m_lastEffect = id;
        if (loop)
        {
            m_loops[id] = source;
        }
    }

    /// <summary>A sound placed in the world at its source.</summary>
    public static void Play3DEffectByID(string id, AudioSource source)
    {
        PlayEffectByID(id, source);
    }

    public static void StopEffectByID(string id)
    {
        m_loops.Remove(id);
    }
}
