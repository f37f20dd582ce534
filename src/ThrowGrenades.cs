/// <summary>A throw button: the bazooka (item_1) or the grenade (item_2).</summary>
public class ThrowGrenades : BattleButton
{
}
