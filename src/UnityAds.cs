/*
 * Persistent ad manager used through static methods. The first instance survives scene loads, sets
 * up Vungle, AdColony and Unity Ads, and subscribes to their video events; any duplicate destroys
 * itself. Rewarded videos try AdColony, then Unity Ads, then Vungle, and a finished rewarded view
 * calls Game.instance.rewardUser. Interstitials try Unity Ads, then AdColony, and record
 * Game.lastAd. Canvas music pauses when an AdColony or Vungle video starts and resumes when one
 * finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    public static UnityAds instance;
    /// <summary>
    /// Per-network switches, checked together with each network's availability.
    /// </summary>
    static bool isUnityAd = true, isVungle = true, isAdColony = true;
    /// <summary>
    /// Index 0 goes to the V4VC rewarded calls and index 1 to the interstitial video calls.
    /// </summary>
    public static string[] adColonyIds;

    void Start()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        Vungle.init("YOUR_VUNGLE_ANDROID_APP_ID", "YOUR_VUNGLE_IOS_APP_ID", "");

        adColonyIds = new string[2] { "YOUR_ADCOLONY_REWARD_ZONE_ID", "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID" };
        AdColony.Configure("1.0", "YOUR_ADCOLONY_APP_ID", adColonyIds);

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        
        // Create a delegate and subscribe for video finish event
        AdColony.OnVideoFinishedWithInfo += AdColonyOnAdFinishedEvent;
        AdColony.OnVideoStarted += onVideoStarted;
        Vungle.onAdFinishedEvent += VungleOnAdFinishedEvent;
        Vungle.onAdStartedEvent += onVideoStarted;
    }

    void onVideoStarted()
    {
        GameObject.Find("Canvas").GetComponent<AudioSource>().Pause();
    }

    void VungleOnAdFinishedEvent(AdFinishedEventArgs args)
    {
        GameObject.Find("Canvas").GetComponent<AudioSource>().Play();
        // Only a completed view grants the reward; a skipped video just resumes the music.
        if(args.IsCompletedView)
        {
            Game.instance.rewardUser();
        }
    }

    void AdColonyOnAdFinishedEvent(AdColonyAd result)
    {
        GameObject.Find("Canvas").GetComponent<AudioSource>().Play();
        if(result.shown)
        {
            Game.instance.rewardUser();
        }
    }

    /// <summary>
    /// Cached readiness: once true, IsRewardReady returns it without querying the networks until
    /// ShowRewardAdd clears it, whether or not an ad was shown.
    /// </summary>
    static bool lastRewardReady = false;
    public static void ShowRewardAdd()
    {
        if(AdColony.IsV4VCAvailable(adColonyIds[0]) && isAdColony)
        {
            AdColony.ShowV4VC(false, adColonyIds[0]);
            lastRewardReady = false;

        }else if (Advertisement.IsReady("rewardedVideo") && isUnityAd)
        {
            // Unity Ads reports its result through adCallbackhandler, not through the events
            // subscribed in Start.
            var options = new ShowOptions { resultCallback = adCallbackhandler };
            Advertisement.Show("rewardedVideo", options);
            lastRewardReady = false;
        }
        else if(Vungle.isAdvertAvailable() && isVungle)
        {
            Vungle.playAd(false, "", 6);
            lastRewardReady = false;
        }
        else
        {
            lastRewardReady = false;
        }
    }

    public static void ShowAdd()
    {
        if (Advertisement.IsReady() && isUnityAd)
        {
            Advertisement.Show();
            Game.lastAd = Time.time;
        }
        else if (AdColony.IsVideoAvailable(adColonyIds[1]) && isAdColony)
        {
            AdColony.ShowVideoAd(adColonyIds[1]);
            Game.lastAd = Time.time;
        }
    }

    public static bool IsRewardReady()
    {
        if (lastRewardReady)
        {
            return lastRewardReady;
        }
        // All three networks are checked, and any one that is ready sets the flag.
        if (AdColony.IsV4VCAvailable(adColonyIds[0]) && isAdColony)
        {
            lastRewardReady = true;
        }
        if (Advertisement.IsReady("rewardedVideo") && isUnityAd)
        {
            lastRewardReady = true;
        }
        if (Vungle.isAdvertAvailable() && isVungle)
        {
            lastRewardReady = true;
        }
        return lastRewardReady;
    }

    public static void adCallbackhandler(ShowResult result)
    {
        if (result != ShowResult.Finished)
        {
            return;
        }
        Game.instance.rewardUser();
    }
}
