/*
 * Controls the skip-level buttons: on Start they are hidden unless a skip is possible, otherwise
 * their no-ad and reward events are hooked. A reward advances the user's current level, unlocks it
 * and reloads the current scene through the loading screen; the component is disabled first so a
 * second skip is refused.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using GameDataEditor;

public class WatchAdToSkipLevelControl : MonoBehaviour
{
    public WatchAdButtonWithTwoStates[] skipButtons;

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, filling skipButtons
    /// automatically.
    /// </summary>
    public void Reset()
    {
        GetSkipButtons();
    }

    [ContextMenu("GetSkipButtons")]
    public void GetSkipButtons()
    {
        // Passing true includes inactive children.
        skipButtons = gameObject.GetComponentsInChildren<WatchAdButtonWithTwoStates>(true);
    }

    // Use this for initialization
    void Start()
    {
        if (skipButtons.Length == 0)
        {
            GetSkipButtons();
        }
        if(CanShowSkipButton())
        {
            for (int i = 0; i < skipButtons.Length; i++)
            {
                skipButtons[i].onNoAvailable.AddListener(OnAdNoAvailable);
                skipButtons[i].OnReward.AddListener(OnSkilLevel);
            }
        }
        else
        {
            for (int i = 0; i < skipButtons.Length; i++)
            {
                skipButtons[i].gameObject.SetActive(false);
            }
        }
    }

    void OnAdNoAvailable()
    {
        InfoWindowsCtrl.AddInfo(gameObject,WatchAdToUnlockItem.noAdsAvailable);
    }
    
    void OnSkilLevel()
    {
        // Re-checks so a reward arriving after the state changed does nothing.
        if(CanShowSkipButton())
        {
            // CanShowSkipButton reads enabled as the already-skipped flag.
            enabled = false;
            Main.Sington().GetUserData().nowlevel++;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).isunlcok=true;

            MasterAudio.StopEverything();
            TimeManager.scale = 1;
            Loading.LoadScene(Application.loadedLevelName, "Loading");
        }
    }

    bool CanShowSkipButton()
    {
        bool canShow = true;
        if (canShow)
        {
            // A missing next level, or one with Time at or below zero, counts as no next level;
            // this check must come before the isunlcok access below, which relies on canShow
            // already being false for a null entry.
            if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null  || Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).Time <= 0)      //非最后关
            {
                Debug.Log(" Last Level");
                canShow = false;
            }
            else
            {
                Debug.Log(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).Key);
            }
        }
        if (canShow && Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok)       //下一关存在且未解锁
        {
            Debug.Log("Next Level unlocked");
            canShow = false;
        }
        if (canShow && !enabled)      //已经跳关
        {
            Debug.Log("Has Skip Level");
            canShow = false;
        }
        Debug.Log("Can Show Skip Button : " + Main.Sington().GetUserData().nowlevel + " --> " + canShow);
        return canShow;
    }
}
