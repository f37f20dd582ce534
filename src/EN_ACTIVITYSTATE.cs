/// <summary>
/// State of an online reward entry; the values match SaveManager.OnlineState, whose saved ints the
/// entries are given.
/// </summary>
public enum EN_ACTIVITYSTATE
{
    UnBegin = 0,    //未开始
    Begin = 1,      //计时中
    CanGet = 2,     //可领取
    GetOver = 3,    //已领取
}
