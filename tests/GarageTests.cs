/*
 * Tests of the Garage scene's menus: TestWindow opening and closing windows, the level list with
 * its pages, the setting window's animated open and close, the daily bonus and the exit dialog.
 * Each test loads the scene, calls the handlers directly, lets frames pass and checks window
 * activation, tween values, save data and the loaded scene name.
 */
using System.Linq;
using UnityEngine;

public class GarageTests : GameTest
{
    [Fact]
    public void MenuOpensItsWindows()
    {
        Load("Garage");
        var menu = Find<TestWindow>();
        var button = new GameObject("ShopButton");
        // OpenShop hides the button passed in and activates the Shop window.
        menu.OpenShop(button);
        Assert.False(button.activeSelf);
        Assert.True(Window(GameWindow.Shop).isActivate);

        // OpenHelp toggles the Setting window. The first call shows the "off" sprite, tweens
        // unlockbg to 1 and shows SettingHideOBJ, and the second call undoes all three.
        menu.OpenHelp();
        Seconds(1);
        Assert.True(Window(GameWindow.Setting).isActivate);
        Assert.Equal("off", menu.settingobj.image.sprite.name);
        Assert.Equal(1, Tween("unlockbg").value);
        Assert.True(menu.SettingHideOBJ[0].activeSelf);
        menu.OpenHelp();
        Seconds(1);
        Assert.False(Window(GameWindow.Setting).isActivate);
        Assert.Equal(0, Tween("unlockbg").value);
        Assert.False(menu.SettingHideOBJ[0].activeSelf);

        // Opening the daily bonus hides Mask and closes the Shop. Closing the daily window brings
        // Mask back, and OpenGarage closes a Shop that is open.
        menu.OpenDaily();
        Assert.False(menu.Mask.activeSelf);
        Assert.False(Window(GameWindow.Shop).isActivate);
        Window(GameWindow.DailyBonus).CloseWindow();
        Assert.True(menu.Mask.activeSelf);
        menu.OpenShop(button);
        menu.OpenGarage();
        Assert.False(Window(GameWindow.Shop).isActivate);
    }

    [Fact]
    public void LevelSelectListsTheLevelsAndStartsAnOpenOne()
    {
        // Level 1 has two stars and level 2 is unlocked beforehand. OpenWindow is expected to
        // replace the car "none" with "Bus1".
        Main.Sington().GetNowLevelData(1).nowStars = 2;
        Main.Sington().GetNowLevelData(2).isunlcok = true;
        Main.Sington().GetUserData().nowcar = "none";
        Load("Garage");
        var menu = Find<TestWindow>();
        menu.OpenLevelWindow();
        Assert.Equal("Bus1", Main.Sington().GetUserData().nowcar);
        Assert.True(menu.LevelsHideOBJ[0].activeSelf);
        // Icons are sorted by level before indexing; seven levels fit on one page, so maxPage is
        // 1.
        var icons = Object.FindObjectsOfType<LevelIcon>().OrderBy(i => i.level).ToArray();
        Assert.Equal(Enumerable.Range(1, 7), icons.Select(i => i.level));
        Assert.Equal("1", icons[0].levelText.text);
        Assert.Equal(new[] { true, true, false }, icons[0].stars.Select(s => s.activeSelf));
        // Levels 1 and 2 are open and level 3 shows its lock image.
        Assert.Equal(new[] { false, false, true }, icons.Take(3).Select(i => i.lockImage.activeSelf));
        Assert.Equal(1, Find<SelectType1>().maxPage);

        Find<LevelSelect>().Back();
        Assert.False(menu.LevelsHideOBJ[0].activeSelf);
        // Clicking locked level 3 leaves the player in the Garage. Clicking level 2 afterwards
        // loads City1 at level 2 with the Level mission prefab.
        icons[2].OnPointerClick(null);
        Seconds(0.2f);
        Assert.Equal("Garage", Application.loadedLevelName);
        icons = Object.FindObjectsOfType<LevelIcon>().OrderBy(i => i.level).ToArray();
        icons[1].OnPointerClick(null);
        Seconds(0.5f);
        Assert.Equal("City1", Application.loadedLevelName);
        Assert.Equal(2, CarParkGameRule.Instance.level);
        Assert.Contains(Object.FindObjectsOfType<MissionHandle>(), h => h.name == "Level(Clone)");
    }

