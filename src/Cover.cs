/*
 * Main menu screen. It syncs the sound and music toggles with the saved volumes, shows star
 * progress toward the unlock count, and routes the player into the garage in either pro mode or
 * free mode. Free mode stays locked until a purchase under freeModeKey succeeds. BuySucceeded,
 * either from billing or from the restore check in Start, writes the unlock pref and swaps the
 * lock images. Awake calls GameStartSet before Start reads any mode state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cover : SDKComponent
{
    public Toggle music;
    public Toggle sound;
    private bool isSettingOpen;

    public Text destStar;
    public Text nowStar;
    public Text destStar2;
    public Text nowStar2;
    public Text destStar3;

    public Text freeModeFriceText;

    public GameObject LockFreemodeImage;
    public GameObject nomalFreemodeImage;

    /// <summary>
    /// Only displayed in the price text. Billing and restore are keyed by freeModeKey.
    /// </summary>
    public string freeModePrice = "$3.99";
    public string freeModeKey = "FreeModeKey_6";

    // Use this for initialization
    void Awake()
    {
        ModeInfo.GetSington().GameStartSet();
    }

    public void CheckFreeModeIsUnlock()
    {
        if (!ModeInfo.GetSington().UnlockFreeMode())
        {
            LockFreemodeImage.SetActive(true);
            nomalFreemodeImage.SetActive(false);
        }
        else
        {
            LockFreemodeImage.SetActive(false);
            nomalFreemodeImage.SetActive(true);
        }
    }

    void Start()
    {
        UITween.ShowTween("Cover");
        CheckFreeModeIsUnlock();
        // A saved volume of exactly 0 turns the matching toggle off. Any other value leaves the
        // toggle's current state.
        if (PersistentAudioSettings.MixerVolume == 0)
        {
            sound.isOn = false;
        }
        if (PersistentAudioSettings.MusicVolume == 0)
        {
            music.isOn = false;
        }
        Main.Sington();
        FreshStarNumber();
        // A restorable earlier purchase runs the full success path, so the lock images and prefs
        // update without buying again.
        if (SDKManager.Instance().CheckRestoreItem(GetFreeModePurchaseKey()))
        {
            BuySucceeded();
        }
    }
    /// <summary>
    /// The toggles write only 1 or 0 to the saved volumes, never an intermediate level.
    /// </summary>
    public void OnSound(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MixerVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MixerVolume = 0;
        }
    }

    public void OnMusic(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MusicVolume = 0;
        }
    }

    /// <summary>
    /// Each call flips the panel between shown and hidden. OnCloseSetting always hides it and
    /// resets the flag.
    /// </summary>
    public void OnSetting()
    {
        if (!isSettingOpen)
        {
            isSettingOpen = true;
            UITween.ShowTween("Setting");
        }
        else
        {
            isSettingOpen = false;
            UITween.HideTween("Setting");
        }
    }

    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }

    public void OnHelp()
    {
        ChangeScene.StartChange("Help", 2);
    }

    public void OnProMode()
    {
        // Writing 0 clears free mode before the garage loads.
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
        Loading.LoadScene("Garage", "Loading");
    }

    public void OnFreeMode()
    {
        // When free mode is unlocked, the load starts and then both mode prefs are written. When
        // it is locked, the purchase panel is shown instead.
        if (ModeInfo.GetSington().UnlockFreeMode())
        {
            Loading.LoadScene("Garage", "Loading");
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 1);
            PlayerPrefs.SetInt(ModeInfo.GetSington().HaveEnteredFreeMode, 1);
        }
        else
        {
            UITween.ShowTween("FreeModePanel");
        }
    }

    public void HideFreePanel()
    {
        UITween.HideTween("FreeModePanel");
    }

    public void FreshStarNumber()
    {
        destStar.text = "/" + GameConfiguration.NeedUnlockStar;
        nowStar.text = "" + GameConfiguration.GetNowUnLockStar();

        destStar2.text = "/" + GameConfiguration.NeedUnlockStar;
        // The second counter copies the first, so both show the same value.
        nowStar2.text = nowStar.text;
        destStar3.text = "" + GameConfiguration.NeedUnlockStar;
        freeModeFriceText.text = freeModePrice;
    }

    public void OnRealMoneyBuy()
    {
        SDKManager.Instance().BillItem(this, GetFreeModePurchaseKey());
    }

    public string GetFreeModePurchaseKey()
    {
        return freeModeKey;
    }

    /// <summary>
    /// Called on a successful purchase and from Start on restore. Besides the unlock pref it plays
    /// a sound, closes the panel, refreshes the lock images and calls SDKManager's
    /// CloseAdMobeInterstitialAllTheTime.
    /// </summary>
    public override void BuySucceeded()
    {
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);
        MasterAudio.PlaySound("Buy");

        HideFreePanel();

        CheckFreeModeIsUnlock();

        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
    }

    /// <summary>
    /// Writes the same unlock pref as BuySucceeded and hides the panel, without the sound, the
    /// image refresh or the SDKManager call.
    /// </summary>
    public void OnTestBuy()
    {
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);

        HideFreePanel();
    }
}
