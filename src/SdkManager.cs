/*
 * Routes purchases by item kind to a rewarded video, a paid SDK product or an immediate free
 * grant. It turns their callbacks into item grants, purchase events and analytics reports. Buy
 * records the pending buy id in Id, and the ad and pay callbacks read it to grant the item.
 * BuyCallBack handles results that arrive with an explicit result code and pay method. The single
 * instance is created lazily through GetInstance.
 */
using UnityEngine;
public class SdkManager
{
	public float m_goodPrice;
	public bool m_isSelfSdk;
	public bool isJiDiFail;
	public enum EN_SdkType
	{
		e_free,
		e_sdkpay,
	}
	public EN_SdkType m_type = (EN_SdkType)FunctionSwitch.SDK;
	public static bool m_isFirstPay = true;

	private static SdkManager m_Manager;
	/// <summary>
	/// Creates the instance on first use, without a lock.
	/// </summary>
	public static SdkManager GetInstance()
	{
		if( m_Manager == null )
		{
			m_Manager = new SdkManager();
		}
		return m_Manager;
	}

	/// <summary>
	/// Returns false for every call, whatever the arguments.
	/// </summary>
	public bool openBilling(string id, string name, string decribe, string fee)
	{
		return false;
	}

	public void operatorSucceed(int feeValue)
	{
    }
	public void operatorFail()
	{
	}

	public void selfFail()
	{
    }
	/// <summary>
	/// Buy id waiting for an ad or payment callback; freeVideoCallBack clears it after granting,
	/// PayCallBack does not.
	/// </summary>
	private string Id;
	/// <summary>
	/// Small gold and small diamond kinds play a video ad, and the eight larger packs call payGoods
	/// with indices 1 to 8. The two all-max kinds succeed at once through BuyCallBack with result
	/// "1", and any other kind returns with no action. For example, a buy id of kind e_BigDiamond
	/// sends pay index 4.
	/// </summary>
	public void Buy(string id, bool isRepeated = true)
	{
		BuyManager.EN_KindType type = BuyManager.GetInstance().GetKindIdByBuyId(id);
		BuyManager.KindsInfo curKindInfo = BuyManager.GetInstance().GetKindsById(type);
		m_goodPrice = curKindInfo.goodPrice;
		string goodPrice = ""+curKindInfo.goodPrice;
		int index = 0;
		if (type == BuyManager.EN_KindType.e_SmallGold || type == BuyManager.EN_KindType.e_SmallDiamond)
		{
			GameSdkUnity.Instance.showVideoAds("freeGold&Diamond", freeVideoCallBack);
			Debug.Log("rmb:   " + goodPrice);
            Id = id;
        }
		else if (type == BuyManager.EN_KindType.e_BigGOld )
        {
            index = 1;
            Id = id;
            GameSdkUnity.Instance.payGoods(index, PayCallBack);
        }
		else if (type ==  BuyManager.EN_KindType.e_BigBigGold )
        {
            index = 2;
            Id = id;
            GameSdkUnity.Instance.payGoods(index, PayCallBack);
        }
		else if (type == BuyManager.EN_KindType.e_VeryBigGold)
        {
            index = 3;
            Id = id;
            GameSdkUnity.Instance.payGoods(index, PayCallBack);
        }
		else if (type == BuyManager.EN_KindType.e_BigDiamond)
        {
            index = 4;
            Id = id;
            GameSdkUnity.Instance.payGoods(index, PayCallBack);
        }
		else if (type == BuyManager.EN_KindType.e_BigBigDiamond )
        {
            index = 5;
            Id = id;
            GameSdkUnity.Instance.payGoods(index, PayCallBack);
        }
		else if (type == BuyManager.EN_KindType.e_VeryBigDiamond )
        {
            index = 6;
            Id = id;
            GameSdkUnity.Instance.payGoods(index, PayCallBack);
        }
		else if (type == BuyManager.EN_KindType.e_3X_BigDiamond)
        {
            index = 7;
            Id = id;
            GameSdkUnity.Instance.payGoods(index, PayCallBack);
        }
		else if (type == BuyManager.EN_KindType.e_4X_BigDiamond)
        {
            index = 8;
            Id = id;
            GameSdkUnity.Instance.payGoods(index, PayCallBack);
        }
		else if (type == BuyManager.EN_KindType.e_EQUIPALLMAX || type == BuyManager.EN_KindType.e_WEAPONALLMAX)
		{
			BuyCallBack(id, "1", goodPrice, "free", string.Empty);
        }
		else
		{
			return;
		}
	}
	/// <summary>
	/// Grants the item for the pending Id once the video finishes, reports the purchase, then
	/// clears Id.
	/// </summary>
	private void freeVideoCallBack()
	{
		vp_GlobalEvent.Send(EventName.BUYSTATE);
		BuyManager.GetInstance().AddObject(Id);
		vp_GlobalEvent<BuyManager.EN_KindType,EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.GetInstance().CurBuyKindType,EN_PAYSTATE.e_success);
		DataReportManager.instance.DataEyeForBuy(BuyManager.GetInstance().GetKindIdByBuyId(Id), -1);
		Id = null;
	}
	/// <summary>
	/// The payindex argument is not read; the grant uses the pending Id and is skipped when none is
	/// set.
	/// </summary>
	private void PayCallBack(int payindex)
	{
		if (Id != null)
		{
			vp_GlobalEvent.Send(EventName.BUYSTATE);
			BuyManager.GetInstance().AddObject(Id);
			vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.GetInstance().CurBuyKindType, EN_PAYSTATE.e_success);
			DataReportManager.instance.DataEyeForBuy(BuyManager.GetInstance().GetKindIdByBuyId(Id), -1);
        }
	}
	/// <summary>
	/// Result "1" means success: it clears the first-pay flag, grants the item and reports it. Any
	/// other result sends a failure event, then calls selfFail when m_isSelfSdk is set or else
	/// operatorFail when isJiDiFail is set. Both events carry BuyManager's current kind, not the
	/// kind of id.
	/// </summary>
	public void BuyCallBack(string id, string result, string goodPrice, string payMethod, string returnCode)
	{
		DataReportManager.instance.PaySdk(id, goodPrice, result, returnCode, payMethod);
        vp_GlobalEvent.Send(EventName.BUYSTATE);
        if ("1".Equals(result))
        {
            if (SdkManager.m_isFirstPay)
            {
                SdkManager.m_isFirstPay = false;
            }
            BuyManager.GetInstance().AddObject(id);
            vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.GetInstance().CurBuyKindType, EN_PAYSTATE.e_success);
			DataReportManager.instance.DataEyeForBuy(BuyManager.GetInstance().GetKindIdByBuyId(id), -1);
        }
        else
        {
            vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.GetInstance().CurBuyKindType, EN_PAYSTATE.e_failed);
            if (m_isSelfSdk)
            {
                selfFail();
            }
            else if (isJiDiFail)
            {
                operatorFail();
            }

        }
    }


	public void Exit()
	{
		
	}

	public void MoreGame()
	{
		GameSdkUnity.Instance.openMoreGames();
	}
	public void RateGame()
	{
		GameSdkUnity.Instance.openReteGame();
	}

	/// <summary>
	/// 打开游戏菜单
	/// </summary>
	public void openGameMenu()
	{
		GameSdkUnity.Instance.openGameMenu();
	}
}
