/*
 * Handles clicks on a weapon slot of the equip screen, with m_index 0, 1 or 2 choosing the slot. A
 * slot holding a weapon opens the weapon screen at that weapon and an empty one opens the weapon
 * shop. EXITEQUIPMODEL is sent either way.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MianWeaponSwitch : MonoBehaviour ,IPointerClickHandler
{
    public int m_index = 0;

    //按钮音效
    protected AudioSource m_Audio;

    void Start()
    {
        //按钮音效
        m_Audio = gameObject.GetComponent<AudioSource>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Weapon index is the id's last two digits minus one: packed 1103004 gives 1103, then 3,
        // then index 2. An empty slot yields -1.
        int index = (PlayerDataManager.GetInstance().GetFirstWeaponIDs() / 1000) % 100 - 1;//第一把武器Id
        if (m_index == 1)
            index = (PlayerDataManager.GetInstance().GetSecondWeaponIDs() / 1000) % 100 - 1;
        else if (m_index == 2)
            index = (PlayerDataManager.GetInstance().GetThirdWeaponIDs() / 1000) % 100 - 1;
        if (index >= 0)
        {
            MainFunc.gotoWeapon(m_index, index);
        }
        else
        {
            MainFunc.gotoShop(GameDefine.EN_GoodType.GoodWeapen);
        }
        vp_GlobalEvent.Send(EventName.EXITEQUIPMODEL);
    }
}
