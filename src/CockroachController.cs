using UnityEngine;

public class CockroachController : MonoBehaviour
{
    // Shared by every roach: set while the player is inside a ShootDetector.
    public static bool inRange;
}
