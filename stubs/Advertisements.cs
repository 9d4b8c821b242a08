/*
 * A stand-in for the Unity Ads SDK; ads are not rebuilt. The network is ready once initialised, and
 * showing an ad prints a line and reports a complete view to the result callback.
 */
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId) { initialized = true; }
        public static bool IsReady() { return initialized; }
        public static bool IsReady(string placement) { return initialized; }
        public static void Show() { Show("video", new ShowOptions()); }

        public static void Show(string placement, ShowOptions options)
        {
            Debug.Log("Unity Ads shows " + placement);
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
