/*
 * A stand-in for the Vungle SDK; ads are not rebuilt. The network is ready once initialised, and
 * playing an ad prints a line, raises the started event, then the finished event as a complete view.
 */
using System;
using UnityEngine;

public class AdFinishedEventArgs
{
    public bool IsCompletedView;
}

public static class Vungle
{
    public static event Action onAdStartedEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    static bool initialized;

    public static void init(string androidAppId, string iosAppId, string windowsAppId) { initialized = true; }
    public static bool isAdvertAvailable() { return initialized; }

    public static void playAd(bool incentivized, string user, int orientation)
    {
        Debug.Log("Vungle plays an ad");
        onAdStartedEvent?.Invoke();
        onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { IsCompletedView = true });
    }
}
