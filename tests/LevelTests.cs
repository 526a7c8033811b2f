/*
 * Tests that play City1 through GameTest.Level, which sets the level and mode in save data, loads
 * the scene and runs half a second so that the car is spawned. They cover the clock and best-time
 * stars, mission steps and spawned vehicles, the navigation buttons, control passing between
 * vehicles and the crane, free mode with its placement nodes, the camera override and the HUD
 * setup. Several tests change fields such as time, missionCount or arrow targets directly and then
 * let frames pass to see the reaction.
 */
using System.Linq;
using UnityEngine;
using DarkTonic.MasterAudio;

public class LevelTests : GameTest
{
    [Fact]
    public void ProLevelStartsAndTheBestTimeFollowsTheClock()
    {
        // After half a second of a 120-second clock, the time left lies between 119 and 120.
        var rule = Level(1);
        Assert.True(SDKManager.Instance().interstitialsShown > 0);
        Assert.Contains(Object.FindObjectsOfType<MissionHandle>(), h => h.name == "Level(Clone)");
        Assert.InRange(rule.time, 119, 120);
        Assert.Equal("InGame", MasterAudio.playlist);
        Assert.Contains("Level :1", GoogleAnalyticsV4.instance.events);
        Assert.Equal(0, Tween("FreeModeUI").value);
        Assert.Equal("01:30", rule.uiCtrl.bestTime.text);
        // 61.5 minus about a second leaves about 60.5, which shows as "01:00" in both texts and
        // lights BestStar1 only. At 29 the time drops to about 28, the best time shows "00:30" and
        // BestStar3 lights.
        rule.time = 61.5f;
        Seconds(1);
        Assert.Equal("01:00", rule.uiCtrl.bestTime.text);
        Assert.Equal("01:00", rule.uiCtrl.gameTimeText.text);
        Assert.Equal(1, Tween("BestStar1").value);
        Assert.Equal(0, Tween("BestStar2").value);
        rule.time = 29;
        Seconds(1);
        Assert.Equal("00:30", rule.uiCtrl.bestTime.text);
        Assert.Equal(1, Tween("BestStar3").value);
    }

    [Fact]
    public void MissionStepsSpawnTheVehiclesAndTheArrowFollowsTheTarget()
    {
        var rule = Level(1);
        var car = rule.userCar.GetComponent<VehicleType>();
        // The player car spawns at (0,1,0) and has control. GetVehicle(2, true) finds the truck at
        // (-20,1,0) without control, carrying Crate and RuinCar children. Skip(1) drops the
        // truck's own transform.
        Assert.Equal(new Vector3(0, 1, 0), car.transform.position);
        Assert.Same(car, rule.currentVehicleType);
        Assert.True(car.canControl);
        var truck = VehicleType.GetVehicle(2, true);
        Assert.Equal(new Vector3(-20, 1, 0), truck.transform.position);
        Assert.False(truck.canControl);
        Assert.Equal(new[] { "Crate(Clone)", "RuinCar(Clone)" }, truck.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name).Where(n => n.EndsWith("(Clone)")).OrderBy(n => n));

