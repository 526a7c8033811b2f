using UnityEngine;

/// <summary>Pro or free mode, and whether free mode is open, kept in PlayerPrefs.</summary>
public class ModeInfo
{
    static ModeInfo sington = new ModeInfo();

    public string IsFreeMode = "IsFreeMode";
    public string FreeModeIsUnLock = "FreeModeIsUnLock";
    public string HaveEnteredFreeMode = "HaveEnteredFreeMode";

    public static ModeInfo GetSington() { return sington; }

    public bool IsInFreeMode() { return PlayerPrefs.GetInt(IsFreeMode, 0) == 1; }

    /// <summary>Free mode is open once bought or once enough stars are won.</summary>
    public bool UnlockFreeMode()
    {
        return PlayerPrefs.GetInt(FreeModeIsUnLock, 0) == 1 || GameConfiguration.GetNowUnLockStar() >= GameConfiguration.NeedUnlockStar;
    }

    /// <summary>The game starts in pro mode until the player picks free mode.</summary>
    public void GameStartSet() { PlayerPrefs.SetInt(IsFreeMode, 0); }
}
