/*
 * The dialog that upgrades one skill of the current line, chosen by type as in SkillWidget: 1 is
 * perfomance, 2 factory and 3 aviation. It shows the skill's level and the price of the next one.
 */
using UnityEngine.UI;
using UnityEngine;

public class DialogSkillUpgrade : MonoBehaviour
{
    public Text levelT, priceT;

    public void init(int type)
    {
        TankTypeCampaign line = Game.CurrentTankTypeCampaign;
        int level = type == 1 ? line.perfomance : type == 2 ? line.factory : line.aviation;
        levelT.text = Game.getRomeLevel(level);
        priceT.text = Game.priceToFormat(Game.getSkillPrice(level + 1));
    }
}
