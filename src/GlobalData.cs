/*
 * Holds game-wide state as static fields: scene names, audio and effect switches, flags for where
 * to go after leaving a battle, player stats, and the current mode and level. Setting levelNum
 * rewrites m_nextScene from the level table, so the next battle scene follows the chosen level.
 * That setter runs either directly or through SetModeType and GetCurModeData. The helper methods
 * turn a level id into chapter or page numbers and display labels. They split the ids in half at
 * SaveManager's m_maxLevelCount, giving an easy set and a hard set, each grouped into pages of
 * five levels.
 */
using UnityEngine;
using ObscuredTypes = CodeStage.AntiCheat.ObscuredTypes;

public static class GlobalData
{
    /// <summary>
    /// Changed only through SetModeType, which also refreshes m_nextScene; CurModeType exposes it
    /// read-only.
    /// </summary>
    static EN_MODETYPE m_curModeType;

    /// <summary>
    /// 当前场景名字
    /// </summary>
    public static string m_curScene;
    /// <summary>
    /// 下一个场景名字
    /// </summary>
    public static string m_nextScene;
    /// <summary>
    /// 是否关闭音效
    /// </summary>
    public static bool m_isCloseEffect;
    /// <summary>
    /// 是否关闭音乐
    /// </summary>
    public static bool m_isCloseMusic;
    /// <summary>
    /// 无尽模式关卡数量
    /// </summary>
    public static int InfiniteLevelCount = 0;

    /// <summary>
    /// 武器介绍页面开关
    /// </summary>
    public static bool m_isAttenderShow = false;

    /// <summary>
    /// 是否是战斗失败后退出
    /// </summary>
    public static bool m_isExitFromBattle = false;
    /// <summary>
    /// 是否从战斗直接跳转到装备界面
    /// </summary>
    public static bool m_exitToEquip = false;
    /// <summary>
    /// 是否从战斗直接跳转到武器界面
    /// </summary>
    public static bool m_exitToWeapon = false;
    /// <summary>
    /// 是否从战斗直接跳转到商城界面
    /// </summary>
    public static bool m_exitToShop = false;

    /// <summary>
    /// 是否是新玩家
    /// </summary>
    public static bool m_isNewPlayer = false;

    /// <summary>
    /// 总共战斗失败计算
    /// </summary>
    public static int m_totalBattleFail = 0;

    public static bool m_firstLogin = true;

    /// <summary>
    /// 玩家等级
    /// </summary>
    public static ObscuredTypes.ObscuredInt m_playerLevel = 1;
    /// <summary>
    /// 玩家血量
    /// </summary>
    public static ObscuredTypes.ObscuredInt m_playerHp = 100;
    /// <summary>
    /// 玩家金币数量
    /// </summary>
    public static ObscuredTypes.ObscuredInt m_goldNum = 100;
    /// <summary>
    /// 掉落倍率
    /// </summary>
    public static ObscuredTypes.ObscuredFloat m_dropRatio = 1.0f;
    /// <summary>
    /// 经验倍率
    /// </summary>
    public static ObscuredTypes.ObscuredFloat m_expRatio = 1.0f;
    
    /// <summary>
    /// Backing field for levelNum; writing it directly skips the scene-name update that the
    /// levelNum setter performs.
    /// </summary>
    static ObscuredTypes.ObscuredInt m_levelNum = 0;

    public static bool m_isSimple = true;

    public static bool m_isfinishLevel = false;

    /// <summary>
    /// Prefix for every battle scene name built in this class, for example PlayScene_Base in
    /// infinite mode.
    /// </summary>
    public static string PRE_BATTLESCENE_NAME = "PlayScene_";

    public static EN_MODETYPE CurModeType
    {
        get { return m_curModeType; }
    }

    public static ObscuredTypes.ObscuredInt GetDropCount(int count)
    {
        // Scales a drop count by m_dropRatio and rounds down: 7 at ratio 1.5 gives 10.5, which is
        // returned as 10.
        return (ObscuredTypes.ObscuredInt)Mathf.Floor(count * m_dropRatio);
    }

    public static ObscuredTypes.ObscuredFloat GetExpCount(ObscuredTypes.ObscuredFloat exp)
    {
        // Rounds down like GetDropCount, so any fraction produced by the ratio is discarded.
        return Mathf.Floor(exp * m_expRatio);
    }

    //是否禁用特效
    public static bool isCloseEffect
    {
        get { return m_isCloseEffect; }
        set { m_isCloseEffect = value; }

    }
    //是否禁用背景音乐
    public static bool isCloseMusic
    {
        get { return m_isCloseMusic; }
        set { m_isCloseMusic = value; }
    }

    //进入层的id
    public static ObscuredTypes.ObscuredInt levelNum
    {
        get { return m_levelNum; }
        set
        {
            m_levelNum = value;
            // The level table's playscene column for this id picks the scene, so several levels
            // can share one scene; the id is passed as a string key.
            m_nextScene = PRE_BATTLESCENE_NAME + level.Instance().getById(value.ToString(), "playscene");   //关卡对应场景
        }
    }

