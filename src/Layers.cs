/*
 * Resolves named layers to their indices once, when the class is first used, and builds physics
 * masks from them.
 */
using UnityEngine;

public class Layers {
	
	/// <summary>
	/// NameToLayer returns -1 for a name that is not defined in the project's layer settings.
	/// </summary>
	public static int Default = LayerMask.NameToLayer("Default");
	public static int	Enemy = LayerMask.NameToLayer("Enemy");
	public static int	Police = LayerMask.NameToLayer("Police");
	public static int	People = LayerMask.NameToLayer("People");
	public static int	Debris = LayerMask.NameToLayer("Debris");
	public static int	Empty = LayerMask.NameToLayer("Empty");
	public static int	Crate = LayerMask.NameToLayer("Crate");
	public static int	Sand = LayerMask.NameToLayer("Sand");
	public static int	Floor = LayerMask.NameToLayer("Floor");
	public static int	RPG = LayerMask.NameToLayer("RPG");
	public static int PlayerCover = LayerMask.NameToLayer("PlayerCover");

    public static class Mask
    {
        /// <summary>
        /// Each ~ mask covers every layer except the ones listed, so only Debris is left out for
        /// bullets; Players instead selects just Police and People.
        /// </summary>
        public static int BulletBlockers = ~(1 << Layers.Debris);
        public static int PlayerBlockers = ~(1 << Layers.Debris | 1 << Layers.PlayerCover | 1 << Layers.Police);
        public static int EnemyBlockers = ~(1 << Layers.Debris | 1 << Layers.Enemy | 1 << Layers.Crate);
        public static int Players = 1 << Layers.Police | 1 << Layers.People;
    }
    const string enemy = "Enemy";
    const string police = "Police";
    const string debris = "Debris";
    const string empty = "Empty";
    const string crate = "Crate";
    const string sand = "Sand";
    const string floor = "Floor";
    const string rpg = "RPG";
    const string people = "People";
    const string Cover = "PlayerCover";


}
