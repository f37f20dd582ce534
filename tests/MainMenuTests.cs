/*
 * These tests drive the menu scene in-process through Host commands ("load", "frames", "click",
 * "send") and then check the objects, texts and sprites under the MenuMain root, as well as the
 * values written to PlayerPrefs. Each test begins with NewGame, which clears the engine, the save
 * and the static flags that the menu reads. Menu then loads the scene in adventure mode and runs
 * one frame. The helpers M, Text and Sprite resolve paths under MenuMain, so they also reach
 * inactive objects. Pack opens and closes one gift pack, so each tap starts with no pack on
 * screen.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu: panels and the back button, settings and help, player detail, gift buttons, red dots,
/// online rewards and the chapter star box.
/// </summary>
public class MainMenuTests
{
    /// <summary>
    /// The order matters: the reset and DeleteAll come before the save entries are written, since a
    /// later DeleteAll would wipe them. The static GlobalData fields outlive a scene load, so they
    /// are reset here. With m_firstLogin false, the first-login path only runs in the test that
    /// sets it.
    /// </summary>
    static void NewGame(params (string key, int value)[] save)
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in save) PlayerPrefs.SetInt(key, value);
        GlobalData.m_firstLogin = false;
        GlobalData.m_isNewPlayer = false;
        MainUiControl.m_elapsedTime = 0;
        GlobalData.levelNum = 0;
    }

    /// <summary>
    /// The mode is set before the load so the scene starts in adventure mode. The single frame lets
    /// the start code run before any assertion.
    /// </summary>
    static void Menu()
    {
        GlobalData.SetModeType(EN_MODETYPE.E_Adventure);
        Host.Execute("load MenuScene");
        Host.Execute("frames 1");
    }

    // An object under the menu's root, active or not.
    static GameObject M(string path) => GameObject.Find("MenuMain").transform.Find(path).gameObject;
    static string Text(string path) => M(path).GetComponent<Text>().text;
    /// <summary>
    /// Compares by sprite name, so a missing sprite throws here instead of comparing null.
    /// </summary>
    static string Sprite(string path) => M(path).GetComponent<Image>().sprite.name;

    // Taps a gift button: the title of the pack it opens (null: none), which is then closed. Every reward has its icon.
    static string Pack(string button)
    {
        Host.Execute("click " + button);
        GameObject pack = GameObject.Find("PresentModel(Clone)");
        if (pack == null) return null;
        Assert.All(pack.GetComponentsInChildren<AwardItem>(), a => Assert.NotNull(a.transform.Find("Icon").GetComponent<Image>().sprite));
        string title = pack.transform.Find("CurUi/GiftBoard/TitleText").GetComponent<Text>().text;
        PopUiManager.GetInstance().RemovePopUI(pack);
        return title;
    }

    [Fact]
    public void PanelsAreMadeOnceAndTheBackButtonReturns()
    {
        NewGame();
        Menu();
        MainSceneControl c = MainSceneControl.Instance;
        // Calling each factory twice must return the same object, which proves a panel is made
        // once and then reused. Each panel's canvas must also render with the scene's main camera.
        foreach (Func<GameObject> make in new Func<GameObject>[] { c.InstantiateMission, c.InstantiateRank, c.InstantiateItem, c.InstantiateRole, c.InstantiateLevel })
        {
            GameObject panel = make();
            Assert.Same(panel, make());
            Assert.Same(c.MainCamera, panel.GetComponent<Canvas>().worldCamera);
        }
        MainFunc.gotoShop(GameDefine.EN_GoodType.GoodWeapen);
        Assert.Same(c.InstantiateShop(), MainFunc.m_currentMenu);
        Assert.False(M("MainMenu").activeSelf);
        // On a panel the back button sends MAINMENUBACK: the shop goes back to the main menu.
        Host.Execute("click BackBtn");
        Assert.Same(MainFunc.m_mainMenu, MainFunc.m_currentMenu);
        Assert.True(M("MainMenu").activeSelf);
        Assert.False(c.InstantiateShop().activeSelf);
        // On the main menu it sends MAINMENUBACKFROMMAIN: settings open.
        Host.Execute("click BackBtn");
        Assert.True(M("MainMenu/SettingPanel").activeSelf);
        // Moving from the weapon panel to the equip panel hides the weapon panel. back() then
        // returns straight to the main menu and turns off the back button's effect.
        MainFunc.gotoWeapon(1, 2);
        Assert.Same(c.InstantiateWeapon(), MainFunc.m_currentMenu);
        MainFunc.gotoEquip();
        Assert.Same(c.InstantiateEquip(), MainFunc.m_currentMenu);
        Assert.False(c.InstantiateWeapon().activeSelf);
        MainFunc.back();
        Assert.True(M("MainMenu").activeSelf);
        Assert.False(M("BackBtn/effectMainButton").activeSelf);
    }

    // After a battle each exit flag opens its panel on the menu's start, once.
    [Fact]
    public void ExitFlagsOpenTheirPanelOnce()
    {
        // Each of the three flags is tested on a fresh game. The last Menu() has no NewGame before
        // it, so it reloads with whatever flags remain; landing on the main menu proves that every
        // flag was cleared when it was used.
        NewGame();
        GlobalData.m_exitToWeapon = true;
        Menu();
        Assert.Same(MainSceneControl.Instance.InstantiateWeapon(), MainFunc.m_currentMenu);
        Assert.False(GlobalData.m_exitToWeapon);
        NewGame();
        GlobalData.m_exitToEquip = true;
        Menu();
        Assert.Same(MainSceneControl.Instance.InstantiateEquip(), MainFunc.m_currentMenu);
        NewGame();
        GlobalData.m_exitToShop = true;
        Menu();
        Assert.Same(MainSceneControl.Instance.InstantiateShop(), MainFunc.m_currentMenu);
        Assert.False(GlobalData.m_exitToEquip || GlobalData.m_exitToShop);
        Menu();
        Assert.Same(MainFunc.m_mainMenu, MainFunc.m_currentMenu);
    }

    [Fact]
    public void SettingsHelpCdKeyAndSdkLinks()
    {
        NewGame();
        Menu();
        Host.Execute("click SettingButton");
        Assert.True(M("MainMenu/SettingPanel").activeSelf);
        Host.Execute("click HelpButton");
        Assert.True(M("MainMenu/HelpPanel").activeSelf);
        Assert.False(M("MainMenu/SettingPanel").activeSelf);
        Host.Execute("click MenuMain/MainMenu/HelpPanel/BackButton");
        Assert.False(M("MainMenu/HelpPanel").activeSelf);
        Assert.True(M("MainMenu/SettingPanel").activeSelf);
        // The three links only write to the console in this build, so Console.Out is captured. It
        // is restored in finally so that a failed click cannot leave later tests writing into this
        // StringWriter.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Host.Execute("click RateButton");
            Host.Execute("click MenuButton");
            Host.Execute("click moreGame");
        }
        finally
        {
            Console.SetOut(console);
        }
        // "openReteGame" is matched exactly as the code prints it.
        Assert.Contains("openReteGame", output.ToString());
        Assert.Contains("openGameMenu", output.ToString());
        Assert.Contains("openMoreGames", output.ToString());
        Host.Execute("click MenuMain/MainMenu/SettingPanel/CloseButton");
        Assert.False(M("MainMenu/SettingPanel").activeSelf);
        Host.Execute("click SettingButton");
        // Opening the CD-key board from settings also closes the settings panel.
        Host.Execute("click CdKeyButton");
        Assert.NotNull(GameObject.Find("CdKeyBoard(Clone)"));
        Assert.False(M("MainMenu/SettingPanel").activeSelf);
    }

    [Fact]
    public void PlayerDetailShowsThePlayerAndGoesBack()
    {
        // Level 3 with 120 experience is expected to show "Lv.3" and "120/350", along with the
        // level's hp, defense and speed.
        NewGame(("PlayerLevel", 3), ("PlayerExp", 120));
        Menu();
        // The bottom panel's position is recorded before the detail view moves it. The last
        // assertion uses it to check that the reset restores the exact spot.
        Vector3 bottom = ((RectTransform)M("MainMenu/PanelBtm").transform).anchoredPosition3D;
        Host.Execute("click PlayerDetailButton");
        Assert.False(M("MainMenu/PanelInfo").activeSelf);
        // The info panel appears only after a delay. Right after the click it is still hidden, and
        // 12 frames are enough for it to show.
        Host.Execute("frames 12");
        Assert.True(M("MainMenu/PanelInfo").activeSelf);
        Assert.Equal(new[] { "Lv.3", "120/350", "140", "14", "5.2" }, Array.ConvertAll(new[] { "Level", "Exp", "Hp", "Defense", "Speed" }, n => Text("MainMenu/PanelInfo/" + n + "Text")));
        Assert.False(M("MainMenu/PanelBtm").activeSelf);
        Assert.False(M("MainMenu/PlayerDetailButton").activeSelf);
        Assert.Equal("btn_back_detail", Sprite("BackBtn"));
        Host.Execute("click BackBtn");
        Assert.False(M("MainMenu/PanelInfo").activeSelf);
        Assert.True(M("MainMenu/PanelBtm").activeSelf);
        Assert.Equal("btn_back", Sprite("BackBtn"));
        // CHANGEBUTTONTOBACK 1 puts everything back at once.
        Host.Execute("click PlayerDetailButton");
        Host.Execute("frames 12");
        Host.Execute("send CHANGEBUTTONTOBACK 1");
        Assert.False(M("MainMenu/PanelInfo").activeSelf);
        Assert.True(M("MainMenu/PlayerDetailButton").activeSelf);
        Assert.Equal(bottom, ((RectTransform)M("MainMenu/PanelBtm").transform).anchoredPosition3D);
    }

    [Fact]
    public void GiftButtonsOpenTheFirstPacksNotBought()
    {
        // The save key is built from the enum's int value, so it marks the newbie pack as bought.
        // Present0 and Present1 then open the next two packs, and Present2 has no pack left to
        // open.
        NewGame(("Bought_" + (int)BuyManager.EN_KindType.e_NewBiePre, 1));
        Menu();
        Assert.Equal("突击枪神礼包", Pack("Present0"));
        Assert.Equal("终极枪神礼包", Pack("Present1"));
        Assert.Null(Pack("Present2"));
        Assert.Equal("VIP礼包", Pack("VipButton"));
        Assert.Equal("超值大礼包", Pack("CheapGiftButton"));
    }

    // VIP owners get weapon 1102 and the VIP flag; on the first login a returning player gets the enterPush
    // point and the notice clears the flag after half a second.
    [Fact]
    public void MenuStartGrantsVipAndRunsTheFirstLogin()
    {
        // Buying the VIP pack before the menu starts is enough for the start code to grant the
        // gun. VipButton then opens nothing, because the pack is already owned.
        NewGame(("Bought_" + (int)BuyManager.EN_KindType.e_VIPPre, 1));
        GlobalData.m_firstLogin = true;
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_SHOP;
        Menu();
        Assert.False(WeaponDataManager.instance.IsNoHaveGunById(1102));
        Assert.True(VipManage.GetInstance().GetIsBuyVip());
        Assert.Null(Pack("VipButton"));
        Assert.Equal(DataReportManager.EN_ITEMSOURCE.ITEM_enterPush, DataReportManager.instance.POP_PLACE);
        // After 13 frames the flag is still set, and after 15 it is clear, so the clear falls
        // between the two.
        Host.Execute("frames 13");
        Assert.True(GlobalData.m_firstLogin);
        Host.Execute("frames 2");
        Assert.False(GlobalData.m_firstLogin);
        NewGame();
        // A first login by a new player leaves the POP_PLACE set by the test unchanged and grants
        // no weapon.
        GlobalData.m_firstLogin = GlobalData.m_isNewPlayer = true;
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_SHOP;
        Menu();
        Assert.Equal(DataReportManager.EN_ITEMSOURCE.ITEM_SHOP, DataReportManager.instance.POP_PLACE);
        Assert.True(WeaponDataManager.instance.IsNoHaveGunById(1102));
    }

    [Fact]
    public void RedDotsFollowMissionsEquipAndWeapons()
    {
        // 1000 gold is enough for every upgrade, and MissionNotGet2 = 1 leaves an unclaimed
        // mission, so all three dots start on.
        NewGame(("Gold", 1000), ("MissionNotGet2", 1));
        Menu();
        string[] dots = { "MainMenu/PanelBtm/Imagefuc3/missionNewMess", "MainMenu/PanelBtm/Imagefuc2/equipRedState", "MainMenu/PanelBtm/Imagefuc1/weaponRedState" };
        Assert.Equal(new[] { true, true, true }, Array.ConvertAll(dots, d => M(d).activeSelf));
        // 400 gold upgrades equipment (300) but no weapon (500); the claimed mission leaves no dot.
        PlayerPrefs.SetInt("Gold", 400);
        PlayerPrefs.SetInt("MissionNotGet2", 0);
        // Writing PlayerPrefs directly does not redraw the menu; the dots change only on
        // PLAYERDATACHANGE.
        Host.Execute("send PLAYERDATACHANGE");
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(dots, d => M(d).activeSelf));
        // At 100 gold the equipment upgrade (300) is no longer affordable either, so its dot goes
        // off.
        PlayerPrefs.SetInt("Gold", 100);
        Host.Execute("send PLAYERDATACHANGE");
        Assert.False(M(dots[1]).activeSelf);
    }

    [Fact]
    public void OnlineRewardIsClaimedFromTheList()
    {
        NewGame();
        // 310 seconds of saved online time has already passed the first reward's 300, so after 30
        // frames the first reward shows as claimable with its tip.
        PlayerPrefs.SetFloat("OnlineTime", 310);
        Menu();
        Host.Execute("frames 30");
        Assert.True(M("MainMenu/PanelPresent/OnlineTimeButton/TipImg").activeSelf);
        Assert.Equal("可领取", Text("MainMenu/PanelPresent/OnlineTimeButton/Time/Text"));
        Host.Execute("click OnlineTimeButton");
        Host.Execute("frames 1");
        string list = "MainMenu/OnlineInfo/Grid/";
        Assert.Equal("x500", Text(list + "Item0/Grid/awardItem(Clone)/Num"));
        Assert.Equal(2, M(list + "Item2/Grid").transform.childCount);
        Assert.True(M(list + "Item0/UnGetButton").activeSelf);
        Assert.True(M(list + "Item1/WaitButton").activeSelf);
        // The pattern accepts any second in the 40s, so frame timing cannot make the countdown
        // text fail.
        Assert.Matches("04:4\\d", Text(list + "Item1/TimeText"));
        Assert.Equal("未开始", Text(list + "Item2/TimeText"));
        // Claiming item 0 (x500) must leave 600 gold both in the save and on the top bar, set
        // state GetOver, swap UnGetButton for GetButton, show the success dialog and clear the
        // tip. After that, the button counts down to the next reward.
        Host.Execute("click MenuMain/" + list + "Item0/UnGetButton");
        Assert.Equal(600, PlayerPrefs.GetInt("Gold"));
        Assert.Equal((int)SaveManager.OnlineState.GetOver, PlayerPrefs.GetInt("OnlineState0"));
        Assert.True(M(list + "Item0/GetButton").activeSelf);
        Assert.False(M(list + "Item0/UnGetButton").activeSelf);
        Assert.Equal("领取成功", GameObject.Find("DialogBoard(Clone)/CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text);
        Assert.Equal("600", GameObject.Find("Canvas/MainUiTop/PanelTop/TextGold").GetComponent<Text>().text);
        Assert.False(M("MainMenu/PanelPresent/OnlineTimeButton/TipImg").activeSelf);
        Host.Execute("frames 30");
        Assert.Matches("04:4\\d", Text("MainMenu/PanelPresent/OnlineTimeButton/Time/Text"));
    }

    // The countdown shows whole seconds (119.6 left is "01:59") and hides once every reward is claimed.
    [Fact]
    public void OnlineCountdownShowsWholeSecondsAndHides()
    {
        NewGame();
        PlayerPrefs.SetFloat("OnlineTime", 179.4f);
        Menu();
        Host.Execute("frames 29");
        // The InRange check pins the fraction of the time left. At about 119.6 seconds, truncation
        // gives "01:59" while rounding would give "02:00", so the check makes sure truncation is
        // what is really tested.
        float left = 300 - SaveManager.Instance.OnlineTime;
        Assert.InRange(left % 60, 59.5f, 59.7f);
        Assert.Equal("01:59", Text("MainMenu/PanelPresent/OnlineTimeButton/Time/Text"));
        // With all five states set to GetOver, the next 30 frames hide both the countdown and the
        // tip.
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("OnlineState" + i, (int)SaveManager.OnlineState.GetOver);
        Host.Execute("frames 30");
        Assert.False(M("MainMenu/PanelPresent/OnlineTimeButton/Time").activeSelf);
        Assert.False(M("MainMenu/PanelPresent/OnlineTimeButton/TipImg").activeSelf);
    }

    /// <summary>
    /// Spreads the stars over the chapter's five levels, at most 3 each, using keys
    /// LevelStar_0_((chapter-1)*5+i). For chapter 1 with 14 stars, the values are min(3, 14-0)=3,
    /// then 3, 3, 3, and finally min(3, 14-12)=2, for 14 in total. Chapter 2 uses keys 5 to 9.
    /// </summary>
    static void Stars(int chapter, int stars)
    {
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("LevelStar_0_" + ((chapter - 1) * 5 + i), Math.Min(3, Math.Max(0, stars - 3 * i)));
    }

    [Fact]
    public void ChapterStarBoxIsClaimedOnce()
    {
        NewGame();
        Stars(1, 15);
        Menu();
        Assert.Equal("15/15", Text("StarAward/StarBox/StarCount"));
        Assert.Equal("box_close", Sprite("StarAward/StarBox/AwardImage"));
        Host.Execute("click StarBox");
        Assert.Equal("X50", Text("StarAward/StarAwardPg/StarAwardPg/Diamond/count"));
        Host.Execute("click BeReceive");
        Assert.Equal(50, PlayerDataManager.GetInstance().Diamonds);
        Assert.Equal(2, SaveManager.Instance.GetChapterDiamondFlag(1));
        Assert.Equal("box_open", Sprite("StarAward/StarBox/AwardImage"));
        Assert.False(M("StarAward/StarBox/Box/ef_baoxiang_texiao").activeSelf);
        Host.Execute("click MenuMain/StarAward/StarAwardPg/StarAwardPg/CloseButton");
        // Choosing level 1 and reopening the box shows the already-received state. A second
        // BeReceive click leaves the diamonds at 50.
        Host.Execute("click Level1");
        Host.Execute("click StarBox");
        Assert.True(M("StarAward/StarAwardPg/StarAwardPg/BtnStatus/AlReadyReceive").activeSelf);
        Assert.False(M("StarAward/StarAwardPg/StarAwardPg/BtnStatus/BeReceive").activeSelf);
        Host.Execute("click BeReceive");
        Assert.Equal(50, PlayerDataManager.GetInstance().Diamonds);
    }

    // Below 15 stars the box is hidden and not claimable; it comes back for a full chapter.
    [Fact]
    public void ChapterBelowFifteenStarsIsNotClaimable()
    {
        NewGame();
        Stars(1, 14);
        Stars(2, 15);
        Menu();
        // CURCHAPTER selects the chapter the box shows. Chapter 1 has only 14 stars, so the box
        // image is hidden and the flag stays 0.
        Host.Execute("send CURCHAPTER 1");
        Assert.Equal("14/15", Text("StarAward/StarBox/StarCount"));
        Assert.False(M("StarAward/StarBox/AwardImage").activeSelf);
        Assert.Equal(0, SaveManager.Instance.GetChapterDiamondFlag(1));
        Host.Execute("click StarBox");
        Assert.True(M("StarAward/StarAwardPg/StarAwardPg/BtnStatus/NotAchieveBtn").activeSelf);
        Assert.False(M("StarAward/StarAwardPg/StarAwardPg/BtnStatus/BeReceive").activeSelf);
        Host.Execute("send CURCHAPTER 2");
        Assert.True(M("StarAward/StarBox/AwardImage").activeSelf);
        Assert.Equal(1, SaveManager.Instance.GetChapterDiamondFlag(2));
    }
}
