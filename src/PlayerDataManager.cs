using UnityEngine;

/// <summary>
/// The player: gold, diamonds, level and exp, weapon slots from the save, and the battle's state.
/// Its one object lives across scenes.
/// </summary>
public class PlayerDataManager : MonoBehaviour
{
    public class GameData
    {
        public int m_KillNum;
        public int m_HeadShootNum;
    }

    static PlayerDataManager m_instance;
    public static PlayerDataManager GetInstance()
    {
        if (m_instance == null)
        {
            GameObject go = new GameObject("PlayerDataManager");
            DontDestroyOnLoad(go);
            m_instance = go.AddComponent<PlayerDataManager>();
        }
        return m_instance;
    }

    /// <summary>
    /// The hero at the player's level, with the saved exp.
    /// </summary>
    public HeroData m_playerData;
    public GameData P_gameData;
    public GameDefine.E_GameState m_gameState = GameDefine.E_GameState.E_Normal;
    public bool m_IsGameOver;

    void Awake()
    {
        initPlayerData();
    }

    public HeroData P_playerData
    {
        get { return m_playerData; }
    }

    /// <summary>
    /// A new save starts with GlobalData's gold and no diamonds.
    /// </summary>
    public int GoldMoney
    {
        get { return PlayerPrefs.GetInt("Gold", (int)GlobalData.m_goldNum); }
    }

    public int Diamonds
    {
        get { return PlayerPrefs.GetInt("Diamond", 0); }
    }

    /// <summary>
    /// Adds num gold (takes it when negative); false, and nothing changes, when there is too little.
    /// </summary>
    public bool GoldChange(int num)
    {
        if (GoldMoney + num < 0)
        {
            return false;
        }
        PlayerPrefs.SetInt("Gold", GoldMoney + num);
        return true;
    }

    public bool DiamondsChange(int num)
    {
        if (Diamonds + num < 0)
        {
            return false;
        }
        PlayerPrefs.SetInt("Diamond", Diamonds + num);
        return true;
    }

    public int GetPlayerLevel()
    {
        return PlayerPrefs.GetInt("PlayerLevel", 1);
    }

    public void initPlayerData()
    {
        m_playerData = GetHeroDataByLevel(GetPlayerLevel());
        m_playerData.hero_cur_EXP = PlayerPrefs.GetInt("PlayerExp", 0);
        P_gameData = new GameData();
        P_gameData.m_KillNum = PlayerPrefs.GetInt("KillNum", 0);
        P_gameData.m_HeadShootNum = PlayerPrefs.GetInt("HeadShootNum", 0);
    }

    public HeroData GetHeroDataByLevel(int level)
    {
        return new HeroData(level);
    }

    /// <summary>
    /// The slots hold id * 1000 + level, 0 when empty; a new save has weapon 1101 at level 1 first.
    /// </summary>
    public int GetFirstWeaponIDs()
    {
        return PlayerPrefs.GetInt("WeaponSlot0", 1101001);
    }

    public int GetSecondWeaponIDs()
    {
        return PlayerPrefs.GetInt("WeaponSlot1", 0);
    }

    public int GetThirdWeaponIDs()
    {
        return PlayerPrefs.GetInt("WeaponSlot2", 0);
    }

    /// <summary>
    /// Ends the battle: the player leaves god mode and the battle's counts are saved.
    /// </summary>
    public void BattleOver()
    {
        m_gameState = GameDefine.E_GameState.E_Normal;
        SaveManager.Instance.SaveGameData(P_gameData);
    }
}
