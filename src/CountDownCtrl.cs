/*
 * Countdown timers keyed by a string name. CountDownData holds one timer's remaining time and
 * flags and advances it when its Update is called. The CountDownCtrl singleton instantiates a
 * CountDownView prefab for each timer, registers its data under the name, and lets callers stop or
 * close timers. The view ticks the same data object, so Stop and Close take effect on its next
 * frame.
 */
using LogSystem;
using System.Collections.Generic;
using UnityEngine;
public class CountDownData
{
    /// <summary>
    /// 当前倒计时时间 单位秒
    /// </summary>
    public float m_curTime;
    /// <summary>
    /// 倒计时最小时间
    /// </summary>
    public float m_minTime;
    /// <summary>
    /// 倒计时最大时间
    /// </summary>
    public float m_maxTime;
    /// <summary>
    /// 倒计时百分比 范围0到1
    /// </summary>
    public float m_timePercent;
    /// <summary>
    /// 倒计时时间是否结束
    /// </summary>
    public bool m_timeOver;
    /// <summary>
    /// 倒计时功能是否停止
    /// </summary>
    public bool m_timeStop;

    /// <summary>
    /// Every field keeps its default, so m_maxTime stays 0 until set.
    /// </summary>
    public CountDownData()
    {
    }
    /// <summary>
    /// A timer starts full: for maxTime 30, m_curTime is 30 and m_timePercent is 1. A maxTime of 0
    /// makes the percent NaN.
    /// </summary>
    public CountDownData(float maxTime)
    {
        m_maxTime = maxTime;
        //需要初始化还剩余的时间
        m_curTime = m_maxTime;
        m_minTime = 0;
        m_timePercent = m_curTime / m_maxTime;
        m_timeOver = false;
        m_timeStop = false;
    }

    /// <summary>
    /// 倒计时更新
    /// </summary>
    public void Update(float deltaTime)
    {
        //如果停止了就不更新
        if (m_timeStop)
        {
            return;
        }
        //如果倒计时结束了就不再继续倒计时
        if (m_timeOver)
        {
            return;
        }
        //倒计时当前时间递减
        m_curTime -= deltaTime;
        //倒计时百分比等于时间除以最大时间 先恢复
        m_timePercent = m_curTime / m_maxTime;
        //如果当前时间小于等于了要求的最小时间则该倒计时结束了
        if (m_curTime <= m_minTime)
        {
            // With max 10 and min 0, ticks totalling 10.02 seconds leave m_curTime at -0.02 and
            // the percent at -0.002 before the timer ends, so time can end slightly below the
            // minimum.
            m_timeOver = true;
        }
    }
}
public class CountDownCtrl
{
    private static CountDownCtrl m_instance;
    public Dictionary<string, CountDownData> DataDict;

    private CountDownCtrl()
    {
        DataDict = new Dictionary<string, CountDownData>();
    }
    public static CountDownCtrl Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CountDownCtrl();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Dictionary.Add throws on a name that is already registered, and this happens only after the
    /// prefab has been instantiated.
    /// </summary>
    public CountDownView Create(float cdTime , Vector3 pos , string index)
    {
        GameObject newGo = Resources.Load("actor/common/CountDownView") as GameObject;
        newGo = GameObject.Instantiate(newGo) as GameObject;
        
        // Placed 0.2 units above pos. The tiny scale is then replaced by the distance-based scale
        // in Init.
        newGo.transform.position = pos + new Vector3(0 , 0.2f , 0);
        newGo.transform.localEulerAngles = Vector3.zero;
        newGo.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

        CountDownView view = newGo.GetComponent<CountDownView>();
        // The view gets the same CountDownData instance the dictionary holds, which is how Stop
        // and Close reach it.
        DataDict.Add(index, new CountDownData(cdTime));
        view.Init(DataDict[index]);
        return view;
    }
    public void Stop(string strName)
    {
        CountDownData d = null;
        if (DataDict.TryGetValue(strName, out d))
        {
            d.m_timeStop = true;
        }
    }
    /// <summary>
    /// Stopped timers keep their entries and remaining time.
    /// </summary>
    public void StopAll()
    {
        foreach (string key in DataDict.Keys)
        {
            DataDict[key].m_timeStop = true;
        }
    }
    /// <summary>
    /// The data is marked over before removal so the view, which still holds it, hides itself.
    /// Because time is still above the minimum, the view skips m_onTimeover.
    /// </summary>
    public void Close(string strName)
    {
        CountDownData d = null;
        if (DataDict.TryGetValue(strName, out d))
        {
            d.m_timeOver = true;
            DataDict.Remove(strName);
        }
    }
    /// <summary>
    /// The loop changes fields of the stored objects, not the dictionary, so enumerating Keys stays
    /// valid; entries are removed afterwards by Clear.
    /// </summary>
    public void CloseAll()
    {
        foreach (string key in DataDict.Keys)
        {
            DataDict[key].m_timeOver = true;
        }
        DataDict.Clear();
    }

}
