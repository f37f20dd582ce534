/*
 * Shows a line of text one character at a time. After delays, it records the first adventure
 * levels as done and returns through RsetScene. ShowTextContent starts a repeating reveal, and a
 * first click skips to the full text. Either path schedules DestorySelf, which runs its save and
 * scene return only once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class TextPopEffect : MonoBehaviour, IPointerClickHandler
{

    private bool m_firstClick = true;//第一次点击

    Text m_text;
    private string m_showContent;
    private int m_showContentLength;
    //敌人台词显示
    void Awake()
    {
        m_text = transform.Find("Text").GetComponent<Text>();
    }
    //第一次点击事件
    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_firstClick)
        {
            m_firstClick = false;
            ShowAllContent();
        }

    }
    // 公开调用的接口，显示字符
    public void ShowTextContent(string showContent)
    {
        m_showContent = showContent;
        m_showContentLength = 1;
        // Starts after 0.2 s and adds one character every 0.1 s, e.g. a 3-character line is
        // complete at 0.4 s and the stop check runs at 0.5 s.
        InvokeRepeating("RefreshTextContent", 0.2f, .1f);
    }
    /// <summary>
    /// 刷新文本中的内容
    /// </summary>
    private bool m_enterFirst = false;
    private void RefreshTextContent()
    {

        // Completion is judged by comparing the shown text with the full content.
        if (m_text.text != m_showContent)
        {
            m_text.text = m_showContent.Substring(0, m_showContentLength);
            m_showContentLength++;
        }

        else
        {
            CancelInvoke("RefreshTextContent");
            Invoke("DestorySelf", 1.5f);
        }
    }
    /// <summary>
    /// 显示所有文字
    /// </summary>
    public void ShowAllContent()
    {
        // Skipping does nothing if the reveal already finished, so DestorySelf is not scheduled a
        // second time here.
        if (m_text.text != m_showContent)
        {
            CancelInvoke("RefreshTextContent");
            m_text.text = m_showContent;
            Invoke("DestorySelf", 1.5f);
        }


    }
    /// <summary>
    /// 销毁自己
    /// </summary>
    void DestorySelf()
    {
        // m_enterFirst guards against repeated calls, so the save and scene return happen once per
        // component.
        if (m_enterFirst != false)
            return;

        m_enterFirst = true;
        int id = GuideManager.Instance().getLastItemID();
        // The save and return run 1.5 s later, so about 3 s pass after the full text appears.
        TimerUtil.In(1.5f, () =>
        {

            SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].LevelStates[0] = 2;
            SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].LevelStars[0] = 3;
            SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].LevelStates[1] = 1;
            SaveManager.Instance.SaveModeData();
            transform.GetComponent<RsetScene>().DirectorReturn();
        });
    }
}
