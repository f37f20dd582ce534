using UnityEngine;

/// <summary>Marks the right hand bone that holds the weapon, its muzzle effect and the RPG gun.</summary>
public class RightHand : MonoBehaviour
{
}
