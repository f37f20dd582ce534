using UnityEngine;

/// <summary>A cannon the player fires; a hit whose source is a Cannon counts as a player item's.</summary>
public class Cannon : MonoBehaviour
{
}
