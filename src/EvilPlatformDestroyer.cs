/*
 * Destroys its own object once it reaches x 16.5 or beyond.
 */
using UnityEngine;

public class EvilPlatformDestroyer : MonoBehaviour
{
    void Update()
    {
        if (transform.position.x >= 16.5f)
        {
            Destroy(gameObject);
        }
    }
}
