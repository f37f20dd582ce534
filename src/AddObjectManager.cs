/// <summary>
/// Grants rewards: gold, diamonds, items, weapons and energy, reporting the currencies gained.
/// </summary>
public class AddObjectManager
{
    /// <summary>
    /// Set once by the static field initializer when the class is first used, so every caller of
    /// Instance shares the one manager.
    /// </summary>
    static AddObjectManager m_instance = new AddObjectManager();
    public static AddObjectManager Instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// source is a DataReportManager.EN_ITEMSOURCE value.
    /// </summary>
    public void AddObjectByObjectInfo(GameDefine.ObjectInfo info, int source)
    {
        PlayerDataManager player = PlayerDataManager.GetInstance();
        // An object type with no case below is skipped without error, and the PLAYERDATACHANGE
        // event at the end is still sent.
        switch (info.objectType)
        {
            case GameDefine.EN_ObjectType.ObjectGold:
                player.GoldChange(info.objectNum);
                // Reports the amount gained together with the balance read after GoldChange has
                // run; only gold and diamonds are reported, never items, weapons or energy.
                DataReportManager.instance.getGoldNew(source, info.objectNum, player.GoldMoney);
                break;
            case GameDefine.EN_ObjectType.ObjectDiamond:
                player.DiamondsChange(info.objectNum);
                DataReportManager.instance.getDiamondNew(source, info.objectNum, player.Diamonds);
                break;
            case GameDefine.EN_ObjectType.ObjectItem:
                ItemManager.instance.AddItem(info.objectId, info.objectNum);
                break;
            case GameDefine.EN_ObjectType.ObjectWeapon:
                // A weapon unlock takes only objectId, so objectNum is never read for weapons.
                WeaponDataManager.instance.weaponUnLock(info.objectId);
                break;
            case GameDefine.EN_ObjectType.ObjectEnergy:
                EnergyMgr.Instance.AddEnergy(info.objectNum);
                break;
        }
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }
}
