/// <summary>The reload button.</summary>
public class AddBulletButtonPress : BattleButton
{
}
