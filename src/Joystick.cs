/// <summary>The move joystick (joyStickControl).</summary>
public class Joystick : BattleButton
{
}
