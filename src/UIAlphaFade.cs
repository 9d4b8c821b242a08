/*
 * Pulses the alpha of an Image, or of a Text if there is no Image, between about 0.3 and 1 at 0.7
 * per second.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIAlphaFade : MonoBehaviour
{
    MaskableGraphic graphic;
    Color color;
    bool isFadingOut = false;
    void Start()
    {
        graphic = GetComponent<Image>();
        if(graphic == null)
        {
            graphic = GetComponent<Text>();
        }
        color = graphic.color;
    }

    void Update()
    {
        if (graphic)
        {
            if (isFadingOut)
            {
                color.a -= 0.7f * Time.deltaTime;
            }
            else
            {
                color.a += 0.7f * Time.deltaTime;
            }

            // The direction flips only after alpha crosses a bound, so it overshoots slightly, for
            // example to about 1.01, before turning back.
            if (color.a < 0.3f || color.a > 1)
            {
                isFadingOut = color.a > 1;
            }

            graphic.color = color;
        }
    }

}
