/*
 * While the player is inside this trigger, the player is parented to this object so it rides
 * along, and MegaBinController.onPlatform is set; leaving the trigger undoes both.
 */
using UnityEngine;

public class PlatformPlayerSensor : MonoBehaviour
{
    GameObject parent;

    void Start()
    {
        parent = GameObject.Find("Parent");
    }

    void OnTriggerStay2D(Collider2D trigger)
    {
        if (trigger.gameObject.CompareTag("Player"))
        {
            trigger.transform.parent = gameObject.transform;
            MegaBinController.onPlatform = true;
        }
    }

    void OnTriggerExit2D(Collider2D trigger)
    {
        if (trigger.gameObject.CompareTag("Player"))
        {
            trigger.transform.parent = null;
            MegaBinController.onPlatform = false;
        }
    }
}
