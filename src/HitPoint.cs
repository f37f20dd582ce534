using UnityEngine;

/// <summary>Marks the head collider of a body: a hit on it is a headshot (head defence, Iscrit 2).</summary>
public class HitPoint : MonoBehaviour
{
}
