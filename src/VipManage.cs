using UnityEngine;

/// <summary>
/// VIP: owned once the VIP pack is bought (kept in the save); VIP pays 80% of diamond prices.
/// </summary>
public class VipManage
{
    static VipManage m_instance = new VipManage();
    public static VipManage GetInstance()
    {
        return m_instance;
    }

    public bool GetIsBuyVip()
    {
        return PlayerPrefs.GetInt("IsBuyVip", 0) == 1;
    }

    public void SetIsBuyVip(bool isVip)
    {
        PlayerPrefs.SetInt("IsBuyVip", isVip ? 1 : 0);
    }

    public float GetDiamondDiscount()
    {
        return 0.8f;
    }
}
