/*
 * UGoodData pairs a sort id with a GoodInfor record. ShopManager only listens, while enabled, for
 * MAINMENUBACK aimed at its own transform and answers with MainFunc.back. GoodInfor holds one
 * good's id, type, texts, icon, discount, levels and BuyManager kind.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGoodData
{
    public int sortID;
    public ShopManager.GoodInfor data;
}
public class ShopManager : MonoBehaviour 
{
    private ShopManager.GoodInfor m_goodInfo;

    
	// Use this for initialization
	void Awake () {

	}
	
	void Start () {

	}
    void OnEnable()
    {
        // Registered in OnEnable and removed in OnDisable, so a disabled shop ignores the back
        // event.
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, backFromShop);
    }
    void OnDisable()
    {
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, backFromShop);
    }
    void backFromShop()
    {
        MainFunc.back();
    }
    void OnDestroy()
    {
    }


    
    public struct GoodInfor
    {

        public int goodId;
        public GameDefine.EN_GoodType goodType;
        public string goodName;
        public string goodDescribe;
        public string goodIcon;
        public int goodDiscount;
        public bool goodHaveNum;
        public int goodLv;
        public int starLv;
        public BuyManager.EN_KindType kindsId;// 为一笔交易保持唯一（存在添加类容）
        public string typeName;
    };
}
