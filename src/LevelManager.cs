using UnityEngine;

/// <summary>
/// Shared asset holding the level reached. 0 is a new game, 1 the first level.
/// </summary>
public class LevelManager : ScriptableObject
{
    public int currentLevel;
}
