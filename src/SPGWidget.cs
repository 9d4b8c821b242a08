/*
 * Displays the current campaign's artillery vehicle with its icon, Roman-numeral level and
 * localized name, and opens the tank view dialog for it on click. An attention badge appears only
 * when the artillery has a parent. It turns gold and shakes when the cash covers the skill price
 * for the parent's level, and turns red and stays still otherwise.
 */
using UnityEngine.UI;
using UnityEngine;

public class SPGWidget : MonoBehaviour
{
    public Image tankImage;
    public Text levelT, nameT;
    public InfoTank infoTank;
    public Image attantionImage;

    public void init()
    {
        infoTank = Game.CurrentTankTypeCampaign.artillery;
        // Icons are loaded from UI/TanksIcons/<campaign name>/<tank name>; Resources.Load returns
        // null when no such sprite exists.
        string path = "UI/TanksIcons/" + Game.getCampName(infoTank.campaign) + "/" + infoTank.name;
        tankImage.sprite = Resources.Load<Sprite>(path);
        levelT.text = Game.getRomeLevel(infoTank.level);
        nameT.text = Localization.instance.Get(infoTank.name);

        // A parent of 0 means there is no parent vehicle, so the badge is hidden.
        if(infoTank.parent != 0)
        {
            attantionImage.gameObject.SetActive(true);
            if (Game.getSkillPrice(Game.getInfoTank(infoTank.parent).level) <= Game.CurrentTankTypeCampaign.cash)
            {
                attantionImage.sprite = Resources.Load<Sprite>("UI/TankPlant/Icons/AttantionGold");
                attantionImage.gameObject.GetComponent<UIShakeElement>().isActive = true;
            }
            else
            {
                attantionImage.sprite = Resources.Load<Sprite>("UI/TankPlant/Icons/AttantionRed");
                attantionImage.gameObject.GetComponent<UIShakeElement>().isActive = false;
            }
        }else
        {
            attantionImage.gameObject.SetActive(false);
        }
    }

    public void onClick()
    {
        ClickSound.play();
        GameObject dialog = Instantiate<GameObject>(Resources.Load<GameObject>("UI/Prefabs/Dialogs/DialogTankView"));
        // Renamed to drop the (Clone) suffix that Instantiate adds, giving the dialog a fixed
        // name.
        dialog.name = "DialogTankView";
        dialog.transform.parent = GameObject.Find("Canvas").transform;
        dialog.transform.localScale = new Vector3(1, 1, 1);
        dialog.GetComponent<RectTransform>().anchoredPosition = new Vector2();
        dialog.GetComponent<RectTransform>().sizeDelta = new Vector2();
        dialog.GetComponent<DialogTankView>().initForArtillery(infoTank);
    }
}
