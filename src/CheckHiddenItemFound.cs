/*
 * Turns on one of two child objects at start: the first child if the glide ability was obtained,
 * otherwise the second child.
 */
using UnityEngine;

public class CheckHiddenItemFound : MonoBehaviour
{
    public HiddenPowerUps hiddenAbility;
    private GameObject correctStatement;
    // Start is called before the first frame update
    void Start()
    {
        if (hiddenAbility.glideObtained)
        {
            correctStatement = gameObject.transform.GetChild(0).gameObject;
        }

        else
        {
            correctStatement = gameObject.transform.GetChild(1).gameObject;
        }

        correctStatement.SetActive(true);
    }
}
