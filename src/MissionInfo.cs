/// <summary>
/// Turns the objective settings of a level table row into display text, reward amounts and pass
/// checks. GetMissionInfo reads an objective's type and parameter for a level. GetMissionText maps
/// the type number to a localized sentence with the parameter inserted. isFinishMission compares
/// the parameter with the GameStatistics battle counters for the same type numbers. Type 9 is the
/// only-weapon objective, whose parameter picks the weapon type.
/// </summary>
public class MissionInfo
{

    //这个方法是为了获取任务信息
    static public string GetMissionInfo(int levelNum,int missionCount)
    {
        // Column names are built from the objective index, e.g. levelNum 3 and missionCount 2 read
        // columns obj_2_type and obj_2_param of row 3.
        int missionType = level.Instance().getIntById(levelNum.ToString(), "obj_" + missionCount.ToString()+"_type");
        int missionValue = level.Instance().getIntById(levelNum.ToString(), "obj_" + missionCount.ToString()+ "_param"); 
        return GetMissionText(missionType, missionValue);
    }
    /// <summary>
    /// 获取轨迹任务的奖励数目
    /// </summary>
    /// <param name="levelNum"></param>
    /// <param name="awardType"></param>
    /// <returns></returns>
    static public float GetMissionAward(int levelNum, int awardType)
    {
        // Award type 1 is coins and 2 is experience; any other type gives 0.
        if (awardType == 1)
        {
            return level.Instance().getFloatById(levelNum.ToString(), "reward_coin");
        }
        if (awardType == 2)
        {
            return level.Instance().getFloatById(levelNum.ToString(), "reward_exp");
        }
        return 0;
    }

    /// <summary>
    /// Each type number has its own sentence pattern. Type 9 accepts only values 1 to 3, and
    /// unmatched types or values return an empty string.
    /// </summary>
    static private string GetMissionText(int missionType, float missionValue)
    {
        if (missionType == 1)
        {
            return Localization.Get("消灭所有敌人");
        }
        if (missionType == 2)
        {
            // The value is a float built from an int, so 5 prints as 5 between the localized
            // prefix and suffix.
            return Localization.Get("连杀")+missionValue.ToString()+Localization.Get("个敌人");
        }
        if (missionType == 3)
        {
            return Localization.Get("爆头")+missionValue.ToString()+Localization.Get("个敌人");
        }
        if (missionType == 4)
        {
            return Localization.Get("打爆")+missionValue.ToString()+Localization.Get("个油桶");
        }
        if (missionType == 5)
        {
            return Localization.Get("爆头")+missionValue.ToString()+Localization.Get("个手雷兵");
        }
        if (missionType == 6)
        {
            return Localization.Get("爆头")+missionValue.ToString()+Localization.Get("个狙击兵");
        }
        if (missionType == 7)
        {
            return Localization.Get("血量")+missionValue.ToString()+Localization.Get("%以上通关");
        }
        if (missionType == 8)
        {
            return Localization.Get("在")+missionValue.ToString()+Localization.Get("秒内通关");
        }
        if (missionType == 10)
        {
            return Localization.Get("使用手雷")+missionValue.ToString()+Localization.Get("次");
        }
        if (missionType == 11)
        {
            return Localization.Get("使用治疗")+missionValue.ToString()+Localization.Get("次");
        }
        if (missionType == 12)
        {
            return Localization.Get("使用火箭筒")+missionValue.ToString()+Localization.Get("次");
        }
        if (missionType == 13)
        {
            return Localization.Get("爆头")+missionValue.ToString()+Localization.Get("个医疗兵");
        }
        if (missionType == 14)
        {
            return Localization.Get("爆头")+missionValue.ToString()+Localization.Get("个火箭兵");
        }
        //爆头机枪兵
        if (missionType == 16)
        {
            return Localization.Get("爆头") + missionValue.ToString() + Localization.Get("个机枪兵");
        }
        if (missionType == 9)
        {
            if (missionValue == 1)
            {
                return Localization.Get("仅使用突击步抢");
            }
            if (missionValue == 2)
            {
                return Localization.Get("仅使用狙击抢");
            }
            if (missionValue == 3)
            {
                return Localization.Get("仅使用机关抢");
            }
        }

        return string.Empty;
    }

    static public bool isFinishMission(int missionType, float missionValue)
    {
        // Fetched on every call but read only for type 9.
        PlayerData player_data = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);

        if (missionType == 1)
        {
            return GameStatistics.GetKillAllEnemy();
        }

        if (missionType == 2)
        {
            if (GameStatistics.GetMaxCommboCount() >= missionValue)
            {
                return true;
            }
        }

        if (missionType == 4)
        {
            if (GameStatistics.GetCrateCount() >= missionValue)
            {
                return true;
            }
        }

        // These types share GetHitHeadCount, which selects the counter with the same type number,
        // e.g. type 6 with value 4 passes once 4 sniper headshots are counted.
        if (missionType == 3 || missionType == 5 || missionType == 6 || missionType == 13 || missionType == 14 || missionType == 16)
        {
            if (GameStatistics.GetHitHeadCount(missionType) >= missionValue)
            {
                return true;
            }
        }

        if (missionType == 7)
        {
            if (GameStatistics.GetHpPercent() >= missionValue)
            {
                return true;
            }
        }

        if (missionType == 8)
        {
            // A cost time of 0 means none was recorded and fails; otherwise finishing at or under
            // the limit passes, e.g. 80 against 90.
            if (GameStatistics.GetCostTime() != 0
            && GameStatistics.GetCostTime() <= missionValue)
            {
                return true;
            }
        }

        if (missionType == 10)
        {
            if (GameStatistics.GetGrenadeCount() >= missionValue)
            {
                return true;
            }
        }

        if (missionType == 11)
        {
            if (GameStatistics.GetHpItemCount() >= missionValue)
            {
                return true;
            }
        }

        if (missionType == 12)
        {
            if (GameStatistics.GetRPGCount() >= missionValue)
            {
                return true;
            }
        }

        if (missionType == 9)
        {
            // Passes only if the equipped weapon's type number equals the value and the
            // only-weapon flag is set.
            if (((int)player_data.WeaponData.wpn_type) == missionValue && GameStatistics.getIsOnlyWeapon())
            {
                return true;
            }
        }

        // Types that fail their check, and unknown types, fall through to false.
        return false;
    }
}
