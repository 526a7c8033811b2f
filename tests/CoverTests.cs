/*
 * Tests that drive the cover scene through the GameTest helpers. Each test sets save data or
 * PlayerPrefs, loads the scene with Load, calls the Cover or EasySetting handlers directly, lets
 * frames pass with Seconds (30 frames per second) and checks tweens, prefs, scene names and played
 * sounds. The GameTest constructor calls Host.Reset and SDKManager.Reset before every test, so
 * state carries only within one test. The last test calls NotificationCenter directly to check
 * that delivery goes by notice name.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class CoverTests : GameTest
{
    [Fact]
    public void CoverOpens()
    {
        // IsFreeMode starts at 1 so that the later assert shows that opening the cover sets it
        // back to 0.
        PlayerPrefs.SetInt("IsFreeMode", 1);
        // Stars of 2 and 1 add up to 3, which the cover is expected to show as nowStar and
        // nowStar2 against a target of 9. That keeps free mode locked.
        Main.Sington().GetNowLevelData(1).nowStars = 2;
        Main.Sington().GetNowLevelData(2).nowStars = 1;
        Load("Cover");
        // One second is 30 frames, enough for the Cover tween to reach 1.
        Seconds(1);
        var cover = Find<Cover>();
        Assert.Equal(0, PlayerPrefs.GetInt("IsFreeMode"));
        Assert.Equal(1, Tween("Cover").value);
        Assert.True(cover.LockFreemodeImage.activeSelf);
        Assert.False(cover.nomalFreemodeImage.activeSelf);
        Assert.True(cover.sound.isOn && cover.music.isOn);
        // The texts run in pairs of target and current, then the third target and the price text.
        Assert.Equal(new[] { "/9", "3", "/9", "3", "9", "$3.99" },
            new[] { cover.destStar.text, cover.nowStar.text, cover.destStar2.text, cover.nowStar2.text, cover.destStar3.text, cover.freeModeFriceText.text });
        Assert.Equal(0, PlayerPrefs.GetInt("FreeModeIsUnLock"));
        // The Buy sound must not play on load; the purchase test shows that it plays only after a
        // completed purchase.
        Assert.DoesNotContain("Buy", MasterAudio.playing);
    }

    [Fact]
    public void SoundAndMusicAreSavedAndReadBack()
    {
        // Both switches are turned off and the scene is loaded again, so the asserts read values
        // that survived a scene load rather than the old Cover object.
        Load("Cover");
        Find<Cover>().OnSound(false);
        Find<Cover>().OnMusic(false);
        Load("Cover");
        var easy = Find<EasySetting>();
        Assert.False(Find<Cover>().sound.isOn);
        Assert.False(Find<Cover>().music.isOn);
        Assert.True(easy.sound.Off[0].activeSelf && easy.music.Off[0].activeSelf);
        Assert.False(easy.sound.On[0].activeSelf);
        // The EasySetting handlers switch both back on; a mixer volume of 1 shows that sound is
        // back at full.
        easy.OnSound();
        easy.OnMusic();
        Assert.Equal(1f, PersistentAudioSettings.MixerVolume);
        // A third load confirms that the switched-on state was saved too.
        Load("Cover");
        Assert.True(Find<Cover>().sound.isOn && Find<Cover>().music.isOn);
        Assert.True(Find<EasySetting>().music.On[0].activeSelf);
    }

    [Fact]
    public void SettingPanelsShowAndHide()
    {
        Load("Cover");
        var cover = Find<Cover>();
        var easy = Find<EasySetting>();
        // OnSetting toggles the panel: the first call tweens it to 1 and the second back to 0.
        // OnCloseSetting always closes it.
        cover.OnSetting();
        Seconds(1);
        Assert.Equal(1, Tween("Setting").value);
        cover.OnSetting();
        Seconds(1);
        Assert.Equal(0, Tween("Setting").value);
        cover.OnSetting();
        Seconds(1);
        cover.OnCloseSetting();
        Seconds(1);
        Assert.Equal(0, Tween("Setting").value);
        // OpenSetting on EasySetting toggles the same panel and flips the x scale of
        // buttonShowState between 1 and -1.
        easy.OpenSetting();
        Seconds(1);
        Assert.Equal(1, Tween("Setting").value);
        Assert.Equal(1, easy.buttonShowState.localScale.x);
        easy.OpenSetting();
        Seconds(1);
        Assert.Equal(0, Tween("Setting").value);
        Assert.Equal(-1, easy.buttonShowState.localScale.x);
    }

    [Fact]
    public void HelpOpensItsScene()
    {
        Load("Cover");
        // OnHelp switches to the Help scene; one frame is enough before the scene name changes.
        Find<Cover>().OnHelp();
        Host.Frame();
        Assert.Equal("Help", Application.loadedLevelName);
    }

    [Fact]
    public void ProModeOpensTheGarage()
    {
        Load("Cover");
        PlayerPrefs.SetInt("IsFreeMode", 1);
        // OnProMode clears IsFreeMode at once, but the Garage appears only after a short delay, so
        // 0.2 s (6 frames) pass before the check.
        Find<Cover>().OnProMode();
        Assert.Equal(0, PlayerPrefs.GetInt("IsFreeMode"));
        Seconds(0.2f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.NotNull(Find<TestWindow>());
    }

    [Fact]
    public void FreeModeIsLockedUntilEnoughStars()
    {
        Load("Cover");
        // Without stars, OnFreeMode only shows the FreeModePanel and the cover stays loaded.
        Find<Cover>().OnFreeMode();
        Seconds(1);
        Assert.Equal(1, Tween("FreeModePanel").value);
        Assert.Equal("Cover", Application.loadedLevelName);
        Find<Cover>().HideFreePanel();
        Seconds(1);
        Assert.Equal(0, Tween("FreeModePanel").value);

        // Three stars in each of levels 1 to 3 make 9, enough to unlock. OnFreeMode then loads the
        // Garage and sets both prefs.
        for (int level = 1; level <= 3; level++) Main.Sington().GetNowLevelData(level).nowStars = 3;
        Find<Cover>().OnFreeMode();
        Seconds(0.2f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("IsFreeMode"));
        Assert.Equal(1, PlayerPrefs.GetInt("HaveEnteredFreeMode"));
    }

    [Fact]
    public void BuyingFreeModeNeedsAPaidPurchase()
    {
        Load("Cover");
        var cover = Find<Cover>();
        cover.OnFreeMode();
        // Pressing buy does not unlock anything by itself. The unlock, the image switch, the Buy
        // sound, the hidden panel and the closed interstitials all wait for CompletePurchase.
        cover.OnRealMoneyBuy();
        Seconds(1);
        Assert.False(ModeInfo.GetSington().UnlockFreeMode());
        Assert.True(cover.LockFreemodeImage.activeSelf);

        SDKManager.Instance().CompletePurchase();
        Seconds(1);
        Assert.True(ModeInfo.GetSington().UnlockFreeMode());
        Assert.True(cover.nomalFreemodeImage.activeSelf);
        Assert.Contains("Buy", MasterAudio.playing);
        Assert.Equal(0, Tween("FreeModePanel").value);
        Assert.True(SDKManager.Instance().interstitialsClosed);
    }

    [Fact]
    public void FreeModeOpensAtTheNeededStarSumOverAllLevels()
    {
        // Stars in levels 1, 6 and 4 show that the sum covers all levels. 3+3+2 = 8 falls short,
        // and one more star in level 5 makes 9 and unlocks.
        Main.Sington().GetNowLevelData(1).nowStars = 3;
        Main.Sington().GetNowLevelData(6).nowStars = 3;
        Main.Sington().GetNowLevelData(4).nowStars = 2;
        Assert.Equal(8, GameConfiguration.GetNowUnLockStar());
        Assert.False(ModeInfo.GetSington().UnlockFreeMode());
        Main.Sington().GetNowLevelData(5).nowStars = 1;
        Assert.True(ModeInfo.GetSington().UnlockFreeMode());
    }

    [Fact]
    public void NoticesReachOnlyLiveObserversOfThatName()
    {
        // Gone is destroyed and a frame passes so that the destruction completes. Pong reaches
        // nobody, and Ping reaches only the live observer, along with its sender.
        var live = new GameObject("Live").AddComponent<Listener>();
        var gone = new GameObject("Gone").AddComponent<Listener>();
        var sender = new GameObject("Sender").transform;
        NotificationCenter.DefaultCenter.AddObserver(live, "Ping");
        NotificationCenter.DefaultCenter.AddObserver(gone, "Ping");
        Object.Destroy(gone.gameObject);
        Host.Frame();
        NotificationCenter.DefaultCenter.PostNotification(sender, "Pong");
        Assert.Null(live.last);
        NotificationCenter.DefaultCenter.PostNotification(sender, "Ping");
        Assert.Same(sender, live.sender);
        Assert.Null(gone.last);
    }
}
