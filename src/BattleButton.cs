using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A battle control that the guide locks and unlocks. While off, its pictures (its own image and its
/// children) are hidden and it takes no taps; the object itself stays active, so GameObject.Find still
/// finds it to turn it on again.
/// </summary>
public class BattleButton : MonoBehaviour
{
    public bool m_isOn = true;

    public virtual void SetButtonStatus(bool isOn)
    {
        m_isOn = isOn;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(isOn);
        }
        Image image = GetComponent<Image>();
        if (image)
        {
            image.enabled = isOn;
        }
        Button button = GetComponent<Button>();
        if (button)
        {
            button.interactable = isOn;
        }
    }
}
