/*
 * The player's progress in one vehicle line of a campaign: cash, the line's tanks, the campaign's
 * artillery, the levels played and the skill levels 0 to 7.
 */
using System.Collections.Generic;

public class TankTypeCampaign
{
    public TANK_TYPE type;
    public int cash;
    public List<Tank> tanks = new List<Tank>();
    public InfoTank artillery;
    public List<Level> levels = new List<Level>();
    public int perfomance, factory, aviation;
}
