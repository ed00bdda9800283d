/*
 * A singleton that plays its own AudioSource, so every ButtonClick shares one click sound.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class ButtonClickSFX : Singleton<ButtonClickSFX>
{
    public void Play()
    {
        GetComponent<AudioSource>().Play();
    }
}
