/*
 * Shows one tank of the current campaign: icon, Roman-numeral level, localized name, a star bar
 * for its grade, and either a green unlocked look or a gray locked one. A locked tank stays
 * clickable only when its child tank is open and fully graded, and then its lock icon shakes. For
 * open tanks below grade 3, a badge shows whether the next upgrade is affordable.
 */
using UnityEngine.UI;
using UnityEngine;

public class TankWidget : MonoBehaviour
{
    public Sprite greenS, grayS;
    public Image tankImage;
    public Text levelT, nameT;
    public Tank tank;
    public GameObject lockObj, starGO;
    public Image starFillImage, attantionImage;
    /// <summary>
    /// Set by setEnable during init and read at the end of init to decide whether the lock shakes,
    /// so it is cleared first.
    /// </summary>
    bool openToBuy;

    public void init(Tank pTank)
    {
        openToBuy = false;
        tank = pTank;
        // tank must be assigned before this call, because setEnable reads tank.grade or looks up
        // the child tank.
        setEnable(true);
        string path = "UI/TanksIcons/" + Game.getCampName(tank.infoTank.campaign) + "/" + tank.infoTank.name;
        tankImage.sprite = Resources.Load<Sprite>(path);
        levelT.text = Game.getRomeLevel(tank.infoTank.level);
        nameT.text = Localization.instance.Get(tank.infoTank.name);
        setEnable(tank.isOpen == 1);

        if (tank.isOpen == 1 && tank.grade < 3)
        {
            attantionImage.gameObject.SetActive(true);
            if (Game.getUpgradePrice(tank.infoTank.level, tank.grade + 1) <= Game.CurrentTankTypeCampaign.cash)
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
        }
        if (openToBuy)
        {
            lockObj.GetComponent<UIShakeElement>().isActive = true;
        }
        else
        {
            lockObj.GetComponent<UIShakeElement>().isActive = false;
        }
    }

    public void setEnable(bool state)
    {
        // Interactable is reset to true on every call, so only the locked branch can turn it off.
        GetComponent<Button>().interactable = true;
        lockObj.SetActive(!state);
        starGO.SetActive(state);
        if (state)
        {
            GetComponent<Image>().sprite = greenS;
            // Grades 0 to 3 map to a fill of 0 to 1; for example, grade 2 fills two thirds.
            starFillImage.fillAmount = tank.grade / 3f;
        }
        else
        {
            GetComponent<Image>().sprite = grayS;
            Tank childTank = Game.getChildTank(tank.id);
            // A null child, a closed child, or a child below grade 3 each keep the button
            // disabled.
            if (childTank == null || childTank.isOpen == 0 || childTank.grade < 3)
            {
                GetComponent<Button>().interactable = false;
            }else
            {
                openToBuy = true;
            }

        }
    }

    public void onClick()
    {
        ClickSound.play();
        GameObject dialog = Instantiate<GameObject>(Resources.Load<GameObject>("UI/Prefabs/Dialogs/DialogTankView"));
        dialog.name = "DialogTankView";
        dialog.transform.parent = GameObject.Find("Canvas").transform;
        dialog.transform.localScale = new Vector3(1, 1, 1);
        dialog.GetComponent<RectTransform>().anchoredPosition = new Vector2();
        dialog.GetComponent<RectTransform>().sizeDelta = new Vector2();
        dialog.GetComponent<DialogTankView>().init(tank);
    }
}
