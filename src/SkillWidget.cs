/*
 * Shows one upgradeable skill of the current campaign, chosen by type: 1 reads perfomance, 2 reads
 * factory and 3 reads aviation. Below level 7, a badge shows whether the next level is affordable:
 * gold and shaking if the cash covers it, red otherwise. At level 7 or above, the badge is hidden
 * and the button stops being interactable. Clicking opens the upgrade dialog for the same type.
 */
using UnityEngine.UI;
using UnityEngine;

public class SkillWidget : MonoBehaviour
{
    public Text levelT;
    public Image attantionImage;
    int type;

    public void init(int type)
    {
        this.type = type;
        // Any type other than 1 to 3 leaves level at 0.
        int level = 0;
        switch(type)
        {
            case 1: level = Game.CurrentTankTypeCampaign.perfomance;
                break;
            case 2: level = Game.CurrentTankTypeCampaign.factory;
                break;
            case 3: level = Game.CurrentTankTypeCampaign.aviation;
                break;
        }
        levelT.text = Game.getRomeLevel(level);

        attantionImage.gameObject.SetActive(true);
        if (level < 7)
        {
            // The price checked is for the next level: at level 3, getSkillPrice(4) is compared
            // with the cash.
            if (Game.getSkillPrice(level + 1) <= Game.CurrentTankTypeCampaign.cash)
            {
                attantionImage.sprite = Resources.Load<Sprite>("UI/TankPlant/Icons/AttantionGold");
                attantionImage.gameObject.GetComponent<UIShakeElement>().isActive = true;
            }
            else
            {
                attantionImage.sprite = Resources.Load<Sprite>("UI/TankPlant/Icons/AttantionRed");
                attantionImage.gameObject.GetComponent<UIShakeElement>().isActive = false;
            }
        }
        else
        {
            attantionImage.gameObject.SetActive(false);
            GetComponent<Button>().interactable = false;
        }
    }

    public void onClick()
    {
        ClickSound.play();
        GameObject dialog = Instantiate<GameObject>(Resources.Load<GameObject>("UI/Prefabs/Dialogs/DialogSkillUpgrade"));
        dialog.transform.parent = GameObject.Find("Canvas").transform;
        dialog.transform.localScale = new Vector3(1, 1, 1);
        dialog.GetComponent<RectTransform>().anchoredPosition = new Vector2();
        dialog.GetComponent<RectTransform>().sizeDelta = new Vector2();
        dialog.GetComponent<DialogSkillUpgrade>().init(type);
    }
}
