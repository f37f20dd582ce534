/// <summary>The crouch button.</summary>
public class CrouchButtonPress : BattleButton
{
}
