/*
 * Creates pop-up boards from Resources prefabs for level-ups, purchase results, network errors,
 * revival and gift packs, through a single lazily built instance. ShowPopUI stores the pause flag,
 * sends a few types straight to their board, passes the rest to ShowPresentPopUI, and clears the
 * flag afterwards. CreatePopUI reads that flag to pause the game, instantiates the prefab and,
 * when given a kind type, fills it through PresentModel from BuyManager's kind record. Several
 * gift choices depend on ownership reported by BuyManager and on the m_isAntitank, m_isRocket and
 * m_isAssault toggles kept on the instance. RemovePopUI resumes the game and destroys a board.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plain class, not a MonoBehaviour; the private constructor leaves GetInstance as the only way to
/// obtain one.
/// </summary>
public class PopUiManager {
    /// <summary>
    /// Values are passed to ShowPopUI; numbering starts at 1 with no zero member, so
    /// default(EN_PopType) matches no case in either dispatcher and shows nothing.
    /// </summary>
    public enum EN_PopType {
        e_LevelUp = 1,              //玩家升级popUI
        e_NewBie = 2,               //新手礼包
        e_ReBorn = 3,               //原地复活
        e_TJGod = 4,                //突击大佬
        e_JJGod = 5,                //狙击大佬
        e_BestGod = 6,              //豪华大佬
        e_Vip = 7,                  //VIP
        e_Item = 8,                 //金钱药品
        e_Antitank = 9,             //反坦克炮
        e_AntitankProfesser = 10,   //反坦克炮高手
        e_Rocket = 11,              //火箭弹
        e_RocketProfesser = 12,     //火箭弹高手
        e_ABigGold = 13,            //大量金币
        e_ABigDiamond = 14,         //大量钻石
        e_OldMan = 15,              //老手组合
        e_SuccessBuyBoard = 16,     //购买成功弹板
        e_FailBuyBoard = 17,        //购买失败弹板
        e_AntitankProAndItem = 18,  //战术高手或金钱药品礼包
        e_RocketProAntItem = 19,    //火箭弹高手或金钱药品礼包
        e_BuybulletBoard = 20,      //购买弹板
        e_BuyAvatarBombBoard = 21,  //购买炸弹弹板
        e_NetError = 22,
        e_CustomDialog = 23,       //NPC对话
        e_XunZhang = 24,           //勋章礼包
        e_ZhiZunXunZhang = 25,     //至尊勋章
        e_TooBigDiamond = 26,       //大量钻石
        e_VeryBigDiamond = 27,      //超大量钻石
        e_CheapGift = 28,          //超值大礼包
        e_CureBag = 29,             //治疗包礼包
        e_FirstBuyDiamond = 30,     //首冲钻石礼包
        e_SmallXunZhang = 31,       //勋章（1-12级可以用）
        e_BuyCommomBoard = 32,      //通用购买弹板
        e_EliteGift = 33,           //精英礼包
        e_3X_BigDiamond = 34,
        e_4X_BigDiamond = 35,
    };

    public int m_exeLv ;//玩家上一次执行升级的等级

    //true：代表老手组合中第一个是  突击大佬   false:代表是第二个 狙击大佬
    public bool m_isAssault ;

    //老手组合的额外失败数 当玩家失败两次或以上再度出现
    public int m_extFailNum ;


    /// <summary>
    /// Set by ShowPopUI only for the length of one dispatch; CreatePopUI pauses the game while it
    /// is true, so boards created by other callers do not pause unless a ShowPopUI call is already
    /// in progress.
    /// </summary>
    public bool m_isPause;

    /// <summary>
    /// Read and cleared by ReBornManager.Update, which closes the revive board and sends RESURGENCE
    /// when it finds it true; in this class it is only ever set to false.
    /// </summary>
    public bool m_isReborn;

    /// <summary>
    /// Drives the alternation in ShowAntitankProAndItem; it starts false, so the first call shows
    /// the item pack.
    /// </summary>
    public bool m_isAntitank;

    /// <summary>
    /// Drives the alternation in ShowRocketProAndItem; it starts false, so the first call shows the
    /// item pack.
    /// </summary>
    public bool m_isRocket;

    /// <summary>
    /// Reads the player level and the saved fail count, so the first GetInstance call must come
    /// after PlayerDataManager and SaveManager can answer.
    /// </summary>
    private PopUiManager()
    {
        m_exeLv = PlayerDataManager.GetInstance().P_playerData.m_level;
 
        m_isAssault = true;
        // Baseline for IsFailTwice: failures counted before the instance was built are not counted
        // again.
        m_extFailNum = SaveManager.loadFailNum();
        m_isReborn = false;
        m_isAntitank = false;
        m_isRocket = false;
    }

    private static PopUiManager m_popUiManager = null;
    /// <summary>
    /// 获取PopUiManager实例单例
    /// </summary>
    /// <returns></returns>
    public static PopUiManager GetInstance()
    {
        // Built on first call and kept in the static field, so the toggles and the fail baseline
        // carry over between every later call.
        if(m_popUiManager == null)
        {
            m_popUiManager = new PopUiManager();
        }

        return m_popUiManager;
    }


    /// <summary>
    /// 显示popUI
    /// </summary>
    /// <param name="type">popUI类型</param>
    /// <param name="isPause">弹出的ui界面是否是暂停的</param>
    public void ShowPopUI(EN_PopType type, bool isPause = true)
    {
        // Has to be set before dispatch because CreatePopUI checks it several calls deeper, inside
        // the type-specific helpers.
        m_isPause = isPause;
        switch (type)
        {
            case EN_PopType.e_LevelUp:
                ShowPlayerLevelUp();
                break;
            case EN_PopType.e_SuccessBuyBoard:
                ShowSuccessBuyBoard();
                break;
            case EN_PopType.e_ReBorn:
                ShowReBornPresent();
                break;
            case EN_PopType.e_FailBuyBoard:
                ShowFailBuyBoard();
                break;
            case EN_PopType.e_NetError:
                ShowNetErrorBoard();
                break;
            case EN_PopType.e_BuybulletBoard:
                ShowBulletClipBuyBoard();
                break;
            case EN_PopType.e_BuyAvatarBombBoard:
                ShowAvatarBombBuyBoard();
                break;
            case EN_PopType.e_BuyCommomBoard:
                ShowAvatarBombBuyBoard();
                break;
            case EN_PopType.e_FirstBuyDiamond:
                // Instantiated directly instead of through CreatePopUI, so this board does not
                // pause the game here, whatever isPause is.
                Object.Instantiate(Resources.Load("common/FirstBuyDiamond"));
                break;
            // Gift-pack types and any type without a case here, including e_CustomDialog, go to
            // the gift dispatcher; e_CustomDialog only shows something through the overload that
            // takes a dialog string.
            default:
                ShowPresentPopUI(type);
                break;
        }
        // Reset so that later direct CreatePopUI calls are not paused because of this call's
        // argument.
        m_isPause = false;
    }

    /// <summary>
    /// Second-level dispatch for gift-pack pop-ups. Types with no case here show nothing.
    /// </summary>
    private void ShowPresentPopUI(EN_PopType type)
    {
        switch (type)
        {
            case EN_PopType.e_NewBie:
                ShowNewBiePresent();
                break;
            case EN_PopType.e_TJGod:
                ShowTJPresent();
                break;
            case EN_PopType.e_JJGod:
                ShowJJPresent();
                break;
            // Chooses between the assault and sniper packs from ownership and the m_isAssault
            // toggle.
            case EN_PopType.e_OldMan:
                ShowOldManPresentByClick();
                break;
            case EN_PopType.e_BestGod:
                ShowBestPowerPresentByClick();
                break;
            case EN_PopType.e_Vip:
                ShowVIPPresentByClick();
                break;
            case EN_PopType.e_Item:
                ShowItemPresent();
                break;
            case EN_PopType.e_Antitank:
                ShowAntitankPresent();
                break;
            case EN_PopType.e_AntitankProfesser:
                ShowAntitankProfesserPresent();
                break;
            case EN_PopType.e_Rocket:
                ShowRocketPresent();
                break;
            case EN_PopType.e_RocketProfesser:
                ShowRocketProfesserPresent();
                break;
            case EN_PopType.e_ABigGold:
                ShowABigGold();
                break;
            case EN_PopType.e_ABigDiamond:
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_BigBigDiamond);
                break;
            case EN_PopType.e_AntitankProAndItem:
                ShowAntitankProAndItem();
                break;
            case EN_PopType.e_RocketProAntItem:
                ShowRocketProAndItem();
                break;
            case EN_PopType.e_XunZhang:
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_XunZhang);
                break;
            case EN_PopType.e_ZhiZunXunZhang:
                CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_ZhiZunXunZhang);
                break;
            case EN_PopType.e_TooBigDiamond:
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_BigBigDiamond);
                break;
            case EN_PopType.e_VeryBigDiamond:
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_VeryBigDiamond);
                break;
            case EN_PopType.e_3X_BigDiamond:
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_3X_BigDiamond);
                break;
            case EN_PopType.e_4X_BigDiamond:
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_4X_BigDiamond);
                break;
            case EN_PopType.e_SmallXunZhang:
                CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_SmallXunZhang);
                break;
            case EN_PopType.e_CheapGift:
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_CheapGift);
                break;
            case EN_PopType.e_CureBag:
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_CureBag);
                break;
            case EN_PopType.e_EliteGift:
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_ELITE);
                break;
        }
    }

    /// <summary>
    /// Overload for a board that carries text: e_CustomDialog loads the dialog prefab and writes
    /// dialog into its text; other types go to the gift dispatcher. It never sets m_isPause itself.
    /// </summary>
    public void ShowPresentPopUI(PopUiManager.EN_PopType type, string dialog)
    {
        switch (type)
        {
            case EN_PopType.e_CustomDialog:
                GameObject board = CreatePopUI("common/DialogBoard 1");
                // The child path must exist in the prefab; otherwise Find returns null and
                // GetComponent throws.
                board.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text = dialog;
                break;
            default:
                ShowPresentPopUI(type);
                break;
        }
    }



    /// <summary>
    /// 移除Pop
    /// </summary>
    /// <param name="popObj"></param>
    public void RemovePopUI(GameObject popObj)
    {
        // Resumes the game on every removal, including boards that were created without pausing.
        PauseGameManager.Instance().ResumeGame();
        // DestroyImmediate removes the board within this call, so a caller's code after
        // RemovePopUI still runs but the board is already gone.
        GameObject.DestroyImmediate(popObj);
    }




    /// <summary>
    /// 显示弹出框
    /// </summary>
    /// <param name="popName">prefab路径名</param>
    /// <param name="type">商品礼包种类</param>
    /// <returns></returns>
    public GameObject CreatePopUI(string popName,BuyManager.EN_KindType type = BuyManager.EN_KindType.e_Null)
    {
        // The pause comes before the prefab is created, so the board's Awake and Start already run
        // in a paused game.
        if (m_isPause)
        {
            PauseGameManager.Instance().PauseGame();
        }
        
        // e_Null, the default, means a plain board with no goods to fill in.
        if (type != BuyManager.EN_KindType.e_Null)
        {
            // Resources.Load takes a path relative to a Resources folder; the loaded prefab must
            // be a GameObject for the cast to give a board.
            GameObject board = Object.Instantiate(Resources.Load(popName)) as GameObject;

            BuyManager.KindsInfo kinfo = BuyManager.GetInstance().GetKindsById(type);

            // showType selects the fill: 0 leaves the prefab as it is, 1 sets a single picture, 2
            // builds the item grid, and any other value leaves it unfilled. Values 1 and 2 need a
            // PresentModel component on the prefab root.
            switch (kinfo.showType)
            {
                case 0:
                    break;
                case 1:
                    board.GetComponent<PresentModel>().CreateSingleModel(kinfo);
                    break;
                case 2:
                    board.GetComponent<PresentModel>().ShowGift(kinfo);
                    break;
            }

            return board;
        }
        else
        {
            
            return Object.Instantiate(Resources.Load(popName)) as GameObject;
        }
    }



    /// <summary>
    /// 当玩家钻石不足时的赠送策略
    /// </summary>
    /// <param name="count"></param>
    public void ShowDiamondGift(float count)
    {
        // Bands by count, with each boundary belonging to the lower band: 500 opens e_ABigDiamond,
        // 1000 opens e_TooBigDiamond, 2000 opens e_VeryBigDiamond. ReBornManager passes 10 or 100,
        // which always lands in the first band. Each path goes through ShowPopUI with isPause left
        // at true, so the game pauses.
        if (count <= 660)
        {
            ShowPopUI(EN_PopType.e_ABigDiamond);
        }
        else if (count <= 1875)
        {
            ShowPopUI(EN_PopType.e_TooBigDiamond);
        }
        else
        {
            ShowPopUI(EN_PopType.e_VeryBigDiamond);
        }
    }


    /// <summary>
    /// 通过钻石购买后的策略
    /// </summary>
    /// <param name="goods"></param>
    /// <param name="from"></param>
    /// <param name="action"></param>
    public void ShowDiamondGift(ref BuyManager.KindsInfo goods, DataReportManager.EN_ITEMSOURCE from,System.Action action)
    {
        // Reports the purchase through BuyManager first, then offers a diamond pack banded by the
        // goods price; goods is passed by ref, so the price read afterwards is whatever
        // ReturnSuccessBuy left in it.
        BuyManager.GetInstance().ReturnSuccessBuy(ref goods, from, action);
        ShowDiamondGift(goods.goodPrice);
    }


    /// <summary>
    /// 玩家*升判断（可能有特殊的需求在实现）
    /// </summary>
    /// <returns></returns>
    private bool IsLevelUp()
    {
        return true;
    }
    /// <summary>
    /// 播放玩家升级界面
    /// </summary>
    private void ShowPlayerLevelUp()
    {
        // IsLevelUp always returns true, so every e_LevelUp request sends LEVELUPMESSAGE and opens
        // the level-up board.
        if (IsLevelUp())
        {
            vp_GlobalEvent.Send(EventName.LEVELUPMESSAGE);
            CreatePopUI("common/PlayerLvUpUi");
        }
    }



    /// <summary>
    /// 新手礼包——判断
    /// </summary>
    /// <returns></returns>
    private bool IsShowNewBie()
    {
        if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_NewBiePre))
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// 显示新手礼包
    /// </summary>
    private void ShowNewBiePresent()
    {
        // Skipped once BuyManager reports the new-player pack as owned.
        if (IsShowNewBie())
        {
            CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_NewBiePre);
        }
    }



    /// <summary>
    /// 复活——判断
    /// </summary>
    /// <returns></returns>
    private bool IsShowReBorn()
    {
        return true;
    }
    /// <summary>
    /// 显示复活礼包
    /// </summary>
    private void ShowReBornPresent()
    {
        if (IsShowReBorn())
        {
            CreatePopUI("common/ReBornPresent");
        }
    }



    /// <summary>
    /// 反坦克炮——判断
    /// </summary>
    /// <returns></returns>
    private bool IsShowAntitank()
    {
        return true;
    }
    /// <summary>
    /// 显示反坦克炮礼包
    /// </summary>
    private void ShowAntitankPresent()
    {
        if (IsShowAntitank())
        {
            
            CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_AntitankPre);
        }
    }


    /// <summary>
    /// 显示反坦克炮高手礼包
    /// </summary>
    private void ShowAntitankProfesserPresent()
    {
        CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_AntitankeProfesser);
    }


    /// <summary>
    /// 战术高手或金钱药剂
    /// </summary>
    private void ShowAntitankProAndItem()
    {
        //m_isAntitank为true时显示战术高手礼包 false显示战术药剂礼包
        if (m_isAntitank)
        {
            ShowAntitankProfesserPresent();
        }
        else
        {
            ShowItemPresent();
        }
        // Flips after every call, whichever pack was shown, so successive calls show item,
        // professional, item, and so on.
        m_isAntitank = !m_isAntitank;
    }




    /// <summary>
    /// 火箭弹——判断
    /// </summary>
    /// <returns></returns>
    private bool IsShowRocket()
    {
        return true;
    }
    /// <summary>
    /// 显示火箭弹礼包
    /// </summary>
    private void ShowRocketPresent()
    {
        if (IsShowRocket())
        {
            CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_rocketPre);
        }
    }


    /// <summary>
    /// 显示火箭弹高手礼包
    /// </summary>
    private void ShowRocketProfesserPresent()
    {
        CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_RocketProfesser);
    }


    /// <summary>
    /// 火箭弹高手或金钱药剂
    /// </summary>
    private void ShowRocketProAndItem()
    {
        if (m_isRocket)
        {
            ShowRocketProfesserPresent();
        }
        else
        {
            ShowItemPresent();
        }
        // Same alternation as the antitank pair: item pack first, then the rocket professional
        // pack, flipping on every call.
        m_isRocket = !m_isRocket;
    }


    /// <summary>
    /// 突击大佬——判断
    /// </summary>
    /// <returns></returns>
    private bool IsShowAssault()
    {
        bool isShow = false;
        // This check and the two after it show their pack only while BuyManager does not report it
        // as owned.
        if(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_TJPre))
        {
            isShow = true; 
        }
        return isShow;
    }
    /// <summary>
    /// 狙击大佬——判断
    /// </summary>
    /// <returns></returns>
    private bool IsShowAWP()
    {
        bool isShow = false;
        if(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_JJPre))
        {
            isShow = true;
        }
        return isShow;
    }
    /// <summary>
    /// 豪华大佬——判断
    /// </summary>
    /// <returns></returns>
    private bool IsShowBestPower()
    {
        bool isShow = false;
        if(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_BestPre))
        {
            isShow = true;
        }
        return isShow;
    }


    /// <summary>
    /// 玩家角色是否连续失败2次以上
    /// </summary>
    /// <returns></returns>
    private bool IsFailTwice()
    {
        // Compares the saved fail count with the baseline: with a baseline of 3 and a saved count
        // of 5 the difference is 2, so it returns true and moves the baseline to 5; a saved count
        // of 4 returns false and keeps 3.
        bool failedTwice = false;
        int failNum = SaveManager.loadFailNum();
        if(failNum - m_extFailNum >=2)
        {
            m_extFailNum = SaveManager.loadFailNum();
            failedTwice = true;
        }
        return failedTwice;
    }


    /// <summary>
    /// 显示突击大佬礼包
    /// </summary>
    private void ShowTJPresent()
    {
        if (IsShowAssault())
        {
            CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_TJPre);
        }
    }
    /// <summary>
    /// 显示狙击大佬礼包
    /// </summary>
    private void ShowJJPresent()
    {
        if (IsShowAWP())
        {
            CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_JJPre);
        }
    }
    /// <summary>
    /// 显示老手组合礼包，通过界面按钮点击显示
    /// </summary>
    private void ShowOldManPresentByClick()
    {
        // When neither pack is owned, the toggle alternates them, starting with assault because
        // m_isAssault starts true. When exactly one is unowned, that one is shown and the toggle
        // stays put. When both are owned, nothing is shown.
        if (IsShowAssault() && IsShowAWP())
        {
            if (m_isAssault)
            {
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_TJPre);
            }
            else
            {
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_JJPre);
            }
            m_isAssault = !m_isAssault;
        }
        else
        {
            if (IsShowAssault())
            {
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_TJPre);
            }
            if (IsShowAWP())
            {
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_JJPre);
            }
        }
    }
    /// <summary>
    /// 显示豪华大佬礼包通过界面按钮点击显示
    /// </summary>
    private void ShowBestPowerPresentByClick()
    {
        if (IsShowBestPower())
        {
            CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_BestPre);
        }
    }
    /// <summary>
    /// 自动显示老手组合及豪华大佬礼包
    /// </summary>
    public void ShowOldManAndBestPowerPresentByAuto()
    {


    }


    /// <summary>
    ///是否已经弹出过VIP界面 
    /// </summary>
    /// <returns></returns>
    private bool IsNewDay()
    {
        // True while the daily e_showVip value is zero, that is, before
        // ShowVIPPresentOrDiamondByAuto has recorded a showing.
        return SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_showVip) == 0;
    }

    /// <summary>
    /// VIP——判断
    /// </summary>
    /// <returns></returns>
    public bool IsShowVIP()
    {
        // Public, so other code can ask whether the VIP pack is still on offer; owning it turns
        // off both the click and the automatic VIP offers.
        if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_VIPPre))
        {
            return false;
        }
        
        return true;
    }
    /// <summary>
    /// 显示新手礼包通过界面按钮点击显示——可以理解为通过界面按钮点击显示  新手 VIP礼包
    /// </summary>
    private void ShowVIPPresentByClick()
    {
        if (IsShowVIP())
        {
            CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_VIPPre);
        }
    }
    /// <summary>
    /// 显示VIP礼包或者超值大钻石
    /// </summary>
    public void ShowVIPPresentOrDiamondByAuto()
    {
        //条件：当前没有购买VIP项，首次开机才会弹出该礼包，同一天内不弹出VIP
        if(LevelLockManager.Instance().GetInterfaceIsLock(11))
        {
            return;
        }
        if (IsNewDay())
        {
            if (IsShowVIP())
            {
                // CreatePopUI is called directly here rather than through ShowPopUI, so m_isPause
                // is false and the game keeps running behind the board.
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_VIPPre);
            }
            else
            {
                // Players who already own the VIP pack get the e_BigDiamond pack instead.
                CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_BigDiamond);
            }
            // Recorded after either pack is shown, so IsNewDay turns false and later calls show
            // nothing until the daily value is zero again.
            SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_showVip,1);
        }
    } 


    /// <summary>
    /// 金钱药剂——判断
    /// </summary>
    /// <returns></returns>
    private bool IsShowItem()
    {
        return true;
    }
    /// <summary>
    /// 显示金钱药剂礼包
    /// </summary>
    private void ShowItemPresent()
    {
        if (IsShowItem())
        {
            CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_ItemPre);
        }
    }



    /// <summary>
    /// 大量金币礼包——判断
    /// </summary>
    /// <returns></returns>
    private bool IsShowABigGold()
    {
        return true;
    }
    /// <summary>
    /// 显示大量金币礼包
    /// </summary>
    private void ShowABigGold()
    {
        if (IsShowABigGold())
        {
            CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_BigGOld);
        }
    }

    /// <summary>
    /// 大量钻石礼包——判断
    /// </summary>
    /// <returns></returns>
    private bool IsShowABigDiamond()
    {
        return true;
    }
    /// <summary>
    /// 显示大量钻石礼包
    /// </summary>
    private void ShowABigDiamond()
    {
        if (IsShowABigDiamond())
        {
            CreatePopUI("common/PresentModel",BuyManager.EN_KindType.e_BigDiamond);
        }
    }


    /// <summary>
    /// 显示购买弹板
    /// </summary>
    private void ShowAvatarBombBuyBoard()
    {
        CreatePopUI("common/AvatarBombBuyBoard");
    }

    private void ShowBulletClipBuyBoard()
    {
        CreatePopUI("common/BulletclipBuyBoard");
    }


    /// <summary>
    /// 显示购买成功弹板
    /// </summary>
    private void ShowSuccessBuyBoard()
    {
        CreatePopUI("common/SuccessBuyBoard");
    }

    /// <summary>
    /// 显示购买失败弹板
    /// </summary>
    private void ShowFailBuyBoard()
    {
        CreatePopUI("common/FailBuyBoard");
    }



    private void ShowNetErrorBoard()
    {
        CreatePopUI("common/NetErrorBoard");
    }
}
