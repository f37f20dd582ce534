/// <summary>
/// Game modes; the value indexes SaveManager.ModeGroup.
/// </summary>
public enum EN_MODETYPE
{
    E_Adventure = 0,    //冒险模式
    E_Infinite = 1,     //无尽模式
}
