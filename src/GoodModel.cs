/*
 * Renders one shop item card and handles its buy button. Awake caches references to fixed child
 * paths, and CreateGood fills the card from a ShopManager.GoodInfor plus BuyManager's kind data
 * (unit, price, ownership). ForSell and NotForSell switch between the two layouts. BuyGood routes
 * a click: presents open a detail popup through ShowDetail, and every other good goes to ShopBuy,
 * which checks affordability with IsCanBuy and hands the purchase to BuyManager. m_goodInfo is
 * shared state set by CreateGood or ShopBuy and read by the other methods, so one of those two
 * must run before BuyGood, IsNeedSdk or IsCanBuy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class GoodModel : MonoBehaviour
{
    Text m_goodName;
    Text m_typeName;
    Image m_goodIcon;
    Image m_money;
    Text m_moneyNum;
    Image m_xiexian;
    Text m_vipMoneyNum;
    Button m_buy;
    Button m_buyText;
    Image buyText;
    GameObject m_buyFreeText;
    Image m_haveImg;
    Text m_haveText;
    Image m_lvImg;
    Text m_lvText;
    Image m_discountImg;
    Text m_discountText;
    GameObject m_starPanel;
    GameObject m_songboard;
    Text m_songNum;
    GameObject m_nosell;
    Text m_nosellText;
    GameObject m_double;

    /// <summary>
    /// Unit icons indexed by the integer value of GameDefine.EN_UnitType; index 1 is also used when
    /// a kind's unit is UnitNull.
    /// </summary>
    [SerializeField]
    Sprite[] m_spriteUnit;
    [SerializeField]
    Sprite[] m_spriteBuyNum;
    /// <summary>
    /// Number of star children, z_star1 to z_star6, looked up in Awake and toggled in CreateGood;
    /// it must match the prefab.
    /// </summary>
    int m_starmax = 6;
    List<GameObject> objectList;
    public ShopManager.GoodInfor m_goodInfo;
    public int m_sortId;
  
    /// <summary>
    /// Bonus labels indexed by goodId - 1 for gold and diamond goods, so goodId 1 shows the first
    /// entry; a goodId of 0 or above 12 throws IndexOutOfRangeException.
    /// </summary>
    string[] m_jinsong = { "88", "188", "588", "1888", string.Empty, string.Empty, "0", "100", "180", "600", "3800", "24400"};
    /// <summary>
    /// Each Find path must exist in the prefab or the chained call throws NullReferenceException.
    /// The child at buy/text is cached twice, once as a Button and once as an Image, and the
    /// no-sell marker and free label start hidden.
    /// </summary>
    void Awake()
    {
        m_goodName = transform.Find("goodName").GetComponent<Text>();
        m_typeName = transform.Find("typeName").GetComponent<Text>();
        m_goodIcon = transform.Find("goodIcon").GetComponent<Image>();
        m_money = transform.Find("money").GetComponent<Image>();
        m_moneyNum = transform.Find("moneyNum").GetComponent<Text>();

        m_xiexian = transform.Find("moneyNum/Image").GetComponent<Image>();
        m_vipMoneyNum = transform.Find("vipmoneyNum").GetComponent<Text>();
        m_buy = transform.Find("buy").GetComponent<Button>();
        m_buyText = transform.Find("buy/text").GetComponent<Button>();
        buyText = transform.Find("buy/text").GetComponent<Image>();
        m_buyFreeText = transform.Find("buy/FreeText").gameObject;
        m_haveImg = transform.Find("haveImg").GetComponent<Image>();
        m_haveText = m_haveImg.transform.Find("haveText").GetComponent<Text>();
        m_lvImg = transform.Find("lvImg").GetComponent<Image>();
        m_lvText = m_lvImg.transform.Find("lvText").GetComponent<Text>();
        m_discountImg = transform.Find("discount").GetComponent<Image>();
        m_discountText = m_discountImg.transform.Find("discountText").GetComponent<Text>();
        m_songboard = transform.Find("songboard").gameObject;
        m_songNum = transform.Find("songboard/songnum").GetComponent<Text>();
        m_nosell = transform.Find("nosell").gameObject;
        m_nosellText = transform.Find("nosellText").GetComponent<Text>();
        m_nosell.SetActive(false);
        m_double = transform.Find("double").gameObject;
        m_starPanel = transform.Find("starPanel").gameObject;
        objectList = new List<GameObject>();
        m_buyFreeText.gameObject.SetActive(false);
        // Stars are numbered from 1 in the hierarchy, so objectList[i - 1] holds z_star{i}.
        for (int i = 1; i <= m_starmax; i++)
        {
            objectList.Add(transform.Find("starPanel/z_star" + i.ToString()).gameObject);
        }
    }

    /// <summary>
    /// Restores the sellable layout so a reused card shows nothing left over from an earlier
    /// NotForSell. CreateGood calls it first and then hides the pieces that don't apply, and the
    /// double badge stays hidden unless a diamond good turns it on.
    /// </summary>
    public void ForSell()
    {
        m_money.gameObject.SetActive(true);
        m_moneyNum.gameObject.SetActive(true);
        m_vipMoneyNum.gameObject.SetActive(true);
        m_buy.gameObject.SetActive(true);
        m_haveImg.gameObject.SetActive(true);
        m_lvImg.gameObject.SetActive(true);
        m_lvText.gameObject.SetActive(true);
        m_discountImg.gameObject.SetActive(true);
        m_songboard.SetActive(true);
        m_starPanel.SetActive(true);
        m_nosell.SetActive(false);
        m_nosellText.gameObject.SetActive(false);
        m_double.SetActive(false);
    }

    /// <summary>
    /// Hides every price, purchase and badge element and shows only the no-sell marker and its
    /// text, which CreateGood fills in afterwards.
    /// </summary>
    public void NotForSell()
    {
        m_money.gameObject.SetActive(false);
        m_moneyNum.gameObject.SetActive(false);
        m_vipMoneyNum.gameObject.SetActive(false);
        m_buy.gameObject.SetActive(false);
        m_haveImg.gameObject.SetActive(false);
        m_lvImg.gameObject.SetActive(false);
        m_lvText.gameObject.SetActive(false);
        m_discountImg.gameObject.SetActive(false);
        m_songboard.SetActive(false);
        m_starPanel.SetActive(false);
        m_double.SetActive(false);
        m_nosell.SetActive(true);
        m_nosellText.gameObject.SetActive(true);
    }
    /// <summary>
    /// The same card can be filled many times, because GoodScollManager.Refresh rebinds each card,
    /// so every branch below sets visibility both on and off instead of relying on defaults.
    /// </summary>
    public void CreateGood(ShopManager.GoodInfor goodInfor)
    {
        m_goodInfo = goodInfor;
        ForSell();
        if (m_goodInfo.kindsId == BuyManager.EN_KindType.e_AWP)
        {
            // The AWP buy button gets a dedicated tag so it can be found by tag.
            m_buy.gameObject.tag = "AWP_Buy_Icon";
        }
        m_goodName.text = m_goodInfo.goodName;

        // A type name of "-1" in the table means the card shows no type label.
        if (m_goodInfo.typeName.Equals("-1"))
        {
            m_typeName.text = string.Empty;
        }
        else
        {
            m_typeName.text = m_goodInfo.typeName;
        }
        m_goodIcon.GetComponent<Image>().sprite = IconManager.Instance.GetSpriteByImgName(m_goodInfo.goodIcon);
        m_goodIcon.GetComponent<Image>().SetNativeSize();

        // Error-kind goods return before any BuyManager kind lookup. Only a sell_icon value of 1
        // switches them to the no-sell layout; otherwise the layout from ForSell stays.
        if (m_goodInfo.kindsId == BuyManager.EN_KindType.e_error)
        {
            if (shop.Instance().getIntById(m_goodInfo.goodId.ToString(), "sell_icon") == 1)
            {
                NotForSell();
                m_nosellText.text = shop.Instance().getById(m_goodInfo.goodId.ToString(), "sell_describe");
            }
            return;
        }

        // Other units index m_spriteUnit by their enum value and pass that sprite and its name
        // through Localization.GetSprite.
        if (BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit == GameDefine.EN_UnitType.UnitNull)
        {
            m_money.GetComponent<Image>().sprite = m_spriteUnit[1];
        }
        else
        {
            m_money.GetComponent<Image>().sprite = Localization.GetSprite(m_spriteUnit[(int)BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit], m_spriteUnit[(int)BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit].name);
        }
        m_money.GetComponent<Image>().SetNativeSize();

        // A price of exactly 2 replaces the price text with a fixed localized key and swaps the
        // normal buy label for the free label.
        if (BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice == 2)
        {
            m_moneyNum.text = Localization.Get("视频奖励");
            m_buyText.gameObject.SetActive(false);
            m_buyFreeText.gameObject.SetActive(true);
        }
        else
        {
            m_moneyNum.text = Localization.Get(BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice.ToString());
            m_buyText.gameObject.SetActive(true);
            m_buyFreeText.gameObject.SetActive(false);
        }
        // The discounted price appears only for VIP players on diamond-priced goods: for example,
        // price 100 with a discount factor of 0.8 shows 80, while the badge text is always built
        // from the fixed value 20. In every other case the slash image, discount badge and VIP
        // price are hidden.
        if (VipManage.GetInstance().GetIsBuyVip())
        {
            if (BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit == GameDefine.EN_UnitType.UnitDiamond)
            {
                m_vipMoneyNum.text = (BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice * VipManage.GetInstance().GetDiamondDiscount()).ToString();
                m_discountText.text = string.Format("{0}{1}{2}", "优惠", 20, "%");

               m_xiexian.gameObject.SetActive(true);
                m_discountImg.gameObject.SetActive(true);
                m_vipMoneyNum.gameObject.SetActive(true);
            }
            else
            {
                m_xiexian.gameObject.SetActive(false);
                m_discountImg.gameObject.SetActive(false);
                m_vipMoneyNum.gameObject.SetActive(false);
            }
        }
        else
        {
            m_xiexian.gameObject.SetActive(false);
            m_discountImg.gameObject.SetActive(false);
            m_vipMoneyNum.gameObject.SetActive(false);
        }
        // Ownership is queried again on each call and written back into m_goodInfo. Owned goods
        // keep the owned badge and have both buttons disabled, and unowned goods hide the badge.
        m_goodInfo.goodHaveNum = BuyManager.GetInstance().IsHavedByKindId(m_goodInfo.kindsId);
        if (m_goodInfo.goodHaveNum)
        {
            m_haveText.text = string.Format("{0}", Localization.Get("已拥有"));
            m_buy.interactable = false;
            m_buyText.interactable = false;
        }
        else
        {
            m_buy.interactable = true;
            m_buyText.interactable = true;
            m_haveImg.gameObject.SetActive(false);
        }
        // The level badge appears only for weapons with a level above 0.
        if (m_goodInfo.goodLv > 0 && m_goodInfo.goodType == GameDefine.EN_GoodType.GoodWeapen)
        {
            m_lvImg.gameObject.SetActive(true);
            m_lvText.text = string.Format("{0}{1}", "Lv", m_goodInfo.goodLv);
        }
        else
        {
            m_lvImg.gameObject.SetActive(false);
        }

        // The star count comes from the first object in the kind's objList, so weapon kinds need
        // at least one entry there. With a star level of 3, stars 0 to 2 show and 3 to 5 hide, and
        // any value of 6 or more shows all six.
        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodWeapen)
        {
            int starLevel = WeaponDataManager.instance.getWeaponStarLevel(BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).objList[0].objectId);
            for (int i = 0; i < m_starmax; i++)
            {
                objectList[i].SetActive(i < starLevel);
            }
        }
        else
        {
            m_starPanel.SetActive(false);
        }

        // For non-diamond goods the double badge stays hidden, as ForSell left it.
        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodDiamond)
        {
            if (SaveManager.Instance.CheckFirstBuyDiamond())
                m_double.SetActive(true);
            else
                m_double.SetActive(false);
        }

        // The bonus board shows only for gold and diamond goods, and the small-diamond kind hides
        // it even though its text is set.
        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodGold
            || m_goodInfo.goodType == GameDefine.EN_GoodType.GoodDiamond)
        {
            if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodGold)
                m_songNum.text = string.Format(Localization.Get("赠 ") + m_jinsong[m_goodInfo.goodId - 1]);
            else
            {
                m_songNum.text = string.Format(Localization.Get("赠 ") + m_jinsong[m_goodInfo.goodId - 1]);
                if(m_goodInfo.kindsId == BuyManager.EN_KindType.e_SmallDiamond)
                    m_songboard.SetActive(false);
            }
        }
        else
        {
            m_songboard.SetActive(false);
        }
    }
    /// <summary>
    /// Every click plays the button sound and reports a shop view before any check. The AWP kind is
    /// gated: if IsCanBuy fails, a dialog is shown and nothing is bought; otherwise GUIDE_FINISH is
    /// sent with 32 and the normal purchase path follows.
    /// </summary>
    public void BuyGood()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_SHOP;
        DataReportManager.instance.DataEyeForView(m_goodInfo.kindsId, 1);
        if (m_goodInfo.kindsId == BuyManager.EN_KindType.e_AWP)
        {
            if (!IsCanBuy())
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, Localization.Get("请通过新手引导获得"));
                return;
            }
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 32);
        }
        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodPresent)
        {
            ShowDetail();
        }
        else
        {
            ShopBuy(m_goodInfo);
        }
    }
    /// <summary>
    /// Does nothing if the kind is already owned. Each listed present kind opens its matching
    /// popup, and any unlisted kind falls through without opening anything.
    /// </summary>
    private void ShowDetail()
    {
        if (BuyManager.GetInstance().IsHavedByKindId(m_goodInfo.kindsId))
            return;
        switch (m_goodInfo.kindsId)
        {
            case BuyManager.EN_KindType.e_NewBiePre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NewBie, true);
                break;
            case BuyManager.EN_KindType.e_BestPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BestGod, true);
                break;
            case BuyManager.EN_KindType.e_ItemPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Item, true);
                break;
            case BuyManager.EN_KindType.e_JJPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_JJGod, true);
                break;
            case BuyManager.EN_KindType.e_TJPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_TJGod, true);
                break;
            case BuyManager.EN_KindType.e_rocketPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Rocket, true);
                break;
            case BuyManager.EN_KindType.e_RocketProfesser:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_RocketProfesser, true);
                break;
            case BuyManager.EN_KindType.e_AntitankPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Antitank, true);
                break;
            case BuyManager.EN_KindType.e_AntitankeProfesser:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_AntitankProfesser, true);
                break;
            case BuyManager.EN_KindType.e_VIPPre:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Vip, true);
                break;
            case BuyManager.EN_KindType.e_XunZhang:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_XunZhang, true);
                break;
            case BuyManager.EN_KindType.e_ZhiZunXunZhang:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ZhiZunXunZhang, true);
                break;
            case BuyManager.EN_KindType.e_SmallXunZhang:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_SmallXunZhang, true);
                break;
            case BuyManager.EN_KindType.e_CheapGift:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CheapGift, true);
                break;
            case BuyManager.EN_KindType.e_CureBag:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CureBag, true);
                break;
            case BuyManager.EN_KindType.e_ELITE:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_EliteGift, true);
                break;
            default:
                break;
        }
    }
    
    void OnDestroy()
    {
    }

    /// <summary>
    /// True only for RMB-priced kinds. ShopBuy uses this to send those kinds to the one-argument
    /// BuyManager.ShopBuy without checking in-game currency.
    /// </summary>
    public bool IsNeedSdk()
    {
        return BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit == GameDefine.EN_UnitType.UnitRMB;
    }

    /// <summary>
    /// RMB and any unlisted unit return false. For diamonds, a VIP discount is applied and then
    /// truncated, so 99 × 0.8 = 79.2 becomes 79, and the player's diamonds, cast to int, must be at
    /// least that. Gold is compared with the full price, with no discount.
    /// </summary>
    bool IsCanBuy()
    {
        bool tempCanbuy = false;
        switch (BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit)
        {
            case GameDefine.EN_UnitType.UnitRMB:
                break;
            case GameDefine.EN_UnitType.UnitDiamond:
                float d = BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice;
                if (VipManage.GetInstance().GetIsBuyVip())
                {
                    d = (int)(d * VipManage.GetInstance().GetDiamondDiscount());
                }
                tempCanbuy = (int)PlayerDataManager.GetInstance().Diamonds >= d;
                break;
            case GameDefine.EN_UnitType.UnitGold:
                tempCanbuy = (int)PlayerDataManager.GetInstance().GoldMoney >= BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice;
                break;
        }
        return tempCanbuy;
    }

    /// <summary>
    /// goodInfo is stored first because IsNeedSdk and IsCanBuy read m_goodInfo, not the argument.
    /// If a currency purchase can't be afforded, ShowDiamondGift receives the undiscounted price.
    /// </summary>
    public void ShopBuy(ShopManager.GoodInfor goodInfo)
    {
        m_goodInfo = goodInfo;

        if (!IsNeedSdk())
        {
            if (IsCanBuy())
            {
                BuyManager.GetInstance().ShopBuy(goodInfo.kindsId,BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit,
                    BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice,DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
            }
            else
            {
                PopUiManager.GetInstance().ShowDiamondGift(BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice);
                
            }
        }
        else
        {
            BuyManager.GetInstance().ShopBuy(goodInfo.kindsId);
        }
    }
}
