using UnityEngine;

public class GliderActivator : MonoBehaviour
{
    private BoxCollider2D sensorCollider;
    // Start is called before the first frame update
    void Start()
    {
        sensorCollider = transform.parent.GetComponent<BoxCollider2D>();
    }

    void OnTriggerStay2D(Collider2D trigger)
    {
        if (trigger.gameObject.CompareTag("Player"))
        {
            // Re-enables the parent's box collider on every physics step that the player stays
            // inside.
            sensorCollider.enabled = true;
        }

    }
}
