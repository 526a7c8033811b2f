/// <summary>
/// Holds the message shown when no reward video is ready.
/// </summary>
public static class WatchAdToUnlockItem
{
    public const string noAdsAvailable = "No video is ready now, please try again later.";
}
