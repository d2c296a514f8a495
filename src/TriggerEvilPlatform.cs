/*
 * Turns on the assigned platform's movement script while a Player-tagged object stays inside this
 * trigger, and nothing here turns it off.
 */
using UnityEngine;

public class TriggerEvilPlatform : MonoBehaviour
{
    public PlatformMovement evilPlatformMovement;

    void OnTriggerStay2D(Collider2D trigger)
    {
        if (trigger.gameObject.CompareTag("Player"))
        {
            evilPlatformMovement.enabled = true;
        }
    }
}
