/// <summary>The turn-left button.</summary>
public class LeftDirectionButtonPress : BattleButton
{
}
