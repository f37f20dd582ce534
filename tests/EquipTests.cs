using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EquipTests
{
    static string Text(string slot, string child)
    {
        return GameObject.Find("EquipPanel/" + slot).transform.Find(child).GetComponent<Text>().text;
    }

    static int Stars(string slot)
    {
        return GameObject.Find("EquipPanel/" + slot).transform.Find("ImageStar").GetComponentsInChildren<Image>().Count(i => i.enabled);
    }

    // Slots 1 and 3 hold 1102 at level 15 (part 2 at level 3) and 1103 at level 5; slot 2 is empty.
    [Fact]
    public void SlotsShowTheirWeaponsAndRedrawWhenShown()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("WeaponSlot0", 1102015);
        PlayerPrefs.SetInt("WeaponSlot2", 1103005);
        PlayerPrefs.SetInt("WeaponPart1102_2", 3);
        Host.Execute("open ui/EquipPanel");
        Assert.Equal("黄金AK47", Text("WeaponSlot1", "gunName"));
        Assert.Equal("231", Text("WeaponSlot1", "TextWpower2")); // 180 + parts 7, 15 (level 3), 13, 16
        Assert.Equal("Lv.15", Text("WeaponSlot1", "lvText"));
        Assert.Equal("1102", GameObject.Find("EquipPanel/WeaponSlot1/goodIcon").GetComponent<Image>().sprite.name);
        Assert.Equal(3, Stars("WeaponSlot1"));
        Assert.Null(GameObject.Find("EquipPanel/WeaponSlot1/PanelCover"));
        Assert.NotNull(GameObject.Find("EquipPanel/WeaponSlot2/PanelCover"));
        Assert.Equal("Empty slot: tap to get a weapon", Text("WeaponSlot2", "TextNoWeapon2"));
        Assert.Equal("", Text("WeaponSlot2", "gunName"));
        Assert.Equal(0, Stars("WeaponSlot2"));
        Assert.Equal("AWP", Text("WeaponSlot3", "gunName"));
        Assert.Equal("314", Text("WeaponSlot3", "TextWpower2"));
        Assert.Equal(4, Stars("WeaponSlot3"));

        PlayerPrefs.SetInt("WeaponSlot1", 1101002);
        GameObject slot2 = GameObject.Find("WeaponSlot2");
        slot2.SetActive(false);
        slot2.SetActive(true);
        Assert.Equal("M4A1", Text("WeaponSlot2", "gunName"));
        Assert.Equal("", Text("WeaponSlot2", "TextNoWeapon2"));
        Assert.Null(GameObject.Find("EquipPanel/WeaponSlot2/PanelCover"));
    }

    // In the menu: a filled slot opens the weapon panel on its weapon, an empty one the shop's weapon tab; the
    // level-up button opens its weapon and finishes guide step 35; each tap sends EXITEQUIPMODEL.
    [Fact]
    public void SlotAndLevelUpButtonsOpenTheirPanels()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("WeaponSlot2", 1103005);
        int exits = 0;
        Host.Execute("load MenuScene");
        Host.Execute("frames 1");
        vp_GlobalEvent.Register(EventName.EXITEQUIPMODEL, () => exits++);
        MainFunc.gotoEquip();
        Host.Execute("click WeaponSlot3");
        Assert.Equal("WeaponPanel(Clone)", MainFunc.m_currentMenu.name);
        Assert.Null(GameObject.Find("EquipPanel(Clone)"));

        MainFunc.gotoEquip();
        Host.Execute("click WeaponSlot2");
        Assert.Equal("ShopPanel(Clone)", MainFunc.m_currentMenu.name);
        Assert.NotNull(GameObject.Find("ShopPanel(Clone)/Goods/scoll3"));
        Assert.Null(GameObject.Find("ShopPanel(Clone)/Goods/scoll1"));

        MainFunc.gotoEquip();
        GuideManager.Instance();
        vp_GlobalEvent<int>.Send(EventName.GUIDE_START, 35);
        Host.Execute("click LevelUp1");
        Assert.False(GuideManager.Instance().isGuide());
        Assert.Equal(35, GuideManager.Instance().getLastItemID());
        Assert.Equal("WeaponPanel(Clone)", MainFunc.m_currentMenu.name);
        Assert.Equal(3, exits);
    }

    // The main menu's bottom bar opens the equip panel and slot 1's weapon (M4A1 on a new save); back returns from each.
    [Fact]
    public void BottomBarReachesEquipAndWeaponAndBackReturns()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Host.Execute("load MenuScene");
        Host.Execute("frames 1");
        Host.Execute("click Imagefuc2");
        Assert.Equal("EquipPanel(Clone)", MainFunc.m_currentMenu.name);
        Host.Execute("click BackBtn");
        Assert.Same(MainFunc.m_mainMenu, MainFunc.m_currentMenu);
        Assert.Null(GameObject.Find("EquipPanel(Clone)"));
        Host.Execute("click Imagefuc1");
        Assert.Equal("WeaponPanel(Clone)", MainFunc.m_currentMenu.name);
        Host.Execute("click BackBtn");
        Assert.Same(MainFunc.m_mainMenu, MainFunc.m_currentMenu);
    }

    // The level-up button of an empty slot opens nothing, yet still finishes the guide step and leaves equip mode.
    [Fact]
    public void LevelUpOnAnEmptySlotOpensNothing()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        int exits = 0;
        Host.Execute("load MenuScene");
        Host.Execute("frames 1");
        vp_GlobalEvent.Register(EventName.EXITEQUIPMODEL, () => exits++);
        MainFunc.gotoEquip();
        GuideManager.Instance();
        vp_GlobalEvent<int>.Send(EventName.GUIDE_START, 35);
        Host.Execute("click LevelUp2");
        Assert.Equal("EquipPanel(Clone)", MainFunc.m_currentMenu.name);
        Assert.Null(GameObject.Find("WeaponPanel(Clone)"));
        Assert.Equal(35, GuideManager.Instance().getLastItemID());
        Assert.Equal(1, exits);
    }

    // A drag turns the model by its x, and showing the weapon panel again puts the weapon back to its rest angle.
    [Fact]
    public void DraggingTurnsThePlayerAndTheWeapon()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Host.Execute("open ui/EquipPanel");
        Host.Execute("open ui/WeaponPanel");
        Host.Execute("frames 1");
        GameObject player = GameObject.Find("UIPlayer"), weapon = GameObject.Find("UIWeapon");
        Host.Execute("drag PlayerArea 100 0");
        Assert.Equal(260f, player.transform.eulerAngles.y, 3);
        Host.Execute("drag WeaponArea 30 0");
        Assert.Equal(66f, weapon.transform.eulerAngles.y, 3);
        GameObject panel = GameObject.Find("WeaponPanel");
        panel.SetActive(false);
        panel.SetActive(true);
        Assert.True(Mathf.Abs(Quaternion.Dot(weapon.transform.rotation, Quaternion.Euler(270, 96, 0))) > 0.9999f);
    }
}
