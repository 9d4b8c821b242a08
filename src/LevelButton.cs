/*
 * Shows one level slot. A played level shows its number and three stars taken from its grades; a
 * missing level is locked and disabled and shows the slot number. Clicking stores the level id and
 * opens the pre-battle screen.
 */
using UnityEngine.UI;
using UnityEngine;

public class LevelButton : MonoBehaviour
{
    public Sprite emptyStar, fullStar;
    public Text numberText;
    public Image[] stars;
    public GameObject lockGO;
    /// <summary>
    /// Level id read by onClick; locked buttons are disabled, so the click only happens after a
    /// real level was passed in.
    /// </summary>
    int lvl;

    public void init(Level level, int num = 0)
    {
        if (level != null)
        {
            numberText.text = level.id.ToString();
            lvl = level.id;
            // Each grade is a flag: only the value 1 lights its star, and any other value leaves
            // the star empty.
            if (level.grade1 == 1)
            {
                stars[0].sprite = fullStar;
            }
            else
            {
                stars[0].sprite = emptyStar;
            }
            if (level.grade2 == 1)
            {
                stars[1].sprite = fullStar;
            }
            else
            {
                stars[1].sprite = emptyStar;
            }
            if (level.grade3 == 1)
            {
                stars[2].sprite = fullStar;
            }
            else
            {
                stars[2].sprite = emptyStar;
            }
            GetComponent<Button>().enabled = true;
            lockGO.SetActive(false);
        }
        else
        {
            GetComponent<Button>().enabled = false;
            lockGO.SetActive(true);
            numberText.text = num.ToString();
            for (int i = 0; i < 3; i++)
            {
                stars[i].sprite = emptyStar;
            }
        }
    }

    public void onClick()
    {
        ClickSound.play();
        Game.currentLevel = lvl;
        GameObject.Find("Canvas").GetComponent<StateController>().onBeforeBattle();
    }
}
