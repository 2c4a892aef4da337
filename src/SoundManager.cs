/*
 * Fades AudioSource tracks in or out in fixed volume steps every 0.1 s using coroutines. Start
 * fades track 0 up to 0.5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource[] trackList = new AudioSource[2];

    private bool keepFadingIn;

    private bool keepFadingOut;

    // Start is called before the first frame update
    private void Start()
    {
        StartCoroutine(FadeIn(0, 0.1f, 0.5f));
    }    

    // FADE IN SECTION
    public IEnumerator FadeIn(int track, float speed, float maxVolume)
    {
        // Starting one fade clears the other's flag, so a fade already running stops at its next
        // loop check.
        keepFadingIn = true;
        keepFadingOut = false;

        trackList[track].volume = 0f;

        float audioVolume = trackList[track].volume;

        // With speed 0.1 and max 0.5, the volume rises by 0.1 every 0.1 s and reaches 0.5 after
        // about half a second.
        while (trackList[track].volume < maxVolume && keepFadingIn)
        {
            audioVolume = audioVolume + speed;
            trackList[track].volume = audioVolume;
            yield return new WaitForSeconds(0.1f);
        }
    }

    // FADE OUT SECTION
    public IEnumerator FadeOut(int track, float speed)
    {
        keepFadingIn= false;
        keepFadingOut= true;

        float audioVolume = trackList[track].volume;

        // Stops once the volume falls below one step. From 0.5 with speed 0.1, that takes about
        // five steps.
        while (trackList[track].volume >= speed && keepFadingOut)
        {
            audioVolume = audioVolume - speed;
            trackList[track].volume = audioVolume;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
