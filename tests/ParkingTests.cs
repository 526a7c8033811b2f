/*
 * Tests of how a City1 level ends: parking in the final ParkArea, the rewards and stars of a win,
 * the ways to fail, pause, reward ads and skipping, the storage door and the program's entry
 * point. Win sets the time left on a level-1 run and parks the car. Park places the car, stopped,
 * at the area's center and sends OnTriggerEnter itself, so no physics step is needed. FailWithSkip
 * lets a level run out of time and returns the skip button.
 */
using System.Linq;
using UnityEngine;
using DarkTonic.MasterAudio;

public class ParkingTests : GameTest
{
    /// <summary>
    /// FindObjectOfType returns the first ParkArea found; the tests expect the final area.
    /// </summary>
    static ParkArea Final { get { return Object.FindObjectOfType<ParkArea>(); } }

    /// <summary>
    /// The time left is indexed by star count: 20 for 0, 50 for 1, 80 for 2, 110 for 3. Seven
    /// seconds let the park bar fill and the win screens finish.
    /// </summary>
    static CarParkGameRule Win(int stars)
    {
        var rule = Level(1);
        rule.time = new[] { 20, 50, 80, 110 }[stars];
        Park(Final, rule.currentVehicleType);
        Seconds(7);
        return rule;
    }

    [Fact]
    public void ParkingFillsTheBarThenCompletesTheArea()
    {
        var rule = Level(1);
        // The area is set to send ParkComplete, the notice the bus-stop test shows taking control
        // away.
        Final.ParkCompleteSendMessge = "ParkComplete";
        Park(Final, rule.currentVehicleType);
        // Standing still fills the bar over about 2 s: it is halfway (0.4 to 0.6) after 1 s and
        // complete after 2.2 s. Then ParkInfo is removed, the mission node is complete and the
        // camera switches to Camera2.
        Seconds(1);
        Assert.InRange(Final.progress, 0.4f, 0.6f);
        Assert.InRange(Find<ParkInfo>().bar.fillAmount, 0.4f, 0.6f);
        Seconds(1.2f);
        Assert.True(Final.succeed);
        Assert.Null(Find<ParkInfo>());
        Assert.True(Final.GetComponent<MissionNode>().isComplete);
        Assert.Equal("Camera2", rule.followCamera.nowFollowData.name);
        Assert.False(rule.currentVehicleType.canControl);
    }

