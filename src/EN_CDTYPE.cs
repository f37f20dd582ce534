/// <summary>
/// Battle statistics that the activities count (UDActMgr.StatisticsData).
/// </summary>
public enum EN_CDTYPE
{
    KillEnemy = 1,  //杀敌
    HeadShoot = 2,  //爆头
    Grenade = 3,    //使用手雷
    CureBag = 4,    //使用医疗包
}
