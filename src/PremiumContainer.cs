/*
 * Shows premiumGO when the player has premium and noPremiumGO otherwise, so exactly one of the two
 * is active after init.
 */
using UnityEngine;

public class PremiumContainer : MonoBehaviour
{
    public GameObject premiumGO;
    public GameObject noPremiumGO;

    public void init()
    {
        if (!Game.isPremium)
        {
            premiumGO.SetActive(false);
            noPremiumGO.SetActive(true);
        }
        else
        {
            premiumGO.SetActive(true);
            noPremiumGO.SetActive(false);
        }
    }
}
