/// <summary>
/// The menu's 3D weapon, turned by a drag on the weapon's area; answers "GetUIWeapon".
/// </summary>
public class UIWeaponController : UIDragModel
{
    protected override string ModelEvent { get { return "GetUIWeapon"; } }
}
