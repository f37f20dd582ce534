/// <summary>The fire button.</summary>
public class FireButtonPress : BattleButton
{
}
