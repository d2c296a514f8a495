/*
 * Drives the in-game HUD faces and the full-screen overlays. Start caches the Image and
 * RectTransform components that the other methods change, so none of those methods may run before
 * Start. The face methods switch which face GameObject is active, in pairs. InjuredNorms and
 * NormalNorms swap the sprites those faces show. DeathUI and ScreenDarkens start the FadeTo
 * coroutine on the white or the black screen. Pause polls the keyboard, so it only has an effect
 * if it is called every frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameplayUI : MonoBehaviour
{
    [Header("Facial Expressions")]
    public GameObject angryFace;
    public GameObject neutralFace;
    public GameObject hurtFace;
    public GameObject lowHealthFace;
    public GameObject deadFace;

    [Header("Change Default Faces")]
    RectTransform neutralSize;
    Image neutralSprite;
    Image hurtSprite;
    Image attackSprite;
    public Sprite newNeutral;
    public Sprite newHurt;
    public Sprite newAttack;
    public Sprite originalNeutral;
    public Sprite originalHurt;
    public Sprite originalAttack;



    [Header("General UI")]
    public GameObject whiteScreen;
    public GameObject blackScreen;
    public GameObject transformReady;
    public GameObject pauseScreen;

    [Header("Fading Variables")]
    Image blackScreenImage;
    Image whiteScreenImage;
    Color opaque;
    Color transparent;
    public float fadeLength;
    float timePassed;

    void Start()
    {
        blackScreenImage = blackScreen.GetComponent<Image>();
        whiteScreenImage = whiteScreen.GetComponent<Image>();
        // Both fade end colours take their RGB from the white screen image and differ only in
        // alpha; FadeTo applies them to whichever image it is given.
        opaque = new Color(whiteScreenImage.color.r, whiteScreenImage.color.g, whiteScreenImage.color.b, 1);
        transparent = new Color(whiteScreenImage.color.r, whiteScreenImage.color.g, whiteScreenImage.color.b, 0);

        pauseScreen.SetActive(false);

        neutralSize = neutralFace.GetComponent<RectTransform>();
        neutralSprite = neutralFace.GetComponent<Image>();
        hurtSprite = hurtFace.GetComponent<Image>();
        attackSprite = angryFace.GetComponent<Image>();
    }

    public void UIInit()
    {
        angryFace.SetActive(false);
        deadFace.SetActive(false);
        transformReady.SetActive(false);
    }

    public void GetAngry()
    {
        angryFace.SetActive(true);
        neutralFace.SetActive(false);
    }

    public void StopBeingAngry()
    {
        angryFace.SetActive(false);
        neutralFace.SetActive(true);
    }

    public void GetHurt()
    {
        hurtFace.SetActive(true);
        neutralFace.SetActive(false);
    }

    public void StopBeingHurt()
    {
        hurtFace.SetActive(false);
        neutralFace.SetActive(true);
    }

    public void InjuredNorms()
    {
        neutralSprite.sprite = newNeutral;
        // The injured neutral face gets its own size, 84 by 71.4, and NormalNorms sets it back to
        // 60 by 79.
        neutralSize.sizeDelta = new Vector2(84f, 71.4f);
        hurtSprite.sprite = newHurt;
        attackSprite.sprite = newAttack;
    }

    public void NormalNorms()
    {
        neutralSprite.sprite = originalNeutral;
        neutralSize.sizeDelta = new Vector2(60f, 79f);
        hurtSprite.sprite = originalHurt;
        attackSprite.sprite = originalAttack;
    }

    public void DeathUI()
    {
        neutralFace.SetActive(false);
        deadFace.SetActive(true);
        StartCoroutine(FadeTo(whiteScreenImage));
    }

    /// <summary>
    /// Fades the screen in over fadeLength seconds. timePassed is shared by both screens and
    /// restarts with each fade.
    /// </summary>
    IEnumerator FadeTo(Image _colorOfScreen)
    {
        timePassed = 0;
        // Example: with fadeLength 2 and a steady deltaTime of 0.5, alpha goes 0.25, 0.5, 0.75, 1
        // and then the loop exits. The clamp keeps the last step from going past 1 when deltaTime
        // overshoots. With fadeLength 0 or less the loop never runs and the colour is left
        // unchanged.
        while (timePassed < fadeLength)
        {
            timePassed += Time.deltaTime;
            _colorOfScreen.color = Color.Lerp(transparent, opaque, Mathf.Clamp(timePassed / fadeLength, 0, 1));
            yield return null;
        }
    }

    public void TruckReady()
    {
        transformReady.SetActive(true);
    }

    public void TruckUnavailable()
    {
        transformReady.SetActive(false);
    }

    public void ScreenDarkens()
    {
        StartCoroutine(FadeTo(blackScreenImage));
    }

    public void Pause()
    {
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.P))
        {
            // With timeScale at 0, Time.deltaTime is 0, so any fade in progress freezes;
            // UIButtonsManager sets timeScale back to 1 when the menu closes or a scene loads.
            Time.timeScale = 0;
            pauseScreen.SetActive(true);
        }
    }
}
