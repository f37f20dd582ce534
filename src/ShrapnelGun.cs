using UnityEngine;

/// <summary>The shrapnel gun a boss takes in hand; Init ties it to the enemy holding it.</summary>
public class ShrapnelGun : MonoBehaviour
{
    public EnemyModel m_owner;

    public void Init()
    {
        m_owner = GetComponentInParent<EnemyModel>();
    }
}
