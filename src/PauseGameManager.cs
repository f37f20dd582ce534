/*
 * Counts nested pause requests, so the game stays frozen until every pause has been matched by a
 * resume; the count lives in the lazily created instance.
 */
using UnityEngine;

/// <summary>
/// 战斗中暂停处理
/// </summary>
public class PauseGameManager
{
    private int m_PauseCount;
    
    protected static PauseGameManager m_Instance = null;

    public static PauseGameManager Instance()
    {
        if (null == m_Instance) 
        {
            m_Instance = new PauseGameManager();
        }
        return m_Instance;
    }

    /// <summary>
    /// 游戏暂停
    /// </summary>
    public void PauseGame()
    {
        m_PauseCount++;
        if (m_PauseCount > 0)
        {
            Time.timeScale = 0f;
        }
    } 

    /// <summary>
    /// 游戏继续
    /// </summary>
    public void ResumeGame()
    {
        // Two pauses and one resume leave the count at 1 and time stopped. Extra resumes are
        // clamped back to 0, so they cannot cancel out a later pause.
        m_PauseCount--;
        if (m_PauseCount <= 0)
        {
            Time.timeScale = 1f;
            if (m_PauseCount < 0)
            {
                m_PauseCount = 0;
            }
        }
    }
}
