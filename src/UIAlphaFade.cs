/*
 * Pulses the alpha of an Image, or of a Text if there is no Image, between about 0.3 and 1 at 0.7
 * per second.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIAlphaFade : MonoBehaviour
{
    MaskableGraphic obj;
    Color color;
    bool isAlpha = false;
    void Start()
    {
        obj = GetComponent<Image>();
        if(obj == null)
        {
            obj = GetComponent<Text>();
        }
        color = obj.color;
    }

    void Update()
    {
        if (obj)
        {
            if (isAlpha)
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
                isAlpha = color.a > 1;
            }

            obj.color = color;
        }
    }

}
