using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Energy (行动力): starting a level spends it, and below the limit one point comes back every
/// m_recoverTime real seconds. The limit is the base plus the hero's hero_Energy_max.
/// </summary>
public class EnergyMgr : MonoBehaviour
{
    public class EnergyData
    {
        public int m_curEnergy;
        public int m_recoverLimit;
        public int m_recoverLimitBase = 20;
        /// <summary>Seconds for one point.</summary>
        public float m_recoverTime = 300;
        /// <summary>Seconds the current point has been recovering.</summary>
        public float m_passTime;
    }

    static EnergyMgr m_instance;
    public static EnergyMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject go = new GameObject("EnergyMgr");
                DontDestroyOnLoad(go);
                m_instance = go.AddComponent<EnergyMgr>();
            }
            return m_instance;
        }
    }

    public EnergyData m_myData = new EnergyData();
    float m_lastTime;

    void Awake()
    {
        PlayerDataManager player = PlayerDataManager.GetInstance();
        m_myData.m_recoverLimit = m_myData.m_recoverLimitBase + (int)player.GetHeroDataByLevel(player.GetPlayerLevel()).hero_Energy_max;
        m_myData.m_curEnergy = PlayerPrefs.GetInt("Energy", m_myData.m_recoverLimit);
        m_lastTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        if (IsRecoverOver())
        {
            m_myData.m_passTime = 0;
        }
        else
        {
            m_myData.m_passTime += now - m_lastTime;
            if (m_myData.m_passTime >= m_myData.m_recoverTime)
            {
                m_myData.m_passTime -= m_myData.m_recoverTime;
                AddEnergy(1);
            }
        }
        m_lastTime = now;
    }

    public bool IsRecoverOver()
    {
        return m_myData.m_curEnergy >= m_myData.m_recoverLimit;
    }

    int LeftSeconds()
    {
        return (int)(m_myData.m_recoverTime - m_myData.m_passTime);
    }

    public int GetMinute()
    {
        return LeftSeconds() / 60;
    }

    public int GetSecond()
    {
        return LeftSeconds() % 60;
    }

    /// <summary>
    /// How far the current point has recovered, 0 to 1.
    /// </summary>
    public float GetPercent()
    {
        return m_myData.m_passTime / m_myData.m_recoverTime;
    }

    public void AddEnergy(int num)
    {
        m_myData.m_curEnergy += num;
        PlayerPrefs.SetInt("Energy", m_myData.m_curEnergy);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    /// <summary>
    /// Spends num; false, and nothing spent, when there is too little.
    /// </summary>
    public bool UseEnergy(int num)
    {
        if (m_myData.m_curEnergy < num)
        {
            return false;
        }
        AddEnergy(-num);
        return true;
    }

    /// <summary>
    /// The new level's hero_Energy_max raises the limit.
    /// </summary>
    public void UpdateEnergyLimitUp(int heroEnergyMax)
    {
        m_myData.m_recoverLimit = m_myData.m_recoverLimitBase + heroEnergyMax;
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    /// <summary>
    /// Opens the energy buy board with the title.
    /// </summary>
    public void ShowBuyBoard(string title)
    {
        GameObject board = PopUiManager.GetInstance().CreatePopUI("common/EnergyBuyBoard");
        board.transform.Find("CurUi/TitleText").GetComponent<Text>().text = Localization.Get(title);
    }
}
