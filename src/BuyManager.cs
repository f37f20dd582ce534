using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What can be bought (the kinds, from the goods table: ID = kind) and buying it: with gold or
/// diamonds here, with money through SdkManager. Kinds sold once are kept as bought in the save.
/// </summary>
public class BuyManager
{
    public enum EN_KindType
    {
        e_error = -1,
        e_Null = 0,
        //金币、钻石
        e_SmallGold = 1,
        e_BigGOld,
        e_BigBigGold,
        e_VeryBigGold,
        e_SmallDiamond,
        e_BigDiamond,
        e_BigBigDiamond,
        e_VeryBigDiamond,
        e_3X_BigDiamond,
        e_4X_BigDiamond,
        //武器
        e_AWP = 11,
        e_M4A1,
        e_YellowAK46,
        e_FRF2,
        e_YellowM82A1,
        e_MG4,
        e_MG3,
        e_XingHang95,
        e_KAC,
        e_SCAR,
        e_DRAGON,
        e_SVD,
        e_QBU,
        e_JTL,
        e_RPK,
        e_FAL,
        //礼包
        e_NewBiePre = 27,
        e_BestPre,
        e_VIPPre,
        e_ItemPre,
        e_JJPre,
        e_TJPre,
        e_AntitankPre,
        e_rocketPre,
        e_AntitankeProfesser,
        e_RocketProfesser,
        e_XunZhang,
        e_ZhiZunXunZhang,
        e_SmallXunZhang,
        e_CheapGift,
        e_CureBag,
        e_ELITE,
        //其他
        e_ReBornPre = 43,
        e_CheapReborn,
        e_OnceMaxLevel,
        e_EQUIPALLMAX,
        e_WEAPONALLMAX,
        e_EQUIPPART,
        e_WEAPONPARTUP,
        e_szBUFF,
        e_szCure,
        e_szRPG,
        e_szGrenda,
        e_Skill1,
    }

    public struct KindsInfo
    {
        public EN_KindType kindId;
        public float goodPrice;
        public GameDefine.EN_UnitType goodUnit;
        /// <summary>0 the popup as it is, 1 one picture (preName), 2 the grid of rewards.</summary>
        public int showType;
        public string preName;
        public string decribe;
        public string goodDes;
        /// <summary>The SDK's id of a real-money kind.</summary>
        public string buyId;
        /// <summary>Sold once.</summary>
        public bool once;
        public List<GameDefine.ObjectInfo> objList;
    }

    static BuyManager m_instance = new BuyManager();
    public static BuyManager GetInstance()
    {
        return m_instance;
    }

    public EN_KindType CurBuyKindType = EN_KindType.e_Null;
    public DataReportManager.EN_PAY_WAY m_payWay;

    /// <summary>
    /// A purchase waiting for the diamonds being bought (ReturnSuccessBuy).
    /// </summary>
    bool m_hasReturn;
    KindsInfo m_returnGoods;
    DataReportManager.EN_ITEMSOURCE m_returnFrom;
    System.Action m_returnAction;

    public KindsInfo GetKindsById(EN_KindType kind)
    {
        goods t = goods.Instance();
        string id = ((int)kind).ToString();
        KindsInfo info = new KindsInfo();
        info.kindId = kind;
        float.TryParse(t.getById(id, "price"), out info.goodPrice);
        info.goodUnit = (GameDefine.EN_UnitType)t.getIntById(id, "unit");
        info.showType = t.getIntById(id, "show_type");
        info.preName = t.getById(id, "pic");
        info.decribe = t.getById(id, "title");
        info.goodDes = t.getById(id, "describe");
        info.buyId = t.getById(id, "buy_id");
        info.once = t.getIntById(id, "once") == 1;
        info.objList = GameDefine.ObjectInfo.Read(t, id);
        return info;
    }

    public EN_KindType GetKindIdByBuyId(string buyId)
    {
        foreach (Dictionary<string, string> row in goods.Instance().DataList)
        {
            string value;
            if (row.TryGetValue("buy_id", out value) && value == buyId)
            {
                return (EN_KindType)int.Parse(row["ID"]);
            }
        }
        return EN_KindType.e_error;
    }

    public bool IsHavedByKindId(EN_KindType kind)
    {
        return PlayerPrefs.GetInt("Bought_" + (int)kind, 0) == 1;
    }

