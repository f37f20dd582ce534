using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;

/// <summary>A behaviour tree variable holding a list of points (the global m_allNextTarget: the points enemies are heading for).</summary>
[System.Serializable]
public class SharedVec3List : SharedVariable<List<Vector3>>
{
    public static implicit operator SharedVec3List(List<Vector3> value)
    {
        SharedVec3List shared = new SharedVec3List();
        shared.mValue = value;
        return shared;
    }
}
