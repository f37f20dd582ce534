using UnityEngine;

/// <summary>Ends a scripted (director) scene: back to the menu.</summary>
public class RsetScene : MonoBehaviour
{
    public void DirectorReturn()
    {
        Application.LoadLevel("MenuScene");
    }
}
