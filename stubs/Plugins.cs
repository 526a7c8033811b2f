// Stand-ins for the store plug-ins that no registry serves: DOTween's delayed call (DG.Tweening),
// Master Audio (DarkTonic.MasterAudio; no sound device, it keeps what is playing) and the RCC car
// physics controller (a plain component, not rebuilt).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOVirtual
    {
        /// <summary>Calls back after delay seconds of unscaled time.</summary>
        public static void DelayedCall(float delay, Action callback) { Host.Schedule(delay, true, callback, null); }
    }
}

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static List<string> playing = new List<string>();
        public static string playlist;
        public static void PlaySound(string sound) { playing.Add(sound); }
        public static void StopAllOfSound(string sound) { playing.RemoveAll(s => s == sound); }
        public static void StartPlaylist(string name) { playlist = name; }
        public static void StopAllPlaylists() { playlist = null; }
        public static void StopEverything() { playing.Clear(); playlist = null; }
    }

    public static class PersistentAudioSettings
    {
        public static float MixerVolume { get { return PlayerPrefs.GetFloat("MixerVolume", 1); } set { PlayerPrefs.SetFloat("MixerVolume", value); } }
        public static float MusicVolume { get { return PlayerPrefs.GetFloat("MusicVolume", 1); } set { PlayerPrefs.SetFloat("MusicVolume", value); } }
    }
}

public class RCCCarControllerV2 : MonoBehaviour { }