    [Fact]
    public void PagesCountUpAndTheDotFollowsThePage()
    {
        // Load is split here: LoadLevel loads at the end of the first frame, and pageCountPer is
        // set before the scene starts in the next one. Seven levels at 3 per page give 3 pages,
        // and level 5 lands on page (5-1)/3 = 1, counted from zero.
        Main.Sington().GetUserData().nowlevel = 5;
        Application.LoadLevel("Garage");
        Host.Frame();
        Find<LevelListMaker>().pageCountPer = 3;
        Host.Frame();
        var pager = Find<SelectType1>();
        Assert.Equal(3, pager.maxPage);
        Assert.Equal(1, pager.nowPage);
        // One more frame lets the dots update; the middle dot is on for page 1, and after nowPage
        // = 2 and a frame the third dot is on.
        Host.Frame();
        Assert.Equal(new[] { "page off", "page on", "page off" }, Dots());
        pager.nowPage = 2;
        Host.Frame();
        Assert.Equal(new[] { "page off", "page off", "page on" }, Dots());
    }

    /// <summary>
    /// Sorts the dots left to right by their anchored x and counts an image without a sprite as
    /// "page off".
    /// </summary>
    static string[] Dots()
    {
        return Object.FindObjectsOfType<UnityEngine.UI.Image>().Where(i => i.name.StartsWith("PageDot"))
            .OrderBy(i => ((RectTransform)i.transform).anchoredPosition.x).Select(i => i.sprite?.name ?? "page off").ToArray();
    }

    [Fact]
    public void SettingWindowOpensAndClosesThroughItsAnimation()
    {
        Load("Garage");
        var window = (SettingWindow)Window(GameWindow.Setting);
        int opened = 0, closed = 0;
        // The window turns active only when its open animation ends, and then the open callback
        // has run once. Two CloseWindow calls still run the close callback once and leave the
        // animation at 0.
        GameWindowInterface.OpenWindow(GameWindow.Setting, false, () => opened++, () => closed++);
        Assert.False(window.isActivate);
        Seconds(1);
        Assert.True(window.isActivate);
        Assert.Equal(1, opened);
        window.CloseWindow();
        window.CloseWindow();
        Seconds(1);
        Assert.Equal(0, window.anim.value);
        Assert.Equal(1, closed);
    }

    [Fact]
    public void DailyBonusGivesTheDaysCoinsOnce()
    {
        // Day 0 is today and shows "+ 100"; day 1 is not yet today. PlayGetCoins adds 100 money,
        // hides exterMoney, plays the day's audio and spawns a Money(Clone) tween with the same
        // text.
        Load("Garage");
        var daily = (DailyBonusCtrl)Window(GameWindow.DailyBonus);
        var first = daily.days[0];
        Assert.True(first.toDay.enabled);
        Assert.False(daily.days[1].toDay.enabled);
        Assert.Equal("+ 100", first.exterMoney.text);
        first.PlayGetCoins();
        Seconds(1);
        Assert.Equal(100, Main.Sington().GetUserData().money);
        Assert.False(first.exterMoney.gameObject.activeSelf);
        Assert.True(first.GetComponent<AudioSource>().isPlaying);
        var copy = Object.FindObjectsOfType<UITween>().Single(t => t.name == "Money(Clone)");
        Assert.Equal(1, copy.value);
        Assert.Equal("+ 100", copy.GetComponent<UnityEngine.UI.Text>().text);

        // After a reload, day 0 stays collected. SetToHasGet and SetToNoGet switch a day's images
        // and texts directly, whatever the date.
        Load("Garage");
        daily = (DailyBonusCtrl)Window(GameWindow.DailyBonus);
        Assert.False(daily.days[0].exterMoney.gameObject.activeSelf);
        Assert.False(daily.days[1].toDay.enabled);
        daily.days[1].ShowAnimate();
        daily.days[1].SetToHasGet();
        Assert.True(daily.days[1].toDay.enabled && daily.days[1].hasImage.enabled);
        Assert.Equal("", daily.days[1].money.text);
        daily.days[1].SetToNoGet();
        Assert.False(daily.days[1].hasImage.enabled);
        Assert.True(daily.days[1].exterMoney.gameObject.activeSelf);
    }

    [Fact]
    public void ExitDialog()
    {
        Load("Garage");
        // MoreGameButton.opened is static, so the test compares against the count taken before the
        // call rather than a fixed number.
        int moreGames = MoreGameButton.opened;
        Find<ExitGame>().OnMoreGames();
        Host.Frame();
        Assert.Equal(moreGames + 1, MoreGameButton.opened);
        Assert.Null(Find<ExitGame>());
        Load("Garage");
        // Yes marks the application as quit. No closes the dialog, and the object is gone once a
        // frame has passed.
        Find<ExitGame>().Yes();
        Assert.True(Application.hasQuit);
        Find<ExitGame>().No();
        Host.Frame();
        Assert.Null(Find<ExitGame>());
    }
}
