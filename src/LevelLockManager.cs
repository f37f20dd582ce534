/*
 * Locks parts of the UI while the guide runs and switches on battle controls step by step.
 * GetInterfaceIsLock compares an interface number with the unlock_UI value of the current guide
 * step. unLockUIButton and the set methods find scene objects by name and switch their buttons or
 * grey overlays. The single instance is created on the first Instance call.
 */
using UnityEngine;

/// <summary>
/// 解锁管理器
/// 技能的解锁_遮罩覆盖
/// </summary>
public class LevelLockManager
{
    protected static LevelLockManager m_Instance;

    //解锁按钮Id
    public static int btnId_BigSkill = 6;
    public static int btnId_ReloadSpecialBullet = 8;
    public static int btnId_Medikit = 9;
    public static int btnId_bazooka = 12;

    public static LevelLockManager Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new LevelLockManager();
            m_Instance.InitData();
        }
        return m_Instance;
    }
    void InitData()
    {
    }

    /// <summary>
    /// 某界面是否锁住
    /// </summary>
    /// <returns></returns>
    public bool GetInterfaceIsLock(int interfaceType)
    {
        // With the guide switched off, every interface counts as unlocked.
        if (!FunctionSwitch.m_isGuide)
        {
            return false;
        }
        
        // unlock_UI holds the highest interface number open at this guide step: with 3, interfaces
        // up to 3 are open and 4 or more stay locked.
        int num = guide.Instance().getIntById(GuideManager.Instance().GetCurrentID().ToString(), "unlock_UI");//解锁的界面
        
        if (interfaceType <= num)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 设置按钮是否显示
    /// </summary>
    /// <param name="isShow"></param>
    public void setReloadSpecialBullet(bool isShow)
    {
        // GameObject.Find returns only active objects, so the named object must exist and be
        // active in the scene, or the GetComponent call throws a NullReferenceException.
        GameObject.Find("ReloadSpecialBullet").GetComponent<SpecialBulletButtonPress>().SetIsVisible(isShow);
    }

    public void setMedikitButton(bool isShow)
    {
        GameObject.Find("item_3").GetComponent<AddHpButton>().SetButtonStatus(isShow);
    }

    public void setBazookaButton(bool isShow)
    {
        GameObject.Find("item_1").GetComponent<ThrowGrenades>().SetButtonStatus(isShow);
    }

    /// <summary>
    /// 解锁各个ui面板
    /// </summary>
    /// <param name="startUI"></param>
    public void unLockUIButton(int startUI)
    {
        // Each step enables one control; 0, 11 and any value without a case change nothing. Steps
        // 7 and 12 to 14 unlock an item slot by deactivating its grey overlay child, which is
        // found by path.
        switch (startUI)
        {
            case 0:
                break;
            case 1:
                GameObject.Find("joyStickControl").GetComponent<Joystick>().SetButtonStatus(true);
                break;
            case 2:
                GameObject.Find("fireButton").GetComponent<FireButtonPress>().SetButtonStatus(true);
                break;
            case 3:
                GameObject.Find("crouchButton").GetComponent<CrouchButtonPress>().SetButtonStatus(true);
                break;
            case 4:
                GameObject.Find("addBulletButton").GetComponent<AddBulletButtonPress>().SetButtonStatus(true);              
                break;
            case 5:
                GameObject.Find("rightDirection").GetComponent<RightDirectionButtonPress>().SetButtonStatus(true);
                break;
            case 6:
                GameObject.Find("leftDirection").GetComponent<LeftDirectionButtonPress>().SetButtonStatus(true);
                break;
            case 7:
                GameObject.Find("itemChooseBoard_4/greyShader").gameObject.SetActive(false);
                break;
            case 8:
                GameObject.Find("item_2").GetComponent<ThrowGrenades>().SetButtonStatus(true);
                break;
            case 9:
                GameObject.Find("item_3").GetComponent<AddHpButton>().SetButtonStatus(true);
                break;
            case 10:
                GameObject.Find("item_1").GetComponent<ThrowGrenades>().SetButtonStatus(true);
                break;
            case 11:
                break;
            case 12:
                GameObject.Find("itemChooseBoard_2/greyShader").gameObject.SetActive(false);
                break;
            case 13:
                GameObject.Find("itemChooseBoard_3/greyShader").gameObject.SetActive(false);
                break;
            case 14:
                GameObject.Find("itemChooseBoard_1/greyShader").gameObject.SetActive(false);
                break;
            case 16:
                // Grants one of item 901, then sends events so that skill counts refresh and the
                // big skill is shown.
                ItemManager.instance.AddItem(901,1);
                vp_GlobalEvent.Send(EventName.PLAYSKILLUPDATE);
                vp_GlobalEvent.Send(EventName.SHOW_BIG_SKILL);
                break;
            case 17:
                //发送事件刷新技能数量及弹药及显示特殊弹药
                PlayerData data = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
                ItemManager.instance.AddItem(data.WeaponData.BulletItem.item_ID, 1);
                // Shows the special bullet button, then sends UPDATESPECIALBULLET after the item
                // count has already grown.
                Instance().setReloadSpecialBullet(true);
                vp_GlobalEvent.Send(EventName.UPDATESPECIALBULLET);
                break;
        }
    }

}
