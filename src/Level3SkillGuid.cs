/*
 * Guides the player to a skill button. On GUIDSKILL it moves the named button from the joystick
 * control into the guide canvas and pauses the game. On RELEASSKILL it puts the button back,
 * resumes play and destroys the canvas. GuidSkill must run before SendSkill, because SendSkill
 * uses the button and parent that GuidSkill stores.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using UnityEngine.UI;

public class Level3SkillGuid : MonoBehaviour
{
    GameObject m_guid;
    Transform m_guidsys;
    Text m_text;
    Transform m_oldParent;
    Transform m_button;
    void Awake()
    {
        m_guid = Instantiate(Resources.Load("battleui/GuideCanvas")) as GameObject;
        m_guidsys = m_guid.transform.Find("guideSystem");
        m_guid.SetActive(false);
        m_text = m_guid.transform.Find("guideSystem/normalSmallBoard_4/boardText").GetComponent<Text>();

        vp_GlobalEvent<string>.Register(EventName.GUIDSKILL, GuidSkill);
        vp_GlobalEvent.Register(EventName.RELEASSKILL, SendSkill);
    }
    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.RELEASSKILL, SendSkill);
        vp_GlobalEvent<string>.Unregister(EventName.GUIDSKILL, GuidSkill);
    }
    void GuidSkill(string buttonName)
    {
        GameObject joyStick = GameObject.Find("joyStickControl");
        Transform button = joyStick.transform.Find(buttonName);
        button.gameObject.SetActive(true);
        m_button = button;
        PauseGameManager.Instance().PauseGame();
        m_oldParent = button.parent;
        // Reparenting with worldPositionStays false keeps the button's local position and size
        // values under the guide canvas.
        button.SetParent(m_guidsys, false);
        m_text.text = Localization.Get("体验下全屏轰炸吧！");
        m_guid.SetActive(true);
    }

    void SendSkill()
    {
        // The original parent is restored before the canvas is destroyed; otherwise the button
        // would be destroyed with it as its child.
        m_button.SetParent(m_oldParent, false);
        PauseGameManager.Instance().ResumeGame();
        Destroy(m_guid);
    }
}
