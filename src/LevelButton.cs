using UnityEngine;

/// <summary>
/// A level button of the level panel: chooses its level, tells the chapter (CURCHAPTER) and opens
/// the start button afresh, which shows the chosen level's cost. A locked level (state 0) is not chosen.
/// </summary>
public class LevelButton : MonoBehaviour
{
    public int m_level;
    public GameObject m_start;

    public void Choose()
    {
        if (SaveManager.Instance.loadLevelStatus()[m_level - 1] == 0) return;
        GlobalData.levelNum = m_level;
        vp_GlobalEvent<int>.Send(EventName.CURCHAPTER, (int)GlobalData.ChapterNum);
        m_start.SetActive(false);
        m_start.SetActive(true);
    }
}
