/// <summary>The kind of battle being played; the battle's controllers set it when a level starts.</summary>
public static class GameModeManager
{
    public enum EN_GameMode
    {
        Normal,
        Boss,
        SurvivalArena,
    }

    public static EN_GameMode GameMode = EN_GameMode.Normal;
}
