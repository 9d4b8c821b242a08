/*
 * Plays a shared click sound through the first ClickSound to start, only while Game.isSound is on;
 * later instances do nothing.
 */
using UnityEngine;

public class ClickSound : MonoBehaviour
{
    AudioSource source;
    static ClickSound instance;

    void Start()
    {
        if(instance != null)
        {
            return;
        }
        instance = this;
        source = GetComponent<AudioSource>();
    }

    public static void play()
    {
        if (instance && Game.isSound)
        {
            instance.source.Play();
        }
    }
}
