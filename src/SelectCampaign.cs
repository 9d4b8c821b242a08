/*
 * Prepares the campaign menu. It refreshes the star total, unlocks the second and third campaigns
 * once enough stars are collected, and unmasks the button of each campaign the player owns. The
 * country buttons then select a campaign and move on to vehicle type selection, or open the
 * premium dialog when that campaign is not yet owned.
 */
using UnityEngine.UI;
using UnityEngine;

public class SelectCampaign : MonoBehaviour
{
    public GameObject[] buttons;
    public Text starsText;

    public void init()
    {
        Game.instance.updateStars();
        starsText.text = Game.stars + "/270";
        // The thresholds chain within one call: with 1 campaign and 150 stars, the first check
        // adds campaign 2, the count becomes 2, and the second check then adds campaign 3.
        if (Game.instance.campaigns.Count == 1 && Game.stars >= 70)
        {
            Game.instance.createCampaign(2);
            Game.instance.saveGame();
        }
        if (Game.instance.campaigns.Count == 2 && Game.stars >= 140)
        {
            Game.instance.createCampaign(3);
            Game.instance.saveGame();
        }
        foreach(Campaign camp in Game.instance.campaigns)
        {
            // Campaign type values start at 1, so type 1 maps to buttons[0].
            GameObject button = buttons[(byte)camp.campaignType -1];
            button.transform.FindChild("Text").GetComponent<Text>().color = Color.white;
            button.transform.FindChild("Mask").gameObject.SetActive(false);
        }
    }

    public void onGermany()
    {
        ClickSound.play();
        Game.instance.currentCampaign = CAMPAIGN.GERMANY;
        GameObject.Find("Canvas").GetComponent<StateController>().onSelectType();
    }

    public void onUSA()
    {
        ClickSound.play();
        if(Game.instance.campaigns.Count > 1)
        {
            Game.instance.currentCampaign = CAMPAIGN.USA;
            GameObject.Find("Canvas").GetComponent<StateController>().onSelectType();
        }
        else
        {
            Game.instance.showPremiumDialog();
        }

    }

    public void onUSSR()
    {
        ClickSound.play();
        if (Game.instance.campaigns.Count > 2)
        {
            Game.instance.currentCampaign = CAMPAIGN.USSR;
            GameObject.Find("Canvas").GetComponent<StateController>().onSelectType();
        }
        else
        {
            Game.instance.showPremiumDialog();
        }
    }
}
