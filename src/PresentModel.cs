/*
 * Drives a gift-pack board. Awake caches the picture and grid parts, hides the grid board and
 * wires the buy and close buttons; CreatePopUI then calls CreateSingleModel or ShowGift to fill it
 * from a BuyManager kind record. Buying charges real money through BuyManager or takes diamonds
 * directly. A BUYSTATE event marks the board for removal, and Update carries that out through
 * PopUiManager.RemovePopUI on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PresentModel : MonoBehaviour 
{
    /// <summary>
    /// Set by SetBuyState on BUYSTATE; Update then removes the board, so the removal happens in a
    /// frame update rather than inside the event call.
    /// </summary>
    private bool m_isRemove = false;
    private Image m_preBoard;
    /// <summary>
    /// Holds default values until CreateSingleModel or ShowGift runs; ClickButton and ShopBuy both
    /// read it, so on a board with showType 0 they act on a default record.
    /// </summary>
    private BuyManager.KindsInfo m_kindInfo;

    private GameObject m_giftBoard;
    private Text m_titleText;
    private Button m_closeButton;
    private Button m_buyButton;
    private HorizontalLayoutGroup m_grid;
	private AwardItem m_itemPrefab;
    private Text m_desText;

    void Awake()
    {
        m_preBoard = transform.Find("CurUi/PreBoard").GetComponent<Image>();

        m_giftBoard = transform.Find("CurUi/GiftBoard").gameObject;
        m_titleText = m_giftBoard.transform.Find("TitleText").GetComponent<Text>();
        m_closeButton = m_giftBoard.transform.Find("CloseButton").GetComponent<Button>();
        m_buyButton = m_giftBoard.transform.Find("BuyButton").GetComponent<Button>();
        m_grid = m_giftBoard.transform.Find("Grid").GetComponent<HorizontalLayoutGroup>();
		m_itemPrefab = m_giftBoard.transform.Find("Grid/awardItem").GetComponent<AwardItem>();
        m_desText = m_giftBoard.transform.Find("DesText").GetComponent<Text>();
        m_giftBoard.SetActive(false);

        m_buyButton.onClick.AddListener(ShopBuy);
        m_closeButton.onClick.AddListener(ClickButton);

        vp_GlobalEvent.Register(EventName.BUYSTATE, SetBuyState);
    }

    /// <summary>
    /// Clears BuyManager's pending return state whenever the board is destroyed, whatever path
    /// destroyed it.
    /// </summary>
    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.BUYSTATE, SetBuyState);
        BuyManager.GetInstance().ClearReturnBuy();

        m_buyButton.onClick.RemoveAllListeners();
        m_closeButton.onClick.RemoveAllListeners();
    }

    void Update()
    {
        if(m_isRemove)
        {
            PopUiManager.GetInstance().RemovePopUI(gameObject);
        }
    }

    /// <summary>
    /// 购买状态设置
    /// </summary>
    public void SetBuyState()
    {
        m_isRemove = true;
    }

    /// <summary>
    /// 关闭弹出
    /// </summary>
    public void ClickButton()
    {
        DataReportManager.instance.DataEyeForClose(m_kindInfo.kindId,-1);
        PopUiManager.GetInstance().RemovePopUI(gameObject);
        AudioMusicManager.PlayEffectByID("UI_button");
        GameSdkUnity.Instance.hideBanner();
    }

    /// <summary>
    /// 购买按钮回调
    /// </summary>
    public void ShopBuy()
    {
        GameSdkUnity.Instance.hideBanner();
        if(m_kindInfo.goodUnit == GameDefine.EN_UnitType.UnitRMB)
        {
            BuyManager.GetInstance().ShopBuy(m_kindInfo.kindId);
        }
        else if(m_kindInfo.goodUnit == GameDefine.EN_UnitType.UnitDiamond)
        {
            // The diamond price after an optional VIP discount, truncated to int: a price of 100
            // with discount 0.8 gives 80, and 99 with 0.85 gives 84.15, which is cut to 84.
            ObscuredInt realPrice = (int)m_kindInfo.goodPrice;
            if (VipManage.GetInstance().GetIsBuyVip())
            {
                realPrice = (int)(m_kindInfo.goodPrice * VipManage.GetInstance().GetDiamondDiscount());
            }

            // DiamondsChange gets the negative price, and its result decides the branch. On
            // success, the item is granted after the board has been removed. On failure, the
            // player is offered a diamond pack banded by realPrice. Units other than money and
            // diamonds only play the click sound.
            if (PlayerDataManager.GetInstance().DiamondsChange(-realPrice))
            {
                DataReportManager.instance.useDiamond(m_kindInfo.kindId, realPrice, PlayerDataManager.GetInstance().Diamonds);
                vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                PopUiManager.GetInstance().RemovePopUI(gameObject);
                BuyManager.GetInstance().AddObject(m_kindInfo.kindId, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);    
            }
            else
            {
                PopUiManager.GetInstance().ShowDiamondGift(realPrice);
                PopUiManager.GetInstance().RemovePopUI(gameObject);
            }
        }
        AudioMusicManager.PlayEffectByID("UI_button");
    }
    
    /// <summary>
    /// 创建单图弹窗
    /// </summary>
    /// <param name="kindInfo">按钮对应的商品</param>
    public void CreateSingleModel(BuyManager.KindsInfo kindInfo)
    {
        
        m_kindInfo = kindInfo;
        // Only the picture is set here; the grid board stays hidden from Awake, which Unity has
        // already run during Instantiate.
        m_preBoard.sprite = IconManager.Instance.GetSpriteByImgName(m_kindInfo.preName);
        m_preBoard.SetNativeSize();


    }


    /// <summary>
    /// 创建九宫格礼包
    /// </summary>
    /// <param name="kindInfo">按钮对应的商品</param>
    public void ShowGift(BuyManager.KindsInfo kindInfo)
    {
        GameSdkUnity.Instance.showBanner();
        m_kindInfo = kindInfo;

        m_preBoard.gameObject.SetActive(false);
        m_giftBoard.SetActive(true);

        m_titleText.text = m_kindInfo.decribe;
        
        int num = m_kindInfo.objList.Count;

        // The template stays hidden inside the grid, and each objList entry gets an active clone,
        // so an empty list leaves the grid holding only the hidden template.
        m_itemPrefab.gameObject.SetActive(false);
        m_desText.text = m_kindInfo.goodDes;
        GameObject go = null;
        for (int i = 0; i < num; i++)
        {
            go = Instantiate(m_itemPrefab.gameObject) as GameObject;
            go.SetActive(true);
            go.transform.SetParent(m_grid.transform);
            // The local transform is reset after parenting so the layout group places each clone
            // without leftover offset, rotation or scale.
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.GetComponent<AwardItem>().UpdateUI(m_kindInfo.objList[i]);
        }
    }
}
