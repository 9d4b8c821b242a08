/*
 * Offers a rewarded video and shows its reward amount; clicking starts the ad and hides the offer.
 */
using UnityEngine.UI;
using UnityEngine;

public class WatchVideo : MonoBehaviour
{
    public Text priceT;

    public void init()
    {
        priceT.text = "+" + Game.priceToFormat(Game.getReward());
    }
    public void onClick()
    {
        UnityAds.ShowRewardAdd();
        gameObject.SetActive(false);
    }
}
