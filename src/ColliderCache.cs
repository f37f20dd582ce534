using System.Collections.Generic;
using UnityEngine;

/// <summary>Maps each body-part collider object back to the root object of its body (which takes the DAMAGE events).</summary>
public class ColliderCache
{
    private static readonly ColliderCache m_instance = new ColliderCache();
    public static ColliderCache Instance
    {
        get { return m_instance; }
    }

    private readonly Dictionary<GameObject, GameObject> m_roots = new Dictionary<GameObject, GameObject>();

    public void Add(GameObject collider, GameObject root)
    {
        m_roots[collider] = root;
    }

    /// <summary>The root the collider was added with, or null.</summary>
    public GameObject Get(GameObject collider)
    {
        GameObject root;
        m_roots.TryGetValue(collider, out root);
        return root;
    }
}
