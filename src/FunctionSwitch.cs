/// <summary>
/// Build switches, set as a released game runs: guide on, debug off, data reports on, SDK payments on.
/// </summary>
public static class FunctionSwitch
{
    /// <summary>新手引导开关</summary>
    public static bool m_isGuide = true;
    /// <summary>调试开关：打开时帮助按钮会清空存档</summary>
    public static bool m_isDebug = false;
    /// <summary>关闭数据上报</summary>
    public static bool DATAREPORTCLOSE = false;
    /// <summary>SdkManager.EN_SdkType: 0 free, 1 SDK payments</summary>
    public static int SDK = 1;
}
