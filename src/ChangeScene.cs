using UnityEngine;

public static class ChangeScene
{
    /// <summary>Opens the scene; type names the transition effect, which has nothing to draw here.</summary>
    public static void StartChange(string scene, int type)
    {
        Application.LoadLevel(scene);
    }
}
