/*
 * Shows a result screen and, once a key is pressed, hides the level-cleared text and digits and
 * shows the sergeant-major figure, box and skip prompt.
 */
using UnityEngine;

public class ResultPage : MonoBehaviour
{
    float timePassed = 0;
    private const float timeBuffer = 1.6f;
    public GameObject levelCleared;
    public GameObject firstDigit;
    public GameObject secondDigit;
    public GameObject sgtMjr;
    public GameObject box;
    public GameObject skipPrompt;



    void Update()
    {
        // A new delayed call is queued every frame, so the key check starts 1.6 seconds after
        // updates begin and then runs about once per frame.
        Invoke("PageReadyToSkip", timeBuffer);
    }

    public void PageReadyToSkip()
    {
        if(Input.anyKeyDown)
        {
               sgtMjr.SetActive(true);
               box.SetActive(true);
               skipPrompt.SetActive(true);
               levelCleared.SetActive(false);
               firstDigit.SetActive(false);
               secondDigit.SetActive(false); 
        }
    }
}