    public static ObscuredTypes.ObscuredInt ChapterNum
    {
        get
        {
            int num;
            // Rounds levelNum / 5 up: levels 1 to 5 are chapter 1, level 10 gives 2, level 11
            // gives 3, and level 0 gives 0.
            if ((int)levelNum % 5 == 0)
            {
                num = (int)levelNum / 5;
            }
            else
            {
                num = (int)levelNum / 5 + 1;
            }
            return num;
        }
    }
    
    //next层的id
    public static ObscuredTypes.ObscuredInt nextLevelNum
    {
        get 
        {
            // Reads the unlock_1_param column of the current level's row; it only looks the value
            // up and changes no state.
            return level.Instance().getIntById(m_levelNum.ToString(), "unlock_1_param");
        }
    }

    public static void setNextLevelScene(ObscuredTypes.ObscuredInt id)
    {
        // Unlike the levelNum setter, this builds the name from the id itself rather than from the
        // table's playscene column, and it leaves m_levelNum unchanged.
        m_nextScene = GlobalData.PRE_BATTLESCENE_NAME + id;
    }

    public static string GetMaxLevelName()
    {
        ObscuredTypes.ObscuredInt maxLevel = SaveManager.Instance.GetMaxLevel();
        return "关卡_" + maxLevel;
    }

    public static string GetCurrentSelectLevelName()
    {
        string str;
        // In infinite mode the label shows the wave count instead of the level id.
        if (CurModeType == EN_MODETYPE.E_Infinite)
        {
            str = "无尽模式_波次" + InfiniteLevelCount ;
        }
        else
        {
            str = "关卡_" + levelNum;
        }
        return str;
    }

    public static string GetLevel(int level)
    {
        // Ids in the upper half are shifted down by half the level count, so both halves number
        // from 1. With m_maxLevelCount 40, level 23 is hard and becomes 3, giving page 1 and the
        // label 困难1-3. Level 20 stays easy, giving page 4 and the label 简单4-5.
        ObscuredTypes.ObscuredInt levelInMode = level;
        ObscuredTypes.ObscuredInt page = getLevelPage(level);
        string str;
        if (isLevelSimple(level))
        {
            str = "简单";
        }
        else
        {
            str = "困难"; 
            levelInMode = level - SaveManager.Instance.m_maxLevelCount / 2;
        }

        int left = (int)levelInMode % 5;
        // A remainder of 0 means the last level of a five-level page, so it becomes 5.
        if (left == 0)
        {
            left = 5;
        }
        
        return str+page+"-"+left;
    }

    public static bool isLevelSimple(int level)
    {
        // Ids up to and including m_maxLevelCount / 2 count as easy.
        if (level > SaveManager.Instance.m_maxLevelCount / 2)
        {
            return false;
        }

        return true;
    }

    public static int getLevelPage(int level)
    {
        // Folds hard ids onto the easy range, then groups them by five. With m_maxLevelCount 40,
        // level 27 folds to 7, which is page 2. Level 40 folds to 0, which is replaced by 20 and
        // gives page 4.
        int left = level % (SaveManager.Instance.m_maxLevelCount / 2);
        if (left == 0)
        {
            left = SaveManager.Instance.m_maxLevelCount / 2;
        }

        return (left - 1) / 5 + 1;
    }

    /// <summary>
    /// 根据关卡有id号往下排到该关是第几关
    /// </summary>
    /// <param name="levelNum"></param>
    /// <returns></returns>
    public static int getLevelPageEx(int levelNum)
    {
        // Rounds up the same way as ChapterNum, but for any id passed in: 6 gives 2.
        int page;
        if (levelNum % 5 == 0)
        {
            page = levelNum / 5;
        }
        else
        {
            page = levelNum / 5 + 1;
        }
        return page;
    }

    public static void SetModeType(EN_MODETYPE modeType)
    {
        // The mode is stored first because GetCurModeData switches on it to set m_nextScene.
        m_curModeType = modeType;
        GetCurModeData();
    }

    /// <summary>
    /// 返回当前的mode的数据，并且设定目标层
    /// </summary>
    /// <returns></returns>
    public static ModeData GetCurModeData()
    {
        ModeData curModeData = null;
        switch (m_curModeType)
        {
            case EN_MODETYPE.E_Adventure:
                {
                    // Assigning the property its own value reruns the setter, which recomputes
                    // m_nextScene for the current level.
                    levelNum = m_levelNum;                                                            //关卡对应场景
                    // ModeGroup is indexed by the enum's integer value, so its order must match
                    // EN_MODETYPE.
                    curModeData = SaveManager.Instance.ModeGroup[(int)m_curModeType];        //得到当前状态
                }
                break;

            case EN_MODETYPE.E_Infinite:
                {
                    curModeData = null;
                    // Infinite mode has no mode data and always uses the Base battle scene; any
                    // other mode returns null and leaves m_nextScene as it was.
                    m_nextScene = string.Format(GlobalData.PRE_BATTLESCENE_NAME + "Base");
                }
                break;
        }
        return curModeData;
    }
}
