/*
 * Cycles the menu background through noon, sunset, night and sunrise by fading each sprite out in
 * turn, then starts over. Awake caches the four colours. The FadeTo coroutine changes only those
 * cached copies, and Update writes them back to the sprite renderers every frame. The Done flags
 * hold the stage order, and ResetMenu clears them and restarts the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuAlpha : MonoBehaviour
{
    public GameObject Noon;
    public GameObject Sunset;
    public GameObject Night;
    public GameObject Sunrise;

    Color NoonAlpha;
    Color SunsetAlpha;
    Color NightAlpha;
    Color SunriseAlpha;

    bool NoonDone;
    bool SunsetDone;
    bool NightDone;
    bool SunriseDone;
    bool Restart;

    void Awake()
    {
        NoonAlpha = Noon.GetComponent<SpriteRenderer>().color;
        SunsetAlpha = Sunset.GetComponent<SpriteRenderer>().color;
        NightAlpha = Night.GetComponent<SpriteRenderer>().color;
        SunriseAlpha = Sunrise.GetComponent<SpriteRenderer>().color;
    }

    void Start()
    {
        StartCoroutine(FadeTo(0.0f, 4.0f));
    }

    void Update()
    {
        Noon.GetComponent<SpriteRenderer>().color = NoonAlpha;
        Sunset.GetComponent<SpriteRenderer>().color = SunsetAlpha;
        Night.GetComponent<SpriteRenderer>().color = NightAlpha;
        Sunrise.GetComponent<SpriteRenderer>().color = SunriseAlpha;
    }

    void ResetMenu()
    {
        NoonAlpha.a = 1.0f;
        SunsetAlpha.a = 1.0f;
        NightAlpha.a = 1.0f;
        SunriseAlpha.a = 1.0f;
        NoonDone = false;
        SunsetDone = false;
        NightDone = false;
        SunriseDone = false;

        StopAllCoroutines();
        StartCoroutine(FadeTo(0.0f, 4.0f));
    }

    IEnumerator FadeTo(float aValue, float aTime)
    {
        if (!NoonDone && !SunsetDone)
        {
            var alpha = NoonAlpha.a;
            // t advances by deltaTime / aTime, so a full stage lasts aTime seconds; with aTime 4
            // and a deltaTime of 0.02 that is 200 frames.
            for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
            {
                // RGB is fixed at white here, so only alpha carries over from the cached colour.
                Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(alpha, aValue, t));
                NoonAlpha = newColor;

                // A stage counts as done once alpha reaches 0.1. Fading from 1 toward 0, that
                // happens at t 0.9, about 3.6 of the 4 seconds, but the loop still runs to the
                // end.
                if (NoonAlpha.a <= 0.1)
                {
                    NoonDone = true;
                }

                yield return null;
            }
        }

        // These blocks are sequential ifs, not else-ifs, so one run of the coroutine passes
        // through every stage whose previous flag has just been set.
        if (NoonDone && !SunsetDone)
        {
            var alpha = SunsetAlpha.a;
            for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
            {
                Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(alpha, aValue, t));
                SunsetAlpha = newColor;

                if (SunsetAlpha.a <= 0.1)
                {
                    SunsetDone = true;
                }

                yield return null;
            }
        }
        
        if (SunsetDone && !NightDone)
        {
            var alpha = NightAlpha.a;
            for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
            {
                Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(alpha, aValue, t));
                NightAlpha = newColor;

                if (NightAlpha.a <= 0.1)
                {
                    NightDone = true;
                }

                yield return null;
            }
        }
        
        if (NightDone && !SunriseDone)
        {
            var alpha = SunriseAlpha.a;
            // Noon is moved behind the others and made opaque again, so it shows through as
            // sunrise fades; it goes back to sorting order 0 before the reset.
            Noon.gameObject.GetComponent<SpriteRenderer>().sortingOrder = -4;
            NoonAlpha.a = 1.0f;

            for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
            {
                Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(alpha, aValue, t));
                SunriseAlpha = newColor;

                if (SunriseAlpha.a <= 0.1)
                {
                    SunriseDone = true;
                    Noon.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
                    // ResetMenu calls StopAllCoroutines, which ends this coroutine too, and then
                    // starts a fresh one from noon.
                    ResetMenu();
                }

                yield return null;
            }
        }
    }
}   
