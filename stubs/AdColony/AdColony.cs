// Stand-in for the AdColony video advert plug-in: no network. Each configured zone has a rewarded
// video ready; showing it plays at once, running the started, finished and reward callbacks.
using System;
using System.Collections.Generic;

public enum ADCVideoZoneType { None, Interstitial, V4VC }

public class AdColonyAd
{
    public bool iapEnabled;
    public string zoneId;
    public string toString() { return "zone " + zoneId + " iap " + iapEnabled; }
}

public static class AdColony
{
    public static Action OnVideoStarted;
    public static Action<bool> OnVideoFinished;
    public static Action<bool, string, int> OnV4VCResult;
    public static Action<AdColonyAd> OnVideoFinishedWithInfo;
    public static Action<bool, string> OnAdAvailabilityChange;

    static readonly List<string> zones = new List<string>();

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        zones.Clear();
        zones.AddRange(zoneIds);
        foreach (string zone in zoneIds) if (OnAdAvailabilityChange != null) OnAdAvailabilityChange(true, zone);
    }

    public static bool IsV4VCAvailable(string zoneId) { return zones.Contains(zoneId); }
    public static bool IsVideoAvailable(string zoneId) { return zones.Contains(zoneId); }

    public static bool ShowV4VC(bool popup, string zoneId)
    {
        if (!zones.Contains(zoneId)) return false;
        Play(zoneId);
        // In this stub the result is always a success worth 1 "reward", and it is sent before
        // ShowV4VC returns; the real plug-in reports the zone's own reward once the video has
        // ended.
        if (OnV4VCResult != null) OnV4VCResult(true, "reward", 1);
        return true;
    }

    public static void ShowVideoAd(string zoneId) { if (zones.Contains(zoneId)) Play(zoneId); }

    static void Play(string zoneId)
    {
        if (OnVideoStarted != null) OnVideoStarted();
        if (OnVideoFinished != null) OnVideoFinished(true);
        if (OnVideoFinishedWithInfo != null) OnVideoFinishedWithInfo(new AdColonyAd { zoneId = zoneId });
    }

    public static void notifyIAPComplete(string productId, string transactionId, string currencyCode, double price) { }
}
