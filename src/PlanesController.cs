/*
 * A projectile that is pushed right once when it spawns, then removed after one second, when it
 * leaves view, or on most trigger contacts.
 */
using UnityEngine;

public class PlanesController : MonoBehaviour
{ 
    void Start()
    {
        Destroy(gameObject, 1f);
        GetComponent<Rigidbody2D>().AddForce(Vector2.right * 400f);
    }

    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Contacts tagged RoachEnemy or Energy leave it alive, so it passes through them.
        if (collision.gameObject.tag != "RoachEnemy" && collision.gameObject.tag != "Energy")
        {
            Destroy(gameObject);
        }
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
