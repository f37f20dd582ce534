using UnityEngine;

/// <summary>
/// Follows the new-player guide from its events: GUIDE_START(id) makes id the current step and runs it (once),
/// GUIDE_FINISH(id) ends the running step if it is id. The current step is kept in the save, so the
/// buttons it unlocks stay unlocked; in a battle a starting step turns on the button of its unlock_UI (guide.csv).
/// With the guide switched off, no step runs.
/// Made on first use (or by a view holding it), kept across scenes.
/// </summary>
public class GuideManager : MonoBehaviour
{
    private static GuideManager m_instance;
    private const string SAVE_KEY = "GuideCurrentID";
    private int m_currentID;
    private int m_lastID = -1;
    private bool m_isGuide;

    public static GuideManager Instance()
    {
        if (m_instance == null)
        {
            new GameObject("GuideManager").AddComponent<GuideManager>();
        }
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        DontDestroyOnLoad(gameObject);
        m_currentID = PlayerPrefs.GetInt(SAVE_KEY, 0);
        vp_GlobalEvent<int>.Register(EventName.GUIDE_START, StartGuide);
        vp_GlobalEvent<int>.Register("GUIDE_FINISH", FinishGuide);
    }

    void OnDestroy()
    {
        vp_GlobalEvent<int>.Unregister(EventName.GUIDE_START, StartGuide);
        vp_GlobalEvent<int>.Unregister("GUIDE_FINISH", FinishGuide);
    }

    void StartGuide(int id)
    {
        // The boss and the kill count send their steps again on every frame or kill.
        if (!FunctionSwitch.m_isGuide || PlayerPrefs.GetInt("GuideDone" + id, 0) == 1 || (m_isGuide && id == m_currentID))
        {
            return;
        }
        m_currentID = id;
        m_isGuide = true;
        PlayerPrefs.SetInt(SAVE_KEY, id);
        // The step's buttons are on the battle's button panel.
        if (GameObject.Find("joyStickControl"))
        {
            LevelLockManager.Instance().unLockUIButton(guide.Instance().getIntById(id.ToString(), "unlock_UI"));
        }
    }

    void FinishGuide(int id)
    {
        if (m_isGuide && id == m_currentID)
        {
            m_isGuide = false;
            m_lastID = id;
            PlayerPrefs.SetInt("GuideDone" + id, 1);
        }
    }

    /// <summary>Whether a guide step is running.</summary>
    public bool isGuide()
    {
        return m_isGuide;
    }

    public int GetCurrentID()
    {
        return m_currentID;
    }

    /// <summary>The last step finished (-1: none yet).</summary>
    public int getLastItemID()
    {
        return m_lastID;
    }

    /// <summary>Ends the running step (its goal was met another way, e.g. its enemy was killed).</summary>
    public void skipNext()
    {
        FinishGuide(m_currentID);
    }

    /// <summary>An activity notice shows only while no guide step runs and an activity is open.</summary>
    public bool isShowActivity()
    {
        return !m_isGuide && UDActMgr.Instance.m_openActList != null && UDActMgr.Instance.m_openActList.Count > 0;
    }
}
