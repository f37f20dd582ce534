using UnityEngine;

/// <summary>
/// The move joystick, on the battle buttons' panel (joyStickControl) that holds the other buttons too: only its
/// stick is shown or hidden.
/// </summary>
public class Joystick : BattleButton
{
    public GameObject m_stick;

    public override void SetButtonStatus(bool isOn)
    {
        m_isOn = isOn;
        m_stick.SetActive(isOn);
    }
}
