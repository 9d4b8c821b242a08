/*
 * The game's state and rules, on the object "Game" of the menu scene. The first instance is kept
 * across scene loads and any copy destroys itself. It holds the player's campaigns, saved to and read
 * from save.xml, the campaign and vehicle type chosen in the menu, the vehicle table, the prices, and
 * the statics that the menus share: sound and music, premium, the times of the last ad and premium
 * offer, the star total and the level chosen.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class Game : MonoBehaviour
{
    public static Game instance;
    public static bool isSound = true, isMusic = true;
    /// <summary>
    /// Premium is a purchase, and nothing in this code buys it.
    /// </summary>
    public static bool isPremium = false;
    public static float lastAd, lastPremiumShow;
    /// <summary>
    /// Seconds between interstitials and between premium offers.
    /// </summary>
    public static float adRestTime = 120, premiumRestTime = 300;
    public static int stars;
    public static int currentLevel;
    /// <summary>
    /// Raised by the premium purchase, which is outside this code.
    /// </summary>
    public static event System.Action OnPremium;

    public List<Campaign> campaigns = new List<Campaign>();
    public CAMPAIGN currentCampaign = CAMPAIGN.GERMANY;
    public TANK_TYPE currentTankType = TANK_TYPE.TANK;

    static InfoTank[] infoTanks =
    {
        info(1, "PzII", CAMPAIGN.GERMANY, TANK_TYPE.TANK, 1, 2),
        info(2, "PzIII", CAMPAIGN.GERMANY, TANK_TYPE.TANK, 2, 3),
        info(3, "PzIV", CAMPAIGN.GERMANY, TANK_TYPE.TANK, 3, 0),
        info(4, "Marder", CAMPAIGN.GERMANY, TANK_TYPE.AT_SPG, 1, 5),
        info(5, "StuG", CAMPAIGN.GERMANY, TANK_TYPE.AT_SPG, 2, 6),
        info(6, "Jagdpanther", CAMPAIGN.GERMANY, TANK_TYPE.AT_SPG, 3, 0),
        info(7, "Wespe", CAMPAIGN.GERMANY, TANK_TYPE.SPG, 1, 8),
        info(8, "Hummel", CAMPAIGN.GERMANY, TANK_TYPE.SPG, 2, 0),
        info(9, "Stuart", CAMPAIGN.USA, TANK_TYPE.TANK, 1, 10),
        info(10, "Sherman", CAMPAIGN.USA, TANK_TYPE.TANK, 2, 11),
        info(11, "Pershing", CAMPAIGN.USA, TANK_TYPE.TANK, 3, 0),
        info(12, "Wolverine", CAMPAIGN.USA, TANK_TYPE.AT_SPG, 1, 13),
        info(13, "Hellcat", CAMPAIGN.USA, TANK_TYPE.AT_SPG, 2, 14),
        info(14, "Jackson", CAMPAIGN.USA, TANK_TYPE.AT_SPG, 3, 0),
        info(15, "Priest", CAMPAIGN.USA, TANK_TYPE.SPG, 1, 16),
        info(16, "M12", CAMPAIGN.USA, TANK_TYPE.SPG, 2, 0),
        info(17, "T26", CAMPAIGN.USSR, TANK_TYPE.TANK, 1, 18),
        info(18, "T34", CAMPAIGN.USSR, TANK_TYPE.TANK, 2, 19),
        info(19, "IS2", CAMPAIGN.USSR, TANK_TYPE.TANK, 3, 0),
        info(20, "SU76", CAMPAIGN.USSR, TANK_TYPE.AT_SPG, 1, 21),
        info(21, "SU85", CAMPAIGN.USSR, TANK_TYPE.AT_SPG, 2, 22),
        info(22, "SU100", CAMPAIGN.USSR, TANK_TYPE.AT_SPG, 3, 0),
        info(23, "SU5", CAMPAIGN.USSR, TANK_TYPE.SPG, 1, 24),
        info(24, "SU14", CAMPAIGN.USSR, TANK_TYPE.SPG, 2, 0),
    };

    static InfoTank info(int id, string name, CAMPAIGN campaign, TANK_TYPE type, int level, int parent)
    {
        return new InfoTank { id = id, name = name, campaign = campaign, type = type, level = level, parent = parent };
    }

    static string savePath { get { return Path.Combine(Application.persistentDataPath, "save.xml"); } }

    public static Campaign CurrentCampaign
    {
        get { return instance.campaigns[(byte)instance.currentCampaign - 1]; }
    }

    public static TankTypeCampaign CurrentTankTypeCampaign
    {
        get { return CurrentCampaign.tankTypeCampaigns[(byte)instance.currentTankType - 1]; }
    }

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        if (File.Exists(savePath))
        {
            using (StreamReader reader = new StreamReader(savePath))
            {
                campaigns = (List<Campaign>)new XmlSerializer(typeof(List<Campaign>)).Deserialize(reader);
            }
        }
        else
        {
            createCampaign(1);
            saveGame();
        }
    }

    /// <summary>
    /// Adds campaign n with its TANK and AT_SPG lines: the first vehicle of each open, level 1 to
    /// play, the campaign's first SPG as artillery.
    /// </summary>
    public void createCampaign(int n)
    {
        Campaign campaign = new Campaign { campaignType = (CAMPAIGN)n };
        InfoTank artillery = System.Array.Find(infoTanks, t => t.campaign == campaign.campaignType && t.type == TANK_TYPE.SPG);
        foreach (TANK_TYPE type in new[] { TANK_TYPE.TANK, TANK_TYPE.AT_SPG })
        {
            TankTypeCampaign line = new TankTypeCampaign { type = type, cash = 1500, artillery = artillery };
            line.levels.Add(new Level { id = 1 });
            foreach (InfoTank info in infoTanks)
            {
                if (info.campaign == campaign.campaignType && info.type == type)
                {
                    line.tanks.Add(new Tank { id = info.id, isOpen = line.tanks.Count == 0 ? 1 : 0, infoTank = info });
                }
            }
            campaign.tankTypeCampaigns.Add(line);
        }
        campaigns.Add(campaign);
    }

    public void saveGame()
    {
        using (StreamWriter writer = new StreamWriter(savePath))
        {
            new XmlSerializer(typeof(List<Campaign>)).Serialize(writer, campaigns);
        }
    }

    public void updateStars()
    {
        stars = 0;
        foreach (Campaign campaign in campaigns)
        {
            foreach (TankTypeCampaign type in campaign.tankTypeCampaigns)
            {
                foreach (Level level in type.levels)
                {
                    stars += level.grade1 + level.grade2 + level.grade3;
                }
            }
        }
    }

    public static InfoTank getInfoTank(int id)
    {
        return System.Array.Find(infoTanks, t => t.id == id);
    }

    /// <summary>
    /// The tank of the current line that leads to the tank with this id, or null.
    /// </summary>
    public static Tank getChildTank(int id)
    {
        return CurrentTankTypeCampaign.tanks.Find(t => t.infoTank.parent == id);
    }

    public static string getCampName(CAMPAIGN campaign)
    {
        return new[] { "Germany", "USA", "USSR" }[(byte)campaign - 1];
    }

    public static string getRomeLevel(int level)
    {
        return new[] { "0", "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X" }[level];
    }

    /// <summary>
    /// Groups thousands with a space: 12500 gives "12 500".
    /// </summary>
    public static string priceToFormat(int price)
    {
        return price.ToString("#,0", new NumberFormatInfo { NumberGroupSeparator = " " });
    }

    public static int getSkillPrice(int level)
    {
        return 1000 * level;
    }

    public static int getUpgradePrice(int tier, int grade)
    {
        return 500 * tier * grade;
    }

    /// <summary>
    /// The reward of a rewarded video: 300 for each level of the current line.
    /// </summary>
    public static int getReward()
    {
        return 300 * CurrentTankTypeCampaign.levels.Count;
    }

    public void showPremiumDialog()
    {
        showOnCanvas("UI/Prefabs/Dialogs/DialogPremium");
    }

    public void loadingScreen()
    {
        showOnCanvas("UI/Prefabs/LoadingScreen");
    }

    void showOnCanvas(string prefab)
    {
        GameObject dialog = Instantiate<GameObject>(Resources.Load<GameObject>(prefab));
        dialog.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }

    /// <summary>
    /// Pays the reward of a rewarded video into the current line's cash and saves. An open
    /// pre-battle screen shows the new cash and polls for the next video.
    /// </summary>
    public void rewardUser()
    {
        CurrentTankTypeCampaign.cash += getReward();
        saveGame();
        GameObject screen = GameObject.Find("BeforeBattle");
        if (screen != null)
        {
            BeforeBattle beforeBattle = screen.GetComponent<BeforeBattle>();
            beforeBattle.init();
            beforeBattle.onShowRewardAdd();
        }
    }
}
