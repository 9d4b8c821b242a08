/*
 * The strings of the loaded language, read as key=value lines from Resources/Localization/English.
 * Get gives a key's string, or the key itself when the language has none.
 */
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
    public static Localization instance = new Localization();
    /// <summary>
    /// Raised on a language switch; none is part of this code.
    /// </summary>
    public event System.Action onUpdateLanguage;
    Dictionary<string, string> strings = new Dictionary<string, string>();

    Localization()
    {
        foreach (string line in Resources.Load<TextAsset>("Localization/English").text.Split('\n'))
        {
            string[] pair = line.Split('=', 2);
            if (pair.Length == 2)
            {
                strings[pair[0].Trim()] = pair[1].Trim();
            }
        }
    }

    public string Get(string key)
    {
        string value;
        return strings.TryGetValue(key, out value) ? value : key;
    }
}
