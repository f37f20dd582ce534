/// <summary>
/// The guide's steps; a step's value is the guide id sent with GUIDE_START / GUIDE_FINISH.
/// </summary>
public class UIGuide
{
    public enum EN_GUIDE
    {
        GUIDE_5 = 5,    //开始战斗
        GUIDE_53 = 53,  //升级弹窗关闭
    }
}
