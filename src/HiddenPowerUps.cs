using UnityEngine;

/// <summary>
/// Shared asset that remembers which hidden powers have been found.
/// </summary>
public class HiddenPowerUps : ScriptableObject
{
    public bool glideObtained;
    public bool boostObtained;
    public bool beamObtained;
    public bool cloneObtained;
}
