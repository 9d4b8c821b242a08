/*
 * Keeps a Text component showing the localized string for KEY, and refreshes it whenever the
 * language changes.
 */
using UnityEngine.UI;
using UnityEngine;

public class GUILocalize : MonoBehaviour
{
    public string KEY;
    private Text text;

    void Start()
    {
        text = GetComponent<Text>();
        // The handler is subscribed even when there is no Text or key, so the unsubscribe in
        // OnDestroy always has a matching subscription.
        Localization.instance.onUpdateLanguage += onUpdateLanguage;
        if (text != null && !string.IsNullOrEmpty(KEY))
        {
            onUpdateLanguage();
        }
    }

    public void onUpdateLanguage()
    {
        if (text != null)
        {
            text.text = Localization.instance.Get(KEY);
        }
    }

    void OnDestroy()
    {
        Localization.instance.onUpdateLanguage -= onUpdateLanguage;
    }
}
