/// <summary>
/// Rewards by award id, from the gifts table (obj_type, obj_id, obj_num).
/// </summary>
public class RankManager
{
    static RankManager m_instance = new RankManager();
    public static RankManager Instance
    {
        get { return m_instance; }
    }

    public GameDefine.ObjectInfo[] GetReward(int awardId)
    {
        return GameDefine.ObjectInfo.Read(gifts.Instance(), awardId.ToString()).ToArray();
    }
}
