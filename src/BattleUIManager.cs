using UnityEngine;

/// <summary>
/// The battle UI's masks, which block the battle's touches while a window is over it. A mask is the
/// child named after its HideMaskType.
/// </summary>
public class BattleUIManager : MonoBehaviour
{
    public enum HideMaskType
    {
        E_commom,
    }

    static BattleUIManager m_instance;
    public static BattleUIManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameObject("BattleUIManager").AddComponent<BattleUIManager>();
            }
            return m_instance;
        }
    }

    void Awake()
    {
        m_instance = this;
    }

    /// <summary>
    /// hide true lets the touches through again.
    /// </summary>
    public void HideEventMask(bool hide, HideMaskType type)
    {
        Transform mask = transform.Find(type.ToString());
        if (mask != null)
        {
            mask.gameObject.SetActive(!hide);
        }
    }
}