    [Fact]
    public void ParkingNeedsTheSidesClearTheCarSlowAndTheAngleRight()
    {
        var rule = Level(1);
        var car = rule.currentVehicleType;
        Park(Final, car);
        // Each blocker keeps Final.time at 0 for half a second: an occupied side trigger, a
        // horizontal speed of 0.2, or a yaw of 60 once needDir is set. A vertical speed of -5
        // alone does not block.
        Final.Sides[2].SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Seconds(0.5f);
        Assert.Equal(0, Final.time);
        Final.Sides[2].SendMessage("OnTriggerExit", car.GetComponent<Collider>());
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, -5, 0.2f);
        Seconds(0.5f);
        Assert.Equal(0, Final.time);
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, -5, 0);
        Final.needDir = true;
        car.transform.eulerAngles = new Vector3(0, 60, 0);
        Seconds(0.5f);
        Assert.Equal(0, Final.time);
        // With supportInverDir, a yaw of 170 counts as 10 degrees from the reversed direction, so
        // the timer runs again to about 0.5.
        Final.supportInverDir = true;
        car.transform.eulerAngles = new Vector3(0, 170, 0);
        Seconds(0.5f);
        Assert.InRange(Final.angle, 9.9f, 10.1f);
        Assert.InRange(Final.time, 0.4f, 0.6f);
    }

    [Fact]
    public void WinGivesStarsMoneyAndTheNextLevel()
    {
        // Win(2) leaves 80 s on the clock, and time scale 0 freezes it there. The star bonus is 2
        // × 100 = 200, the time bonus is the time left × 2 truncated, and the total goes into
        // money. Level 1 keeps 2 stars and level 2 unlocks.
        var rule = Win(2);
        var ui = rule.uiCtrl;
        Assert.True(rule.iswin);
        Assert.Equal(0, TimeManager.scale);
        Assert.True(ui.win.activeSelf);
        Assert.Equal(new float[] { 1, 1, 0, 1, 1 }, new[] { "Star1", "Star2", "Star3", "winOver", "winOverButton" }.Select(n => Tween(n).value));
        int timeBonus = (int)(rule.time * 2);
        Assert.Equal(new[] { "200", timeBonus.ToString(), (200 + timeBonus).ToString(), "x2    x100", "x" + (int)rule.time + "    x2" },
            new[] { ui.starBonue.text, ui.timeBonus.text, ui.totalBonus.text, ui.starInfo.text, ui.timeInfo.text });
        Assert.Equal(200 + timeBonus, Main.Sington().GetUserData().money);
        Assert.Equal(2, Main.Sington().GetNowLevelData(1).nowStars);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Assert.Contains("LevelComplete", MasterAudio.playing);
        Assert.False(rule.freeModeUnLockTip.activeSelf);

        rule = Level(1);
        // Setting nowlevel to 7 after the level has loaded still shows the winOverButton after a
        // win.
        Main.Sington().GetUserData().nowlevel = 7;
        Park(Final, rule.currentVehicleType);
        Seconds(7);
        Assert.Equal(1, Tween("winOverButton").value);
    }

    [Fact]
    public void OnlyNewStarsPayAndTheWinThatOpensFreeModeShowsTheTip()
    {
        // Level 1 already holds 2 stars, so winning with 1 pays "0" and keeps 2. Winning with 3
        // pays only the new third star, 100. With levels 2 and 3 at 3 each, the sum reaches 9 and
        // the unlock tip shows.
        Main.Sington().GetNowLevelData(1).nowStars = 2;
        Main.Sington().GetNowLevelData(2).nowStars = 3;
        Main.Sington().GetNowLevelData(3).nowStars = 3;
        var rule = Win(1);
        Assert.Equal("0", rule.uiCtrl.starBonue.text);
        Assert.Equal(2, Main.Sington().GetNowLevelData(1).nowStars);
        Assert.False(rule.freeModeUnLockTip.activeSelf);
        rule = Win(3);
        Assert.Equal("100", rule.uiCtrl.starBonue.text);
        Assert.Equal(1, Tween("Star3").value);
        Assert.True(rule.freeModeUnLockTip.activeSelf);
    }

    [Fact]
    public void TimeOutFailsTheLevel()
    {
        var rule = Level(1);
        // A clock of 0.2 s runs out well within 2 s (60 frames).
        rule.time = 0.2f;
        Seconds(2);
        Assert.True(rule.isFail);
        Assert.Equal("Time Out!", rule.uiCtrl.infoText.text);
        Assert.Contains("TimeOut", MasterAudio.playing);
        Assert.True(rule.uiCtrl.fail.activeSelf);
        Assert.Equal(0, TimeManager.scale);
    }

    [Fact]
    public void CrashFailsTheLevel()
    {
        var rule = Level(1);
        // OutSide switches to the Dead camera, removes control, raises the center of mass to
        // (0,5,0) and halves time. The crash message and fail panel come later, within 6 s.
        Post("OutSide");
        Assert.Equal("Dead", rule.followCamera.nowFollowData.name);
        Assert.False(rule.currentVehicleType.canControl);
        Assert.Equal(new Vector3(0, 5, 0), rule.currentVehicleType.GetComponent<Rigidbody>().centerOfMass);
        Assert.Equal(0.5f, TimeManager.scale);
        Seconds(6);
        Assert.Equal("Your vehicle crashed!", rule.uiCtrl.overInfo.text);
        Assert.True(rule.uiCtrl.fail.activeSelf);
    }

    [Fact]
    public void LosingAllTheGoodsFailsTheLevel()
    {
        var rule = Level(1);
        var goods = Find<GoodTriger>();
        // Each box leaving the trigger lowers the count from "2/2" to "0/2", and losing all of
        // them fails the level a few seconds later.
        Assert.Equal("2/2", rule.uiCtrl.goodText.text);
        goods.SendMessage("OnTriggerExit", goods.goods[0].GetComponent<Collider>());
        Assert.Equal("1/2", rule.uiCtrl.goodText.text);
        goods.SendMessage("OnTriggerExit", goods.goods[1].GetComponent<Collider>());
        Assert.Equal("0/2", rule.uiCtrl.goodText.text);
        Seconds(4);
        Assert.Equal("All the goods lost!", rule.uiCtrl.infoText.text);
        Assert.True(rule.uiCtrl.fail.activeSelf);

        rule = Level(1);
        goods = Find<GoodTriger>();
        // When the goods are lost and the clock runs out together, the failure is reported as
        // "Time Out!".
        foreach (var box in goods.goods) goods.SendMessage("OnTriggerExit", box.GetComponent<Collider>());
        rule.time = 0.2f;
        Seconds(4);
        Assert.Equal("Time Out!", rule.uiCtrl.infoText.text);
    }

    [Fact]
    public void PauseStopsTheLevelWhileDriving()
    {
        var rule = Level(1);
        int ads = SDKManager.Instance().interstitialsShown;
        // Pause freezes the clock, shows the Pause tween and one more interstitial. HidePause
        // resumes the clock within 0.6 s.
        rule.ShowPause();
        float time = rule.time;
        Seconds(1);
        Assert.True(rule.isPause && rule.uiCtrl.pause.activeSelf);
        Assert.Equal(1, Tween("Pause").value);
        Assert.Equal(time, rule.time);
        Assert.Equal(ads + 1, SDKManager.Instance().interstitialsShown);
        rule.HidePause();
        Seconds(0.6f);
        Assert.False(rule.isPause || rule.uiCtrl.pause.activeSelf);
        Assert.True(rule.time < time);
        // SetPause toggles pause. With vehicle control off, ShowPause does not pause.
        rule.uiCtrl.SetPause();
        Assert.True(rule.isPause);
        rule.uiCtrl.SetPause();
        rule.currentVehicleType.ToggleVehicleControl(false);
        rule.ShowPause();
        Assert.False(rule.isPause);
    }

    [Fact]
    public void RewardsAddMoneyAndTheTimeBonusAgain()
    {
        var rule = Win(1);
        var reward = Find<RewardMoneyScript>();
        int money = Main.Sington().GetUserData().money, bonus = rule.uiCtrl.nowGameGetMoney;
        int total = int.Parse(rule.uiCtrl.totalBonus.text);
        // Claiming the reward adds nowGameGetMoney again. The time bonus text shows twice that
        // amount, the total grows by it, "+" and the amount appear with their tween at 1, and the
        // reward object shrinks to scale 0.
        reward.LevelRewardMultiply();
        Seconds(1.5f);
        Assert.Equal(money + bonus, Main.Sington().GetUserData().money);
        Assert.Equal((2 * bonus).ToString(), rule.uiCtrl.timeBonus.text);
        Assert.Equal((total + bonus).ToString(), rule.uiCtrl.totalBonus.text);
        Assert.Equal("+" + bonus, reward.showMoney.text);
        Assert.Equal(1, reward.showMoney.GetComponent<UITween>().value);
        Assert.Equal(Vector3.zero, reward.transform.localScale);
    }

    static WatchAdButtonWithTwoStates FailWithSkip(int level)
    {
        // A 0.1 s clock fails the level. The button is searched among inactive objects too,
        // because it can be hidden.
        Level(level).time = 0.1f;
        Seconds(2);
        return Object.FindObjectsOfType<WatchAdButtonWithTwoStates>(true).Single();
    }

    [Fact]
    public void WatchingAnAdSkipsToTheNextLevel()
    {
        var button = FailWithSkip(1);
        Assert.True(button.gameObject.activeSelf);
        // Watching the ad stores and unlocks level 2, sets time scale back to 1 and loads City1
        // fresh with a full clock.
        button.OnClickWatchVideo();
        Assert.Equal(2, Main.Sington().GetUserData().nowlevel);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Assert.Equal(1, TimeManager.scale);
        Seconds(0.5f);
        Assert.Equal("City1", Application.loadedLevelName);
        Assert.InRange(CarParkGameRule.Instance.time, 119, 120);

        button = FailWithSkip(2);
        // Once a frame passes with no reward ad ready, the click only shows the noAdsAvailable
        // text and the level stays at 2.
        SDKManager.Instance().rewardAdReady = false;
        Host.Frame();
        button.OnClickWatchVideo();
        Assert.Equal(WatchAdToUnlockItem.noAdsAvailable, Find<InfoWindowsCtrl>().info.text);
        Assert.Equal(2, Main.Sington().GetUserData().nowlevel);
    }

    [Fact]
    public void SkipIsOfferedOnlyForALockedPlayableNextLevel()
    {
        // Failing level 6 keeps the skip button inactive, and so does failing level 1 once level 2
        // is already unlocked.
        Assert.False(FailWithSkip(6).gameObject.activeSelf);
        Main.Sington().GetNowLevelData(2).isunlcok = true;
        Assert.False(FailWithSkip(1).gameObject.activeSelf);
    }

    [Fact]
    public void AdButtonFollowsTheAdsReadiness()
    {
        var button = FailWithSkip(1);
        // A frame after rewardAdReady changes, availableObject and noAvailableObject swap.
        // NoAdsAvailable writes the message into the button's own info window.
        Assert.True(button.availableObject.activeSelf);
        SDKManager.Instance().rewardAdReady = false;
        Host.Frame();
        Assert.False(button.availableObject.activeSelf);
        Assert.True(button.noAvailableObject.activeSelf);
        button.NoAdsAvailable();
        Assert.Equal(WatchAdToUnlockItem.noAdsAvailable, button.GetComponentInChildren<InfoWindowsCtrl>().info.text);
        SDKManager.Instance().rewardAdReady = true;
        Host.Frame();
        Assert.True(button.availableObject.activeSelf);
    }

    [Fact]
    public void StorageDoorOpensForTheFirstPlayerAndClosesAfterTheLast()
    {
        var rule = Level(1);
        var door = Find<OpenStorageDoor>();
        var car = rule.currentVehicleType.GetComponent<Collider>();
        var truck = VehicleType.GetVehicle(2, true).GetComponent<Collider>();
        // The door opens for the first vehicle to enter and stays open while any vehicle is
        // inside. It closes only after the last one leaves, playing DoorSound once for opening and
        // once for closing.
        door.SendMessage("OnTriggerEnter", car);
        door.SendMessage("OnTriggerEnter", truck);
        Seconds(1);
        Assert.Equal(1, Tween("Door").value);
        door.SendMessage("OnTriggerExit", car);
        Seconds(1);
        Assert.Equal(1, Tween("Door").value);
        door.SendMessage("OnTriggerExit", truck);
        Seconds(1);
        Assert.Equal(0, Tween("Door").value);
        Assert.Equal(2, MasterAudio.playing.Count(s => s == "DoorSound"));
    }

    [Fact]
    public void TheStartPlaysLevelOneToTheWin()
    {
        // Console output is captured and the assembly's entry point runs with no arguments. The
        // output must list the levels, show the HUD at 01:59, and report a 3-star win and level 2
        // unlocked.
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        Assert.Contains("Levels: 1 2(locked)", output.ToString());
        Assert.Contains("City1, level 1: HUD 01:59", output.ToString());
        Assert.Contains("Win: 3 stars", output.ToString());
        Assert.Contains("level 2 unlocked", output.ToString());
    }
}
