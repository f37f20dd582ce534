using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleGuideTests
{
    static Camera MainCamera()
    {
        var g = new GameObject("Main Camera");
        g.tag = "MainCamera";
        g.transform.position = new Vector3(0, 1, -10);
        g.transform.eulerAngles = new Vector3(10, 20, 0);
        return g.AddComponent<Camera>();
    }

    // The pause count is process-wide (a popup another test left open keeps it up): start from a new one.
    static void NoPauses()
    {
        typeof(PauseGameManager).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    static Text TextOf(string obj)
    {
        return GameObject.Find(obj).GetComponent<Text>();
    }

    // Table row 1: to Cam_1, the field of view 60 -> 40 over 2 s, the new view lasting 2 s.
    [Fact]
    public void CameraActionRunsToItsMarkAndEndsWhenItsTimeIsUp()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        MainCamera();
        Vector3 mark = new Vector3(5, 2, 3);
        new GameObject("Cam_1").transform.position = mark;
        CameraManager manager = CameraManager.GetInstance();
        manager.CreateCamera(1);
        Camera cam = manager.m_curCamera;
        Assert.False(cam.enabled);
        // InitCamera already set the target view; the change shows from a view changed before play.
        cam.fieldOfView = 60;
        manager.playCameraAction();
        Assert.True(cam.enabled);
        EngineLoop.Frames(30);
        Assert.False(manager.GetActionIsOver());
        Assert.Equal(50, cam.fieldOfView, 0.6);
        EngineLoop.Frames(31);
        Assert.True(manager.GetActionIsOver());
        Assert.False(cam.enabled);
        Assert.Equal(40, cam.fieldOfView);
        Assert.True(Vector3.Distance(mark, cam.transform.position) <= 0.05f);
    }

    // The config camera is made once; a given camera starts from the main camera's pose; ChangeCamera swaps;
    // a camera animation plays at the point and stops.
    [Fact]
    public void CameraManagerReusesSwapsAndPlaysAnimations()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Camera main = MainCamera();
        CameraManager manager = CameraManager.GetInstance();
        manager.CreateCamera(1);
        manager.CreateCamera(2);
        CameraAction action = Object.FindObjectsOfType<CameraAction>().Single();
        action.CameraFadeIn();
        EngineLoop.Frames(12);
        Assert.Equal(1f, action.GetComponentInChildren<Image>().color.a, 3);

        Camera given = new GameObject("BattleCam").AddComponent<Camera>();
        manager.CreateCamera(2, given);
        Assert.Same(given, manager.m_curCamera);
        Assert.Equal(main.transform.position, given.transform.position);
        Assert.Equal(50, given.fieldOfView);
        manager.playCameraAction();
        Assert.True(manager.GetActionIsOver());
        manager.SetRecoverCamera(main);
        manager.ChangeCamera();
        Assert.True(main.enabled);
        Assert.False(given.enabled);

        Transform point = new GameObject("point").transform;
        point.position = new Vector3(1, 2, 3);
        manager.PlayCamAnimation("shake", point);
        EngineLoop.Frames(1);
        manager.PlayCamAnimation("zoom", point);
        EngineLoop.Frames(1);
        Animation ani = Object.FindObjectsOfType<Animation>().Single();
        Assert.Equal("zoom", ani.playing);
        Assert.Equal(point.position, ani.transform.position);
        manager.StopCamAnimation();
        Assert.False(ani.isPlaying);
    }

    // A 10 s countdown: above the point, its number falls, its warning switches at 5 s, time-over once, then closed.
    [Fact]
    public void CountdownFallsAndEndsOnce()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        MainCamera();
        int over = 0, closed = 0;
        CountDownView view = CountDownCtrl.Instance.Create(10, new Vector3(0, 1, 14), "run");
        view.m_onTimeover = () => over++;
        view.m_onClose = () => closed += over;
        Assert.Equal(new Vector3(0, 1.2f, 14), view.transform.position);
        Assert.Equal(24f / 2400, view.transform.localScale.x, 5);
        AudioSource sound = view.GetComponent<AudioSource>();
        Assert.Equal(("countdown_slow", true), (sound.clip.name, sound.isPlaying));
        EngineLoop.Frames(180);
        Assert.Equal("4", TextOf("NumText").text);
        Assert.Equal(0.4f, GameObject.Find("SliderImage").GetComponent<Image>().fillAmount, 2);
        Assert.Equal(("countdown_fast", true), (sound.clip.name, sound.isPlaying));
        EngineLoop.Frames(125);
        Assert.Equal(1, over);
        Assert.Equal(1, closed);
        Assert.False(view.gameObject.activeSelf);
        CountDownCtrl.Instance.Close("run");
    }

    // Stop freezes a countdown; Close ends one without time-over; a key in use throws until closed.
    [Fact]
    public void CountdownStopCloseAndKeys()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        MainCamera();
        int over = 0;
        CountDownView view = CountDownCtrl.Instance.Create(10, Vector3.zero, "k");
        view.m_onTimeover = () => over++;
        EngineLoop.Frames(30);
        CountDownCtrl.Instance.Stop("k");
        EngineLoop.Frames(60);
        Assert.Equal("9", TextOf("NumText").text);
        Assert.Throws<System.ArgumentException>(() => CountDownCtrl.Instance.Create(5, Vector3.zero, "k"));
        CountDownCtrl.Instance.Close("k");
        EngineLoop.Frames(1);
        Assert.False(view.gameObject.activeSelf);
        Assert.Equal(0, over);
        CountDownCtrl.Instance.Create(5, Vector3.zero, "k");
        CountDownCtrl.Instance.Close("k");
    }

    // GUIDSKILL pauses and shows the button on the guide canvas; RELEASSKILL puts it back and time runs.
    [Fact]
    public void SkillGuideHoldsTheButtonWhilePaused()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        NoPauses();
        Host.Execute("open battleui/joyStickControl");
        Host.Execute("send GUIDSKILL bigSkill");
        GameObject skill = GameObject.Find("bigSkill");
        Assert.Equal("guideSystem", skill.transform.parent.name);
        Assert.Equal("体验下全屏轰炸吧！", TextOf("boardText").text);
        Host.Execute("frames 30");
        Assert.Equal(0, Time.time);
        Host.Execute("send RELEASSKILL");
        Host.Execute("frames 30");
        Assert.Equal(1, Time.time, 3);
        Assert.Same(GameObject.Find("joyStickControl").transform, skill.transform.parent);
        Assert.Null(GameObject.Find("GuideCanvas(Clone)"));
    }

    // The line types out a letter every 0.1 s; 3 s after it is whole (the next 0.1 s tick sees it), level 1 is cleared with 3 stars, level 2 opened,
    // and the menu comes back. A tap shows the whole line at once.
    [Fact]
    public void DialogueTypesOutThenClearsTheFirstLevel()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Host.Execute("open battleui/TextPop");
        Host.Execute("call TextPop TextPopEffect.ShowTextContent 前方发现敌人");
        Host.Execute("frames 9");
        Assert.Equal("前方", TextOf("TextPop/Text").text);
        Host.Execute("frames 13");
        Assert.Equal("前方发现敌人", TextOf("TextPop/Text").text);
        Host.Execute("frames 86");
        Assert.Equal(0, PlayerPrefs.GetInt("LevelStar_0_0"));
        Host.Execute("frames 10");
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelState_0_0"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelStar_0_0"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelState_0_1"));

        Host.Execute("open battleui/TextPop");
        Host.Execute("call TextPop TextPopEffect.ShowTextContent 前方发现敌人");
        Host.Execute("frames 9");
        Host.Execute("click TextPop");
        Assert.Equal("前方发现敌人", TextOf("TextPop/Text").text);
    }

    // The current guide step's unlock_UI decides what is locked (nothing with the guide off); unLockUIButton turns the
    // locked buttons on and the grey covers off, 16 and 17 grant items; buttons show or hide on request.
    [Fact]
    public void ButtonsUnlockAsTheGuideGoes()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Host.Execute("open battleui/joyStickControl");
        LevelLockManager locks = LevelLockManager.Instance();
        GuideManager.Instance();
        Host.Execute("send GUIDE_START 5");
        Assert.False(locks.GetInterfaceIsLock(6));
        Assert.True(locks.GetInterfaceIsLock(7));
        FunctionSwitch.m_isGuide = false;
        bool offLocked = locks.GetInterfaceIsLock(17);
        FunctionSwitch.m_isGuide = true;
        Assert.False(offLocked);

        BattleButton[] buttons = Object.FindObjectsOfType<BattleButton>();
        foreach (BattleButton b in buttons)
        {
            b.SetButtonStatus(false);
        }
        Assert.Null(GameObject.Find("joyStickControl/stick"));
        for (int n = 1; n <= 14; n++)
        {
            locks.unLockUIButton(n);
        }
        Assert.All(buttons.Where(b => b.name != "ReloadSpecialBullet"), b => Assert.True(b.m_isOn));
        Assert.NotNull(GameObject.Find("joyStickControl/stick"));
        Assert.True(GameObject.Find("fireButton").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("ReloadSpecialBullet").GetComponent<Image>().enabled);
        for (int n = 1; n <= 4; n++)
        {
            Assert.Null(GameObject.Find("itemChooseBoard_" + n + "/greyShader"));
        }

        int heard = 0;
        vp_GlobalEvent.Register(EventName.PLAYSKILLUPDATE, () => heard++);
        vp_GlobalEvent.Register(EventName.SHOW_BIG_SKILL, () => heard++);
        vp_GlobalEvent.Register(EventName.UPDATESPECIALBULLET, () => heard++);
        locks.unLockUIButton(16);
        Assert.Equal(1, ItemManager.instance.GetItemCount(901));
        new GameObject("player").AddComponent<PlayerData>().WeaponData.BulletItem.item_ID = 1001;
        locks.unLockUIButton(17);
        Assert.Equal(1, ItemManager.instance.GetItemCount(1001));
        Assert.True(GameObject.Find("ReloadSpecialBullet").GetComponent<SpecialBulletButtonPress>().m_isOn);
        Assert.Equal(3, heard);

        locks.setMedikitButton(false);
        locks.setBazookaButton(false);
        locks.setReloadSpecialBullet(false);
        Assert.False(GameObject.Find("item_3").GetComponent<AddHpButton>().m_isOn);
        Assert.False(GameObject.Find("item_1").GetComponent<ThrowGrenades>().m_isOn);
        Assert.False(GameObject.Find("ReloadSpecialBullet").GetComponent<SpecialBulletButtonPress>().m_isOn);
    }

    // On a fresh save (guide step 0) the panel starts with every button off; step 2 turns the fire button on.
    [Fact]
    public void ButtonPanelStartsLockedAndAGuideStepUnlocks()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Host.Execute("open battleui/joyStickControl");
        Host.Execute("frames 1");
        Assert.All(Object.FindObjectsOfType<BattleButton>(), b => Assert.False(b.m_isOn));
        Host.Execute("send GUIDE_START 2");
        Assert.True(GameObject.Find("fireButton").GetComponent<BattleButton>().m_isOn);
        Assert.False(GameObject.Find("crouchButton").GetComponent<BattleButton>().m_isOn);
    }

    // Pauses nest; time runs again only when each is resumed; extra resumes don't count below zero.
    [Fact]
    public void PausesNest()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        NoPauses();
        PauseGameManager pause = PauseGameManager.Instance();
        pause.PauseGame();
        pause.PauseGame();
        pause.ResumeGame();
        EngineLoop.Frames(10);
        Assert.Equal(0, Time.time);
        pause.ResumeGame();
        Assert.Equal(1, Time.timeScale);
        pause.ResumeGame();
        pause.PauseGame();
        Assert.Equal(0, Time.timeScale);
        pause.ResumeGame();
        Assert.Equal(1, Time.timeScale);
    }
}
