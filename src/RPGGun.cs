using UnityEngine;

/// <summary>The rocket launcher held (hidden until needed) in the hand of RPG and cowboy enemies.</summary>
public class RPGGun : MonoBehaviour
{
}
