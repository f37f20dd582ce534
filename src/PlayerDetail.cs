using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player detail panel: level, exp, HP, defence and speed of the player's hero.
/// </summary>
public class PlayerDetail : MonoBehaviour
{
    public void UpdateUI()
    {
        HeroData data = PlayerDataManager.GetInstance().m_playerData;
        SetText("LevelText", "Lv." + data.m_level);
        SetText("ExpText", (int)data.hero_cur_EXP + "/" + (int)data.hero_MaxEXP);
        SetText("HpText", ((int)data.hero_total_HP).ToString());
        SetText("DefenseText", ((int)data.hero_total_def).ToString());
        SetText("SpeedText", data.hero_total_speed.ToString());
    }

    void SetText(string child, string text)
    {
        transform.Find(child).GetComponent<Text>().text = text;
    }
}
