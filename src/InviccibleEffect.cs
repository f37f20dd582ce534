using UnityEngine;

/// <summary>Marks an effect object shown on an enemy while it is invincible.</summary>
public class InviccibleEffect : MonoBehaviour
{
}
