/*
 * Fills the fifteen level buttons for the current campaign and vehicle type, and handles the back
 * and settings actions.
 */
using UnityEngine.UI;
using UnityEngine;

public class SelectLevel : MonoBehaviour
{
    public LevelButton[] buttons;

    public void init()
    {
        // Campaign and tank type enum values start at 1, so subtracting 1 turns them into list
        // indices.
        TankTypeCampaign tankTypeCampaign = Game.instance.campaigns[(byte)Game.instance.currentCampaign - 1].tankTypeCampaigns[(byte)Game.instance.currentTankType -1];
        // Slot i searches for the level with id i+1, so slot 0 shows level 1. A slot with no
        // matching level in the list is locked and shows the number i+1.
        for (int i = 0; i <  15; i++)
        {
            bool match = false;
            foreach(Level level in tankTypeCampaign.levels)
            {
                if(level.id == i + 1)
                {
                    buttons[i].init(level, 0);
                    match = true;
                    break;
                }
            }

            if(!match)
            {
                buttons[i].init(null, i + 1);
            }
        }
    }

    public void onBack()
    {
        ClickSound.play();
        GameObject.Find("Canvas").GetComponent<StateController>().onSelectType();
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
