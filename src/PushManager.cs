/// <summary>
/// Push points: places where the game offers a pack by itself (DataReportManager's "...Push"
/// sources). At a point the once-a-day offer opens: the VIP pack, or the big diamond pack for VIPs.
/// </summary>
public class PushManager
{
    static PushManager m_instance = new PushManager();
    public static PushManager Instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// point names the place ("enterPush" ...); group the players it is for ("all").
    /// </summary>
    public void PushPoint(string point, string group)
    {
        DataReportManager.instance.POP_PLACE = (DataReportManager.EN_ITEMSOURCE)System.Enum.Parse(typeof(DataReportManager.EN_ITEMSOURCE), "ITEM_" + point);
        PopUiManager.GetInstance().ShowVIPPresentOrDiamondByAuto();
    }
}
