/*
 * Keeps the player's HP on a 0 to 1 scale, clamps every change, and calls Die on the change that
 * takes HP from above zero down to zero.
 */
using UnityEngine;

public class MegaBinHealthManager : MonoBehaviour
{
    public static MegaBinHealthManager instance;

    // Same 0 to 1 scale as the HP slider.
    public float currentHP = 1f;

    void Awake()
    {
        instance = this;
    }

    public void UpdateHP(float amount)
    {
        bool wasAlive = currentHP > 0;
        currentHP = Mathf.Clamp(currentHP + amount, 0, 1);

        if (wasAlive && currentHP <= 0)
        {
            MegaBinController.instance.Die();
        }
    }
}
