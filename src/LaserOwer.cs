using UnityEngine;

/// <summary>
/// Holds the laser sight of an enemy gun (its children). WeaponData.CreateLaser says whether the weapon
/// has one; SetLaserScope shows or hides it accordingly.
/// </summary>
public class LaserOwer : MonoBehaviour
{
    public bool m_hasLaser;

    public void SetLaserScope()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(m_hasLaser);
        }
    }
}
