/// <summary>The medikit button (item_3).</summary>
public class AddHpButton : BattleButton
{
}
