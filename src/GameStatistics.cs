/*
 * Holds per-battle statistics in static fields that any code can update and read without an
 * instance. The add methods accumulate counts. The kill and headshot methods also add to the saved
 * player game data, the daily record table and the UDActMgr statistics on every call.
 * MissionInfo.isFinishMission reads the getters to judge level objectives, and
 * GetHitHeadCount(int) is keyed by the same mission type numbers. ResetData zeroes the counters
 * between battles, but m_only_weapon keeps its value until setOnlyUseWeapon is called.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameStatistics
{
    //杀死的敌人总数
    private static int m_killEnemyCount = 0;
    //最大连杀数
    private static int m_maxCommboCount = 0;
    //爆头的敌人数量
    private static int m_hitHeadCount = 0;
    //手雷兵爆头數量
    private static int m_grenadeHitHeadCount = 0;
    //狙击兵爆头數量
    private static int m_snipeHitHeadCount = 0;
    //医疗兵爆头數量
    private static int m_addHPHitHeadCount = 0;
    //火箭兵爆头數量
    private static int m_rpgHitHeadCount = 0;
    //MACHI兵爆头數量
    private static int m_MACHI_HitHeadCount = 0;
    //击碎箱子的数量
    private static int m_crateCount = 0;
    //结束时的血量
    private static int m_hpPercent = 0;
    //完成记录用的时间
    private static int m_costTime = 0;
    //消灭所有人
    private static bool m_killAllEnemy = false;
    //使用手雷的数目
    private static int m_grenadeCount = 0;
    //使用生命药品的数量
    private static int m_hpItemCount = 0;
    //使用火箭炮的数量
    private static int m_rpgCount = 0;
    //使用了某种特定武器
    private static bool m_only_weapon = false;


    /// <summary>
    /// 增加击杀敌人的总数
    /// </summary>
    /// <param name="enemyCount"></param>
    public static void addKillEnemyCount(int enemyCount)
    {
        // The check runs before the addition. With one kill per call, guide event 15 is first sent
        // on the twelfth call (count 11 beforehand) and then on every later call.
        if (m_killEnemyCount > 10){
            vp_GlobalEvent<int>.Send(EventName.GUIDE_START, 15);
        }
        m_killEnemyCount += enemyCount;
        // The battle counter is cleared by ResetData, while m_KillNum in the player's game data
        // keeps growing and is saved right away.
        PlayerDataManager.GetInstance().P_gameData.m_KillNum += enemyCount;

#region 发送统计
        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        //抽取今日记录表
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_killNum, enemyCount);

        UDActMgr.Instance.StatisticsData(EN_CDTYPE.KillEnemy, enemyCount);
#endregion
    }
    /// <summary>
    /// 获取杀死敌人的总数
    /// </summary>
    /// <returns></returns>
    public static int GetKillEnemyCount()
    {
        return m_killEnemyCount;
    }
    //设置使用了某些武器
    public static void setOnlyUseWeapon(bool isOnly)
    {
        m_only_weapon = isOnly;
    }
    public static bool getIsOnlyWeapon()
    {
        return m_only_weapon;
    }

    /// <summary>
    /// 设置击杀所有敌人的状态
    /// </summary>
    public static void SetKillAllEnemy()
    {
        m_killAllEnemy = true;
    }
    /// <summary>
    /// 获取击杀所有敌人的状态
    /// </summary>
    /// <returns></returns>
    public static bool GetKillAllEnemy()
    {
        return m_killAllEnemy;
    }

    /// <summary>
    /// 设置最大的连杀数目
    /// </summary>
    /// <param name="commboCount"></param>
    public static void setMaxCommboCount(int commboCount)
    {
        // Only a new high is stored and saved; lower or equal combos are ignored, e.g. 5 then 3
        // leaves 5.
        if (commboCount > m_maxCommboCount)
        {
            m_maxCommboCount = commboCount;

            SaveManager.saveCommboNum(m_maxCommboCount);
        }

    }
    /// <summary>
    /// 获取曾经的最大连杀数目
    /// </summary>
    /// <returns></returns>
    public static int GetMaxCommboCount()
    {
        return m_maxCommboCount;
    }
    /// <summary>
    /// 增加箱子的数量
    /// </summary>
    /// <param name="crateCount"></param>
    public static void addCrateCount(int crateCount)
    {
        m_crateCount += crateCount;
    }
    /// <summary>
    /// 获取箱子的数量
    /// </summary>
    /// <returns></returns>
    public static int GetCrateCount()
    {
        return m_crateCount;
    }
    /// <summary>
    /// 增加爆头的数量
    /// </summary>
    /// <param name="hitEnemyCount"></param>
    public static void addHitHeadCount(int hitEnemyCount, int enemyType)
    {
        // The total grows for every enemy type; the per-type counters below grow only for the five
        // listed types.
        m_hitHeadCount += hitEnemyCount;

        if (enemyType == (int)EnemyModel.E_ENEMY_TYPE.CURE)
        {
            m_addHPHitHeadCount += hitEnemyCount;
        }
        else if (enemyType == (int)EnemyModel.E_ENEMY_TYPE.SNIPE)
        {
            m_snipeHitHeadCount += hitEnemyCount;
        }
        else if (enemyType == (int)EnemyModel.E_ENEMY_TYPE.GRENADE)
        {
            m_grenadeHitHeadCount += hitEnemyCount;
        }
        else if (enemyType == (int)EnemyModel.E_ENEMY_TYPE.RPG)
        {
            m_rpgHitHeadCount += hitEnemyCount;
        }
        else if (enemyType == (int)EnemyModel.E_ENEMY_TYPE.MACHI)
        {
            m_MACHI_HitHeadCount += hitEnemyCount;
        }
#region 统计统计
        PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum += hitEnemyCount;
        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        //抽取今日记录表
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_headShoot, hitEnemyCount);

        UDActMgr.Instance.StatisticsData(EN_CDTYPE.HeadShoot, hitEnemyCount);
#endregion
    }
    /// <summary>
    /// 获取爆头数量
    /// </summary>
    /// <returns></returns>
    public static int GetHitHeadCount()
    {
        // Mission type 3 is the overall headshot total.
        return GetHitHeadCount(3);
    }

    /// <summary>
    /// Maps a mission type number to its counter: 3 total, 5 grenade, 6 snipe, 13 cure, 14 RPG, 16
    /// MACHI; any other number gives 0.
    /// </summary>
    public static int GetHitHeadCount(int missionType)
    {
        if (missionType == 3)
        {
            return m_hitHeadCount;
        }
        if (missionType == 5)
        {
            return m_grenadeHitHeadCount;
        }
        if (missionType == 6)
        {
            return m_snipeHitHeadCount;
        }
        if (missionType == 13)
        {
            return m_addHPHitHeadCount;
        }
        if (missionType == 14)
        {
            return m_rpgHitHeadCount;
        }
        if (missionType == 16)
        {
            return m_MACHI_HitHeadCount;
        }
        return 0;
    }

    /// <summary>
    /// 设置结束时的血量
    /// </summary>
    /// <param name="hpPercent"></param>
    public static void setHpPercent(int hpPercent)
    {
        // Stored as given; isFinishMission passes the health objective when this is at least the
        // mission's value.
        m_hpPercent = hpPercent;
    }
    /// <summary>
    /// 获取结束时的血量
    /// </summary>
    /// <returns></returns>
    public static int GetHpPercent()
    {
        return m_hpPercent;
    }
    /// <summary>
    /// 设置完成的时间
    /// </summary>
    /// <param name="time"></param>
    public static void setCostTime(int time)
    {
        // Zero means no time was recorded, and isFinishMission fails the time objective in that
        // case.
        m_costTime = time;
    }
    /// <summary>
    /// 获取完成的时间
    /// </summary>
    /// <returns></returns>
    public static int GetCostTime()
    {
        return m_costTime;
    }
    /// <summary>
    /// 增加使用手雷数目
    /// </summary>
    /// <returns></returns>
    public static void addGrenadeCount(int grenadeCount)
    {
        m_grenadeCount += grenadeCount;
        // Grenade and health item use are reported to UDActMgr; crate and RPG counts are only kept
        // here.
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.Grenade, grenadeCount);
    }
    /// <summary>
    /// 获取使用手雷的数目
    /// </summary>
    /// <returns></returns>
    public static int GetGrenadeCount()
    {
        return m_grenadeCount;
    }

    /// <summary>
    /// 增加使用生命药品的数量
    /// </summary>
    /// <returns></returns>
    public static void addHpItemCount(int hpItemCount)
    {
        m_hpItemCount += hpItemCount;
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.CureBag, hpItemCount);
    }
    /// <summary>
    /// 获取使用生命药品的数量
    /// </summary>
    /// <returns></returns>
    public static int GetHpItemCount()
    {
        return m_hpItemCount;
    }
    /// <summary>
    /// 增加使用火箭炮的数量
    /// </summary>
    /// <returns></returns> 
    public static void addRPGCount(int rpgCount)
    {
        m_rpgCount += rpgCount;
    }
    /// <summary>
    /// 获取使用火箭炮的数量
    /// </summary>
    /// <returns></returns>
    public static int GetRPGCount()
    {
        return m_rpgCount;
    }

    /// <summary>
    /// 重置战斗的数据
    /// </summary>
    public static void ResetData()
    {
        // Call before a new battle; the combo high is cleared too, so setMaxCommboCount starts
        // again from zero and saves the next positive combo.
        m_killAllEnemy = false;
        m_killEnemyCount = 0;
        m_maxCommboCount = 0;
        m_hitHeadCount = 0;
        m_grenadeHitHeadCount = 0;
        m_snipeHitHeadCount = 0;
        m_addHPHitHeadCount = 0;
        m_rpgHitHeadCount = 0;
        m_MACHI_HitHeadCount = 0;
        m_crateCount = 0;
        m_hpPercent = 0;
        m_costTime = 0;
        m_grenadeCount = 0;
        m_hpItemCount = 0;
        m_rpgCount = 0;
    }
}
