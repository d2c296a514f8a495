/*
 * Waits for any key press, ignoring presses during the first timeBuffer second, then loads the
 * stage that follows the current one in levelArray.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNextLevel : MonoBehaviour
{  
    protected float timePassed = 0;      
    protected const float timeBuffer = 1;
    
    protected string[] levelArray;
    protected int nextLevelIndex;      
    protected int currentLevelIndex;

    protected void Start()
    {
        levelArray = new string[5] { "Stage1-1", "Stage1-2", "Stage2-1", "Stage2-2", "Stage3" };
        // CurrentLevel is treated as one-based: at level 2 the next scene is levelArray[2],
        // Stage2-1, and the current one is levelArray[1], Stage1-2. Both indexes are read once,
        // here.
        nextLevelIndex = GameController.instance.CurrentLevel();
        currentLevelIndex = GameController.instance.CurrentLevel() - 1;
    }

    protected void Update()
    {
        timePassed += Time.deltaTime;
        if (Input.anyKeyDown && timePassed >= timeBuffer) 
        {
            LoadRelevantScene();
        }
    }

    protected virtual void LoadRelevantScene()
    {       
        if (GameController.instance.CurrentLevel() != 5)
        {
            GameController.instance.NextLevel();
            SceneManager.LoadScene(levelArray[nextLevelIndex], LoadSceneMode.Single);
        }        
    }
}
