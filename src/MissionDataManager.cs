/// <summary>
/// Mission kinds; e_null stands for every kind.
/// </summary>
public class MissionDataManager
{
    public enum EN_MissionType
    {
        e_null = 0,         //全部
        e_mainLine = 1,     //主线任务
        e_daily = 2,        //每日任务
        e_attMonthDay = 3,  //签到
        e_attMonthAll = 4,  //累计签到
    }
}
