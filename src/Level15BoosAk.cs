/*
 * Shows a one-time tip during a boss fight once the boss drops below half of its maximum HP.
 * LateUpdate pauses the game and shows a tip canvas built in Awake. The tip button resumes play,
 * sends the guide award event with 2 and destroys the canvas.
 */
using UnityEngine;
using UnityEngine.Events;
using BehaviorDesigner.Runtime;
using UnityEngine.UI;

public class Level15BoosAk : MonoBehaviour
{
    EnemyModel m_model;
    bool m_ak;
    GameObject m_guid;
    Text m_text;
    Button m_button;
    void Awake()
    {

        m_model = this.GetComponent<EnemyModel>();
        m_guid = Instantiate(Resources.Load("common/TipCanvas")) as GameObject;
        m_guid.SetActive(false);
        m_text = m_guid.transform.Find("TipButton/systemBoard/boardText").GetComponent<Text>();
        m_button = m_guid.transform.Find("TipButton").GetComponent<Button>();
        m_button.onClick.AddListener(SendGun);
        vp_GlobalEvent.Register(EventName.SENDPOP, SendPop);
    }
    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.SENDPOP, SendPop);
    }

    void SendPop()
    {
    }

    void LateUpdate()
    {
        if (m_ak == true)
            return;

        // For example, with enemy_HP 1000 this fires once current HP is under 500; m_ak then stops
        // any later check.
        if (m_model.Enemy_CurrentHp < m_model.enemy_HP * 0.5f)
        {
            PauseGameManager.Instance().PauseGame();
            m_text.text = Localization.Get("BOSS太强，体验下M4A1吧！");
            m_guid.SetActive(true);
            m_ak = true;
        }
    }

    void SendGun()
    {
        PauseGameManager.Instance().ResumeGame();
        vp_GlobalEvent<int>.Send(EventName.SENDGUIDEAWARD, 2);
        m_button.onClick.RemoveListener(SendGun);
        Destroy(m_guid);
    }
}
