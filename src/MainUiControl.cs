/*
 * Drives the main menu screen. Awake looks up panels, buttons and red-dot markers by name. Start
 * routes once to the equip, weapon or shop screen when a GlobalData exit flag is set, and
 * OnEnable/OnDisable hook the menu-back and player-data events. The player detail panel opens and
 * closes together with the back button's sprite: ShowPlayerDetail plays the animations and swaps
 * to sprite 4, while UIReset, changeButtonBack(1) and control restore sprite 5.
 * RefreshPresentButtons re-reads purchased packs and recomputes the mission, equip and weapon red
 * dots, and Update polls the online-gift countdown about once per second.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class MainUiControl : MonoBehaviour
{
    private GameObject m_panelInfo;
    private GameObject m_PanelBtm;
    private AnimationPosition m_animPos;

    private GameObject DetailButtonObject;

    private Button m_UIPlayerButton;

    /// <summary>
    /// Purchase flags for the gift packs, rebuilt by RefreshPresentButtons and read by ShowPresent;
    /// entries 0 to 2 are set there and entry 3 stays false.
    /// </summary>
    private bool[] haveArr;

    /// <summary>
    /// Awake, changeButtonBack, UIReset and ShowPlayerDetail read indices 4 and 5 for the back
    /// button, so at least six sprites must be assigned.
    /// </summary>
    [SerializeField]
    private Sprite[] m_sprite;

    //设置界面
    private GameObject m_settingObject;
    //帮助界面
    private GameObject m_helpObject;
    //版本信息
    private Text m_aboutText;
    private Text m_versionText;

    private GameObject m_moreGameObject;
    //红点
    private GameObject m_redPoint;
    //Back按钮
    private Button m_btnBack;

    //活动提示标记
    private GameObject m_actTipGo;

    //在线礼包相关
    private GameObject m_onlineGo;
    private Button m_onlineButton;
    private GameObject m_onlineTipGo;

    private Text m_onlineTimeText;
    private GameObject m_timeGo;
    
    /// <summary>
    /// Seconds between online-countdown refreshes in UpdateTime.
    /// </summary>
    private float m_intervalTime = 0.99f;
    /// <summary>
    /// Static, so the accumulated time is shared by every instance of this class rather than kept
    /// per menu.
    /// </summary>
    public static float m_elapsedTime = 0;
    
    // 当前时间
    private float m_timeValue = 0;

    // 装备红点和武器红点
    private GameObject m_equipRed, m_weaponRed;

    public void MoreGame()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
            SdkManager.GetInstance().MoreGame();
    }

    public void RateBtn()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        SdkManager.GetInstance().RateGame();
    }

    public void MenuBtn()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        SdkManager.GetInstance().openGameMenu();
    }

    public void GoSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(true);
    }

    public void BackTitle()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
    }

    public void BackSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(true);
        m_helpObject.SetActive(false);
    }

    /// <summary>
    /// With FunctionSwitch.m_isDebug set, opening help also wipes all saved data through
    /// SaveManager before the panel is shown.
    /// </summary>
    public void GoHelp()
    {
        if (FunctionSwitch.m_isDebug)
        {
            SaveManager.Instance.ClearAllData();
        }
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
        m_helpObject.SetActive(true);
    }

    public void GoCdKey()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
        // The board is loaded from Resources and instantiated at the scene root; the settings
        // panel is closed first and nothing in this method reopens it.
        GameObject cdkeyBoard =(GameObject) Instantiate(Resources.Load("common/CdKeyBoard"));
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so the globally named objects must be active
    /// when Awake runs; the panels are hidden only after they are cached.
    /// </summary>
    void Awake()
    {
        GlobalData.m_curScene = "MenuScene";
        m_animPos = GetComponent<AnimationPosition>();
        //获取返回按钮
        m_btnBack = GameObject.Find("BackBtn").GetComponent<Button>();
        m_btnBack.image.sprite = Localization.GetSprite(m_sprite[5], m_sprite[5].name);
        m_btnBack.image.SetNativeSize();
        //更多游戏
        m_moreGameObject = GameObject.Find("moreGame").gameObject;
        //红点
        m_redPoint = GameObject.Find("missionNewMess").gameObject;
        // The more-games entry is shown only for the e_sdkpay SDK type.
        if (SdkManager.GetInstance().m_type == SdkManager.EN_SdkType.e_sdkpay)
        {
            m_moreGameObject.SetActive(true);
        }else
        {
            m_moreGameObject.SetActive(false);
        }

        //设置页面
        m_settingObject = GameObject.Find("SettingPanel").gameObject;
        //帮助页面
        m_helpObject = GameObject.Find("HelpPanel").gameObject;
        m_helpObject.SetActive(false);
        m_settingObject.SetActive(false);
        m_panelInfo = GameObject.Find("PanelInfo");
        m_PanelBtm = GameObject.Find("PanelBtm");
        m_panelInfo.SetActive(false);
        m_UIPlayerButton = gameObject.transform.Find("PanelInfo/UIPlayerController").GetComponent<Button>();
        m_UIPlayerButton.interactable = false;

        DetailButtonObject = gameObject.transform.Find("PlayerDetailButton").gameObject;
        DetailButtonObject.SetActive(true);
        // Registered in Awake and removed in OnDestroy, so this handler stays live while the
        // object is disabled, unlike the events hooked in OnEnable.
        vp_GlobalEvent<int>.Register(EventName.CHANGEBUTTONTOBACK, changeButtonBack);


        //显示玩家赠送礼包面板
        m_onlineButton = transform.Find("PanelPresent/OnlineTimeButton").GetComponent<Button>();
        m_onlineTipGo = transform.Find("PanelPresent/OnlineTimeButton/TipImg").gameObject;
        m_onlineGo = transform.Find("OnlineInfo").gameObject;

        m_onlineTimeText = transform.Find("PanelPresent/OnlineTimeButton/Time/Text").GetComponent<Text>();
        m_timeGo = transform.Find("PanelPresent/OnlineTimeButton/Time").gameObject;
        m_onlineGo.SetActive(false);
        
        //装备红点
        m_equipRed = transform.Find("PanelBtm/Imagefuc2/equipRedState").gameObject;
        
        //武器红点
        m_weaponRed = transform.Find("PanelBtm/Imagefuc1/weaponRedState").gameObject;
       
    }

    /// <summary>
    /// Event value 0 shows the exit sprite (index 4); 1 restores sprite 5 and resets the animations
    /// and the detail UI; any other value is ignored.
    /// </summary>
    private void changeButtonBack(int para1)
    {
        switch (para1)
        {
            case 0:
                m_btnBack.image.sprite = Localization.GetSprite(m_sprite[4], m_sprite[4].name);//"皮肤/界面_声音按钮_动画_按钮_退出2"
                break;
            case 1:
                m_btnBack.image.sprite = Localization.GetSprite(m_sprite[5], m_sprite[5].name);//"皮肤/界面_声音按钮_动画_图形_退出2"
                m_animPos.Reset();
                UIReset();
                break;
            default:
                break;
        } 
    }

    void Start()
    {
		
        // Owning the VIP pack unlocks gun 1102 if it is missing and marks VIP as bought, on every
        // Start.
        if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_VIPPre))
        {
            if (WeaponDataManager.instance.IsNoHaveGunById(1102))
            {
                WeaponDataManager.instance.weaponUnLock(1102);

            }
            VipManage.GetInstance().SetIsBuyVip(true);
        }

        // Each exit flag routes once and is then cleared, so the next menu load does not route
        // again.
        if (GlobalData.m_exitToEquip)
        {
            MainFunc.gotoEquip();
            GlobalData.m_exitToEquip = false;
        }

        if (GlobalData.m_exitToWeapon)
        {
            int index = 0;

            // Weapon IDs above 9999 are packed as id*1000+level, so the id is recovered first:
            // 1102005 gives 1102 and index 1, while an unpacked 1103 gives index 2.
            if (PlayerDataManager.GetInstance().GetFirstWeaponIDs() > 9999)
            {
                index = PlayerDataManager.GetInstance().GetFirstWeaponIDs() / 1000 - 1101;
            }
            else
            {
                index = PlayerDataManager.GetInstance().GetFirstWeaponIDs() - 1101;
            }
            MainFunc.gotoWeapon(0, index);
            GlobalData.m_exitToWeapon = false;
        }

        if (GlobalData.m_exitToShop)
        {
            MainFunc.gotoShop(GameDefine.EN_GoodType.GoodWeapen);
            if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowAK46) && !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowM82A1))
            {
            }
            GlobalData.m_exitToShop = false;
        }

        CheckEquip();
        // ShowNotice runs 0.5 s later through TimerUtil; the enter push is sent only for players
        // who are not new.
        if (GlobalData.m_firstLogin)
        {
            TimerUtil.In(0.5f, ShowNotice);
            if (!GlobalData.m_isNewPlayer)
            {
                PushManager.Instance.PushPoint("enterPush", "all");
            }
        }
    }


    /// <summary>
    /// Clears the first-login flag only when GuideManager reports no activity shown; otherwise the
    /// flag stays set.
    /// </summary>
    void ShowNotice()
    {
        if(!GuideManager.Instance().isShowActivity()){
            GlobalData.m_firstLogin = false;
        }
    }


    /// <summary>
    /// Handles MAINMENUBACKFROMMAIN aimed at this transform, only while the main menu is current:
    /// with the detail panel open it closes it and resets the weapon and bottom animations,
    /// otherwise it opens settings.
    /// </summary>
    private void control()
    {
        if (MainFunc.m_currentMenu != MainFunc.m_mainMenu)
        {
            return;
        }
        if (m_panelInfo.activeSelf)
        {
            UIReset();
            m_animPos.ResetWeaponAnim();
            m_animPos.ResetButtomAnim();
        }
        else
        {
            GoSetting();
        }
    }

    /// <summary>
    /// Returns the menu to its idle state: sends player state 0, hides the detail panel, disables
    /// the player button, shows the detail and bottom buttons and restores back sprite 5.
    /// </summary>
    private void UIReset()
    {
        vp_GlobalEvent<int>.Send("ChangeUIPlayerStateByID", 0);
        m_panelInfo.SetActive(false);
        m_UIPlayerButton.interactable = false;
        DetailButtonObject.SetActive(true);
        m_PanelBtm.SetActive(true);
        m_btnBack.image.sprite = Localization.GetSprite(m_sprite[5], m_sprite[5].name);//"皮肤/界面_声音按钮_动画_图形_退出2"
        m_btnBack.image.SetNativeSize();

    }

    /// <summary>
    /// Hooks events for the enabled period and refreshes the gift, red-dot and online state;
    /// OnDisable undoes each hook.
    /// </summary>
    void OnEnable()
    {
        m_panelInfo.SetActive(false);
        vp_GlobalEvent<int>.Send("ChangeUIPlayerStateByID", 0);
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACKFROMMAIN, control);
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, RefreshPresentButtons);
        if (MainFunc.m_effectMainButton) 
        {
            MainFunc.m_effectMainButton.SetActive (false);
        }
        RefreshPresentButtons();

        // Paired with RemoveAllListeners in OnDisable, so repeated enables do not stack this
        // listener.
        m_onlineButton.onClick.AddListener(GotoOnlineInfo);
        OnlineInit();

        CheckWeapon();
        if (UDActMgr.Instance.m_openActList != null && UDActMgr.Instance.m_openActList.Count > 0)
        {
            for (int i = 0; i < UDActMgr.Instance.m_openActList.Count; i++)
            {
                if (UDActMgr.CheckActTask(UDActMgr.Instance.m_openActList[i].m_mode, UDActMgr.Instance.m_openActList[i]))
                {

                }

            }

        }
        else if (GlobalData.m_firstLogin)
        {
        }

    }

    void OnDisable()
    {
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACKFROMMAIN, control);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshPresentButtons);
        m_onlineButton.onClick.RemoveAllListeners();
    }

    void OnDestroy()
    {
        vp_GlobalEvent<int>.Unregister(EventName.CHANGEBUTTONTOBACK, changeButtonBack);
    }

    /// <summary>
    /// Passed as the callback to PlayButtomAnim in ShowPlayerDetail, so the panel appears only
    /// after the bottom animation.
    /// </summary>
    void OnShowPlayerDetail()
    {
        m_panelInfo.SetActive(true);
        
        RectTransform rect = (m_panelInfo.transform as RectTransform);
        // Starts the panel one width to the right of its origin, then DOTween slides it to zero
        // over 0.33 s; a width of 800 starts it at x 800.
        rect.anchoredPosition3D = new Vector3(rect.sizeDelta.x, rect.anchoredPosition3D.y, rect.anchoredPosition3D.z);
        rect.DOAnchorPos3D(Vector3.zero, 0.33f);

        // PlayerDetail is optional; without it the panel is shown without an UpdateUI call.
        PlayerDetail tempPlayerDetail = m_panelInfo.GetComponent<PlayerDetail>();
        if (tempPlayerDetail != null)
        {
            tempPlayerDetail.UpdateUI();
        }
        
        
        m_PanelBtm.SetActive(false);
        m_UIPlayerButton.interactable = true;
        

    }

    /// <summary>
    /// Broadcasts equip and player-state changes, reinitialises player data, then hides the detail
    /// button and plays both animations; the panel itself is opened in OnShowPlayerDetail.
    /// </summary>
    public void ShowPlayerDetail()
    {
        vp_GlobalEvent.Send(EventName.WEAPONEQUIPCHANGE);
        vp_GlobalEvent.Send("ChangeUIPlayerState");
        PlayerDataManager.GetInstance().initPlayerData();
        DetailButtonObject.SetActive(false);
        m_animPos.PlayWeaponAnim();
        m_animPos.PlayButtomAnim(OnShowPlayerDetail);
        m_btnBack.image.sprite = Localization.GetSprite(m_sprite[4], m_sprite[4].name);//"皮肤/界面_声音按钮_动画_按钮_退出2"
        m_btnBack.image.SetNativeSize();
	

    }

    /// <summary>
    /// Registered for PLAYERDATACHANGE in OnEnable, so any player-data change recomputes the
    /// purchase flags and every red dot.
    /// </summary>
    public void RefreshPresentButtons()
    {
        RefreshRedPoint();
        haveArr = new bool[4];
        //新手礼包
        haveArr[0] = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_NewBiePre);
        //老司机+进阶
        haveArr[1] = (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_TJPre) && BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_JJPre));
        //终极礼包
        haveArr[2] = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_BestPre);
        //特价礼包
        bool tempCheap = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_CheapGift);

        //在线礼包
        OnlineInit();
        CheckEquip();
        CheckWeapon();
    }

    private void RefreshRedPoint()
    {
        if (MissionManager.Instance.IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType.e_null))
        {
            m_redPoint.SetActive(true);
        }
        else
        {
            m_redPoint.SetActive(false);
        }
    }

    public void BuyVip()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Vip,true);
    }

    public void OpenActCenter()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    /// <summary>
    /// preId counts only unbought packs: with haveArr {true,false,false,false}, preId 0 opens the
    /// OldMan popup and preId 1 the BestGod popup. haveArr must already be filled by
    /// RefreshPresentButtons.
    /// </summary>
    public void ShowPresent(int preId)
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        int unboughtIndex = 0;
        for (int i = 0; i < 4; i++)
        {
            if (!haveArr[i])
            {
                if (unboughtIndex == preId)
                {
                    switch (i)
                    {
                        case 0:
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NewBie, true);
                            break;
                        case 1:
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_OldMan, true);
                            break;
                        case 2:
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BestGod, true);
                            break;
                    }
                    break;
                }
                else
                {
                    unboughtIndex++;
                }

            }
        }
    }

    public void ShowCheapGift()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CheapGift, true);
    }

    //在线礼包
    public void OnlineInit()
    {
        // Hides the tip and clears the countdown, then shows the tip and the localized claim label
        // if any online slot is CanGet; UpdateTime only polls while the tip is hidden.
        m_onlineTipGo.SetActive(false);

        m_timeValue = 0;
        for (int i = 0; i < SaveManager.Instance.OnlineStates.Length; i++)
        {
            if ((int)SaveManager.Instance.OnlineStates[i] == (int)SaveManager.OnlineState.CanGet)
            {
                m_onlineTipGo.SetActive(true);
                m_onlineTimeText.text = Localization.Get("可领取");
                break;
            }
        }
     }

    public void GotoOnlineInfo()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_onlineGo.SetActive(true);
    }

    /// <summary>
    /// Adds frame time and acts once the total passes 0.99 s, and only while no claimable tip is
    /// shown.
    /// </summary>
    public void UpdateTime()
    {
        m_elapsedTime += Time.deltaTime;
        if (m_elapsedTime > m_intervalTime)
        {
            m_elapsedTime = 0;

            if (!m_onlineTipGo.activeSelf)
            {
                bool haveCondition = false;

                for (int i = 0; i < SaveManager.Instance.OnlineStates.Length; i++)
                {
                    // The first CanGet slot switches to the claim display; the first Interval slot
                    // shows its countdown and ends the scan.
                    if ((int)SaveManager.Instance.OnlineStates[i] == (int)SaveManager.OnlineState.CanGet)
                    {
                        OnlineInit();
                        return;
                    }
                    else if((int)SaveManager.Instance.OnlineStates[i] == (int)SaveManager.OnlineState.Interval)
                    {
                        haveCondition = true;
                        // Remaining seconds shown as mm:ss: a condition of 600 with 475 s online
                        // gives 125, shown as 02:05.
                        m_timeValue = SaveManager.Instance.m_onlineCondition[i] - SaveManager.Instance.OnlineTime;
                        m_onlineTimeText.text = string.Format("{0}:{1}", ((int)(m_timeValue / 60)).ToString("00"), ((int)(m_timeValue % 60)).ToString("00"));
                        return;
                    }
                }
                // With no CanGet or Interval slot left, the timer display is hidden.
                if (!haveCondition)
                {
                    m_timeGo.SetActive(false);
                }
            }
        }

    }

    void Update()
    {
        UpdateTime();
    }


    //检查装备红点状态
    public void CheckEquip()
    {
        // With no EquipManager instance the equip red dot keeps its current state.
        if (EquipManager.Instance == null)
        {
            return;
        }
        if (EquipManager.Instance.EquipCanUpgrade())
        {
            m_equipRed.SetActive(true);
        }
        else
        {
            m_equipRed.SetActive(false);
        }
    }

    //检查武器红点状态
    public void CheckWeapon()
    {
        // Hidden first, then shown if any weapon type reports an upgrade.
        m_weaponRed.SetActive(false);
        for (int i = 0; i < WeaponDataManager.WEAPON_TYPE_NUM; i++)
        {
            if (WeaponDataManager.instance.IsWeaponTypeUp(i))
            {
                m_weaponRed.SetActive(true);
            }
        }
    }
}
