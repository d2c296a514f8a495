/*
 * Reloads the stage just played instead of the next one, at any level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RetryCurrentStage : LoadNextLevel
{
    protected override void LoadRelevantScene()
    {
        SceneManager.LoadScene(levelArray[currentLevelIndex], LoadSceneMode.Single);        
    }
}
