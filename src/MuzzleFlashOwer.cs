using UnityEngine;

/// <summary>The muzzle flash of an enemy gun: plays its particles on each shot.</summary>
public class MuzzleFlashOwer : MonoBehaviour
{
    public void Flash()
    {
        ParticleSystem particle = GetComponent<ParticleSystem>();
        if (particle)
        {
            particle.Play();
        }
    }
}
