/*
 * Fills the pre-battle screen for the current campaign and vehicle type: cash, tank widgets,
 * artillery and skill widgets, localized campaign and type labels, and the premium panel.
 * StateController calls init when this screen opens, and Game.OnPremium calls it again so the
 * premium state refreshes. While isUpdateAd is set, Update checks every two seconds for a ready
 * rewarded video and shows the WatchVideo offer once one is available. The buttons lead back, into
 * battle, or to the settings, leaderboard, achievements and premium dialogs.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class BeforeBattle : MonoBehaviour
{
    public TankWidget[] tankWidgets;
    public Text campNameT, tankTypeT, cashText;
    public WatchVideo watchVideo;
    public PremiumContainer premiumContainer;
    /// <summary>
    /// True while the screen is still waiting to offer a rewarded video; cleared once the offer is
    /// shown.
    /// </summary>
    bool isUpdateAd;

    void Start()
    {
        Game.OnPremium += init;
    }

    void OnDestroy()
    {
        Game.OnPremium -= init;
    }

    public void init()
    {
        isUpdateAd = true;
        cashText.text = Game.priceToFormat(Game.CurrentTankTypeCampaign.cash);
        initTanks();
        // These widgets are found by scene object name, and the numbers 1 to 3 choose which skill
        // level each SkillWidget reads.
        GameObject.Find("SPGWidget").GetComponent<SPGWidget>().init();
        GameObject.Find("ResWidget").GetComponent<SkillWidget>().init(1);
        GameObject.Find("BaseWidget").GetComponent<SkillWidget>().init(2);
        GameObject.Find("AviationWidget").GetComponent<SkillWidget>().init(3);
        switch (Game.CurrentCampaign.campaignType)
        {
            case CAMPAIGN.GERMANY:
                campNameT.text = Localization.instance.Get("germany");
                break;
            case CAMPAIGN.USA:
                campNameT.text = Localization.instance.Get("usa");
                break;
            case CAMPAIGN.USSR:
                campNameT.text = Localization.instance.Get("ussr");
                break;
        }
        if (Game.CurrentTankTypeCampaign.type == TANK_TYPE.TANK)
        {
            tankTypeT.text = Localization.instance.Get("tank");
        }
        else
        {
            tankTypeT.text = Localization.instance.Get("atSpg");
        }
        premiumContainer.init();
    }

    void initTanks()
    {
        int num = 0;
        // Widgets are filled in tank list order, so the array needs at least as many entries as
        // the campaign has tanks.
        foreach (Tank tank in Game.CurrentTankTypeCampaign.tanks)
        {
            tankWidgets[num].init(tank); num++;
        }
    }

    /// <summary>
    /// adTime starts above step, so the first Update after init checks for an ad at once instead of
    /// after two seconds.
    /// </summary>
    float step = 2;
    float adTime = 10;
    void Update()
    {
        adTime += Time.deltaTime;
        if (isUpdateAd && adTime > step)
        {
            if (UnityAds.IsRewardReady())
            {
                watchVideo.gameObject.SetActive(true);
                watchVideo.init();
                isUpdateAd = false;
            }
            adTime = 0;
        }
    }

    /// <summary>
    /// Restarts polling: adTime 10 is above step 2, so the next frame checks for a rewarded video
    /// again.
    /// </summary>
    public void onShowRewardAdd()
    {
        isUpdateAd = true;
        adTime = 10;
    }

    public void onBack()
    {
        ClickSound.play();
        GameObject.Find("Canvas").GetComponent<StateController>().onSelectLevel();
    }

    public void onPremium()
    {
        ClickSound.play();
        Game.instance.showPremiumDialog();
    }

    public void onLeaderboard()
    {
        ClickSound.play();
        GPGS.showLeaderboard();
    }

    public void onAchievements()
    {
        ClickSound.play();
        GPGS.showAchievements();
    }

    public void onBattle()
    {
        ClickSound.play();
        Game.instance.loadingScreen();
        SceneManager.LoadScene("Battle");
    }

    public void onSettings()
    {
        ClickSound.play();
        // The dialog is parented under Canvas, with scale 1 and with anchored position and size
        // delta set to zero, so it sits exactly on its anchors with no extra size.
        GameObject dialog = Instantiate<GameObject>(Resources.Load<GameObject>("UI/Prefabs/Dialogs/DialogSettings"));
        dialog.transform.parent = GameObject.Find("Canvas").transform;
        dialog.transform.localScale = new Vector3(1, 1, 1);
        dialog.GetComponent<RectTransform>().anchoredPosition = new Vector2();
        dialog.GetComponent<RectTransform>().sizeDelta = new Vector2();
    }
}
