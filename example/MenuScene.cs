/*
 * The host's part, which Unity plays from its scene and prefab files: builds the dialog prefabs and
 * the scene "Menu" in code through the engine stand-in, turns a typed line into a click, a drag, a
 * wait or a scene load, and prints the screen. Sprites are blank placeholders.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The object names given here are the words that command looks up with Find and the path segments
/// that screen prints, so renaming an object changes which typed lines reach it.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// The length of one frame, in seconds.
    /// </summary>
    public const float frame = 0.1f;

    /// <summary>
    /// Must run before SceneManager.LoadScene("Menu") and before any code loads one of these paths,
    /// because Resources.Load of a path that was never registered gives null.
    /// </summary>
    public static void register()
    {
        prefab("UI/Prefabs/Dialogs/DialogSettings");
        prefab("UI/Prefabs/Dialogs/DialogRate");
        prefab("UI/Prefabs/Dialogs/DialogPremium");
        prefab("UI/Prefabs/LoadingScreen");
        // Fields set on a prefab point at the prefab's own children, and Instantiate repoints them
        // at each clone's copies.
        GameObject tankView = prefab("UI/Prefabs/Dialogs/DialogTankView");
        DialogTankView view = tankView.AddComponent<DialogTankView>();
        view.nameT = add<Text>(tankView, "Name");
        view.levelT = add<Text>(tankView, "Level");
        add<TPGrageble>(tankView, "DragArea").speed = 0.5f;
        GameObject skillUpgrade = prefab("UI/Prefabs/Dialogs/DialogSkillUpgrade");
        DialogSkillUpgrade upgrade = skillUpgrade.AddComponent<DialogSkillUpgrade>();
        upgrade.levelT = add<Text>(skillUpgrade, "Level");
        upgrade.priceT = add<Text>(skillUpgrade, "Price");
        // Only stores build; it runs when the pending load of "Menu" is carried out at the start
        // of the next frame.
        Host.RegisterScene("Menu", build);
    }

    /// <summary>
    /// Everything is created as a root or under Canvas, and AddComponent runs each Awake at once,
    /// so components run Awake in the order they are added here.
    /// </summary>
    static void build()
    {
        // Created first, so Game.Awake has set Game.instance before any later component's Awake
        // runs; on a second load of Menu the kept Game survives and this new one destroys itself.
        new GameObject("Game").AddComponent<Game>();
        new GameObject("UnityAds").AddComponent<UnityAds>();
        GameObject clickSound = new GameObject("ClickSound");
        clickSound.AddComponent<AudioSource>();
        clickSound.AddComponent<ClickSound>();
        // The object is only a tag target for FindGameObjectWithTag and gets no components.
        new GameObject("TankContainer").tag = "TankContainer";
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<StateController>();
        canvas.AddComponent<AudioSource>();

        Text tap = add<Text>(child(canvas, "StartScreen"), "Text");
        tap.gameObject.AddComponent<GUILocalize>().KEY = "tapToStart";
        tap.gameObject.AddComponent<UIAlphaFade>();

        SelectCampaign selectCamp = add<SelectCampaign>(canvas, "SelectCamp");
        selectCamp.starsText = add<Text>(selectCamp.gameObject, "Stars");
        // The buttons are made in the order of CAMPAIGN's values and of getCampName's names, so
        // button index 0 is Germany.
        selectCamp.buttons = new[] { "Germany", "USA", "USSR" }.Select(name =>
        {
            GameObject button = child(selectCamp.gameObject, name);
            add<Text>(button, "Text").text = name;
            // The Mask placeholder sprite is named after its object, so the screen prints
            // "SelectCamp/Germany/Mask shows Mask".
            image(button, "Mask");
            return button;
        }).ToArray();

        add<SelectType>(canvas, "SelectType");

        SelectLevel selectLevel = add<SelectLevel>(canvas, "SelectLevel");
        // One empty and one full sprite are shared by all 15 buttons.
        Sprite emptyStar = new Sprite { name = "StarEmpty" }, fullStar = new Sprite { name = "StarFull" };
        // Buttons Level1 to Level15 cover the level ids 1 to 15.
        selectLevel.buttons = Enumerable.Range(1, 15).Select(i =>
        {
            LevelButton button = add<LevelButton>(selectLevel.gameObject, "Level" + i);
            button.gameObject.AddComponent<Button>();
            button.emptyStar = emptyStar;
            button.fullStar = fullStar;
            button.numberText = add<Text>(button.gameObject, "Number");
            // The star images get no sprite here, so until a script sets one the screen prints
            // "shows nothing" for each.
            button.stars = Enumerable.Range(1, 3).Select(s => add<Image>(button.gameObject, "Star" + s)).ToArray();
            button.lockGO = image(button.gameObject, "Lock").gameObject;
            return button;
        }).ToArray();

        BeforeBattle beforeBattle = add<BeforeBattle>(canvas, "BeforeBattle");
        GameObject screen = beforeBattle.gameObject;
        beforeBattle.cashText = add<Text>(screen, "Cash");
        beforeBattle.campNameT = add<Text>(screen, "CampName");
        beforeBattle.tankTypeT = add<Text>(screen, "TankType");
        Sprite green = new Sprite { name = "WidgetGreen" }, gray = new Sprite { name = "WidgetGray" };
        beforeBattle.tankWidgets = Enumerable.Range(1, 3).Select(i =>
        {
            TankWidget widget = add<TankWidget>(screen, "TankWidget" + i);
            widget.gameObject.AddComponent<Button>();
            widget.gameObject.AddComponent<Image>();
            widget.greenS = green;
            widget.grayS = gray;
            widget.tankImage = add<Image>(widget.gameObject, "Icon");
            widget.levelT = add<Text>(widget.gameObject, "Level");
            widget.nameT = add<Text>(widget.gameObject, "Name");
            widget.lockObj = image(widget.gameObject, "Lock").gameObject;
            widget.lockObj.AddComponent<UIShakeElement>();
            widget.starGO = child(widget.gameObject, "Stars");
            widget.starFillImage = add<Image>(widget.starGO, "Fill");
            // The Attention badge under each widget starts without a sprite.
            widget.attantionImage = attention(widget.gameObject);
            return widget;
        }).ToArray();
        SPGWidget spg = add<SPGWidget>(screen, "SPGWidget");
        spg.tankImage = add<Image>(spg.gameObject, "Icon");
        spg.levelT = add<Text>(spg.gameObject, "Level");
        spg.nameT = add<Text>(spg.gameObject, "Name");
        spg.attantionImage = attention(spg.gameObject);
        foreach (string name in new[] { "ResWidget", "BaseWidget", "AviationWidget" })
        {
            SkillWidget skill = add<SkillWidget>(screen, name);
            skill.gameObject.AddComponent<Button>();
            skill.levelT = add<Text>(skill.gameObject, "Level");
            skill.attantionImage = attention(skill.gameObject);
        }
        beforeBattle.watchVideo = add<WatchVideo>(screen, "WatchVideo");
        beforeBattle.watchVideo.priceT = add<Text>(beforeBattle.watchVideo.gameObject, "Price");
        // Once inactive, WatchVideo and everything under it are skipped by Find, by command and by
        // screen's listing.
        beforeBattle.watchVideo.gameObject.SetActive(false);
        beforeBattle.premiumContainer = add<PremiumContainer>(screen, "PremiumContainer");
        beforeBattle.premiumContainer.premiumGO = child(beforeBattle.premiumContainer.gameObject, "Premium");
        beforeBattle.premiumContainer.noPremiumGO = child(beforeBattle.premiumContainer.gameObject, "NoPremium");

        // Hiding happens after every component has run Awake, but Start waits for the first frame
        // in which each screen is active, because Host.run skips inactive objects.
        foreach (string name in new[] { "SelectCamp", "SelectType", "SelectLevel", "BeforeBattle" })
        {
            // FindChild searches only direct children, and each of these four screens was added
            // straight under canvas.
            canvas.transform.FindChild(name).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The object takes the last path segment: "UI/Prefabs/Dialogs/DialogRate" gives "DialogRate",
    /// and a path with no slash gives the whole path, since LastIndexOf returns -1.
    /// </summary>
    static GameObject prefab(string path)
    {
        GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        Host.RegisterPrefab(path, prefab);
        return prefab;
    }

    static GameObject child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // SetParent first detaches the new object from the scene roots, so it is listed under
        // parent only.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static T add<T>(GameObject parent, string name) where T : Component, new()
    {
        return child(parent, name).AddComponent<T>();
    }

    /// <summary>
    /// The placeholder sprite carries the object's name, so the screen printout shows which image
    /// this is.
    /// </summary>
    static Image image(GameObject parent, string name)
    {
        Image image = add<Image>(parent, name);
        image.sprite = new Sprite { name = name };
        return image;
    }

    static Image attention(GameObject widget)
    {
        Image badge = add<Image>(widget, "Attention");
        badge.gameObject.AddComponent<UIShakeElement>();
        return badge;
    }

    /// <summary>
    /// Carries out one typed line: "object method" clicks, "drag object dx", "wait seconds" and
    /// "load scene". A click reaches the active object of that name, unless its button can't be
    /// clicked. Frames for the line itself are the caller's.
    /// </summary>
    public static void command(string line)
    {
        // Repeated spaces give no empty words, so "  wait   2 " yields ["wait", "2"].
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait")
        {
            // Waits in whole frames: "wait 0.25" runs frames at t = 0, 0.1 and 0.2, so 0.3 s in
            // all; "wait 0" runs none, and a word that is not a number throws from float.Parse.
            for (float t = 0; t < float.Parse(words[1]); t += frame)
            {
                Host.Frame(frame);
            }
            return;
        }
        if (words.Length == 2 && words[0] == "load")
        {
            // Only marks the load; the old objects stay until the next Host.Frame.
            SceneManager.LoadScene(words[1]);
            return;
        }
        // Valid forms from here on are two words, "object method", or three words starting with
        // drag.
        if (words.Length != 2 && !(words.Length == 3 && words[0] == "drag"))
        {
            Debug.Log("Unknown command: " + line);
            return;
        }
        // The object name is the second-to-last word: words[0] for a click, words[1] for a drag.
        // With duplicate names the first active match in scene order wins, with parents before
        // children.
        GameObject target = GameObject.Find(words[words.Length - 2]);
        if (target == null)
        {
            Debug.Log("No active object " + words[words.Length - 2]);
            return;
        }
        // An object without a Button is always clicked; only a Button that is present but disabled
        // or not interactable blocks the click.
        Button button = target.GetComponent<Button>();
        if (words.Length == 3)
        {
            // A drag ignores the Button checks and sends onGrag with a purely horizontal delta:
            // "drag DragArea -40" gives delta (-40, 0).
            target.SendMessage("onGrag", new PointerEventData { delta = new Vector2(float.Parse(words[2]), 0) });
        }
        else if (button != null && !(button.enabled && button.interactable))
        {
            Debug.Log(words[0] + " can't be clicked");
        }
        else
        {
            // Calls the method on every component of target that declares it; if none does,
            // SendMessage logs that it has no receiver.
            target.SendMessage(words[1]);
        }
    }

    /// <summary>
    /// The active children of Canvas, then each active text, image and button that can't be
    /// clicked under it.
    /// </summary>
    public static string screen()
    {
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas == null)
        {
            return "(no Canvas)\n";
        }
        StringBuilder screen = new StringBuilder("Canvas:");
        foreach (Transform child in canvas.transform)
        {
            if (child.gameObject.activeSelf)
            {
                screen.Append(" " + child.gameObject.name);
            }
        }
        screen.AppendLine();
        // GetComponentsInChildren also checks Canvas itself and skips inactive subtrees, so hidden
        // screens print nothing; the order is depth-first, parents first.
        foreach (Text text in canvas.GetComponentsInChildren<Text>())
        {
            screen.AppendLine(path(text) + ": " + text.text);
        }
        foreach (Image image in canvas.GetComponentsInChildren<Image>())
        {
            screen.AppendLine(path(image) + " shows " + (image.sprite == null ? "nothing" : image.sprite.name));
        }
        foreach (Button button in canvas.GetComponentsInChildren<Button>().Where(b => !(b.enabled && b.interactable)))
        {
            screen.AppendLine(path(button) + " can't be clicked");
        }
        return screen.ToString();
    }

    /// <summary>
    /// For Canvas/BeforeBattle/TankWidget1/Level the loop prepends TankWidget1, then BeforeBattle,
    /// and stops at Canvas because its parent is null, giving "BeforeBattle/TankWidget1/Level".
    /// </summary>
    static string path(Component component)
    {
        string path = component.gameObject.name;
        for (Transform t = component.transform.parent; t.parent != null; t = t.parent)
        {
            path = t.gameObject.name + "/" + path;
        }
        return path;
    }
}
