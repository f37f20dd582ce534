using UnityEngine;

/// <summary>
/// Missions' rewards: the save counts, per mission kind, the finished missions whose reward is
/// not yet claimed.
/// </summary>
public class MissionManager
{
    static MissionManager m_instance = new MissionManager();
    public static MissionManager Instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// e_null asks about every kind.
    /// </summary>
    public bool IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType type)
    {
        for (int i = 1; i <= (int)MissionDataManager.EN_MissionType.e_attMonthAll; i++)
        {
            if ((type == MissionDataManager.EN_MissionType.e_null || (int)type == i) && PlayerPrefs.GetInt("MissionNotGet" + i, 0) > 0)
            {
                return true;
            }
        }
        return false;
    }
}
