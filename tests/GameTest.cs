using System;
using System.Linq;
using UnityEngine;
using DarkTonic.MasterAudio;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh on the engine stand-in, with the example's scenes.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        SDKManager.Reset();
        MasterAudio.StopEverything();
        Scenes.Register();
    }

    protected static void Seconds(float seconds)
    {
        for (int i = 0; i < Math.Ceiling(seconds * 30); i++) Host.Frame();
    }

    /// <summary>Loads the scene at the end of one frame and starts it in the next.</summary>
    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Host.Frame();
        Host.Frame();
    }

    protected static T Find<T>() { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static UITween Tween(string name) { return UnityEngine.Object.FindObjectsOfType<UITween>(true).First(t => t.tweenName == name); }

    protected static GameWindowInterface Window(GameWindow window) { return GameWindowInterface.GetWindow(window); }

    protected static void Post(string notice) { NotificationCenter.DefaultCenter.PostNotification(CarParkGameRule.Instance, notice); }

    /// <summary>Plays a level of City1 until its car is spawned and driven; the menus leave time running.</summary>
    protected static CarParkGameRule Level(int level, bool freeMode = false)
    {
        TimeManager.scale = 1;
        Main.Sington().GetUserData().nowlevel = level;
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, freeMode ? 1 : 0);
        Load("City1");
        Seconds(0.5f);
        return CarParkGameRule.Instance;
    }

    /// <summary>What physics would report: the car stands still in the area's center.</summary>
    protected static void Park(ParkArea area, Component car)
    {
        car.transform.position = area.transform.position;
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        area.center.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
    }

    /// <summary>Observes the notices Ping and Show/HideCityWaterSroundCollider.</summary>
    public class Listener : MonoBehaviour
    {
        public Component sender;
        public string last;
        void Ping(NotificationCenter.Notification note) { sender = note.sender; last = note.name; }
        void ShowCityWaterSroundCollider(NotificationCenter.Notification note) { last = note.name; }
        void HideCityWaterSroundCollider(NotificationCenter.Notification note) { last = note.name; }
    }
}
