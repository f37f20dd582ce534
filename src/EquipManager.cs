using UnityEngine;

/// <summary>
/// The equipment's manager, held by the menu scene; Instance is set while it exists. Each of the five parts
/// (DataReportManager.EN_PART_TYPE) has a saved level from 1, levelled up for the equip_up table's
/// gold ("up_gold", by level; none at the top level).
/// </summary>
public class EquipManager : MonoBehaviour
{
    public static EquipManager Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public bool EquipCanUpgrade()
    {
        for (int part = 1; part <= 5; part++)
        {
            int level = PlayerPrefs.GetInt("EquipLevel" + part, 1);
            int cost = equip_up.Instance().getIntById(level.ToString(), "up_gold");
            if (cost > 0 && PlayerDataManager.GetInstance().GoldMoney >= cost)
            {
                return true;
            }
        }
        return false;
    }
}
