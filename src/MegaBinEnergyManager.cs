using UnityEngine;

public class MegaBinEnergyManager : MonoBehaviour
{
    public static MegaBinEnergyManager instance;

    // The same asset that GameController holds as globalEnergy.
    public EnergyManager globalEnergy;
    public float maxEnergy = 100f;

    public float currentEnergy
    {
        get { return globalEnergy.currentEnergy; }
        set { globalEnergy.currentEnergy = value; }
    }

    // Fraction of the maximum, for the energy bar.
    public float relativeEnergy
    {
        get { return currentEnergy / maxEnergy; }
    }

    void Awake()
    {
        instance = this;
    }

    public void UpdateEnergy(float amount)
    {
        currentEnergy = Mathf.Clamp(currentEnergy + amount, 0, maxEnergy);
    }
}
