/*
 * Loads the scene named in sceneName on a key press: any key normally, but only space when the
 * object is tagged OptionsScene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class ExitGameState : MonoBehaviour
{
        
    public string sceneName;

    private float timePassed;
    private const float timeBuffer = 1.0f;
    // Update is called once per frame
    void Update()
    {
        // A new call is queued every frame, so from one second after start the check runs about
        // once per frame and presses during that first second are ignored.
        Invoke(nameof(SceneIsLoadable), timeBuffer);
    }
    
    void SceneIsLoadable()
    {
        if (! gameObject.tag.Equals("OptionsScene") && Input.anyKeyDown)
        {
            SceneManager.LoadScene(sceneName);
        }

        if (gameObject.tag.Equals("OptionsScene") && Input.GetKeyDown("space"))
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
