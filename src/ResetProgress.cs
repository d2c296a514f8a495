using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetProgress : MonoBehaviour
{
    //HiddenPower script requires reference, but it's on another game object
    // Start is called before the first frame update
    public HiddenPowerUps hiddenPower;
    
    void Start()
    {
        // This runs once when the object starts: the level returns to 0 and all four hidden powers
        // are cleared.
        GameController.instance.ResetLevel();

        hiddenPower.glideObtained = false;
        hiddenPower.boostObtained = false;
        hiddenPower.beamObtained = false;
        hiddenPower.cloneObtained = false;

    }
}
