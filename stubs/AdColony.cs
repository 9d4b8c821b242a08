/*
 * A stand-in for the AdColony SDK; ads are not rebuilt. A zone is ready once configured, and showing
 * a video prints a line, raises the started event, then the finished event as a shown ad.
 */
using System;
using UnityEngine;

public class AdColonyAd
{
    public bool shown;
}

public static class AdColony
{
    public static event Action OnVideoStarted;
    public static event Action<AdColonyAd> OnVideoFinishedWithInfo;
    static string[] zones = new string[0];

    public static void Configure(string version, string appId, params string[] zoneIds) { zones = zoneIds; }
    public static bool IsV4VCAvailable(string zoneId) { return Array.IndexOf(zones, zoneId) >= 0; }
    public static bool IsVideoAvailable(string zoneId) { return Array.IndexOf(zones, zoneId) >= 0; }
    public static void ShowV4VC(bool popup, string zoneId) { ShowVideoAd(zoneId); }

    public static void ShowVideoAd(string zoneId)
    {
        Debug.Log("AdColony shows zone " + zoneId);
        OnVideoStarted?.Invoke();
        OnVideoFinishedWithInfo?.Invoke(new AdColonyAd { shown = true });
    }
}
