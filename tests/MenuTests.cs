/*
 * One short test a job of the menu, through the scene that example/ builds, driven by the stand-in's
 * frames and the lines a user types. Each test starts as a new program would: an empty current
 * directory, no save, PlayerPrefs emptied, and every static of the game, the engine stand-in and the
 * ad stand-ins as at start-up. The tests share that state, so they run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each fact, so this constructor runs before every test and gives
/// it its own directory, log and fresh start.
/// </summary>
public class MenuTests
{
    StringWriter log = new StringWriter();

    public MenuTests()
    {
        // A new temporary directory per test means a save written by relative path, such as
        // save.xml, by an earlier test is not found.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        Console.SetOut(log);
        // Runs after the directory and output are switched, so whatever start-up reads or prints
        // uses the new ones.
        start();
    }

    /// <summary>
    /// The statics of the game, the engine stand-in and the ad stand-ins, with their values at start-up.
    /// </summary>
    static FieldInfo[] statics = new[] { typeof(Game), typeof(GameObject) }.SelectMany(t => t.Assembly.GetTypes())
        .Where(t => !t.Name.Contains('<') && !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral).ToArray();
    /// <summary>
    /// Static initialisers run in text order, so statics is filled first; these values are read
    /// once, before any test body runs, and are what start restores each time.
    /// </summary>
    static object[] initial = statics.Select(f => f.GetValue(null)).ToArray();

    /// <summary>
    /// Starts the program anew in the current directory. A static that held a new object at start-up,
    /// such as a list, gets a new one.
    /// </summary>
    static void start()
    {
        // statics and initial are indexed in step, so index i pairs a field with its saved value.
        for (int i = 0; i < statics.Length; i++)
        {
            object value = initial[i];
            // Value types and null are restored as saved. Reference values whose type has a
            // parameterless constructor, public or not, are replaced, because the saved object is
            // the same one an earlier test changed. For example, a list that gained three items
            // comes back as a new empty list. Other objects, such as arrays, which have no such
            // constructor, get back the saved object as it now is.
            if (value != null && !(value is ValueType) && value.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
            {
                // Passing true allows a non-public constructor, matching the flags of the check
                // above.
                value = Activator.CreateInstance(value.GetType(), true);
            }
            statics[i].SetValue(null, value);
        }
        // The scene is registered, loaded by the name Menu, then given one frame so the start
        // screen exists before a test looks at it.
        MenuScene.register();
        SceneManager.LoadScene("Menu");
        Host.Frame(MenuScene.frame);
    }

    /// <summary>
    /// Each line is one command followed by one frame, so what a command causes during the frame is
    /// on screen before the next line. Tests that must look between a command and its frame call
    /// MenuScene.command directly.
    /// </summary>
    static void send(params string[] lines)
    {
        foreach (string line in lines)
        {
            MenuScene.command(line);
            Host.Frame(MenuScene.frame);
        }
    }

    /// <summary>
    /// Start screen, Germany, tank line, level 1: the shortest path to the BeforeBattle screen.
    /// </summary>
    static void toBeforeBattle()
    {
        send("Canvas onStartScreenTap", "SelectCamp onGermany", "SelectType onTank", "Level1 onClick");
    }

    /// <summary>
    /// Splitting into lines makes shows and lacks match whole lines exactly, not substrings.
    /// </summary>
    static string[] screen() { return MenuScene.screen().Split('\n'); }

    static void shows(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.Contains(line, screen());
        }
    }

    static void lacks(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.DoesNotContain(line, screen());
        }
    }

    /// <summary>
    /// The first name is found among all objects, the rest as children in order; a missing name
    /// ends in an exception rather than a failed assertion.
    /// </summary>
    static T at<T>(string path) where T : Component
    {
        string[] names = path.Split('/');
        Transform t = GameObject.Find(names[0]).transform;
        foreach (string name in names.Skip(1))
        {
            t = t.FindChild(name);
        }
        return t.GetComponent<T>();
    }

    [Fact]
    public void StartScreenTapShowsTheOwnedCampaignsAndOffersPremiumForTheOthers()
    {
        shows("Canvas: StartScreen");
        send("Canvas onStartScreenTap");
        // At a fresh start there are 0 of 270 stars, and only Germany is open.
        shows("Canvas: SelectCamp", "SelectCamp/Stars: 0/270", "SelectCamp/USA/Mask shows Mask", "SelectCamp/USSR/Mask shows Mask");
        lacks("SelectCamp/Germany/Mask shows Mask");
        send("SelectCamp onUSA", "SelectCamp onUSSR");
        // Each tap on a locked campaign adds one premium dialog, so two taps list it twice.
        shows("Canvas: SelectCamp DialogPremium(Clone) DialogPremium(Clone)");
    }

    [Fact]
    public void StarsCreateBothLaterCampaignsInOneInit()
    {
        // Adds levels 2 to 48, three grades each, to the first line: 47 × 3 = 141 stars, level 1
        // adding none. That is enough to open USA and USSR in the same pass, and the save records
        // USSR.
        Game.instance.campaigns[0].tankTypeCampaigns[0].levels.AddRange(
            Enumerable.Range(2, 47).Select(i => new Level { id = i, grade1 = 1, grade2 = 1, grade3 = 1 }));
        send("Canvas onStartScreenTap");
        shows("SelectCamp/Stars: 141/270");
        lacks("SelectCamp/USA/Mask shows Mask", "SelectCamp/USSR/Mask shows Mask");
        Assert.Contains("<campaignType>USSR</campaignType>", File.ReadAllText("save.xml"));
        send("SelectCamp onUSSR");
        shows("Canvas: SelectType");
        Assert.Equal(CAMPAIGN.USSR, Game.instance.currentCampaign);
    }

    [Fact]
    public void TypeThenLevelMenuShowsOpenAndLockedLevels()
    {
        // Grades 1 and 3 but not 2 give the Full, Empty, Full pattern checked below.
        Game.instance.campaigns[0].tankTypeCampaigns[0].levels[0].grade1 = 1;
        Game.instance.campaigns[0].tankTypeCampaigns[0].levels[0].grade3 = 1;
        send("Canvas onStartScreenTap", "SelectCamp onGermany");
        shows("Canvas: SelectType");
        send("SelectType onTank");
        shows("Canvas: SelectLevel", "SelectLevel/Level1/Number: 1", "SelectLevel/Level1/Star1 shows StarFull",
            "SelectLevel/Level1/Star2 shows StarEmpty", "SelectLevel/Level1/Star3 shows StarFull",
            "SelectLevel/Level15/Number: 15", "SelectLevel/Level15/Lock shows Lock", "SelectLevel/Level2 can't be clicked");
        lacks("SelectLevel/Level1/Lock shows Lock", "SelectLevel/Level1 can't be clicked");
        // Level 2 is locked, so clicking it leaves the level menu in place.
        send("Level2 onClick");
        shows("Canvas: SelectLevel");
        send("SelectLevel onBack", "SelectType onAtSpg");
        // Grades belong to one line, so level 1 of the SPG line has no stars.
        shows("Canvas: SelectLevel", "SelectLevel/Level1/Star1 shows StarEmpty");
        send("SelectLevel onBack", "SelectType onBack");
        shows("Canvas: SelectCamp");
    }

    [Fact]
    public void BeforeBattleShowsTheLineItsTanksSkillsAndPremium()
    {
        toBeforeBattle();
        Assert.Equal(1, Game.currentLevel);
        // Cash 1 500 shows a space as group separator; the second tank is gray and cannot be
        // clicked until opened.
        shows("Canvas: BeforeBattle", "BeforeBattle/Cash: 1 500", "BeforeBattle/CampName: Germany", "BeforeBattle/TankType: Tank",
            "BeforeBattle/TankWidget1 shows WidgetGreen", "BeforeBattle/TankWidget1/Name: Pz.Kpfw. II",
            "BeforeBattle/TankWidget1/Attention shows UI/TankPlant/Icons/AttantionGold", "BeforeBattle/TankWidget2 shows WidgetGray",
            "BeforeBattle/TankWidget2 can't be clicked", "BeforeBattle/SPGWidget/Attention shows UI/TankPlant/Icons/AttantionRed");
        Assert.True(at<UIShakeElement>("TankWidget1/Attention").isActive);
        Assert.Equal(0, at<Image>("TankWidget1/Stars/Fill").fillAmount);
        Assert.NotNull(GameObject.Find("NoPremium"));
        Assert.Null(GameObject.Find("Premium"));

        TankTypeCampaign line = Game.CurrentTankTypeCampaign;
        line.cash = 900;
        line.tanks[0].grade = 3;
        line.tanks[2].isOpen = 1;
        line.perfomance = 7;
        Game.isPremium = true;
        // Leaving and reopening BeforeBattle rebuilds it, so it reads the changed cash, grades,
        // opened tank, perfomance and premium flag.
        send("BeforeBattle onBack", "Level1 onClick");
        shows("BeforeBattle/Cash: 900", "BeforeBattle/TankWidget3/Attention shows UI/TankPlant/Icons/AttantionRed",
            "BeforeBattle/ResWidget can't be clicked", "BeforeBattle/BaseWidget/Attention shows UI/TankPlant/Icons/AttantionRed");
        lacks("BeforeBattle/TankWidget2 can't be clicked", "BeforeBattle/TankWidget1/Attention shows UI/TankPlant/Icons/AttantionGold",
            "BeforeBattle/ResWidget/Attention shows UI/TankPlant/Icons/AttantionGold");
        Assert.True(at<UIShakeElement>("TankWidget2/Lock").isActive);
        Assert.False(at<UIShakeElement>("TankWidget3/Attention").isActive);
        // Grade 3 on the first tank fills its star bar to 1, where grade 0 left it at 0.
        Assert.Equal(1, at<Image>("TankWidget1/Stars/Fill").fillAmount);
        Assert.NotNull(GameObject.Find("Premium"));
        Assert.Null(GameObject.Find("NoPremium"));
    }

    [Fact]
    public void WidgetsAndButtonsOpenTheirDialogs()
    {
        // Factory 2 shows up as level II and a price of 3 000 in the skill upgrade dialog.
        Game.instance.campaigns[0].tankTypeCampaigns[0].factory = 2;
        send("Canvas onStartScreenTap", "SelectCamp onGermany", "SelectType onSettings", "SelectType onTank", "SelectLevel onSettings",
            "Level1 onClick", "TankWidget1 onClick", "SPGWidget onClick", "BaseWidget onClick", "BeforeBattle onSettings",
            "BeforeBattle onPremium", "BeforeBattle onLeaderboard", "BeforeBattle onAchievements");
        // The Canvas line lists open dialogs in the order opened; both tank views lack the (Clone)
        // suffix, while leaderboard and achievements open none and only print.
        shows("Canvas: BeforeBattle DialogSettings(Clone) DialogSettings(Clone) DialogTankView DialogTankView DialogSkillUpgrade(Clone) DialogSettings(Clone) DialogPremium(Clone)",
            "DialogTankView/Name: Pz.Kpfw. II", "DialogTankView/Name: Wespe", "DialogTankView/Level: I",
            "DialogSkillUpgrade(Clone)/Level: II", "DialogSkillUpgrade(Clone)/Price: 3 000");
        Assert.Contains("Social: the leaderboard", log.ToString());
        Assert.Contains("Social: the achievements", log.ToString());
    }

    [Fact]
    public void RewardedVideoPaysItsRewardAndIsOfferedAgain()
    {
        toBeforeBattle();
        shows("BeforeBattle/WatchVideo/Price: +300");
        // No frame yet: the button is already gone and the 300 reward already raises 1 500 to 1
        // 800.
        MenuScene.command("WatchVideo onClick");
        Assert.Null(GameObject.Find("WatchVideo"));
        shows("BeforeBattle/Cash: 1 800");
        Assert.Contains("Sound of Canvas pauses", log.ToString());
        // One frame later the video is offered again.
        Host.Frame(MenuScene.frame);
        shows("BeforeBattle/WatchVideo/Price: +300");
    }

    [Fact]
    public void BattleLoadsAndTheMenuComesBackWithAdsPremiumAndRate()
    {
        toBeforeBattle();
        // The battle command alone puts up the loading screen; "load Menu" then brings the menu
        // back.
        MenuScene.command("BeforeBattle onBattle");
        shows("Canvas: BeforeBattle LoadingScreen(Clone)");
        send("load Menu");
        Assert.Contains("Loading scene Battle", log.ToString());
        shows("Canvas: BeforeBattle");
        log.GetStringBuilder().Clear();
        send("BeforeBattle onBack");
        Assert.Contains("Sound of ClickSound plays", log.ToString());
        Assert.DoesNotContain("Unity Ads", log.ToString());

        // No ad after the first return; after wait 130 a return shows a video, and after wait 200
        // one opens the premium dialog instead.
        send("wait 130", "load Menu");
        shows("Canvas: SelectLevel");
        Assert.Contains("Unity Ads shows video", log.ToString());
        send("wait 200", "load Menu");
        shows("Canvas: SelectLevel DialogPremium(Clone)");
        log.GetStringBuilder().Clear();

        // Four graded levels alone bring no rate dialog; once level 1 is graded too, the next
        // return opens it, and the one after does not.
        Game.CurrentTankTypeCampaign.levels.AddRange(Enumerable.Range(2, 4).Select(i => new Level { id = i, grade1 = 1 }));
        send("load Menu");
        shows("Canvas: SelectLevel");
        Game.CurrentTankTypeCampaign.levels[0].grade1 = 1;
        send("load Menu");
        shows("Canvas: SelectLevel DialogRate(Clone)");
        send("load Menu");
        shows("Canvas: SelectLevel");
        Assert.DoesNotContain("Unity Ads", log.ToString());
    }

    [Fact]
    public void ProgressIsReadBackByANewStart()
    {
        toBeforeBattle();
        send("WatchVideo onClick");
        // start keeps the current directory, so the save written by the reward is read back.
        start();
        shows("Canvas: StartScreen");
        toBeforeBattle();
        shows("BeforeBattle/Cash: 1 800");
    }

    [Fact]
    public void EffectsRunOverFrames()
    {
        Text tap = at<Text>("StartScreen/Text");
        Assert.Equal("Tap to start", tap.text);
        float[] alphas = Enumerable.Range(0, 30).Select(i => { Host.Frame(MenuScene.frame); return tap.color.a; }).ToArray();
        // Over 30 frames the tap text's alpha falls to between 0.2 and 0.3 and is rising again by
        // the end.
        Assert.InRange(alphas.Min(), 0.2f, 0.3f);
        Assert.True(alphas.Last() > alphas.Min());

        toBeforeBattle();
        Transform gold = at<Transform>("TankWidget1/Attention"), red = at<Transform>("SPGWidget/Attention");
        // The red mark is tilted by hand; one frame resets it to 0 while the gold one keeps
        // shaking within ±45.
        red.eulerAngles = new Vector3(0, 0, 10);
        float z = gold.localEulerAngles.z;
        Host.Frame(MenuScene.frame);
        Assert.NotEqual(z, gold.localEulerAngles.z);
        Assert.InRange(gold.localEulerAngles.z, -45, 45);
        Assert.Equal(0, red.localEulerAngles.z);

        // A drag of 10 turns the tank container to −5 on y: half the drag, opposite sign.
        send("TankWidget1 onClick", "drag DragArea 10");
        Assert.Equal(-5, GameObject.Find("TankContainer").transform.eulerAngles.y);
    }
}
