using UnityEngine;

/// <summary>The trail of a grenade in flight: shown while it flies, hidden in the hand and after.</summary>
public class GrenadesTail : MonoBehaviour
{
    public void Fire(bool isFly)
    {
        gameObject.SetActive(isFly);
    }
}
