/*
 * Holds only a boss's hit points, starting at 100, and has no behaviour of its own.
 */
using UnityEngine;

public class BossBehaviour : MonoBehaviour
{
    public float bossHP = 100f;
}
