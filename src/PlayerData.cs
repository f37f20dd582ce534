using UnityEngine;

/// <summary>
/// The battle's player, on the player object: the hero's data for the player's level (HP, defence), the
/// current HP and the first weapon. It answers GETPLAYERDATA and fills up again on a revive (RESURGENCE); its fall
/// opens the revive window unless the blow said no revive (NO_REBORN).
/// </summary>
public class PlayerData : MonoBehaviour
{
    public HeroData HeroData;
    public float Hero_CurHP;
    public WeaponData WeaponData;
    private bool m_noReborn;

    void Awake()
    {
        PlayerDataManager manager = PlayerDataManager.GetInstance();
        HeroData = manager.GetHeroDataByLevel(manager.P_playerData.m_level);
        // A weapon id may be packed as id*1000+level.
        int weaponId = manager.GetFirstWeaponIDs();
        WeaponData = new WeaponData();
        WeaponData.LoadDataById((weaponId > 9999 ? weaponId / 1000 : weaponId).ToString());
        Revive();
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, GetData);
        vp_GlobalEvent.Register(EventName.RESURGENCE, Resurgence);
        vp_GlobalEvent.Register(EventName.NO_REBORN, NoReborn);
        // The battle's guide steps (kills, the boss) are heard from its start.
        GuideManager.Instance();
    }

    void OnDestroy()
    {
        vp_GlobalEventReturn<PlayerData>.Unregister(EventName.GETPLAYERDATA, GetData);
        vp_GlobalEvent.Unregister(EventName.RESURGENCE, Resurgence);
        vp_GlobalEvent.Unregister(EventName.NO_REBORN, NoReborn);
    }

    PlayerData GetData()
    {
        return this;
    }

    void Revive()
    {
        Hero_CurHP = HeroData.hero_cur_HP;
    }

    void Resurgence()
    {
        Revive();
        // The player's DamageHandler fills up on its own object's RESURGENCE.
        vp_TargetEvent.Send(gameObject, EventName.RESURGENCE);
    }

    void NoReborn()
    {
        m_noReborn = true;
    }

    /// <summary>The player has fallen (HP 0).</summary>
    public void Fall()
    {
        if (!m_noReborn)
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ReBorn);
        }
    }
}
