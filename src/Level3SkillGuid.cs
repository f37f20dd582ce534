using UnityEngine;
using BehaviorDesigner.Runtime;
using UnityEngine.UI;

public class Level3SkillGuid : MonoBehaviour
{
    GameObject m_guid;
    Transform m_guidsys;
    Text m_text;
    Transform m_oldp;
    Transform m_b;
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
    /// <summary>
    /// Pauses the game and moves the named control button onto the guide canvas so it shows above
    /// the overlay; the old parent is kept so it can be put back.
    /// </summary>
    void GuidSkill(string s)
    {
        GameObject jsk = GameObject.Find("joyStickControl");
        Transform k = jsk.transform.Find(s);
        k.gameObject.SetActive(true);
        m_b = k;
        PauseGameManager.Instance().PauseGame();
        m_oldp = k.parent;
        k.SetParent(m_guidsys, false);
        m_text.text = Localization.Get("体验下全屏轰炸吧！");
        m_guid.SetActive(true);
    }

    void SendSkill()
    {
        // The button has to be returned to its old parent before the guide canvas is destroyed, or
        // it would be destroyed along with it.
        m_b.SetParent(m_oldp, false);
        PauseGameManager.Instance().ResumeGame();
        Destroy(m_guid);
    }
}
