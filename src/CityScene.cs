using UnityEngine;

public static class CityScene
{
    /// <summary>Records the loaded city as the player's scene, which OnNextLevel compares with the next level's.</summary>
    public static void CheckCityScene()
    {
        Main.Sington().GetUserData().nowScene = Application.loadedLevelName;
    }
}