        // At the start the arrow points at FinalPoint with full scale and a yaw of about 0. A
        // target 55 units ahead hides it, and so does a far target once alwayShowInFarState is
        // false.
        var arrow = Find<MissionArrow>();
        Assert.Equal("FinalPoint", Find<MissionHandle>().nowTarget.name);
        Assert.Equal(Vector3.one, arrow.transform.localScale);
        Assert.InRange(arrow.transform.eulerAngles.y, -0.1f, 0.1f);
        arrow.target = new GameObject("Near").transform;
        arrow.target.position = new Vector3(0, 0, 55);
        Host.Frame();
        Assert.Equal(Vector3.zero, arrow.transform.localScale);
        arrow.target.position = new Vector3(0, 0, -200);
        arrow.alwayShowInFarState = false;
        Host.Frame();
        Assert.Equal(Vector3.zero, arrow.transform.localScale);
    }

    [Fact]
    public void BusStopsGiveControlBackAndCountDown()
    {
        // With missionCount 2, ParkComplete takes control away and each BusPeopleGoInOver gives it
        // back. The second one brings the count from 2 to 0 and only then shows finalPoint.
        var rule = Level(1);
        rule.missionCount = 2;
        rule.finalPoint.SetActive(false);
        Post("ParkComplete");
        Assert.False(rule.currentVehicleType.canControl);
        Post("BusPeopleGoInOver");
        Assert.True(rule.currentVehicleType.canControl);
        Assert.Equal("Normal", rule.followCamera.nowFollowData.name);
        Assert.False(rule.finalPoint.activeSelf);
        Post("BusPeopleGoInOver");
        Assert.Equal(0, rule.missionCount);
        Assert.True(rule.finalPoint.activeSelf);
    }

    [Fact]
    public void NavigationOpensTheRightScene()
    {
        // Each button is pressed from a freshly loaded level. Menu goes to Cover and level select
        // to Garage. Next from level 3 goes to SceneSelect, and next from level 1 goes to Garage
        // and stores level 2.
        Level(1).OnMenu();
        Seconds(0.2f);
        Assert.Equal("Cover", Application.loadedLevelName);
        Level(1).OnLevelSelect();
        Seconds(0.2f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Level(3).OnNextLevel();
        Seconds(0.2f);
        Assert.Equal("SceneSelect", Application.loadedLevelName);
        Level(1).OnNextLevel();
        Seconds(0.2f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(2, Main.Sington().GetUserData().nowlevel);
        // Reset reloads City1. Next with nowlevel forced to 7 goes to Cover.
        var rule = Level(2);
        rule.OnReset();
        Seconds(0.2f);
        Assert.Equal("City1", Application.loadedLevelName);
        Main.Sington().GetUserData().nowlevel = 7;
        CarParkGameRule.Instance.OnNextLevel();
        Seconds(0.2f);
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void ControlMovesBetweenVehiclesAndTheCrane()
    {
        var rule = Level(1);
        var car = rule.currentVehicleType;
        var truck = VehicleType.GetVehicle(2, true);
        var cull = rule.followCamera.GetComponentInChildren<CameraCullByDistanceWithLayer>();
        var listener = new GameObject("Water").AddComponent<Listener>();
        NotificationCenter.DefaultCenter.AddObserver(listener, "HideCityWaterSroundCollider");
        NotificationCenter.DefaultCenter.AddObserver(listener, "ShowCityWaterSroundCollider");
        // CameraNextChange moves from the Normal camera to Far.
        rule.CameraNextChange();
        Assert.Equal("Far", rule.followCamera.nowFollowData.name);

        // With the crane flag and a 0.5 s delay, the crane gets control at once while the camera
        // stays on the car until the delay has passed. Then the camera follows the crane with the
        // Crane setting, culling is enabled and the water-collider hide notice is posted.
        rule.ChangeVehicle(truck, true, 0.5f);
        Assert.False(car.canControl || truck.canControl);
        Assert.True(truck.targetCrane.canControl);
        Assert.Same(car.transform, rule.followCamera.target);
        Seconds(1);
        Assert.Same(truck.transform, rule.frafficCtrlCenter.playerTarget);
        Assert.Same(truck.targetCrane.transform, rule.followCamera.target);
        Assert.Equal("Crane", rule.followCamera.nowFollowData.name);
        Assert.True(cull.enabled);
        Assert.Equal("HideCityWaterSroundCollider", listener.last);

        // Returning to the truck without the crane restores Far, disables culling and posts the
        // show notice. Switching to the car moves control and the camera back to it.
        rule.ChangeVehicle(truck, false, 0);
        Assert.True(truck.canControl);
        Assert.False(truck.targetCrane.canControl);
        Assert.Equal("Far", rule.followCamera.nowFollowData.name);
        Assert.False(cull.enabled);
        Assert.Equal("ShowCityWaterSroundCollider", listener.last);
        rule.ChangeVehicle(car, false, 0);
        Assert.True(car.canControl);
        Assert.False(truck.canControl || truck.targetCrane.canControl);
        Assert.Same(car.transform, rule.followCamera.target);

        // After all vehicles are closed, CameraNextChange wraps from Far back to Normal.
        VehicleType.ClosedAllVehicle();
        rule.CameraNextChange();
        Assert.Equal("Normal", rule.followCamera.nowFollowData.name);
    }

    [Fact]
    public void FreeModeLevelHasNoClockAndARandomStart()
    {
        // Free mode loads the FreeLevel mission, sets the clock to 1000, places the car at one of
        // the two free nodes, gives it control, spawns the FreeTip, shows the FreeModeUI tween and
        // hides the arrow.
        var rule = Level(1, true);
        Seconds(1);
        Assert.Contains(Object.FindObjectsOfType<MissionHandle>(), h => h.name == "FreeLevel(Clone)");
        Assert.Equal(1000, rule.time);
        var car = rule.userCar.transform.position;
        Assert.Contains(car, new[] { new Vector3(100, 0.85f, 0), new Vector3(0, 0.85f, 100) });
        Assert.True(rule.currentVehicleType.canControl);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "FreeTip(Clone)");
        Assert.Equal(1, Tween("FreeModeUI").value);
        Assert.Equal(Vector3.zero, Find<MissionArrow>().transform.localScale);
    }

    [Fact]
    public void FreePlacementUsesEveryNodeLiftedAndTurnedLikeIt()
    {
        // Node 1 is turned to yaw 90 and each placement reports position plus forward. Fifty
        // random placements make missing a node unlikely. The node at (100,0.85,0) facing +z gives
        // (100,0.85,1), and the turned node at (0,0.85,100) facing +x gives (1,0.85,100).
        Load("City1");
        var free = Find<FreePositionManage>();
        free.freeposition[1].transform.eulerAngles = new Vector3(0, 90, 0);
        var spots = Enumerable.Range(0, 50).Select(i =>
        {
            var t = new GameObject("Car").transform;
            free.SetRandomPosition(t);
            return t.position + t.forward;
        }).Select(p => p.ToString()).Distinct().OrderBy(p => p);
        Assert.Equal(new[] { "(1.00, 0.85, 100.00)", "(100.00, 0.85, 1.00)" }, spots);
    }

    [Fact]
    public void CameraOverrideAndReadBack()
    {
        // The Far setting has distance 20. ReadNowCameraData takes the current camera: name Far,
        // height 10, held in a different object from nowFollowData.
        var rule = Level(1);
        Assert.Equal(20, rule.followCamera.cameras.Single(c => c.name == "Far").distance);
        rule.CameraNextChange();
        var camera = Find<OverrideLanvozaCamera>();
        camera.ReadNowCameraData();
        Assert.Equal("Far", camera.cameraName);
        Assert.Equal(10, camera.cameraData.height);
        Assert.NotSame(rule.followCamera.nowFollowData, camera.cameraData);
    }

    [Fact]
    public void FreePositionsAreGatheredAndDrawnOutsidePlay()
    {
        // FindFreePosition also picks up the new Free3 node (3 in all) and parents it under the
        // manager.
        Load("City1");
        var node = new GameObject("Free3").AddComponent<FreePositionNode>();
        var free = Find<FreePositionManage>();
        free.FindFreePosition();
        Assert.Equal(3, free.freeposition.Length);
        Assert.Same(free.transform, node.transform.parent);
        // Gizmos are drawn only while not playing: 12 lines and one sphere at (0,1.5,4) with
        // radius 1.
        node.SendMessage("OnDrawGizmos");
        Assert.Empty(Gizmos.lines);
        Application.isPlaying = false;
        node.SendMessage("OnDrawGizmos");
        Assert.Equal(12, Gizmos.lines.Count);
        Assert.Equal((new Vector3(0, 1.5f, 4), 1f), Gizmos.spheres.Single());
    }

    [Fact]
    public void HudShowsTheSavedControlsAndDropsTheMask()
    {
        // CtrlType 1 shows the second control layout.
        PlayerPrefs.SetInt("CtrlType", 1);
        Load("City1");
        var ui = Find<CarParkUICtrl>();
        Assert.Equal(new[] { false, true }, ui.ctrls.Select(c => c.activeSelf));
        Assert.NotNull(ui.blackmask);
        // The black mask is destroyed within 0.6 s. The check uses == null, because Unity's
        // equality treats a destroyed object as null while Assert.Null would not.
        Seconds(0.6f);
        Assert.True(ui.blackmask == null);
    }
}
