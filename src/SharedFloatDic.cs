using System.Collections.Generic;
using BehaviorDesigner.Runtime;

/// <summary>A behaviour tree variable holding floats by name (e.g. m_skillCdTime: each skill's cooldown start).</summary>
[System.Serializable]
public class SharedFloatDic : SharedVariable<Dictionary<string, float>>
{
    public static implicit operator SharedFloatDic(Dictionary<string, float> value)
    {
        SharedFloatDic shared = new SharedFloatDic();
        shared.mValue = value;
        return shared;
    }
}
