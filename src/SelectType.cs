/*
 * Handles the vehicle type menu. Choosing tank or AT-SPG stores the type on Game.instance and
 * moves to level selection, back returns to the campaign menu through onStartScreenTap, and
 * settings opens the settings dialog over the canvas.
 */
using UnityEngine;

public class SelectType : MonoBehaviour
{
    public void onTank()
    {
        ClickSound.play();
        // Set before onSelectLevel runs, because SelectLevel.init reads currentTankType to pick
        // the level list.
        Game.instance.currentTankType = TANK_TYPE.TANK;
        GameObject.Find("Canvas").GetComponent<StateController>().onSelectLevel();
    }

    public void onAtSpg()
    {
        ClickSound.play();
        Game.instance.currentTankType = TANK_TYPE.AT_SPG;
        GameObject.Find("Canvas").GetComponent<StateController>().onSelectLevel();
    }

    public void onBack()
    {
        ClickSound.play();
        GameObject.Find("Canvas").GetComponent<StateController>().onStartScreenTap();
    }

    public void onSettings()
    {
        ClickSound.play();
        GameObject dialog = Instantiate<GameObject>(Resources.Load<GameObject>("UI/Prefabs/Dialogs/DialogSettings"));
        dialog.transform.parent = GameObject.Find("Canvas").transform;
        dialog.transform.localScale = new Vector3(1, 1, 1);
        dialog.GetComponent<RectTransform>().anchoredPosition = new Vector2();
        dialog.GetComponent<RectTransform>().sizeDelta = new Vector2();
    }
}
