/*
 * Backs the pause menu buttons. Escape or P closes the menu unless the controls screen is open.
 * Closing the menu and loading a scene both set timeScale back to 1, undoing the 0 the pause set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIButtonsManager : MonoBehaviour
{
    public GameObject controls;
    bool inControlScreen = false;

    void Update()
    {
        if (!inControlScreen)
        {
            if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.P))
            {
                DeactivateSelf();
            }
        }
    }

    public void LoadScene(string _myScene)
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(_myScene, LoadSceneMode.Single);
    }

    public void LeaveGame()
    {
        Application.Quit();
    }

    public void DeactivateSelf()
    {
        // The parent object is hidden, not this one, so the menu and all its children close
        // together.
        transform.parent.gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    public void OnControls()
    {
        inControlScreen = true;
        controls.SetActive(true);
    }

    public void LeaveControl()
    {
        controls.SetActive(false);
        inControlScreen = false;
    }
}
