using UnityEngine;

/// <summary>The shrapnel gun a boss takes in hand.</summary>
public class ShrapnelGun : MonoBehaviour
{
    public void Init()
    {
    }
}
