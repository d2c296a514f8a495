/*
 * Moves a platform back and forth in a loop: forward for moveTime, a pause for waitTime, back for
 * moveTime, another pause, then the cycle repeats.
 */
using UnityEngine;

public class PlatformMovement : MonoBehaviour
{
    PlatformState platformState;
    float timeCounter;

    public float waitTime;
    public float moveTime;
    public float speed;
    public Vector2 initialDirection;

    Vector2 stop = Vector2.zero;
    /// <summary>
    /// Static, so every platform shares it: once any one platform is seen by a camera, all
    /// platforms start counting time.
    /// </summary>
    static bool platformTriggered = false;

    void Update()
    {
        // Only the timer waits for this flag. The translation in the moving states runs
        // regardless, so only the state changes wait.
        if (platformTriggered)
        {
            timeCounter += Time.deltaTime;
        }

        switch(platformState)
        {
            case PlatformState.InitialMovement:
                // Example: speed 2 and moveTime 1.5 with a unit initialDirection travel about 3
                // units, in the platform's local space, since Translate works in local space by
                // default.
                transform.Translate(initialDirection * speed * Time.deltaTime);
                if (timeCounter >= moveTime)
                {
                    platformState = PlatformState.Stop;
                    timeCounter = 0;
                }
                break;

            case PlatformState.Stop:
                transform.Translate(stop);
                if (timeCounter >= waitTime)
                {
                    platformState = PlatformState.ReverseMovement;
                    timeCounter = 0;
                }
                break;

            case PlatformState.ReverseMovement:
                transform.Translate(-initialDirection * speed * Time.deltaTime);
                if (timeCounter >= moveTime)
                {
                    platformState = PlatformState.OriginalPosition;
                    timeCounter = 0;
                }
                break;

            default:
                transform.Translate(stop);
                if (timeCounter >= waitTime)
                {
                    platformState = PlatformState.InitialMovement;
                    timeCounter = 0;
                }
                break;
        }
    }

    void OnBecameVisible()
    {
        platformTriggered = true;
    }
}
