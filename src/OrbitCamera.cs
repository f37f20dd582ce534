using UnityEngine;

/// <summary>The root of a camera animation: plays and stops a named camera move on its Animation.</summary>
public class OrbitCamera : MonoBehaviour
{
    public void PlayAni(string name)
    {
        GetComponentInChildren<Animation>().Play(name);
    }

    public void StopAni()
    {
        GetComponentInChildren<Animation>().Stop();
    }
}