    /// <summary>
    /// A real-money kind: paid through the SDK, which grants it on success.
    /// </summary>
    public void ShopBuy(EN_KindType kind)
    {
        CurBuyKindType = kind;
        SdkManager.GetInstance().Buy(GetKindsById(kind).buyId);
    }

    /// <summary>
    /// Takes the price in gold or diamonds (VIP pays the discounted diamond price), grants the kind
    /// and opens the success board. A price of 0 or less is free or already paid. False, and nothing
    /// taken, when there is too little.
    /// </summary>
    public bool ShopBuy(EN_KindType kind, GameDefine.EN_UnitType unit, float price, DataReportManager.EN_ITEMSOURCE from)
    {
        PlayerDataManager player = PlayerDataManager.GetInstance();
        int cost = (int)price;
        if (unit == GameDefine.EN_UnitType.UnitDiamond && VipManage.GetInstance().GetIsBuyVip())
        {
            cost = (int)(price * VipManage.GetInstance().GetDiamondDiscount());
        }
        if (cost > 0)
        {
            if (!(unit == GameDefine.EN_UnitType.UnitGold ? player.GoldChange(-cost) : unit == GameDefine.EN_UnitType.UnitDiamond && player.DiamondsChange(-cost)))
            {
                return false;
            }
        }
        AddObject(kind, from);
        if (cost > 0 && unit == GameDefine.EN_UnitType.UnitDiamond)
        {
            DataReportManager.instance.useDiamond(kind, cost, player.Diamonds);
        }
        DataReportManager.instance.DataEyeForBuy(kind, (int)from);
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_SuccessBuyBoard, false);
        return true;
    }

    /// <summary>
    /// Grants a kind paid through the SDK.
    /// </summary>
    public void AddObject(string buyId)
    {
        AddObject(GetKindIdByBuyId(buyId), DataReportManager.instance.POP_PLACE);
    }

    /// <summary>
    /// Grants a paid kind: its rewards (the first diamond purchase with money gives double), its
    /// bought mark, VIP, a revive; then a purchase waiting for these diamonds is made.
    /// </summary>
    public void AddObject(EN_KindType kind, DataReportManager.EN_ITEMSOURCE from)
    {
        CurBuyKindType = kind;
        KindsInfo info = GetKindsById(kind);
        if (info.once)
        {
            PlayerPrefs.SetInt("Bought_" + (int)kind, 1);
        }
        if (kind == EN_KindType.e_VIPPre)
        {
            VipManage.GetInstance().SetIsBuyVip(true);
        }
        if (kind == EN_KindType.e_ReBornPre || kind == EN_KindType.e_CheapReborn)
        {
            // The first revive ever is the cheap one (ReBornManager).
            PlayerPrefs.SetInt("GameFirstReBorn", 1);
            PopUiManager.GetInstance().m_isReborn = true;
        }
        // A price of 2 marks a video reward (see GoodModel), which is not a payment.
        bool paid = info.goodUnit == GameDefine.EN_UnitType.UnitRMB && info.goodPrice != 2;
        bool first = paid && SaveManager.Instance.CheckFirstBuyDiamond();
        if (paid)
        {
            SaveManager.Instance.AddPayTime();
        }
        foreach (GameDefine.ObjectInfo obj in info.objList)
        {
            GameDefine.ObjectInfo add = obj;
            if (first && add.objectType == GameDefine.EN_ObjectType.ObjectDiamond)
            {
                add.objectNum *= 2;
                SaveManager.Instance.SetFirstBuyDiamond();
            }
            AddObjectManager.Instance.AddObjectByObjectInfo(add, (int)from);
        }
        if (m_hasReturn)
        {
            m_hasReturn = false;
            if (ShopBuy(m_returnGoods.kindId, m_returnGoods.goodUnit, m_returnGoods.goodPrice, m_returnFrom) && m_returnAction != null)
            {
                m_returnAction();
            }
        }
    }

    /// <summary>
    /// Keeps a purchase that lacks diamonds, to be made once a diamond pack is bought.
    /// </summary>
    public void ReturnSuccessBuy(ref KindsInfo goods, DataReportManager.EN_ITEMSOURCE from, System.Action action)
    {
        m_hasReturn = true;
        m_returnGoods = goods;
        m_returnFrom = from;
        m_returnAction = action;
    }

    public void ClearReturnBuy()
    {
        m_hasReturn = false;
        m_returnAction = null;
    }
}
