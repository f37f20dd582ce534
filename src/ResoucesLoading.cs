using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes effects and thrown items from Resources by key (a path) and takes them back for reuse: Remove
/// hides an object and keeps it under its key, and the next Instantiate of that key hands it out again.
/// </summary>
public class ResoucesLoading
{
    public const string GRENADE_WARNING_RED = "effect/ef_grenade_warning_red";
    public const string ENEMYFIREGROUND = "effect/ef_enemy_fireground";
    public const string EF_DIREN = "effect/ef_diren_hit";
    public const string EF_UAVHURT = "effect/ef_uav_hurt";

    private static readonly ResoucesLoading m_instance = new ResoucesLoading();
    public static ResoucesLoading Instance
    {
        get { return m_instance; }
    }

    private readonly Dictionary<string, List<GameObject>> m_free = new Dictionary<string, List<GameObject>>();
    private readonly Dictionary<GameObject, string> m_keys = new Dictionary<GameObject, string>();

    public GameObject Instantiate(string key, Vector3 position, Quaternion rotation)
    {
        GameObject go = null;
        List<GameObject> free;
        if (m_free.TryGetValue(key, out free))
        {
            // Objects gone with their scene are dropped.
            while (go == null && free.Count > 0)
            {
                go = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
            }
        }
        if (go == null)
        {
            Object prefab = Resources.Load(key);
            if (prefab == null)
            {
                LogSystem.Logger.LogError("Resources Can not find " + key);
                return null;
            }
            go = Object.Instantiate(prefab) as GameObject;
            m_keys[go] = key;
        }
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(true);
        return go;
    }

    /// <summary>Takes an object back: hidden, at the top of the scene, kept for reuse (under its name if it was not made here).</summary>
    public void Remove(Transform item)
    {
        if (item == null)
        {
            return;
        }
        GameObject go = item.gameObject;
        string key;
        if (!m_keys.TryGetValue(go, out key))
        {
            key = go.name;
        }
        List<GameObject> free;
        if (!m_free.TryGetValue(key, out free))
        {
            m_free[key] = free = new List<GameObject>();
        }
        if (!free.Contains(go))
        {
            ResetParent(item);
            go.SetActive(false);
            free.Add(go);
        }
    }

    /// <summary>Puts an object back at the top of the scene, keeping its place in the world.</summary>
    public void ResetParent(Transform item)
    {
        item.SetParent(null);
    }
}
