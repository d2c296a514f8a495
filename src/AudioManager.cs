/*
 * Gives each game sound its own AudioSource, set in the inspector, and one Play method per source
 * that only starts it. Other scripts reach it through the static Instance that Awake sets, so they
 * must call it after this object wakes, and a source left unset fails at its Play call.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Holds the last AudioManager to wake if a scene has more than one.
    /// </summary>
    public static AudioManager Instance;

    public AudioSource eatSound;
    public AudioSource hurtSound;
    public AudioSource roachDeadSound;
    public AudioSource ratDeadSound;
    public AudioSource slimeSquishSound;
    public AudioSource transformSound;
    public AudioSource gliderCollidesSound;
    public AudioSource scoreBangSound;
    public AudioSource levelCheerSound;
    public AudioSource levelBooSound;

    void Awake()
    {
        Instance = this;
    }

    public void PlayEat()
    {
        eatSound.Play();
    }

    public void PlayHurt()
    {
        hurtSound.Play();
    }

    public void PlayRoachDead()
    {
        roachDeadSound.Play();
    }

    public void PlayRatDead()
    {
        ratDeadSound.Play();
    }

    public void PlaySlimeSquish()
    {
        slimeSquishSound.Play();
    }

    public void PlayTransform()
    {
        transformSound.Play();
    }

    public void PlayGliderCollides()
    {
        gliderCollidesSound.Play();
    }

    public void PlayScoreBang()
    {
        scoreBangSound.Play();
    }

    public void PlayLevelCheerSound()
    {
        levelCheerSound.Play();
    }

    public void PlayLevelBooSound()
    {
        levelBooSound.Play();
    }
}
