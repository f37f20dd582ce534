/// <summary>The special bullet reload button (ReloadSpecialBullet), shown once the weapon has a special bullet.</summary>
public class SpecialBulletButtonPress : BattleButton
{
    public void SetIsVisible(bool isShow)
    {
        SetButtonStatus(isShow);
    }
}
