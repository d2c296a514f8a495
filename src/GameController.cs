using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public EnergyManager globalEnergy;
    public HiddenPowerUps hiddenPower;
    public LevelManager level;

    private static GameController _instance;
    /// <summary>
    /// Lazy lookup: the first access searches the scene and caches the result. It returns null if
    /// no GameController exists.
    /// </summary>
    public static GameController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameController>();
            }

            return _instance;
        }
    }
    
    //New game sets current level to 0
    //level 1 is 1

    // Start is called before the first frame update
    void Start()
    {
        // The cursor stays hidden unless this object is tagged OptionsScene.
        Cursor.visible = false;
        
        if (gameObject.tag.Equals("OptionsScene")) //same effect as MenuScreenScript from earlier
        {
            Cursor.visible = true;
        }
    }

    void OnApplicationQuit() //energy manager erases existence of its variables. the equals function is a workaround
    {
        // Quitting restores energy to 1 and clears powers and level, so these managers start fresh
        // on the next run.
        globalEnergy.currentEnergy = 1;
        hiddenPower.glideObtained = false;
        hiddenPower.boostObtained = false;
        hiddenPower.beamObtained = false;
        hiddenPower.cloneObtained = false;

        ResetLevel();
    }

    public int CurrentLevel()
    {
        return level.currentLevel;
    }

    public void NextLevel()
    {
        level.currentLevel += 1;
    }

    public void ResetLevel()
    {
        // Level 0 is the new-game state, and level 1 is the first level.
        level.currentLevel = 0;
    }
}
