// Stand-ins for the outside services: the ad and billing SDK (SDKManager, SDKComponent), the rating
// prompt (RatemeLevelHandler), the more-games link (MoreGameButton) and analytics (GoogleAnalyticsV4).
// Billing answers unpaid: only a test's own call to CompletePurchase marks an item bought.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
    public virtual void OnRewardAdCompleted() { }
}

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }
    static SDKManager instance = new SDKManager();
    public static SDKManager Instance() { return instance; }
    public int interstitialsShown;
    public bool interstitialsClosed;
    public bool rewardAdReady = true;
    SDKComponent buyer;

    public void ShowInterstitialAds(InterstitialAdsType type) { if (!interstitialsClosed) interstitialsShown++; }
    public void CloseAdMobeInterstitialAllTheTime() { interstitialsClosed = true; }
    public bool IsRewardAdReady() { return rewardAdReady; }
    public void WatchRewardAd(SDKComponent watcher) { if (rewardAdReady) watcher.OnRewardAdCompleted(); }
    /// <summary>Opens the store's purchase; the store answers unpaid, so nothing is bought here.</summary>
    public void BillItem(SDKComponent buyer, string key) { this.buyer = buyer; }
    public bool CheckRestoreItem(string key) { return false; }
    /// <summary>For a test only: the store reports the pending purchase as paid.</summary>
    public void CompletePurchase() { buyer?.BuySucceeded(); }
    public static void Reset() { instance = new SDKManager(); }
}

public class RatemeLevelHandler
{
    static RatemeLevelHandler instance = new RatemeLevelHandler();
    public static RatemeLevelHandler GetInstance() { return instance; }
    public void CompleteLevel(string level, Action onDone) { onDone(); }
}

public static class MoreGameButton
{
    public static int opened;
    public static void OpenMoreGames(bool fromMenu, string place) { opened++; }
}

public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
    public List<string> events = new List<string>();
    public void LogEvent(string category, string action, string label, long value) { events.Add(category + action); }
}
