using UnityEngine;

/// <summary>
/// The move joystick, on the battle buttons' panel (joyStickControl) that holds the other buttons too: only its
/// stick is shown or hidden. At its start the panel turns off the buttons the guide keeps locked.
/// </summary>
public class Joystick : BattleButton
{
    public GameObject m_stick;

    // The panel's buttons by the guide's unlock ids, as LevelLockManager.unLockUIButton turns them on.
    private static readonly int[] s_lockIds = { 2, 3, 4, 5, 6, 8, 9, 10, 17 };
    private static readonly string[] s_lockButtons = { "fireButton", "crouchButton", "addBulletButton", "rightDirection",
        "leftDirection", "item_2", "item_3", "item_1", "ReloadSpecialBullet" };

    void Start()
    {
        // The buttons the current guide step keeps locked are off.
        LevelLockManager locks = LevelLockManager.Instance();
        if (locks.GetInterfaceIsLock(1))
        {
            SetButtonStatus(false);
        }
        for (int i = 0; i < s_lockIds.Length; i++)
        {
            if (locks.GetInterfaceIsLock(s_lockIds[i]))
            {
                transform.Find(s_lockButtons[i]).GetComponent<BattleButton>().SetButtonStatus(false);
            }
        }
    }

    public override void SetButtonStatus(bool isOn)
    {
        m_isOn = isOn;
        m_stick.SetActive(isOn);
    }
}
