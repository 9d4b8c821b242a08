/*
 * One campaign the player owns, with its TANK line at index 0 and its AT_SPG line at index 1.
 */
using System.Collections.Generic;

public class Campaign
{
    public CAMPAIGN campaignType;
    public List<TankTypeCampaign> tankTypeCampaigns = new List<TankTypeCampaign>();
}
