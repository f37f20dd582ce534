/*
 * Caps how many decals and decal effects stay in the scene, keeping each kind in its own
 * first-in-first-out list on one eagerly created instance reached through Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public sealed class DecalManager
{

    private List<GameObject> m_Decals = new List<GameObject>();
    private List<GameObject> m_DecalsEffect = new List<GameObject>();
    private float m_MaxDecals = 5;
    private float m_MaxDecalsEff = 5;

    private DecalManager() { }

    private static readonly DecalManager m_instance = new DecalManager();

    public static DecalManager Instance
    {
        get { return m_instance; }
    }

    public void Add(GameObject decal)
    {
        if (!m_Decals.Contains(decal))
        {
            m_Decals.Add(decal);
        }

        // The cap is checked after adding, so the sixth distinct decal evicts the oldest at index
        // 0 and hands its transform to ResoucesLoading.Remove; a duplicate is not moved to the end
        // and keeps its age.
        if (m_Decals.Count > m_MaxDecals)
        {
            GameObject go = m_Decals[0];
            m_Decals.Remove(go);
            ResoucesLoading.Instance.Remove(go.transform);
        }
    }

    public void AddEffect(GameObject eff)
    {
        if (!m_DecalsEffect.Contains(eff))
        {
            m_DecalsEffect.Add(eff);
        }

        if (m_DecalsEffect.Count > m_MaxDecalsEff)
        {
            GameObject go = m_DecalsEffect[0];
            m_DecalsEffect.Remove(go);
            ResoucesLoading.Instance.Remove(go.transform);
        }
    }

    /// <summary>
    /// Only forgets the tracked objects; nothing is removed from the scene.
    /// </summary>
    public void Clear()
    {
        m_Decals.Clear();
        m_DecalsEffect.Clear();
    }
}
