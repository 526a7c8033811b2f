using GameDataEditor;

public static class GameConfiguration
{
    /// <summary>Stars that open free mode without buying it.</summary>
    public const int NeedUnlockStar = 9;

    /// <summary>The stars won over all levels.</summary>
    public static int GetNowUnLockStar()
    {
        int stars = 0;
        foreach (string key in Main.Sington().GetKeysBySchema("LevelData"))
        {
            GDELevelDataData level;
            Main.Sington().GetGameDate().TryGetCustom(key, out level);
            stars += level.nowStars;
        }
        return stars;
    }
}
