using System;
using UnityEngine;

/// <summary>
/// The saved game, kept in PlayerPrefs. Its one object lives across scenes and counts the time
/// online, which opens the online rewards in turn: a reward counts down (Interval) once the one
/// before it is ready, and can be claimed when the online time reaches its condition.
/// </summary>
public class SaveManager : MonoBehaviour
{
    public enum OnlineState
    {
        UnBegin = 0,
        Interval = 1,
        CanGet = 2,
        GetOver = 3,
    }

    static SaveManager m_instance;
    public static SaveManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject go = new GameObject("SaveManager");
                DontDestroyOnLoad(go);
                m_instance = go.AddComponent<SaveManager>();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Adventure levels: 20 easy (level_1..level_20) and as many hard ones.
    /// </summary>
    public int m_maxLevelCount = 40;

    /// <summary>
    /// Online seconds at which each online reward can be claimed.
    /// </summary>
    public int[] m_onlineCondition = { 300, 600, 1200, 1800, 3600 };

    public float OnlineTime;
    float m_lastTime;
    ModeData[] m_modeGroup;

    void Awake()
    {
        OnlineTime = PlayerPrefs.GetFloat("OnlineTime", 0);
        m_lastTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float last = OnlineTime;
        OnlineTime += Time.realtimeSinceStartup - m_lastTime;
        m_lastTime = Time.realtimeSinceStartup;
        if ((int)last != (int)OnlineTime)
        {
            PlayerPrefs.SetFloat("OnlineTime", OnlineTime);
        }
        OnlineState[] states = OnlineStates;
        for (int i = 0; i < states.Length; i++)
        {
            if (states[i] == OnlineState.UnBegin && (i == 0 || states[i - 1] >= OnlineState.CanGet))
            {
                SetOnlineStates(i, (int)OnlineState.Interval);
            }
            else if (states[i] == OnlineState.Interval && OnlineTime >= m_onlineCondition[i])
            {
                SetOnlineStates(i, (int)OnlineState.CanGet);
            }
        }
    }

    public OnlineState[] OnlineStates
    {
        get
        {
            OnlineState[] states = new OnlineState[m_onlineCondition.Length];
            for (int i = 0; i < states.Length; i++)
            {
                states[i] = (OnlineState)PlayerPrefs.GetInt("OnlineState" + i, i == 0 ? (int)OnlineState.Interval : (int)OnlineState.UnBegin);
            }
            return states;
        }
    }

    public void SetOnlineStates(int id, int state)
    {
        PlayerPrefs.SetInt("OnlineState" + id, state);
    }

    /// <summary>
    /// Indexed by EN_MODETYPE.
    /// </summary>
    public ModeData[] ModeGroup
    {
        get
        {
            if (m_modeGroup == null)
            {
                m_modeGroup = new ModeData[] { new ModeData(EN_MODETYPE.E_Adventure, m_maxLevelCount), new ModeData(EN_MODETYPE.E_Infinite, m_maxLevelCount) };
            }
            return m_modeGroup;
        }
    }

    public void SaveModeData()
    {
        for (int i = 0; i < ModeGroup.Length; i++)
        {
            ModeGroup[i].Save();
        }
    }

    public int[] loadLevelStatus()
    {
        return ModeGroup[(int)EN_MODETYPE.E_Adventure].LevelStates;
    }

    /// <summary>
    /// The furthest adventure level reached (the last one not locked).
    /// </summary>
    public int GetMaxLevel()
    {
        int[] states = loadLevelStatus();
        int max = 1;
        for (int i = 0; i < states.Length; i++)
        {
            if (states[i] > 0)
            {
                max = i + 1;
            }
        }
        return max;
    }

    public static int loadFailNum()
    {
        return PlayerPrefs.GetInt("FailNum", 0);
    }

    /// <summary>
    /// Keeps the best combo ever.
    /// </summary>
    public static void saveCommboNum(int num)
    {
        if (num > PlayerPrefs.GetInt("CommboNum", 0))
        {
            PlayerPrefs.SetInt("CommboNum", num);
        }
    }

    string DailyKey(GameDefine.DailyDataType type)
    {
        return "Daily_" + DateTime.Now.ToString("yyyyMMdd") + "_" + (int)type;
    }

    /// <summary>
    /// Today's count of the type; a new day starts at 0.
    /// </summary>
    public int loadDailyDataByType(GameDefine.DailyDataType type)
    {
        return PlayerPrefs.GetInt(DailyKey(type), 0);
    }

    public void addDailyDataByType(GameDefine.DailyDataType type, int num)
    {
        PlayerPrefs.SetInt(DailyKey(type), loadDailyDataByType(type) + num);
    }

    public void SaveGameData(PlayerDataManager.GameData data)
    {
        PlayerPrefs.SetInt("KillNum", data.m_KillNum);
        PlayerPrefs.SetInt("HeadShootNum", data.m_HeadShootNum);
    }

    /// <summary>
    /// 0 not claimable, 1 claimable, 2 claimed.
    /// </summary>
    public int GetChapterDiamondFlag(int chapter)
    {
        return PlayerPrefs.GetInt("ChapterDiamond" + chapter, 0);
    }

    public void SetChapterDiamondFlag(int chapter, int flag)
    {
        PlayerPrefs.SetInt("ChapterDiamond" + chapter, flag);
    }

    /// <summary>
    /// Real-money purchases made.
    /// </summary>
    public int GetPayTime()
    {
        return PlayerPrefs.GetInt("PayTime", 0);
    }

    public void AddPayTime()
    {
        PlayerPrefs.SetInt("PayTime", GetPayTime() + 1);
    }

    /// <summary>
    /// True until the first diamond purchase, which gives double.
    /// </summary>
    public bool CheckFirstBuyDiamond()
    {
        return PlayerPrefs.GetInt("FirstBuyDiamond", 0) == 0;
    }

    public void SetFirstBuyDiamond()
    {
        PlayerPrefs.SetInt("FirstBuyDiamond", 1);
    }

    /// <summary>
    /// Whether the special guide has already been played; the first ask marks it played.
    /// </summary>
    public bool IsGuidSpecial(string key)
    {
        bool played = PlayerPrefs.GetInt(key, 0) == 1;
        PlayerPrefs.SetInt(key, 1);
        return played;
    }

    public void ClearAllData()
    {
        PlayerPrefs.DeleteAll();
        m_modeGroup = null;
        OnlineTime = 0;
    }
}
