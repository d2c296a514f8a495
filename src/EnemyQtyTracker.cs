using UnityEngine;

/// <summary>
/// Counts the stage's defeats and hands them to the asset that the result screen reads.
/// </summary>
public class EnemyQtyTracker : MonoBehaviour
{
    public static EnemyQtyTracker instance;
    public EnemyDefeatedTracker enemyTracker;
    public int totalEnemies; //set per stage
    public int nEnemiesDefeated;

    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        enemyTracker.totalEnemies = totalEnemies;
        enemyTracker.enemiesDefeated = nEnemiesDefeated;
        enemyTracker.defeatedAll = nEnemiesDefeated >= totalEnemies;
    }
}
