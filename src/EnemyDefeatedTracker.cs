using UnityEngine;

/// <summary>
/// Shared asset that carries the stage's defeats to the result screen.
/// </summary>
public class EnemyDefeatedTracker : ScriptableObject
{
    public int totalEnemies;
    public int enemiesDefeated;
    public bool defeatedAll;
}
