/*
 * Builds and maintains the four scrolling grids of shop cards. Awake groups shop table rows by
 * their type column into four id lists, wraps each id's data in a UGoodData with its table order
 * as sortID, and instantiates one GoodModel per entry under the matching scoll{n}/content grid.
 * Refresh runs on enable and on each PLAYERDATACHANGE event while enabled; it moves owned goods to
 * the end of each list and rebinds the cards by position. ShowCurrentScoll switches the visible
 * grid, and Center and CenterGood scroll a grid to a given kind.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class GoodScollManager : MonoBehaviour {
	
	public GameObject m_goodPrefab;
    
    /// <summary>
    /// These are parallel per-grid arrays: after each Refresh, m_goods[i][j] shows m_infos[i][j],
    /// so both lists for a grid must keep the same length.
    /// </summary>
    List<GoodModel>[] m_goods;
    List<UGoodData>[] m_infos;
    List<int>[] m_goodTypes;
    List<GridLayoutGroup> m_contents;
    List<ScrollRect> m_rects;
	void Awake () {
        m_contents = new List<GridLayoutGroup>();
        m_goodTypes = new List<int>[4];
        m_goods = new List<GoodModel>[4];
        m_infos = new List<UGoodData>[4];
        m_rects = new List<ScrollRect>();
        for (int i = 0; i < 4; i++)
        {
             m_contents.Add(transform.Find("scoll" + (i + 1) + "/content").GetComponent<GridLayoutGroup>());
            if (i == 2)
            {
                m_rects.Add(transform.Find("scoll" + (i + 1)).GetComponent<ScrollRect>());
            }
            m_goodTypes[i] = new List<int>();
        }
        for (int i = 0; i < shop.Instance().num(); i++)
        {
            int tempgoodType = shop.Instance().getInt(i, "type");
            int tempgoodId = shop.Instance().getInt(i, "ID");
            // Table types must be 1 to 4, and type t goes to list t - 1; any other value throws
            // IndexOutOfRangeException.
            m_goodTypes[tempgoodType - 1].Add(tempgoodId);
        }
        for (int i = 0; i < m_goodTypes.Length; i++)
        {
            m_goods[i] = new List<GoodModel>();
            m_infos[i] = new List<UGoodData>();
            for (int j = 0; j < m_goodTypes[i].Count; j++)
            {
                UGoodData d = new UGoodData();
                d.sortID = j;
                d.data = getGoodInforById(m_goodTypes[i][j]);
                m_infos[i].Add(d);
                CreateGoodModel(d, m_contents[i].transform, i);
            }
        }
	}

    void OnEnable()
    {
        Refresh();
        // Only grids from index 2 onward have their content moved back to the origin.
        for (int i = 2; i < m_contents.Count; i++)
        {
            (m_contents[i].transform as RectTransform).anchoredPosition3D = Vector3.zero;
        }
        // Registration is paired with the Unregister in OnDisable, so Refresh runs only while this
        // object is enabled.
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, Refresh);
    }

    void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, Refresh);
    }
    public void CreateGoodModel(UGoodData good, Transform trParent, int type)
    {
        // The prefab must carry a GoodModel component, since its Awake-cached children are used by
        // CreateGood right after instantiation.
        GameObject goData = (GameObject)Instantiate(m_goodPrefab);
        goData.transform.SetParent(trParent);
        goData.transform.localPosition = Vector3.zero;
        goData.transform.localScale = Vector3.one;
        GoodModel goodItem = goData.GetComponent<GoodModel>();
        goodItem.CreateGood(good.data);
        m_goods[type].Add(goodItem);
    }
	
    public void Refresh()
    {
        for (int j = 0; j < m_infos.Length; j++)
        {
            int count = 0;
            for (int i = 0; i < m_infos[j].Count; i++)
            {
                if (BuyManager.GetInstance().IsHavedByKindId(m_infos[j][i].data.kindsId))
                {
                    // Owned items get sortIDs past the list length, in the order they are met, so
                    // they sort after unowned items. For example, with three items where the first
                    // and last are owned, the sortIDs become 3, 1 and 4, and the new order is
                    // second, first, third.
                    m_infos[j][i].sortID = m_infos[j].Count + count;
                    count++;
                }
            }
            m_infos[j].Sort((left, right) =>
            {
                return left.sortID.CompareTo(right.sortID);
            });
        }
        for (int i = 0; i < m_goods.Length; i++)
        {
            for (int j = 0; j < m_goods[i].Count; j++)
            {
                // Cards stay in place, and each is rebuilt with whatever data now sits at its
                // position.
                m_goods[i][j].CreateGood(m_infos[i][j].data);
            }
        }
    }

    /// <summary>
    /// goodLv and starLv start at 1 and goodHaveNum starts false; CreateGood later overwrites
    /// goodHaveNum from BuyManager.
    /// </summary>
    public ShopManager.GoodInfor getGoodInforById(int id)
    {
        ShopManager.GoodInfor tempData;
        tempData = new ShopManager.GoodInfor();
        tempData.goodId = id;
        tempData.goodType = (GameDefine.EN_GoodType)shop.Instance().getIntById(id.ToString(), "type");
        tempData.goodName = shop.Instance().getById(id.ToString(), "name");
        tempData.goodDescribe = shop.Instance().getById(id.ToString(), "describe");
        tempData.goodIcon = shop.Instance().getById(id.ToString(), "pic");
        tempData.goodDiscount = shop.Instance().getIntById(id.ToString(), "discount_nub");
        tempData.goodHaveNum = false;
        tempData.goodLv = 1;
        tempData.starLv = 1;
        tempData.typeName = shop.Instance().getById(id.ToString(), "wpn_type_describe");
        tempData.kindsId = (BuyManager.EN_KindType)shop.Instance().getIntById(id.ToString(), "goods_ID");
        return tempData;
    }

    public void ShowCurrentScoll(GameDefine.EN_GoodType scollId)
    {
        // Grid names run from scoll1 to scoll4 and match the enum's integer value, so any other
        // value hides all four. The event goes to the sibling dragEvent and needs no receiver.
        for (int i = 1; i < 5; i++)
        {
            Transform tempTransform = transform.Find("scoll" + i.ToString());
            if (i == (int)scollId)
            {
                tempTransform.gameObject.SetActive(true);
            }
            else
            {
                tempTransform.gameObject.SetActive(false);
            }
		}
		vp_TargetEvent<GameDefine.EN_GoodType>.Send(this.transform.parent.Find("dragEvent"),EventName.CURRENTSHOPCONTENT, scollId,
                                                    vp_TargetEventOptions.DontRequireReceiver);
    }

    [ContextMenu("Test")]
    void Test()
    {
        CenterGood(2, BuyManager.EN_KindType.e_YellowAK46);
    }

    /// <summary>
    /// Hands CenterGood to TimerUtil.In along with Time.deltaTime instead of calling it at once.
    /// </summary>
    public void Center(int index, BuyManager.EN_KindType kindID)
    {
        TimerUtil.In(Time.deltaTime, () =>
        {
            CenterGood(index, kindID);

        });
    }
    /// <summary>
    /// For example, a cell width of 200, padding of 20 and an item at x 700 give posX = 200 - 700 -
    /// 20 = -520 for the content. Every matching item is handled, so the last match wins, and index
    /// must be 0 to 3.
    /// </summary>
    public void CenterGood(int index, BuyManager.EN_KindType kindID)
    {
        if (m_infos == null || m_infos.Length <= 0)
        {
            return;
        }
        for (int i = 0; i < m_infos[index].Count; i++)
        {
            if (m_infos[index][i].data.kindsId == kindID)
            {
                RectTransform rect = m_goods[index][i].transform as RectTransform;
                float posX = m_contents[index].cellSize.x - rect.anchoredPosition.x - m_contents[index].padding.left;
                rect = m_contents[index].transform as RectTransform;
                rect.anchoredPosition = new Vector2(posX, 0);
            }
        }
    }
}
