/*
 * Exercises the shop, the gift-pack pop-ups, the revive window, billing callbacks and icon lookup
 * through a scripted engine host. The tests assert on the scene's object tree, on gold and diamond
 * balances kept in PlayerPrefs, and on how often global events fire. Each test starts with Fresh,
 * which resets the engine loop and wipes PlayerPrefs before seeding balances, so no test depends
 * on earlier state. Parallel runs are turned off for the whole assembly because all of this state
 * is static and shared. Host.Execute loads scenes, steps frames and clicks objects by path, and
 * the helpers read text, sprites and shop entries by the same paths.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Kind = BuyManager.EN_KindType;
using Pop = PopUiManager.EN_PopType;

public class ShopTests
{
    /// <summary>
    /// The reset and the wipe must come first, or they would erase the balances seeded below; by
    /// default the player starts with no gold and no diamonds.
    /// </summary>
    static void Fresh(int gold = 0, int diamonds = 0)
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Gold", gold);
        PlayerPrefs.SetInt("Diamond", diamonds);
        // Kept outside the scene: the pause count and a revive not yet taken.
        for (int i = 0; i < 9; i++) PauseGameManager.Instance().ResumeGame();
        PopUiManager.GetInstance().m_isReborn = false;
    }

    static int Gold => PlayerDataManager.GetInstance().GoldMoney;
    static int Diamonds => PlayerDataManager.GetInstance().Diamonds;
    static GameObject Find(string path) => GameObject.Find(path);
    /// <summary>
    /// Path prefix for the revive window's controls; tests append names such as ButtonReborn or
    /// rebornClock/clockTime.
    /// </summary>
    const string Panel = "ReBornPresent(Clone)/CurUi/PanelBg/ImageBg/";
    static string Txt(string path) => Find(path).GetComponent<Text>().text;
    /// <summary>
    /// Packs without a title are told apart by this sprite's name, for example diamond3 or gold2;
    /// packs with a title are read through Title instead.
    /// </summary>
    static string Picture() => Find("PresentModel(Clone)/CurUi/PreBoard").GetComponent<Image>().sprite.name;
    static string Title() => Txt("PresentModel(Clone)/CurUi/GiftBoard/TitleText");
    /// <summary>
    /// Removes the pack through the manager rather than by a click, so later steps can open another
    /// pack with none left on screen.
    /// </summary>
    static void ClosePack() => PopUiManager.GetInstance().RemovePopUI(Find("PresentModel(Clone)"));

    /// <summary>
    /// Returns the array itself, so the caller sees every increment the handler makes; a returned
    /// int would be a copy fixed at zero.
    /// </summary>
    static int[] Count(string ev)
    {
        int[] n = new int[1];
        vp_GlobalEvent.Register(ev, () => n[0]++);
        return n;
    }

    /// <summary>
    /// Tab numbers are 1-based, like the scoll1..scoll4 names, while i is a 0-based child index, so
    /// Entry(shop, 3, 2) is the third weapon card.
    /// </summary>
    static Transform Entry(string shop, int tab, int i) => Find(shop).transform.Find("Goods/scoll" + tab + "/content").GetChild(i);
    static string Field(Transform entry, string child) => entry.Find(child).GetComponent<Text>().text;

    [Fact]
    public void ShopBuildsItsTabsShowsOneCentersAGoodAndGoesBack()
    {
        Fresh();
        Host.Execute("load MenuScene");
        Host.Execute("frames 2");
        Transform shop = MainSceneControl.Instance.InstantiateShop().transform;
        GameDefine.EN_GoodType told = 0;
        // The listener sits on the dragEvent child, so told changes only if gotoShop sends the
        // chosen good type to that child.
        vp_TargetEvent<GameDefine.EN_GoodType>.Register(shop.Find("dragEvent"), EventName.CURRENTSHOPCONTENT, t => told = t);
        MainFunc.gotoShop(GameDefine.EN_GoodType.GoodWeapen);
        Assert.Equal(GameDefine.EN_GoodType.GoodWeapen, told);
        // Opening on GoodWeapen activates only the third tab; the next check gives each tab's card
        // count.
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(1, 4).Select(i => shop.Find("Goods/scoll" + i).gameObject.activeSelf));
        Assert.Equal(new[] { 2, 3, 3, 4 }, Enumerable.Range(1, 4).Select(i => shop.Find("Goods/scoll" + i + "/content").childCount));
        Assert.Equal(new[] { "AWP", "黄金AK47", "MG3" }, Enumerable.Range(0, 3).Select(i => Field(Entry("ShopPanel(Clone)", 3, i), "goodName")));

        Host.Execute("frames 1");
        shop.GetComponentInChildren<GoodScollManager>().Center(2, Kind.e_MG3);
        // Two frames pass before the position is read, so the centring has been applied.
        Host.Execute("frames 2");
        // MG3's cell (the third, 240 wide, centred at 600) lines up one cell from the left.
        Assert.Equal(240 - 600f, ((RectTransform)shop.Find("Goods/scoll3/content")).anchoredPosition.x);

        // Back hides the shop rather than destroying it, and the main menu becomes the current
        // menu again.
        Host.Execute("click BackBtn");
        Assert.False(shop.gameObject.activeSelf);
        Assert.Same(MainFunc.m_mainMenu, MainFunc.m_currentMenu);
    }

    [Fact]
    public void BuyingAGoodTakesItsPriceGrantsItAndSortsItLastElseOffersHelp()
    {
        Fresh(gold: 100);
        Host.Execute("open ui/ShopPanel");
        string firstWeaponBuy = "click ShopPanel/Goods/scoll3/content/GoodModel(Clone)/buy";
        Host.Execute(firstWeaponBuy); // the AWP needs its gold first
        // With 100 gold the buy shows this dialog and charges nothing.
        Assert.Equal("请通过新手引导获得", Txt("DialogBoard(Clone)/CurUi/PanelBg/shopSuccess/buySuccessText"));
        PlayerPrefs.SetInt("Gold", 30000);
        Host.Execute(firstWeaponBuy);
        // 30000 gold less the AWP's price leaves 10000, so the AWP costs 20000.
        Assert.Equal(10000, Gold);
        Assert.False(WeaponDataManager.instance.IsNoHaveGunById(1103));
        Assert.NotNull(Find("SuccessBuyBoard(Clone)"));
        // Once bought, the AWP moves from index 0 to the last of the three weapon cards, so the
        // same click path now reaches 黄金AK47.
        Transform awp = Entry("ShopPanel", 3, 2);
        Assert.Equal("AWP", Field(awp, "goodName"));
        Assert.Equal("已拥有", Field(awp, "haveImg/haveText"));
        Assert.False(awp.Find("buy").GetComponent<Button>().interactable);

        // 黄金AK47 (800 diamonds) with none: the diamond pack for up to 1875 opens, nothing is taken.
        Host.Execute(firstWeaponBuy);
        Assert.Equal("diamond3", Picture());
        Assert.False(BuyManager.GetInstance().IsHavedByKindId(Kind.e_YellowAK46));
        ClosePack();
        // The fourth tab's first buy button opens the item pack here.
        Host.Execute("click ShopPanel/Goods/scoll4/content/GoodModel(Clone)/buy");
        Assert.Equal("道具礼包", Title());
        ClosePack();
    }

    [Fact]
    public void EntriesShowVipPricesStarsBonusesDoubleBadgeAndNotForSale()
    {
        Fresh();
        PlayerPrefs.SetInt("IsBuyVip", 1);
        Host.Execute("open ui/ShopPanel");
        Transform ak = Entry("ShopPanel", 3, 1);
        // 640 is 800 less 20%, which matches the discount label.
        Assert.Equal("640", Field(ak, "vipmoneyNum"));
        Assert.Equal("优惠20%", Field(ak, "discount/discountText"));
        Assert.True(ak.Find("moneyNum/Image").gameObject.activeSelf);
        // Each card has six star children, and three of them are active for this gun.
        Assert.Equal(3, Enumerable.Range(1, 6).Count(i => ak.Find("starPanel/z_star" + i).gameObject.activeSelf));

        Transform video = Entry("ShopPanel", 2, 0), pack = Entry("ShopPanel", 2, 1);
        Assert.Equal("视频奖励", Field(video, "moneyNum"));
        Assert.True(video.Find("buy/FreeText").gameObject.activeSelf);
        Assert.False(video.Find("songboard").gameObject.activeSelf);
        // Bonus text appears only on priced entries; the video entry hides its songboard.
        Assert.Equal("赠 100", Field(pack, "songboard/songnum"));
        Assert.True(pack.Find("double").gameObject.activeSelf);
        // The video entry redrawn with a priced good shows its buy text again.
        video.GetComponent<GoodModel>().CreateGood(pack.GetComponent<GoodModel>().m_goodInfo);
        Assert.True(video.Find("buy/text").gameObject.activeSelf);
        Assert.False(video.Find("buy/FreeText").gameObject.activeSelf);

        // The fourth tab's last card is not for sale, so its buy button is hidden.
        Transform soon = Entry("ShopPanel", 4, 3);
        Assert.Equal("即将开放", Field(soon, "nosellText"));
        Assert.False(soon.Find("buy").gameObject.activeSelf);
    }

    [Fact]
    public void GiftPackBoughtWithDiamondsTakesTheVipPriceAndGrantsIt()
    {
        Fresh(diamonds: 150);
        PlayerPrefs.SetInt("IsBuyVip", 1);
        // Showing the pack sets timeScale to 0; buying it closes the pack and restores 1.
        PopUiManager.GetInstance().ShowPopUI(Pop.e_Item);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("道具礼包", Title());
        // Inactive grid cells stay in the grid, so only the active ones are read.
        Assert.Equal(new[] { "x3000", "x2" }, Find("PresentModel(Clone)/CurUi/GiftBoard/Grid").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => Field(t, "Num")));
        Host.Execute("click PresentModel(Clone)/CurUi/GiftBoard/BuyButton");
        // 150 minus the 30 left over means the pack costs a VIP 120 diamonds.
        Assert.Equal(30, Diamonds);
        Assert.Equal(3000, Gold);
        Assert.Equal(2, ItemManager.instance.GetItemCount(901));
        Assert.Null(Find("PresentModel(Clone)"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void OffersFollowTheirRules()
    {
        Fresh(diamonds: 100);
        PopUiManager pm = PopUiManager.GetInstance();
        pm.ShowPopUI(Pop.e_Item);
        // Without VIP, 100 diamonds are not enough: nothing is taken and the diamond3 pack opens
        // instead.
        Host.Execute("click PresentModel(Clone)/CurUi/GiftBoard/BuyButton");
        Assert.Equal(100, Diamonds);
        Assert.Equal("diamond3", Picture());
        Host.Execute("click PresentModel(Clone)/CurUi/PreBoard/CloseButton");
        Assert.Null(Find("PresentModel(Clone)"));
        // 1876 is one above the 1875 that the diamond3 pack covers, so the next pack, diamond4,
        // opens.
        pm.ShowDiamondGift(1876);
        Assert.Equal("diamond4", Picture());
        ClosePack();

        // The top bar's gold button: a real-money pack; billing answers unpaid, so it stays until BUYSTATE.
        Host.Execute("load MenuScene");
        Host.Execute("click BuyGold");
        Assert.Equal("gold2", Picture());
        Host.Execute("click PresentModel(Clone)/CurUi/PreBoard/BuyButton");
        Host.Execute("frames 2");
        // Billing answers unpaid, so no gold arrives.
        Assert.Equal(0, Gold);
        vp_GlobalEvent.Send(EventName.BUYSTATE);
        Assert.NotNull(Find("PresentModel(Clone)"));
        // BUYSTATE does not close the pack in the same frame; the pack is gone only after one more
        // frame.
        Host.Execute("frames 1");
        Assert.Null(Find("PresentModel(Clone)"));

        pm.ShowPopUI(Pop.e_NewBie);
        Assert.Equal("新手礼包", Title());
        ClosePack();
        // Once Bought_27 is set, the newbie pack is not shown again.
        PlayerPrefs.SetInt("Bought_27", 1);
        pm.ShowPopUI(Pop.e_NewBie);
        Assert.Null(Find("PresentModel(Clone)"));

        var titles = new List<string>();
        for (int i = 0; i < 2; i++) { pm.ShowPopUI(Pop.e_AntitankProAndItem); titles.Add(Title()); ClosePack(); }
        // The two calls may show the packs in either order; sorting puts 道具礼包 last, so the check
        // holds either way.
        Assert.Equal(new[] { "手雷专家礼包", "道具礼包" }, titles.OrderBy(t => t == "道具礼包"));

        // Once a day (once the guide has unlocked it): the VIP pack, or for VIPs the big diamond pack.
        foreach (bool vip in new[] { true, false })
        {
            // A fresh start for each case clears the once-a-day record left by the case before.
            Fresh();
            PlayerPrefs.SetInt("GuideCurrentID", 7);
            PlayerPrefs.SetInt("Bought_29", vip ? 1 : 0);
            pm.ShowVIPPresentOrDiamondByAuto();
            // A VIP sees the diamond2 pack, told apart by its picture; anyone else sees the VIP
            // pack, told apart by its title.
            Assert.Equal(vip ? "diamond2" : "VIP礼包", vip ? Picture() : Title());
            ClosePack();
            // A second call on the same day shows nothing.
            pm.ShowVIPPresentOrDiamondByAuto();
            Assert.Null(Find("PresentModel(Clone)"));
        }
    }

    [Fact]
    public void SmallPacksPlayAVideoBigOnesWaitForBillingWhichOnlyACallbackCompletes()
    {
        Fresh();
        var paid = new List<(Kind, EN_PAYSTATE)>();
        vp_GlobalEvent<Kind, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, (k, s) => paid.Add((k, s)));
        int[] states = Count(EventName.BUYSTATE);
        Host.Execute("open ui/ShopPanel");
        // This small gold pack pays through a video, and its 2000 gold arrives one frame later
        // with one BUYSTATE.
        Host.Execute("click ShopPanel/Goods/scoll1/content/GoodModel(Clone)/buy");
        Assert.Equal(0, Gold);
        Host.Execute("frames 1");
        Assert.Equal(2000, Gold);
        Assert.Equal(1, states[0]);
        Assert.Equal((Kind.e_SmallGold, EN_PAYSTATE.e_success), paid.Single());

        SdkManager sdk = SdkManager.GetInstance();
        // diamond_3 waits for billing: three frames pass and no diamonds arrive until the
        // callback.
        sdk.Buy("diamond_3");
        Host.Execute("frames 3");
        Assert.Equal(0, Diamonds);
        sdk.BuyCallBack("diamond_3", "1", "30", "sms", "");
        Assert.Equal(660, Diamonds); // the first diamond purchase gives double
        // A second success adds a single 330, giving 660 + 330 = 990; a result code of "0" adds
        // nothing and reports e_failed.
        sdk.BuyCallBack("diamond_3", "1", "30", "sms", "");
        sdk.BuyCallBack("diamond_3", "0", "30", "sms", "");
        Assert.Equal(990, Diamonds);
        Assert.Equal(EN_PAYSTATE.e_failed, paid.Last().Item2);
        // weapon_max reports success at once, with no callback.
        sdk.Buy("weapon_max");
        Assert.Equal((Kind.e_WEAPONALLMAX, EN_PAYSTATE.e_success), paid.Last());
    }

    [Fact]
    public void ReviveWindowCountsDownInRealTimeThenReportsTheFailOnce()
    {
        Fresh();
        int[] fails = Count(EventName.POPFAILBOARD);
        PopUiManager.GetInstance().ShowPopUI(Pop.e_ReBorn);
        Assert.Equal(0f, Time.timeScale);
        // timeScale is 0 here, yet the clock still runs down; after these frames one second is
        // left and no fail has been sent.
        Host.Execute("frames 39 1");
        Assert.Equal("0 0 : 0 1", Txt(Panel + "rebornClock/clockTime"));
        Assert.Equal(0, fails[0]);
        // Five more frames close the window, send POPFAILBOARD exactly once and restore timeScale
        // to 1.
        Host.Execute("frames 5 1");
        Assert.Null(Find("ReBornPresent(Clone)"));
        Assert.Equal(1, fails[0]);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RevivingWithDiamondsTakesThemHidesTheMaskAndRevives()
    {
        Fresh(diamonds: 100);
        // With the first revive marked as used, the window offers the full 100-diamond revive.
        PlayerPrefs.SetInt("GameFirstReBorn", 1);
        // A mask named E_commom under a BattleUIManager object, which the diamond revive hides.
        GameObject mask = new GameObject("E_commom");
        mask.transform.SetParent(new GameObject("BattleUI").AddComponent<BattleUIManager>().transform);
        int[] revived = Count(EventName.RESURGENCE);
        PopUiManager.GetInstance().ShowPopUI(Pop.e_ReBorn);
        Host.Execute("frames 1");
        Assert.Equal("100钻石复活一次，额外赠送二个医疗包", Txt(Panel + "curebag/TextIntro"));
        Assert.True(mask.activeSelf);
        // The revive costs exactly 100, leaving 0, and gives two of item 902.
        Host.Execute("click " + Panel + "ButtonReborn");
        Assert.Equal(0, Diamonds);
        Assert.False(mask.activeSelf);
        Host.Execute("frames 1");
        Assert.Null(Find("ReBornPresent(Clone)"));
        Assert.Equal(1, revived[0]);
        Assert.Equal(2, ItemManager.instance.GetItemCount(902));
    }

    [Fact]
    public void FirstReviveTappedTwiceIsBoughtOnce()
    {
        Fresh(diamonds: 30);
        PopUiManager.GetInstance().ShowPopUI(Pop.e_ReBorn);
        Host.Execute("frames 1");
        Host.Execute("click " + Panel + "ButtonFirstReborn");
        // The second tap charges nothing more: 30 minus a single 10 leaves 20.
        Host.Execute("click " + Panel + "ButtonFirstReborn");
        Assert.Equal(20, Diamonds);
    }

    [Fact]
    public void FirstReviveCostsTenFreezesWithoutThemAndVideoOrGivingUpEndIt()
    {
        Fresh(diamonds: 5);
        int[] revived = Count(EventName.RESURGENCE), endless = Count(EventName.ENDLESS_BOARD);
        PopUiManager.GetInstance().ShowPopUI(Pop.e_ReBorn);
        Host.Execute("frames 1 1");
        // While the first revive is unused, the full revive button does not exist.
        Assert.Null(Find(Panel + "ButtonReborn"));
        // 5 diamonds are fewer than the 10 needed, so the diamond3 pack opens and nothing is
        // taken.
        Host.Execute("click " + Panel + "ButtonFirstReborn");
        Assert.Equal(5, Diamonds);
        Assert.Equal("diamond3", Picture());
        Host.Execute("frames 10 1");
        // While the pack is open the clock stands at 39; after BUYSTATE closes the pack, it moves
        // on to 38.
        Assert.Equal("0 0 :  39", Txt(Panel + "rebornClock/clockTime"));
        vp_GlobalEvent.Send(EventName.BUYSTATE);
        Host.Execute("frames 1 1");
        Assert.Equal("0 0 :  38", Txt(Panel + "rebornClock/clockTime"));
        Assert.Null(Find("PresentModel(Clone)"));

        // The video revive costs no diamonds and marks the first revive as used.
        Host.Execute("click " + Panel + "ButtonVideo");
        Host.Execute("frames 2");
        Assert.Equal(1, revived[0]);
        Assert.Equal(5, Diamonds);
        Assert.Equal(1, PlayerPrefs.GetInt("GameFirstReBorn"));

        // In Infinite mode, giving up raises ENDLESS_BOARD and ends the game; finally restores
        // Adventure so later tests do not inherit the mode.
        GlobalData.SetModeType(EN_MODETYPE.E_Infinite);
        try
        {
            PopUiManager.GetInstance().ShowPopUI(Pop.e_ReBorn);
            Host.Execute("frames 1");
            Host.Execute("click " + Panel + "ButtonGiveUp");
            Assert.Null(Find("ReBornPresent(Clone)"));
            Assert.Equal(1, endless[0]);
            Assert.True(PlayerDataManager.GetInstance().m_IsGameOver);
        }
        finally
        {
            GlobalData.SetModeType(EN_MODETYPE.E_Adventure);
        }
    }

    [Fact]
    public void BoardsOpenAndTheirCloseButtonsRemoveThem()
    {
        Fresh();
        // Two pop-up types share the AvatarBombBuyBoard layout.
        foreach (var (type, name) in new[] { (Pop.e_SuccessBuyBoard, "SuccessBuyBoard"), (Pop.e_FailBuyBoard, "FailBuyBoard"),
            (Pop.e_NetError, "NetErrorBoard"), (Pop.e_BuybulletBoard, "BulletclipBuyBoard"), (Pop.e_BuyAvatarBombBoard, "AvatarBombBuyBoard"),
            (Pop.e_BuyCommomBoard, "AvatarBombBuyBoard"), (Pop.e_FirstBuyDiamond, "FirstBuyDiamond") })
        {
            bool success = type == Pop.e_SuccessBuyBoard;
            // Only the success board gets false as the second argument, and only its close button
            // sits under PanelBg.
            PopUiManager.GetInstance().ShowPopUI(type, !success);
            Host.Execute("click " + name + "(Clone)/CurUi/" + (success ? "PanelBg/" : "") + "CloseButton");
            Assert.Null(Find(name + "(Clone)"));
            Assert.Equal(1f, Time.timeScale);
        }
        // The custom dialog reuses the DialogBoard layout and shows the given text.
        PopUiManager.GetInstance().ShowPresentPopUI(Pop.e_CustomDialog, "领取成功");
        Assert.Equal("领取成功", Txt("DialogBoard(Clone)/CurUi/PanelBg/shopSuccess/buySuccessText"));
        Host.Execute("click DialogBoard(Clone)/CurUi/PanelBg/CloseButton");
        Assert.Null(Find("DialogBoard(Clone)"));
    }

    [Fact]
    public void IconsComeFromFixedIdsAndTheItemsTableAndAMissingOneIsNull()
    {
        Fresh();
        IconManager icons = IconManager.Instance;
        // Some ids map to fixed sprites, while 901 is found in the items table as item_901.
        Assert.Equal(new[] { "z_zuanshi", "z_jingbi", "icon_tl", "luckBag", "item_901" },
            new[] { 8888, 9999, 7777, 1234, 901 }.Select(id => icons.GetSpriteOfItemByItemId(id).name));
        // The board sprite depends on both type and id: item 2001 gets blue, item 901 gets normal,
        // and the gold type gets normal even with id 2001.
        Assert.Equal("contianer_bag_blue", icons.GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType.ObjectItem, 2001).name);
        Assert.Equal("contianer_bag_normal", icons.GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType.ObjectItem, 901).name);
        Assert.Equal("contianer_bag_normal", icons.GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType.ObjectGold, 2001).name);
        // An unknown id gives null rather than throwing.
        Assert.Null(icons.GetSpriteOfItemByItemId(12345));
    }

    [Fact]
    public void DiamondBuyBeforeALevelIsChosenAndPaymentsGoToAnalytics()
    {
        Fresh(diamonds: 1000);
        GlobalData.m_nextScene = null; // in the menu, before a level is chosen
        // With no level chosen the diamond buy still succeeds: 1000 - 800 = 200.
        Assert.True(BuyManager.GetInstance().ShopBuy(Kind.e_YellowAK46, GameDefine.EN_UnitType.UnitDiamond, 800, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP));
        Assert.Equal(200, Diamonds);
        // Clearing the recorded calls lets Single see only the callback's report.
        ZennebexDataAnalyse.Calls.Clear();
        SdkManager.GetInstance().BuyCallBack("diamond_2", "0", "6", "sms", "E1");
        // The record reorders the callback's arguments as first, third, second, fifth, fourth, and
        // a result code of "0" is still reported.
        Assert.Equal("pay(diamond_2, 6, 0, E1, sms)", ZennebexDataAnalyse.Calls.Single());
    }
}
