/*
 * The dialog that views one vehicle: its localized name and Roman-numeral tier.
 */
using UnityEngine.UI;
using UnityEngine;

public class DialogTankView : MonoBehaviour
{
    public Text nameT, levelT;

    public void init(Tank tank)
    {
        initForArtillery(tank.infoTank);
    }

    public void initForArtillery(InfoTank infoTank)
    {
        nameT.text = Localization.instance.Get(infoTank.name);
        levelT.text = Game.getRomeLevel(infoTank.level);
    }
}
