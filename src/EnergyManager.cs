using UnityEngine;

/// <summary>
/// Shared asset holding the player's energy between scenes.
/// </summary>
public class EnergyManager : ScriptableObject
{
    public float currentEnergy;
}
