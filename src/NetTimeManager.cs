/*
 * Shared singleton holding one DateTime field, m_netTime, for other code to set and read; nothing
 * here sets it.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 当前时间的Manager
/// </summary>
public class NetTimeManager
{
    public DateTime m_netTime;

    private static NetTimeManager m_instance = new NetTimeManager();

    public static NetTimeManager Instance
    {
        get { return m_instance; }
    }
}
