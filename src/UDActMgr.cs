using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client of the activity server. No server is here, so no activity is open; the statistics the
/// activities' tasks count are kept in the save.
/// </summary>
public class UDActMgr
{
    /// <summary>
    /// An open activity: its task counts a statistic.
    /// </summary>
    public class ActInfo
    {
        public EN_CDTYPE m_mode;
    }

    static UDActMgr m_instance = new UDActMgr();
    public static UDActMgr Instance
    {
        get { return m_instance; }
    }

    public List<ActInfo> m_openActList = new List<ActInfo>();

    public void StatisticsData(EN_CDTYPE type, int num)
    {
        PlayerPrefs.SetInt("ActStat" + (int)type, GetStatistics(type) + num);
    }

    public static int GetStatistics(EN_CDTYPE type)
    {
        return PlayerPrefs.GetInt("ActStat" + (int)type, 0);
    }

    /// <summary>
    /// Whether the activity's task is done: its target comes with the activity from the server, which is not here.
    /// </summary>
    public static bool CheckActTask(EN_CDTYPE mode, ActInfo act)
    {
        return false;
    }
}
