using UnityEngine;

/// <summary>
/// Moves between the menu's panels: one is open at a time (m_currentMenu), the main menu
/// (m_mainMenu) or a panel MainSceneControl makes. Sits on the menu scene's root; the back button
/// calls OnBack.
/// </summary>
public class MainFunc : MonoBehaviour
{
    public GameObject m_mainMenuObject;
    public GameObject m_effectMainButtonObject;

    public static GameObject m_mainMenu;
    public static GameObject m_currentMenu;
    /// <summary>主界面按钮特效</summary>
    public static GameObject m_effectMainButton;

    void Awake()
    {
        m_mainMenu = m_mainMenuObject;
        m_currentMenu = m_mainMenu;
        m_effectMainButton = m_effectMainButtonObject;
    }

    static GameObject Open(GameObject menu)
    {
        if (m_currentMenu != null && m_currentMenu != menu)
        {
            m_currentMenu.SetActive(false);
        }
        menu.SetActive(true);
        m_currentMenu = menu;
        return menu;
    }

    /// <summary>
    /// The back button: the main menu gets MAINMENUBACKFROMMAIN, the shop MAINMENUBACK (ShopManager answers it);
    /// the equip and weapon panels have no script that answers, so they go back to the main menu here.
    /// </summary>
    public void OnBack()
    {
        if (m_currentMenu != m_mainMenu && m_currentMenu.GetComponent<ShopManager>() == null)
        {
            back();
            return;
        }
        vp_TargetEvent.Send(m_currentMenu.transform, m_currentMenu == m_mainMenu ? EventName.MAINMENUBACKFROMMAIN : EventName.MAINMENUBACK);
    }

    public static void back()
    {
        Open(m_mainMenu);
    }

    public static void gotoShop(GameDefine.EN_GoodType type)
    {
        Open(MainSceneControl.Instance.InstantiateShop()).GetComponentInChildren<GoodScollManager>().ShowCurrentScoll(type);
    }

    public static void gotoWeapon(int slot, int index)
    {
        Open(MainSceneControl.Instance.InstantiateWeapon());
    }

    /// <summary>The equip button of the main menu's bottom bar.</summary>
    public void OnEquip()
    {
        gotoEquip();
    }

    public static void gotoEquip()
    {
        Open(MainSceneControl.Instance.InstantiateEquip());
    }
}
