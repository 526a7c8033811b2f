/*
 * Builds each scene's objects in code and registers those builders in Host.Scenes, keyed by scene
 * name. City1 and City2 share one builder. It also registers prefab objects under Resources paths,
 * and the game code later asks for them by path (Bus/Bus1, Level/LevelN, UI/LevelIcon and others).
 * Register must run before the first scene load. Go, Add and Tween are small helpers that every
 * builder uses to make named objects under an optional parent.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds each scene's objects as the editor saved them and puts the prefabs
/// under their Resources paths. Scenes that are not built here (Help, SceneSelect) load empty.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every scene name that should have content needs an entry here. Any other name loads with no
    /// objects.
    /// </summary>
    public static void Register()
    {
        // The Loading component's Start loads whatever scene Loading.LoadScene stored.
        Host.Scenes["Loading"] = () => Add<Loading>("Loading");
        Host.Scenes["Cover"] = Cover;
        Host.Scenes["Garage"] = Garage;
        Host.Scenes["City1"] = City;
        Host.Scenes["City2"] = City;
    }

    /// <summary>
    /// The parent is set only when one is given. Passing active false makes the object start
    /// hidden, as the garage panels do.
    /// </summary>
    static GameObject Go(string name, Component parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, Component parent = null) where T : Component, new()
    {
        return Go(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// tweenName is copied from the object name, so code that looks tweens up by name (as Program
    /// does) finds them. value is the start value and is 0 unless given.
    /// </summary>
    static UITween Tween(string name, Component parent = null, float value = 0)
    {
        var t = Add<UITween>(name, parent);
        t.tweenName = name;
        t.value = value;
        return t;
    }

    static void Cover()
    {
        var c = Add<Cover>("Cover");
        c.music = Add<Toggle>("Music");
        c.sound = Add<Toggle>("Sound");
        c.destStar = Add<Text>("DestStar");
        c.nowStar = Add<Text>("NowStar");
        c.destStar2 = Add<Text>("DestStar2");
        c.nowStar2 = Add<Text>("NowStar2");
        c.destStar3 = Add<Text>("DestStar3");
        c.freeModeFriceText = Add<Text>("Price");
        c.LockFreemodeImage = Go("LockFreeMode");
        c.nomalFreemodeImage = Go("FreeMode");
        // These three tweens have no parent and are found only by name.
        foreach (var name in new[] { "Cover", "Setting", "FreeModePanel" }) Tween(name);
        var e = Add<EasySetting>("EasySetting");
        // Each AudioControl holds exactly one On object and one Off object.
        e.sound = new EasySetting.AudioControl { On = new[] { Go("SoundOn") }, Off = new[] { Go("SoundOff") } };
        e.music = new EasySetting.AudioControl { On = new[] { Go("MusicOn") }, Off = new[] { Go("MusicOff") } };
        e.buttonShowState = (RectTransform)Go("Arrow").transform;
    }

    static void Garage()
    {
        // There is a single car, with Key "Bus1". It matches the "Bus/Bus1" prefab that Prefabs
        // registers and UserData's default nowcar. GetNowCar with nowCar 0 returns it.
        Add<Garage>("Garage").cars = new[] { new Garage.Car { Key = "Bus1" } };
        var t = Add<TestWindow>("Menu");
        t.settingobj = Add<ClickChangeSprite>("SettingButton");
        t.settingobj.image = t.settingobj.gameObject.AddComponent<Image>();
        t.settingobj.activateSprite = new Sprite { name = "on" };
        t.settingobj.noActivateSprite = new Sprite { name = "off" };
        t.Mask = Go("Mask");
        // The setting, level and shop panels start inactive.
        t.SettingHideOBJ = new[] { Go("SettingPanel", null, false) };
        t.LevelsHideOBJ = new[] { Go("LevelPanel", null, false) };
        t.ShopHideOBJ = new[] { Go("ShopPanel", null, false) };
        // GameWindowInterface.GetWindow finds each window by its GameWindow value, so every value
        // here is set on only one window.
        Add<Shop>("Shop").window = GameWindow.Shop;
        var s = Add<SettingWindow>("SettingWindow");
        s.window = GameWindow.Setting;
        s.anim = Tween("SettingWindow", s);
        // The "unlockbg" tween starts at value 1, not 0.
        Tween("unlockbg", null, 1);
        Add<ExitGame>("ExitDialog");

        var l = Add<LevelSelect>("LevelSelect");
        l.window = GameWindow.LevelSelect;
        // content is the LevelSelect's own transform, so the icons that MakeList makes are
        // parented under the LevelSelect object.
        l.maker = l.gameObject.AddComponent<LevelListMaker>();
        l.maker.content = l.transform;
        // One SelectType1 component serves as both pageSelect and Page.
        l.pageSelect = l.Page = l.gameObject.AddComponent<SelectType1>();
        l.pageHintImage = Add<Image>("PageDot", l);
        l.pageActivateSprite = new Sprite { name = "page on" };
        l.pageNoActivateSprite = new Sprite { name = "page off" };
        // This icon is the template. It is registered at "UI/LevelIcon" and also set as the
        // maker's iconPrefab, and it stays in the scene as an object of its own.
        var icon = Add<LevelIcon>("LevelIcon");
        icon.levelText = Add<Text>("Number", icon);
        icon.lockImage = Go("Lock", icon);
        icon.stars = new[] { Go("Star1", icon), Go("Star2", icon), Go("Star3", icon) };
        Resources.Add("UI/LevelIcon", icon.gameObject);
        l.maker.iconPrefab = icon.gameObject;

        var d = Add<DailyBonusCtrl>("DailyBonus");
        d.window = GameWindow.DailyBonus;
        // Seven days are made. Each day's coins are 100 times its day number: Day1 gives 100 and
        // Day7 gives 700.
        d.days = new DayItem[7];
        for (int i = 0; i < d.days.Length; i++)
        {
            var day = d.days[i] = Add<DayItem>("Day" + (i + 1), d);
            day.coins = 100 * (i + 1);
            day.dailyManage = d;
            day.day = Add<Text>("Day", day);
            day.dayImage = Add<Image>("DayImage", day);
            day.image = Add<Image>("Background", day);
            day.toDay = Add<Image>("Today", day);
            // Today's highlight starts hidden. DailyBonusCtrl.FreashInfo later picks which days
            // show what.
            day.toDay.enabled = false;
            day.hasImage = Add<Image>("Taken", day);
            day.money = Add<Text>("Money", day);
            // The money text gets a UITween that starts at value 1.
            day.money.gameObject.AddComponent<UITween>().value = 1;
            day.exterMoney = Add<Text>("ExtraMoney", day);
        }
    }

    static void City()
    {
        // Prefabs runs first, so the vehicle, level and UI templates are under their Resources
        // paths before any of the city's own objects exist.
        Prefabs();
        var rule = Add<CarParkGameRule>("GameRule");
        var cam = rule.followCamera = Add<SmoothFollow>("Camera");
        // There are five named camera settings. The cameraNames lists below refer to these names.
        foreach (var name in new[] { "Normal", "Far", "Camera2", "Dead", "Crane" }) cam.cameras.Add(new SmoothFollowData { name = name });
        Add<CameraCullByDistanceWithLayer>("Cull", cam);
        rule.cameraList = rule.gameObject.AddComponent<VehicleTypeCameraList>();
        // Vehicle id 1 (Bus1) gets Normal and Far. Id 2 (Truck) gets Far. Id 2 under crane control
        // gets Crane, with culling on.
        rule.cameraList.lists = new[]
        {
            new VehicleTypeCameraList.CameraList { vehicleTypeId = 1, cameraNames = new[] { "Normal", "Far" } },
            new VehicleTypeCameraList.CameraList { vehicleTypeId = 2, cameraNames = new[] { "Far" } },
            new VehicleTypeCameraList.CameraList { vehicleTypeId = 2, crane = true, cameraNames = new[] { "Crane" }, cull = true }
        };
        rule.frafficCtrlCenter = Add<TrafficCtrlCenter>("Traffic");
        rule.freeModeUnLockTip = Go("FreeModeTip", null, false);
        var free = rule.freePoisitionM = Add<FreePositionManage>("FreePositions");
        // Two free positions are made, one at x 100 and one at z 100.
        free.freeposition = new[] { Add<FreePositionNode>("Free1", free), Add<FreePositionNode>("Free2", free) };
        free.freeposition[0].transform.position = new Vector3(100, 0, 0);
        free.freeposition[1].transform.position = new Vector3(0, 0, 100);
        // The override camera uses the "Far" setting with distance 20 and height 10.
        Add<OverrideLanvozaCamera>("CameraOverride").cameraData = new SmoothFollowData { name = "Far", distance = 20, height = 10 };
        Add<MissionArrow>("Arrow").target = cam.transform;
        Add<OpenStorageDoor>("StorageDoor").doorAnim = new[] { Tween("Door") };

        var ui = rule.uiCtrl = Add<CarParkUICtrl>("UI");
        ui.gameRule = rule;
        ui.gameTimeText = Add<Text>("Time");
        ui.goodText = Add<Text>("Goods");
        ui.infoText = Add<Text>("Info");
        ui.overInfo = Add<Text>("OverInfo");
        ui.bestTime = Add<Text>("BestTime");
        ui.blackmask = Go("BlackMask");
        ui.ctrls = new[] { Go("Buttons"), Go("Steering") };
        // The pause, win and fail panels are made as tweens and then hidden. Their text and button
        // children are added under them below.
        ui.pause = Tween("Pause").gameObject;
        ui.win = Tween("win").gameObject;
        ui.fail = Tween("Fail").gameObject;
        ui.pause.SetActive(false);
        ui.win.SetActive(false);
        ui.fail.SetActive(false);
        // The win texts are children of the win panel, so they are shown and hidden with it.
        ui.starBonue = Add<Text>("StarBonus", ui.win.transform);
        ui.timeBonus = Add<Text>("TimeBonus", ui.win.transform);
        ui.totalBonus = Add<Text>("TotalBonus", ui.win.transform);
        ui.starInfo = Add<Text>("StarInfo", ui.win.transform);
        ui.timeInfo = Add<Text>("TimeInfo", ui.win.transform);
        // Program waits on "winOverButton" and counts "Star1" to "Star3". The "BestStar" tweens
        // are a separate set.
        foreach (var name in new[] { "ShowInfo", "BestStar1", "BestStar2", "BestStar3", "Star1", "Star2", "Star3", "winOver", "winOverButton", "FreeModeUI" }) Tween(name);
        var reward = Add<RewardMoneyScript>("Multiply", ui.win.transform);
        reward.showMoney = Add<Text>("AddMoney", reward);
        reward.showMoney.gameObject.AddComponent<UITween>();
        // The reward animations sit on the same objects as the time bonus and total texts, so they
        // change the texts the win panel shows.
        reward.Oextrat = ui.timeBonus.gameObject.AddComponent<TextChangeAnimation>();
        reward.Totaltext = ui.totalBonus.gameObject.AddComponent<TextChangeAnimation>();
        var skip = Add<WatchAdToSkipLevelControl>("Skip", ui.fail.transform);
        skip.skipButtons = new WatchAdButtonWithTwoStates[0];
        var button = Add<WatchAdButtonWithTwoStates>("SkipButton", skip);
        button.availableObject = Go("Ready", button);
        button.noAvailableObject = Go("NotReady", button);
    }

    static void Prefabs()
    {
        // Bus1 is vehicle id 1. Its path "Bus/Bus1" is built from the Garage car Key.
        var car = Vehicle("Bus1", 1);
        Resources.Add("Bus/Bus1", car.gameObject);
        var truck = Vehicle("Truck", 2);
        truck.targetCrane = Add<CraneControl>("Crane", truck);
        var goods = truck.gameObject.AddComponent<GoodTriger>();
        // The truck has two boxes with colliders as its goods. GoodTriger counts both as inside
        // when it starts.
        goods.goods = new[] { Add<Collider>("Box1", truck).gameObject, Add<Collider>("Box2", truck).gameObject };
        truck.gameObject.AddComponent<CargoZoneInVehicle>();
        var cargo = truck.gameObject.AddComponent<CargoZoneInVehicleRandom>();
        cargo.ruinCars = new[] { Go("RuinCar") };
        cargo.cargos = new[] { Go("Crate") };
        // There are two slots. CreateRandomCargo fills one slot per load, ruin cars first, so
        // ruinCarCount plus cargoCount can be at most 2. TruckSpot asks for 1 + 1.
        cargo.slots = new[] { Go("Slot1", truck).transform, Go("Slot2", truck).transform };
        // The ruin car and crate templates are registered under Vehicle/ as well.
        Resources.Add("Vehicle/RuinCar", cargo.ruinCars[0]);
        Resources.Add("Vehicle/Crate", cargo.cargos[0]);
        Resources.Add("Vehicle/Truck", truck.gameObject);
        var info = Add<ParkInfo>("ParkInfo");
        info.bar = info.gameObject.AddComponent<Image>();
        Resources.Add("UI/ParkInfo", info.gameObject);
        Resources.Add("FreeTip", Go("FreeTip"));

        // The mission has two start nodes, CarSpot and TruckSpot. CarSpot leads to Drive, and
        // Drive leads to a MissionNode on FinalPoint.
        var level = Add<MissionHandle>("Level");
        var spawn = Add<SetCarPositionNode>("CarSpot", level);
        spawn.view = Go("View", spawn);
        spawn.transform.position = new Vector3(0, 0, 0);
        var truckSpot = Add<SetCarPositionNode>("TruckSpot", level);
        truckSpot.view = Go("View", truckSpot);
        truckSpot.transform.position = new Vector3(-20, 0, 0);
        // TruckSpot's vehicle is the truck template object itself.
        truckSpot.targetVehicle = truck;
        truckSpot.ruinCarCount = truckSpot.cargoCount = 1;
        var drive = Add<ChangeVehicleNode>("Drive", level);
        spawn.nextNodes = new MissionNode[] { drive };
        // FinalPoint sits at z 60. Its "MissionComplete" message is how Program tells it apart
        // from other park areas.
        var final = Add<ParkArea>("FinalPoint", level);
        final.transform.position = new Vector3(0, 0, 60);
        final.ParkCompleteSendMessge = "MissionComplete";
        final.parkinfo = info.gameObject;
        final.center = Add<ParkTriger>("Center", final);
        // Parking uses one center trigger and four side triggers.
        final.Sides = new[] { Add<ParkTriger>("Front", final), Add<ParkTriger>("Back", final), Add<ParkTriger>("Left", final), Add<ParkTriger>("Right", final) };
        // This node shares FinalPoint's object. Because a ParkArea is on that object, MissionStart
        // makes the node the MissionHandle's nowTarget, and a ParkOK message completes it.
        drive.nextNodes = new[] { final.gameObject.AddComponent<MissionNode>() };
        level.startNodes = new MissionNode[] { spawn, truckSpot };
        level.finalPoint = final.gameObject;
        // All six paths, Level1 to Level6, point to this same mission object.
        for (int i = 1; i <= 6; i++) Resources.Add("Level/Level" + i, level.gameObject);

        // The free level has only a spawn followed by a drive step. It sets no final point, and
        // its missionCount stays 0.
        var freeLevel = Add<MissionHandle>("FreeLevel");
        var freeSpawn = Add<SetCarPositionNode>("CarSpot", freeLevel);
        freeSpawn.view = Go("View", freeSpawn);
        freeSpawn.nextNodes = new MissionNode[] { Add<ChangeVehicleNode>("Drive", freeLevel) };
        freeLevel.startNodes = new MissionNode[] { freeSpawn };
        Resources.Add("Level/FreeLevel", freeLevel.gameObject);
    }

    /// <summary>
    /// Each vehicle is tagged "Player", which ParkTriger counts. Program uses the Rigidbody to
    /// drive the car and the Collider to trigger parking.
    /// </summary>
    static VehicleType Vehicle(string name, int id)
    {
        var v = Add<VehicleType>(name);
        v.gameObject.tag = "Player";
        v.vehicleTypeId = id;
        v.targetVehicle = v.gameObject;
        v.gameObject.AddComponent<RCCCarControllerV2>();
        v.gameObject.AddComponent<Rigidbody>();
        v.gameObject.AddComponent<Collider>();
        return v;
    }
}
