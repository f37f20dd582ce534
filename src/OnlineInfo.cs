using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu's online rewards list (MainUiControl's "OnlineInfo"): an ActivityItem per online reward, made
/// from the hidden entry "Grid/Item", with the rewards of its gifts row (m_awardIds), its saved state and,
/// while it counts, the seconds left to its condition.
/// </summary>
public class OnlineInfo : MonoBehaviour
{
    public int[] m_awardIds;
    List<ActivityItem> m_items = new List<ActivityItem>();

    void Awake()
    {
        GameObject entry = transform.Find("Grid/Item").gameObject;
        for (int i = 0; i < m_awardIds.Length; i++)
        {
            GameObject go = (GameObject)Instantiate(entry);
            go.name = "Item" + i;
            go.transform.SetParent(entry.transform.parent, false);
            go.SetActive(true);
            m_items.Add(go.GetComponent<ActivityItem>());
            m_items[i].CreateAward(m_awardIds[i]);
        }
    }

    void Update()
    {
        SaveManager save = SaveManager.Instance;
        SaveManager.OnlineState[] states = save.OnlineStates;
        for (int i = 0; i < m_items.Count; i++)
        {
            m_items[i].UpdateUI((int)states[i], i);
            m_items[i].UpdateTime(save.m_onlineCondition[i] - save.OnlineTime);
        }
    }
}
