using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's weapons, kept in the save: each weapon's level (0 not owned; a new save owns 1101)
/// and its parts' levels (from 1). Weapon data comes from wpnConfig, part data from wpn_parts.
/// </summary>
public class WeaponDataManager
{
    /// <summary>突击、狙击、机枪 (wpnConfig "wpn_type" 1..3)</summary>
    public const int WEAPON_TYPE_NUM = 3;
    /// <summary>每把武器的部件数</summary>
    public const int WEAPONPARTALLNUM = 4;

    public static WeaponDataManager instance = new WeaponDataManager();

    int GetWeaponLevel(int weaponId)
    {
        return PlayerPrefs.GetInt("WeaponLevel" + weaponId, weaponId == 1101 ? 1 : 0);
    }

    public bool IsNoHaveGunById(int weaponId)
    {
        return GetWeaponLevel(weaponId) <= 0;
    }

    public void weaponUnLock(int weaponId)
    {
        if (IsNoHaveGunById(weaponId))
        {
            PlayerPrefs.SetInt("WeaponLevel" + weaponId, 1);
        }
    }

    /// <summary>
    /// The wpn_parts row of a part at its level: weapon * 1000 + part * 100 + level, so part 2 of
    /// weapon 1101 at level 1 is 1101201.
    /// </summary>
    public int GetPartConfigID(int weaponId, int part)
    {
        return weaponId * 1000 + part * 100 + PlayerPrefs.GetInt("WeaponPart" + weaponId + "_" + part, 1);
    }

    /// <summary>
    /// A weapon's star rank, from the weapon table.
    /// </summary>
    public int getWeaponStarLevel(int weaponId)
    {
        return wpnConfig.Instance().getIntById(weaponId.ToString(), "highest_star");
    }

    /// <summary>
    /// Whether an owned weapon of the type (0 to WEAPON_TYPE_NUM - 1) can be levelled up with the
    /// player's gold ("up_gold").
    /// </summary>
    public bool IsWeaponTypeUp(int type)
    {
        wpnConfig table = wpnConfig.Instance();
        foreach (Dictionary<string, string> row in table.DataList)
        {
            string id = row["ID"];
            int cost = table.getIntById(id, "up_gold");
            if (table.getIntById(id, "wpn_type") == type + 1 && !IsNoHaveGunById(int.Parse(id))
                && cost > 0 && PlayerDataManager.GetInstance().GoldMoney >= cost)
            {
                return true;
            }
        }
        return false;
    }
}
