/*
 * Switches the menu canvas between its child screens, keeping the active one in currentState and
 * recording it in the static state. On each scene start it stops the music if music is off, may
 * show an interstitial ad and the premium offer to non-premium players, and may show the rating
 * prompt. It then stays on the start screen or restores the screen that was recorded before the
 * scene reloaded.
 */
using UnityEngine;

public class StateController : MonoBehaviour
{
    GameObject currentState;
    /// <summary>
    /// Static, so the last screen survives scene reloads such as the return from a battle.
    /// </summary>
    public static STATE state;
    /// <summary>
    /// True only for the first Start in an app session, so the very first launch always stays on
    /// the start screen.
    /// </summary>
    static bool firstStart = true;

    void Start()
    {
        if(!Game.isMusic)
        {
            GetComponent<AudioSource>().Stop();
        }
        // Ads are spaced by the time since Game.lastAd, which ShowAdd updates only when an ad was
        // actually shown.
        if (!Game.isPremium && (Time.time - Game.lastAd) > Game.adRestTime)
        {
            Debug.Log("STATE CONTROLLER ShowAdd");
            UnityAds.ShowAdd();
        }
        if (!Game.isPremium && (Time.time - Game.lastPremiumShow) > Game.premiumRestTime)
        {
            Game.lastPremiumShow = Time.time;
            Game.instance.showPremiumDialog();
        }

        tryToShowRate();

        // Must be set before the restore switch, because every on* method deactivates currentState
        // first.
        currentState = transform.FindChild("StartScreen").gameObject;
        if (firstStart || state == STATE.START_SCREEN)
        {
            firstStart = false;
        }
        else
        {
            switch (state)
            {
                case STATE.SELECT_LEVEL:
                    onSelectLevel();
                    break;
                case STATE.BEFORE_BATTLE:
                    onBeforeBattle();
                    break;
                // Any other recorded state, such as SELECT_TYPE, falls back to the campaign menu.
                default:
                    onStartScreenTap();
                    break;
            }
        }
    }

    void tryToShowRate()
    {
        // The rate key records that the prompt was shown, so it appears at most once per install.
        if (!PlayerPrefs.HasKey("rate"))
        {
            int numStars = 0;
            foreach (Campaign camp in Game.instance.campaigns)
            {
                foreach (TankTypeCampaign type in camp.tankTypeCampaigns)
                {
                    foreach (Level level in type.levels)
                    {
                        // Counts levels whose first grade is 1 across all campaigns and vehicle
                        // types; five such levels trigger the prompt.
                        if (level.grade1 == 1)
                        {
                            numStars++;
                        }
                    }
                }
            }
            if (numStars >= 5)
            {
                GameObject dialog = Instantiate<GameObject>(Resources.Load<GameObject>("UI/Prefabs/Dialogs/DialogRate"));
                dialog.transform.SetParent(GameObject.Find("Canvas").transform, false);
                PlayerPrefs.SetInt("rate", 1);
                PlayerPrefs.Save();
            }
        }
    }

    public void onStartScreenTap()
    {
        ClickSound.play();
        currentState.SetActive(false);
        currentState = transform.FindChild("SelectCamp").gameObject;
        currentState.SetActive(true);
        currentState.GetComponent<SelectCampaign>().init();
        state = STATE.SELECT_CAMP;
    }

    public void onSelectType()
    {
        currentState.SetActive(false);
        currentState = transform.FindChild("SelectType").gameObject;
        currentState.SetActive(true);
        state = STATE.SELECT_TYPE;
    }

    public void onSelectLevel()
    {
        currentState.SetActive(false);
        currentState = transform.FindChild("SelectLevel").gameObject;
        currentState.SetActive(true);
        currentState.GetComponent<SelectLevel>().init();
        state = STATE.SELECT_LEVEL;
    }

    public void onBeforeBattle()
    {
        currentState.SetActive(false);
        currentState = transform.FindChild("BeforeBattle").gameObject;
        currentState.SetActive(true);
        currentState.GetComponent<BeforeBattle>().init();
        state = STATE.BEFORE_BATTLE;
    }
}
