/*
 * Runs one play session of the parking game. Awake works out whether this is free mode. Start then
 * spawns either the free level or the numbered level prefab, sets the clock and subscribes to
 * gameplay notifications. Update counts the clock down and fails the level at zero. The handlers
 * react to parking, crashes, lost goods, boarding and mission completion, and the win path writes
 * stars, unlocks and money into user data. The flags time, isFail, iswin and isPause gate one
 * another. ChangeVehicle and FreshPlayerTarget point the camera and the traffic center at
 * whichever vehicle is active.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class CarParkGameRule : MonoBehaviour
{
    public FreePositionManage freePoisitionM;

    /// <summary>
    /// Read from user data on every access, so a change to nowlevel, such as the increment in
    /// OnNextLevel, shows up here at once.
    /// </summary>
    public int level {
        get {
            return Main.Sington().GetUserData().nowlevel;
        }
    }

    public VehicleType currentVehicleType;
    public SmoothFollow followCamera;
    public CameraCullByDistanceWithLayer followCameraCull;
    public GameObject player;
    public RCCCarControllerV2 userCar;
    public RCCCarControllerV2 userCraneTruck;
    public CraneControl userCraneTruckCrane;

    public VehicleTypeCameraList cameraList;

    public CarParkUICtrl uiCtrl;
    /// <summary>
    /// Seconds left in a normal level, counting down. Editor levels count it up from 1, and free
    /// mode sets it to 1000 and leaves it unchanged. The star thresholds and the time bonus are
    /// compared against this value.
    /// </summary>
    public float time = 100.0f;

    public float hp = 3.0f;

    public int nowCameraIndex;

    public List<CargoZoneInVehicle> truckCargoZoneList = new List<CargoZoneInVehicle>();

    public bool loadExcelData;

    public bool isFail;

    public bool iswin;
    public int missionCount;
    public GameObject finalPoint;

    public bool EditorLevel;

    private int nowGoods;

    private float s1Time;
    private float s2Time;
    private float s3Time;


    public bool notIngame = true;

    static CarParkGameRule _instnce;

    /// <summary>
    /// Returns the object Awake stored. If nothing is stored yet, or the stored object was
    /// destroyed, it falls back to a scene search, which yields null when no CarParkGameRule
    /// exists.
    /// </summary>
    public static CarParkGameRule Instance {
        get {
            if (_instnce != null)
                return _instnce;
            _instnce = FindObjectOfType(typeof(CarParkGameRule)) as CarParkGameRule;
            return _instnce;
        }
    }

    public TrafficCtrlCenter frafficCtrlCenter;

    public string EditorCar;

    bool isFreeMode;

    public GameObject freeModeUnLockTip;
    public CraneControl CurrentCraneControl()
    {
        return userCraneTruckCrane;
    }

    // Use this for initialization
    void Awake()
    {
        _instnce = this;
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        if (!string.IsNullOrEmpty(EditorCar))
        {
            Main.Sington().GetUserData().nowcar = EditorCar;
        }
        // SetMode has to run here so that isFreeMode is set before Start decides which level to
        // spawn.
        SetMode();
    }

    void OnDestroy()
    {
        MasterAudio.StopAllOfSound("Slime_Flow_Loop");
    }

    void Start()
    {
        CityScene.CheckCityScene();
        UITween.SetTweenHide("Door");
        // Subscribes to five notifications, each named after one of the handler methods below.
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
        NotificationCenter.DefaultCenter.AddObserver(this, "GoodChange");
        Invoke("PlayMusic", 0.1f);
       
        if (isFreeMode)
        {
            Instantiate(Resources.Load("Level/FreeLevel"));
            time = 1000.0f;
            // The saved car, or EditorCar if Awake set it, is loaded from Resources under "Bus/".
            GameObject carOb = (GameObject)Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowcar));
            userCar = carOb.GetComponent<RCCCarControllerV2>();
            // The tip is spawned one second later, but the flag is written at once, so it appears
            // only on the first free-mode entry. FreshTip reads the same flag.
            if (PlayerPrefs.GetInt("FristTimeFreeModeEnterGame", 0) == 0)
            {
                DOVirtual.DelayedCall(1, () =>
                {
                    Instantiate(Resources.Load("FreeTip"));
                });
                PlayerPrefs.SetInt("FristTimeFreeModeEnterGame", 1);
            }
        }
        else
        {
            if (!EditorLevel)
            {
                Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel));
                time = Main.Sington().GetNowLevelData(level).Time;
            }
            else
            {
                // In editor levels Update counts time upward from this value instead of down.
                time = 1.0f;
            }

            // Only levels that are not free mode run the star-threshold watcher.
            StartCoroutine(DetactTime());
        }

        GoogleAnalyticsV4.instance.LogEvent("Level :" ,Main.Sington().GetUserData().nowlevel.ToString(), " Level :" ,Main.Sington().GetUserData().nowlevel);
    }

    /// <summary>
    /// Waits for the falling clock to pass the g3st, g2st and g1st thresholds in that order, firing
    /// a tween at each one and moving the best-time label to the next threshold. Example: with g3st
    /// 60, g2st 40 and g1st 20, the label starts at 01:00, changes to 00:40 when time drops to 60,
    /// and to 00:20 at 40. If the thresholds are not in descending order, the later loops exit at
    /// once.
    /// </summary>
    IEnumerator DetactTime()
    {
        s1Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st;
        s2Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st;
        s3Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st;

        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);
        while (time > s3Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar1");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);
        while (time > s2Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar2");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
        while (time > s1Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar3");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
    }

    private void ShowAD()
    {
        if (level == 1)
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        else
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
    }

    /// <summary>
    /// Chooses between two UITween operations on "FreeModeUI" depending on whether ModeInfo reports
    /// free mode, and caches the answer in isFreeMode.
    /// </summary>
    public void SetMode()
    {
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            isFreeMode = true;
            UITween.SetTweenTarget("FreeModeUI");
        }
        else
        {
            isFreeMode = false;
            UITween.SetTweenShow("FreeModeUI");
        }
    }

    /// <summary>
    /// The unlock tip is shown only when free mode is unlocked, the first-entry flag is still 0 and
    /// HaveEnteredFreeMode is 0. It is hidden when either of the first two conditions fails. If
    /// they hold but free mode was already entered, the tip is left as it is.
    /// </summary>
    public void FreshTip()
    {
        if (ModeInfo.GetSington().UnlockFreeMode() && PlayerPrefs.GetInt("FristTimeFreeModeEnterGame", 0) == 0)
        {
            if (PlayerPrefs.GetInt(ModeInfo.GetSington().HaveEnteredFreeMode) == 0)
            {
                freeModeUnLockTip.SetActive(true);
            }
        }
        else
        {
            freeModeUnLockTip.SetActive(false);
        }
    }

    //level 1 tip
    private void ShowTip1()
    {
    }

    private void ShowTip2()
    {
    }

    public void PlayMusic()
    {
        MasterAudio.StartPlaylist("InGame");
    }

    void Update()
    {
        // Free mode returns here, so it has no countdown and no time-out failure.
        if (isFreeMode)
        {
            return;
        }
        if (!EditorLevel)
        {
            // The clock stops once the level is won, failed or paused, and it never goes further
            // down once it reaches zero.
            if (time > 0 && !iswin && !isFail && !isPause)
            {
                time -= Time.deltaTime;
            }
        }
        else
        {
            time += Time.deltaTime;
        }
        // Setting isFail makes this block run only once. It also stops the crash and lost-goods
        // paths from starting a second fail screen.
        if (time <= 0 && !isFail)
        {
            isFail = true;
            notIngame = false;
            uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }
        // Copies the static cargo-zone list every frame.
        truckCargoZoneList = CargoZoneInVehicle.truckCargoZoneList;
    }

    private void ShowFail()
    {
        ShowAD();
        TimeManager.scale = 0;
        uiCtrl.OpenFail();
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        followCamera.ChangeCameraByName("Camera2");
        currentVehicleType.ToggleVehicleControl(false);
    }

    /// <summary>
    /// The crash handler takes away control and slows time to half. The fail screen is only queued
    /// if no other failure has started already, and isFail is set afterwards for every later check.
    /// </summary>
    void OutSide(NotificationCenter.Notification note)
    {
        followCamera.ChangeCameraByName("Dead");
        currentVehicleType.ToggleVehicleControl(false);
        if (!isFail)
        {
            Invoke("ShowOutSideOver", 1.5f);
        }

        TimeManager.scale = 0.5f;
        // Raising the centre of mass to 5 units above the body's origin lets the rigidbody tip
        // over more easily.
        currentVehicleType.targetVehicle.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 5, 0);

        isFail = true;
    }

    void GoodChange(NotificationCenter.Notification note)
    {
        // The sender must be a GoodTriger. The label shows remaining over total, for example
        // "3/5".
        nowGoods = ((GoodTriger)note.sender).totleGoods;
        uiCtrl.FreashGoodData((((GoodTriger)note.sender).totleGoods) + "/" + ((GoodTriger)note.sender).goods.Length);

        if (nowGoods == 0 && !isFail)
        {
            // The failure is not decided yet: ShowGoodLoseOver checks again one second later, so
            // goods regained within that second cancel it.
            Invoke("ShowGoodLoseOver", 1.0f);
        }
    }

    void ShowGoodLoseOver()
    {
        if (nowGoods == 0 && !isFail)
        {
            isFail = true;
            uiCtrl.ShowInfo("All the goods lost!");
            DOVirtual.DelayedCall(2, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }
    }

    void ShowOutSideOver()
    {
        TimeManager.scale = 0.5f;
        uiCtrl.ShowInfo("Your vehicle crashed!");
        DOVirtual.DelayedCall(2, ShowFail);
        MasterAudio.PlaySound("TimeOut");
    }

    /// <summary>
    /// Each boarding returns control and the first camera, then counts down missionCount. The final
    /// point appears only when the count reaches exactly zero.
    /// </summary>
    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        currentVehicleType.ToggleVehicleControl(true);
        followCamera.ChangeCameraByName(cameraList.GetCameraName(0));
        missionCount--;
        if (missionCount == 0)
        {
            finalPoint.SetActive(true);
        }
    }

    /// <summary>
    /// Time runs at half speed during the two seconds before ShowWinUI. That method sets iswin,
    /// which stops the countdown used for scoring.
    /// </summary>
    void MissionComplete(NotificationCenter.Notification note)
    {
        notIngame = false;
        TimeManager.scale = 0.5f;

        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(2f, ShowWinUI);
        VehicleType.ClosedAllVehicle();
    }

    void ShowWinUI()
    {
        iswin = true;

        ShowAD();

        TimeManager.scale = 0;

        uiCtrl.OpenWin();

        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");

        // Each threshold the remaining time exceeds adds one star and 0.3 s to the reveal delay.
        // Example: with g1st 20, g2st 40, g3st 60 and time 45, the result is 2 stars and a delay
        // of 1.6.
        int stars = 0;

        float showdelay = 1;

        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st)
        {
            showdelay += 0.3f;

            UITween.ShowTween("Star1");
            stars++;
        }
        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st)
        {
            UITween.ShowTween("Star2");
            showdelay += 0.3f;
            stars++;
        }
        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st)
        {
            UITween.ShowTween("Star3");
            showdelay += 0.3f;
            stars++;
        }

        int addStarMoney = 0;

        int addstars = 0;

        // add the star money..
        if (stars > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            addstars = stars - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            addStarMoney = (stars - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(level).money;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = stars;
        }

        // The next level is unlocked only if level data for nowlevel + 1 exists.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) != null)
        {
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
        }

        FreshTip();

        // The time bonus truncates time × exmoney. For example, time 45.7 with exmoney 2 gives 91.
        // The same sum is added to the user's money below.
        uiCtrl.SetWinInfo(addStarMoney, (int)(time * Main.Sington().GetNowLevelData(level).exmoney),
            "x" + addstars + "    x" + Main.Sington().GetNowLevelData(level).money,
            "x" + ((int)time) + "    x" + Main.Sington().GetNowLevelData(level).exmoney);

        Main.Sington().GetUserData().money += addStarMoney + ((int)(time * Main.Sington().GetNowLevelData(level).exmoney));
        DOVirtual.DelayedCall(showdelay, () =>
        {
            UITween.ShowTween("winOver");
        });

        // The continue button is shown only from the CompleteLevel callback, so it appears after
        // that handler finishes.
        DOVirtual.DelayedCall(showdelay, () =>
        {
            RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), () =>
            {
                UITween.ShowTween("winOverButton");
            });
        });
    }

    void HitSomeThing(NotificationCenter.Notification note)
    {
    }

    public void CameraNextChange()
    {
        // Returns early unless either the vehicle or its crane can currently be controlled.
        if (!currentVehicleType.canControl)
        {
            if (currentVehicleType.targetCrane == null || !currentVehicleType.targetCrane.canControl)
            {
                return;
            }
        }
        followCamera.ChangeCameraByName(cameraList.GetCameraName(1));

    }

    public bool isPause;

    /// <summary>
    /// Ignored while already paused or while the vehicle cannot be controlled, so pausing is
    /// impossible during crash or win sequences.
    /// </summary>
    public void ShowPause()
    {
        if (isPause)
        {
            return;
        }
        if (!currentVehicleType.canControl)
        {
            return;
        }
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        TimeManager.scale = 0f;
        isPause = true;
        uiCtrl.OpenPause();
    }

    /// <summary>
    /// Restores the time scale at once. isPause stays true until ClosePause's delayed callback
    /// clears it, so the clock resumes and ShowPause accepts input only after that delay.
    /// </summary>
    public void HidePause()
    {
        if (!isPause)
        {
            return;
        }
        TimeManager.scale = 1;
        uiCtrl.ClosePause();
    }

    public void OnMenu()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Cover", "Loading");
    }

    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Garage", "Loading");
    }

    public void OnReset()
    {
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName, "Loading");
    }

    public void OnNextLevel()
    {
        // With no further level, play returns to the cover screen. When the next level belongs to
        // another scene, nowlevel is left unchanged and the scene selector opens. Only a
        // same-scene next level advances nowlevel and goes to the garage.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
            return;
        }

        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).belongscene != Main.Sington().GetUserData().nowScene)
        {
            Loading.LoadScene("SceneSelect", "Loading");
        }
        else
        {
            Main.Sington().GetUserData().nowlevel++;
            Loading.LoadScene("Garage", "Loading");
        }
    }

    /// <summary>
    /// GetVehicle resolves the requested type. For vehicles that have a crane, ToggleVehicleType
    /// receives (!isCraneControl, isCraneControl), so exactly one of the two flags is true.
    /// </summary>
    public void ChangeVehicle(VehicleType vehicleType, bool isCraneControl, float cameraDelay)
    {

        VehicleType targetVehicle = VehicleType.GetVehicle(vehicleType);

        if (targetVehicle == null)
        {
            Debug.LogError("Can not find Target Vehicle");
            return;
        }

        if (targetVehicle == currentVehicleType)
        {
            // Choosing the current crane-less vehicle again only re-enables it when control had
            // been lost. Otherwise the call does nothing.
            if (currentVehicleType.targetCrane == null)
            {
                if (!currentVehicleType.canControl)
                {
                    currentVehicleType.ToggleVehicleType(true, false);
                    FreshPlayerTarget(currentVehicleType, isCraneControl, cameraDelay);
                }
            }
            else
            {
                currentVehicleType.ToggleVehicleType(!isCraneControl, isCraneControl);
                FreshPlayerTarget(currentVehicleType, isCraneControl, cameraDelay);
            }
            return;
        }

        if (targetVehicle.targetCrane == null)
        {
            // currentVehicleType can be null before the first switch, so disabling the old vehicle
            // is skipped in that case.
            if (currentVehicleType != null)
            {
                currentVehicleType.ToggleVehicleType(false, false);
            }

            targetVehicle.ToggleVehicleType(true, false);
        }
        else
        {
            if (currentVehicleType != null)
            {
                currentVehicleType.ToggleVehicleType(false, false);
            }
            targetVehicle.ToggleVehicleType(!isCraneControl, isCraneControl);
        }
        currentVehicleType = targetVehicle;
        FreshPlayerTarget(currentVehicleType, isCraneControl, cameraDelay);

    }


    public void FreshPlayerTarget(VehicleType targetVehicle, bool isCraneControl, float delayTime)
    {
        // A delay of zero or less retargets immediately. Any other value defers the retarget by
        // delayTime through a DOTween delayed call.
        if (delayTime <= 0)
        {
            FreshPlayerTarget(targetVehicle, isCraneControl);
        }
        else
        {
            cameraList.GetCameraName(0, targetVehicle, isCraneControl);
            DOVirtual.DelayedCall(delayTime, () =>
            {
                FreshPlayerTarget(targetVehicle, isCraneControl);
            });
        }
    }

    public void FreshPlayerTarget(VehicleType targetVehicle, bool isCraneControl)
    {
        frafficCtrlCenter.playerTarget = targetVehicle.transform;
        followCamera.target = targetVehicle.CameraTarget(isCraneControl);
        followCamera.ChangeCameraByName(cameraList.GetCameraName(0, targetVehicle, isCraneControl));
        // The cull component is looked up once among the camera's children and then cached.
        if (followCameraCull == null)
        {
            followCameraCull = followCamera.gameObject.GetComponentInChildren<CameraCullByDistanceWithLayer>();
        }
        cameraList.CheckCameraCullConf(followCameraCull);

        // The water surround collider is hidden only while a crane is controlled on
        // currentVehicleType, not on the targetVehicle argument. Every other case shows it.
        if (isCraneControl && currentVehicleType.targetCrane != null)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "HideCityWaterSroundCollider");
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ShowCityWaterSroundCollider");
        }
    }
}
