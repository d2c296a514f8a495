using UnityEngine;

/// <summary>
/// The HUD icons of the hidden powers, before and after each is found.
/// </summary>
public class UIPowerTracker : MonoBehaviour
{
    public static UIPowerTracker instance;

    public GameObject paperHidden;
    public GameObject paperHiddenObtained;
    public GameObject plasticHidden;
    public GameObject plasticHiddenObtained;
    public GameObject metalHidden;
    public GameObject metalHiddenObtained;
    public GameObject plasticMandatory;
    public GameObject plasticMandatoryObtained;

    void Awake()
    {
        instance = this;
    }
}
