/*
 * Handles clicks on the equip screen's weapon upgrade button. It reports guide step 35 and opens
 * the weapon screen for the slot chosen by m_index when that slot holds a weapon. It sends
 * EXITEQUIPMODEL in every case.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//装备界面武器升级按钮
public class MainWeaponLevelUp : MonoBehaviour, IPointerClickHandler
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
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 35);
        // Keeps the last two digits of the weapon id, minus one: 1102005 gives 1102, then 2, then
        // index 1. An empty slot gives -1 and skips navigation.
        int index = (PlayerDataManager.GetInstance().GetFirstWeaponIDs() / 1000) % 100 - 1;
        if (m_index == 1)
            index = (PlayerDataManager.GetInstance().GetSecondWeaponIDs() / 1000) % 100 - 1;
        else if (m_index == 2)
            index = (PlayerDataManager.GetInstance().GetThirdWeaponIDs() / 1000) % 100 - 1;
        if (index >= 0)
        {
            MainFunc.gotoWeapon(m_index, index);
        }
        vp_GlobalEvent.Send(EventName.EXITEQUIPMODEL);
    }

}
