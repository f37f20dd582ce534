/*
 * These tests cover the menu's start through Host in-process: the top bar and energy recovery,
 * choosing a level and starting it, the loading scene, and the level-up popup. Other tests call
 * the GlobalData level-name and page rules and the Tools number formatting directly. One test
 * instead runs the built player as a separate process twice over standard input, to check that the
 * save carries across runs. NewGame resets the engine and prefs, writes the given save entries and
 * sets adventure mode. Obj resolves a path even when its last object is inactive.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu's start: the top bar, choosing and starting a level, the loading screen, the level-up popup,
/// and the level-name rules they rest on.
/// </summary>
public class MenuStartTests
{
    const string Top = "Canvas/MainUiTop/PanelTop/";
    const string Start = "Canvas/LevelPanel/StartButton";

    static void NewGame(params (string key, int value)[] save)
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in save) PlayerPrefs.SetInt(key, value);
        GlobalData.SetModeType(EN_MODETYPE.E_Adventure);
        GlobalData.m_isfinishLevel = false;
    }

    static GameObject Obj(string path)
    {
        // Inactive objects through their active parent.
        int cut = path.LastIndexOf('/');
        // GameObject.Find does not find inactive objects, so the parent path is looked up as well.
        // For "Canvas/.../Energy/timeText", an inactive timeText is reached as a child of Energy.
        // This only reaches one level down, the parent must be active, and the result is null if
        // neither lookup finds anything.
        GameObject g = GameObject.Find(path), up = cut < 0 ? null : GameObject.Find(path.Substring(0, cut));
        return g != null || up == null ? g : up.transform.Find(path.Substring(cut + 1))?.gameObject;
    }

    static string Text(string path) => Obj(path).GetComponent<Text>().text;

    static void Menu()
    {
        Host.Execute("load MenuScene");
        Host.Execute("frames 1");
    }

    [Fact]
    public void TopBarShowsTheSaveAndRecoversEnergy()
    {
        NewGame(("Energy", 30), ("PlayerLevel", 2), ("PlayerExp", 50), ("Gold", 500), ("Diamond", 20));
        Menu();
        Assert.Equal("30 / 32", Text(Top + "Energy/TextVit"));
        Assert.Equal("500", Text(Top + "TextGold"));
        Assert.Equal("20", Text(Top + "TextDiamond"));
        Assert.Equal("2", Text(Top + "TextLvl"));
        // Level 2 with 50 experience is expected to fill a quarter of the bar, while 30 of 32
        // energy starts the 5:00 countdown.
        Assert.Equal(0.25f, Obj(Top + "ImagePlayerExp").GetComponent<Image>().fillAmount);
        Assert.Equal("5:00", Text(Top + "Energy/timeText"));
        // The countdown shows the frame before's state; 300 s bring back a point; at the limit it hides, the bar full.
        Host.Execute("frames 15 10");
        Assert.Equal("2:40", Text(Top + "Energy/timeText"));
        Assert.InRange(Obj(Top + "Energy/timeSlider/Foreground").GetComponent<Image>().fillAmount, 0.46f, 0.47f);
        Host.Execute("frames 15 10");
        Assert.Equal("31 / 32", Text(Top + "Energy/TextVit"));
        Host.Execute("frames 30 10");
        Assert.Equal("32 / 32", Text(Top + "Energy/TextVit"));
        Assert.False(Obj(Top + "Energy/timeText").activeSelf);
        Assert.Equal(1f, Obj(Top + "Energy/timeSlider/Foreground").GetComponent<Image>().fillAmount);
        Assert.Equal(32, PlayerPrefs.GetInt("Energy"));
        // It redraws on PLAYERDATACHANGE.
        PlayerDataManager.GetInstance().GoldChange(200);
        Host.Execute("send PLAYERDATACHANGE");
        Assert.Equal("700", Text(Top + "TextGold"));
        Host.Execute("click " + Top + "Energy/BuyEnergy");
        Assert.Equal("作战行动力", Text("EnergyBuyBoard(Clone)/CurUi/TitleText"));
        Host.Execute("click EnergyBuyBoard(Clone)/CurUi/CloseButton");
        Assert.Null(Obj("EnergyBuyBoard(Clone)"));
        // Closing the buy board must leave the game running at normal speed.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LevelButtonChoosesTheLevelAndItsChapter()
    {
        NewGame(("LevelState_0_1", 1));
        Menu();
        var chapters = new List<int>();
        System.Action<int> got = chapters.Add;
        // The listener is removed right after the click, so it cannot receive events from later
        // tests. Exactly one CURCHAPTER event is expected, with chapter 1 for level 2.
        vp_GlobalEvent<int>.Register(EventName.CURCHAPTER, got);
        Host.Execute("click Canvas/LevelPanel/Level2");
        vp_GlobalEvent<int>.Unregister(EventName.CURCHAPTER, got);
        Assert.Equal(2, (int)GlobalData.levelNum);
        Assert.Equal("PlayScene_2", GlobalData.m_nextScene);
        Assert.Equal(new[] { 1 }, chapters);
        Assert.Equal("-5", Text(Start + "/Energy/Text"));
        // Level 1's cost is -1 in the table: hidden.
        Host.Execute("click Canvas/LevelPanel/Level1");
        Assert.False(Obj(Start + "/Energy").activeSelf);
    }

    [Fact]
    public void LevelStatesComeFromTheSave()
    {
        NewGame();
        ModeData m = SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure];
        // On a new save only level 1 is open (state 1). The values written through ModeData and
        // SaveModeData must survive EngineLoop.Reset, which reloads them from the save. The
        // infinite mode's states stay separate.
        Assert.Equal(new[] { 1, 0, 0 }, SaveManager.Instance.loadLevelStatus()[0..3]);
        m.LevelStates[0] = 2; m.LevelStates[1] = 1; m.LevelStars[0] = 3; m.LevelStars[5] = 2;
        SaveManager.Instance.SaveModeData();
        EngineLoop.Reset();
        m = SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure];
        Assert.Equal(new[] { 2, 1, 0 }, SaveManager.Instance.loadLevelStatus()[0..3]);
        Assert.Equal(3, m.GetPassLevelStars(1));
        Assert.Equal(2, m.GetPassLevelStars(2));
        Assert.Equal(2, SaveManager.Instance.GetMaxLevel());
        Assert.Equal(0, SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Infinite].LevelStates[1]);
    }

    // The game as a user runs it, twice: what the first run saved (online reward 101 claimed, level 1 cleared with
    // 3 stars) is what the next start shows.
    [Fact]
    public void TheNextStartShowsWhatTheLastRunSaved()
    {
        // Each Run is a fresh process, so only what was saved to storage carries over to the
        // second run. That run then shows the gold, the stars and the reward button, and starts
        // level loading.
        NewGame();
        Run("frames 70", "frames 10 30", "click OnlineTimeButton", "frames 1", "click MenuMain/MainMenu/OnlineInfo/Grid/Item0/UnGetButton",
            "open battleui/TextPop", "call TextPop TextPopEffect.ShowTextContent a", "frames 120");
        string shown = Run("frames 70", "show MainUiTop", "click Level2", "show StarCount", "click OnlineTimeButton", "frames 1",
            "show MenuMain/MainMenu/OnlineInfo/Grid/Item0/UnGetButton", "click StartButton");
        Assert.Contains("TextGold : Text \"600\"", shown);
        Assert.Contains("StarCount : Text \"3/15\"", shown);
        Assert.Contains("!UnGetButton : Button", shown);
        Assert.Contains("LoadLevel loading", shown);
    }

    static string Run(params string[] commands)
    {
        // The player runs from the tests' base directory with its standard input and output
        // redirected.
        var p = Process.Start(new ProcessStartInfo("dotnet", "Player.dll") { WorkingDirectory = System.AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true });
        // Commands are sent one per line and end with quit. Closing standard input then ends the
        // player's input.
        p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
        p.StandardInput.Close();
        // All output is read before WaitForExit, so a full output pipe cannot stall the child
        // while the test waits for it.
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output;
    }

    // On a new save only level 1 is open: a tap on level 2 chooses nothing, and start keeps level 1.
    [Fact]
    public void LockedLevelIsNotChosen()
    {
        NewGame(("Energy", 30));
        Menu();
        Host.Execute("click Canvas/LevelPanel/Level1");
        Host.Execute("click Canvas/LevelPanel/Level2");
        // Level 2 is still locked, so start plays level 1. Its cost is hidden, so the 30 energy
        // stays unspent.
        Host.Execute("click " + Start);
        Assert.Equal("loading", Application.loadedLevelName);
        Assert.Equal("PlayScene_1", GlobalData.m_nextScene);
        Assert.Equal(30, PlayerPrefs.GetInt("Energy"));
    }

    [Fact]
    public void StartSpendsTheShownEnergyAndLoads()
    {
        // With LevelState_0_1 = 2, level 2 is open; starting it spends 5 of 30 energy, leaving 25.
        NewGame(("Energy", 30), ("LevelState_0_1", 2));
        Menu();
        Host.Execute("click Canvas/LevelPanel/Level2");
        Host.Execute("click " + Start);
        Assert.Equal(25, PlayerPrefs.GetInt("Energy"));
        Assert.Equal("loading", Application.loadedLevelName);
        Assert.True(GlobalData.m_isfinishLevel);
        Assert.Equal(EN_MODETYPE.E_Adventure, GlobalData.CurModeType);
        Assert.Equal("PlayScene_2", GlobalData.m_nextScene);
    }

    [Fact]
    public void TooLittleEnergyOpensTheBuyBoardAndStays()
    {
        NewGame(("Energy", 4), ("LevelState_0_1", 1));
        Menu();
        Host.Execute("click Canvas/LevelPanel/Level2");
        Host.Execute("click " + Start);
        // The buy board needs a frame to appear. With 4 energy below the cost of 5, nothing is
        // spent, the scene stays and the finish flag is not set.
        Host.Execute("frames 1");
        Assert.Equal(4, PlayerPrefs.GetInt("Energy"));
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.False(GlobalData.m_isfinishLevel);
        Assert.Equal("行动力不足", Text("EnergyBuyBoard(Clone)/CurUi/TitleText"));
        // A hidden cost spends nothing and starts with no energy at all.
        NewGame(("Energy", 0));
        Menu();
        Host.Execute("click Canvas/LevelPanel/Level1");
        Host.Execute("click " + Start);
        Assert.Equal("loading", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("Energy"));
    }

    [Fact]
    public void LoadingShowsATipAndFollowsTheLoad()
    {
        NewGame();
        // levelNum must be set before the load, since the loading scene goes on to PlayScene_3.
        GlobalData.levelNum = 3;
        Host.Execute("load loading");
        Host.Execute("frames 1");
        Assert.Contains(Text("Loading/TextTip"), tips.Instance().DataList.ConvertAll(r => r["tips_word"]));
        Vector3 start = Obj("Loading/Image_point").transform.localPosition;
        Host.Execute("frames 2");
        // After two frames the bar is at 0.6, and the point has moved 0.6*760 from its starting x.
        // Two more frames finish loading the level.
        Assert.Equal(0.6f, Obj("Loading/Image_full").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(start.x + 0.6f * 760, Obj("Loading/Image_point").transform.localPosition.x, 2);
        Host.Execute("frames 2");
        Assert.Equal("PlayScene_3", Application.loadedLevelName);
    }

    [Fact]
    public void EveryTipCanCome()
    {
        var seen = new HashSet<string>();
        NewGame();
        for (int i = 0; i < 100; i++)
        {
            // Each of the 100 loads starts from a reset engine, and the number of distinct tips
            // seen must match the size of the tips table.
            EngineLoop.Reset();
            Host.Execute("load loading");
            Host.Execute("frames 1");
            seen.Add(Text("Loading/TextTip"));
        }
        Assert.Equal(tips.Instance().num(), seen.Count);
    }

    [Fact]
    public void LevelUpPopupComparesTheLastShownLevel()
    {
        NewGame(("PlayerLevel", 1), ("Energy", 30));
        // Reflection clears PopUiManager's static instance. The new one then records level 1 from
        // this save as m_exeLv, not the level from an earlier test.
        typeof(PopUiManager).GetField("m_popUiManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Menu();
        Assert.Equal(1, PopUiManager.GetInstance().m_exeLv);
        // The battle raises the level to 3; its result screen shows the popup.
        PlayerPrefs.SetInt("PlayerLevel", 3);
        // The save is raised to level 3 and reloaded, so the popup compares level 1 with level 3.
        // The energy limit also rises from 30 to 34 on the top bar.
        PlayerDataManager.GetInstance().initPlayerData();
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_LevelUp);
        Host.Execute("frames 1");
        string p = "PlayerLvUpUi(Clone)/LvUp/lvUpBg/";
        Assert.Equal(new[] { "1", "3", "100", "140", "10", "14", "5", "5.2", "30", "34" }, new[] {
            Text(p + "lvUpMatel/bmBeforeLvup"), Text(p + "lvUpMatel/bmAfterLvup"),
            Text(p + "lvUpInfoBg/hpbeforfText"), Text(p + "lvUpInfoBg/hpafterText"),
            Text(p + "lvUpInfoBg/defensebeforfText"), Text(p + "lvUpInfoBg/defenseafterText"),
            Text(p + "lvUpInfoBg/movebeforfText"), Text(p + "lvUpInfoBg/moveafterText"),
            Text(p + "lvUpInfoBg/itemUp/energybeforfText"), Text(p + "lvUpInfoBg/itemUp/energyafterText") });
        Assert.Equal("30 / 34", Text(Top + "Energy/TextVit"));
        Assert.Equal(3, PopUiManager.GetInstance().m_exeLv);
        // The game stays paused while the popup is open and runs again once it is closed.
        Assert.Equal(0f, Time.timeScale);
        Host.Execute("click PlayerLvUpUi(Clone)/LvUp/CloseButton");
        Assert.Null(Obj("PlayerLvUpUi(Clone)"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LevelNamesPagesAndChapters()
    {
        // Levels 2 and 3 are opened, so the highest level name is "关卡_3". GetLevel numbers 21 to
        // 40 as the second difficulty: 23 gives chapter 1, level 3, just as 3 does.
        NewGame(("LevelState_0_1", 1), ("LevelState_0_2", 1));
        Assert.Equal("简单1-3", GlobalData.GetLevel(3));
        Assert.Equal("简单4-5", GlobalData.GetLevel(20));
        Assert.Equal("困难1-3", GlobalData.GetLevel(23));
        Assert.Equal("困难4-5", GlobalData.GetLevel(40));
        Assert.Equal(2, GlobalData.getLevelPage(6));
        // Level 40 gives page 4, not 8, so pages do not simply run on in fives across both
        // difficulties.
        Assert.Equal(4, GlobalData.getLevelPage(40));
        GlobalData.levelNum = 5;
        Assert.Equal(1, (int)GlobalData.ChapterNum);
        Assert.Equal(6, (int)GlobalData.nextLevelNum);
        Assert.Equal("关卡_5", GlobalData.GetCurrentSelectLevelName());
        GlobalData.levelNum = 6;
        Assert.Equal(2, (int)GlobalData.ChapterNum);
        Assert.Equal("关卡_3", GlobalData.GetMaxLevelName());
        GlobalData.SetModeType(EN_MODETYPE.E_Infinite);
        GlobalData.InfiniteLevelCount = 4;
        // In infinite mode the next scene is the base scene. Returning to adventure mode gives
        // PlayScene_6 again, because levelNum is still 6.
        Assert.Equal("PlayScene_Base", GlobalData.m_nextScene);
        Assert.Equal("无尽模式_波次4", GlobalData.GetCurrentSelectLevelName());
        GlobalData.SetModeType(EN_MODETYPE.E_Adventure);
        Assert.Equal("PlayScene_6", GlobalData.m_nextScene);
    }

    [Fact]
    public void PercentsAndSumsTrimZerosOnlyAfterThePoint()
    {
        // Zeros are trimmed only after the point: 1 gives "100%", not "1%", and 12+8 gives "20",
        // not "2".
        Assert.Equal("100%", Tools.getPercentToFloat(1));
        Assert.Equal("15%", Tools.getPercentToFloat(0.15f));
        Assert.Equal("12.5%", Tools.getPercentToFloat(0.125f));
        Assert.Equal("20", Tools.GetTwoValueAdd(12, 8));
        Assert.Equal("2.5", Tools.GetTwoValueAdd(1.5f, 1));
    }
}
