/// <summary>The turn-right button.</summary>
public class RightDirectionButtonPress : BattleButton
{
}
