using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// TimerUtil.In(delay, callback[, arg]) calls back once after delay seconds of game time (it waits while
/// time is paused). The runner object is made on first use and goes with its scene.
/// </summary>
public class TimerUtil : MonoBehaviour
{
    private static TimerUtil m_runner;
    private readonly List<KeyValuePair<float, Action>> m_timers = new List<KeyValuePair<float, Action>>();

    public static void In(float delay, Action callback)
    {
        if (m_runner == null)
        {
            m_runner = new GameObject("TimerUtil").AddComponent<TimerUtil>();
        }
        m_runner.m_timers.Add(new KeyValuePair<float, Action>(Time.time + delay, callback));
    }

    public static void In(float delay, Action<object> callback, object arg)
    {
        In(delay, () => callback(arg));
    }

    void Update()
    {
        // Time sums float steps, so a due time may be missed by rounding: allow a hair of slack.
        for (int i = 0; i < m_timers.Count; )
        {
            if (m_timers[i].Key <= Time.time + 0.0001f)
            {
                Action callback = m_timers[i].Value;
                m_timers.RemoveAt(i);
                callback();
            }
            else
            {
                i++;
            }
        }
    }
}
