using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The main menu's slide-outs for the player detail: the weapon panel ("PanelWeapon") and the
/// bottom bar ("PanelBtm") slide off by their offsets, and back.
/// </summary>
public class AnimationPosition : MonoBehaviour
{
    public Vector3 m_weaponOffset = new Vector3(-600, 0, 0);
    public Vector3 m_buttomOffset = new Vector3(0, -300, 0);
    public float m_time = 0.33f;

    RectTransform m_weapon;
    RectTransform m_buttom;
    Vector3 m_weaponStart;
    Vector3 m_buttomStart;

    void Awake()
    {
        m_weapon = transform.Find("PanelWeapon") as RectTransform;
        m_buttom = transform.Find("PanelBtm") as RectTransform;
        m_weaponStart = m_weapon.anchoredPosition3D;
        m_buttomStart = m_buttom.anchoredPosition3D;
    }

    public void PlayWeaponAnim()
    {
        m_weapon.DOAnchorPos3D(m_weaponStart + m_weaponOffset, m_time);
    }

    /// <summary>
    /// onEnd runs when the bar is off.
    /// </summary>
    public void PlayButtomAnim(Action onEnd)
    {
        m_buttom.DOAnchorPos3D(m_buttomStart + m_buttomOffset, m_time).OnComplete(() => onEnd());
    }

    public void ResetWeaponAnim()
    {
        m_weapon.DOAnchorPos3D(m_weaponStart, m_time);
    }

    public void ResetButtomAnim()
    {
        m_buttom.DOAnchorPos3D(m_buttomStart, m_time);
    }

    /// <summary>
    /// Puts both back at once.
    /// </summary>
    public void Reset()
    {
        m_weapon.anchoredPosition3D = m_weaponStart;
        m_buttom.anchoredPosition3D = m_buttomStart;
    }
}
