/*
 * Runs on a child of a glider and controls how long the glider lasts. Unless the player reaches
 * the sensor, a countdown fades the glider and then destroys it. While the player stays inside,
 * the countdown stops and the glider becomes solid and usable. When the player leaves, the
 * glider's colliders and its movement script are switched off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GliderPlayerSensor : MonoBehaviour
{
    private PolygonCollider2D gliderCollider;
    private BoxCollider2D sensorCollider;
    private BoxCollider2D activatorCollider;

    private GliderController gliderControllerScript;

    private bool beingUsed;

    private SpriteRenderer sprite;
    private Color greyOut;

    // Start is called before the first frame update
    void Start()
    {
        gliderCollider = transform.parent.GetComponent<PolygonCollider2D>();
        sensorCollider = gameObject.GetComponent<BoxCollider2D>();
        activatorCollider = transform.GetChild(0).GetComponent<BoxCollider2D>();
        
        gliderControllerScript = transform.parent.GetComponent<GliderController>();
        
        //glider fades when it is time for the player to use
        sprite = transform.parent.GetComponent<SpriteRenderer>();
        // A white tint at half alpha, so the glider looks faded without changing colour.
        greyOut = new Color(1, 1, 1, 0.5f);
        
        //if not being used, call destroy method.
        if (!beingUsed)
        {
            StartCoroutine("DestroyGlider");
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            sprite.color = Color.white;
        }
    }

    //do glider stuff while player has access
    void OnTriggerStay2D(Collider2D trigger)
    {
        if (trigger.gameObject.CompareTag("Player"))
        {
            // Stopping by name matches the coroutine started by name in Start; later calls in the
            // same stay do nothing.
            StopCoroutine("DestroyGlider");
            beingUsed = true;
            gliderCollider.enabled = true;
            MegaBinController.onPlatform = true;
        }
        
            
    }

    void OnTriggerExit2D(Collider2D trigger)
    {
        if (trigger.gameObject.CompareTag("Player"))
        {
            // Nothing here restarts the countdown, and with these colliders off no further trigger
            // events arrive.
            sensorCollider.enabled = false;
            gliderCollider.enabled = false;
            activatorCollider.enabled = false;
            gliderControllerScript.enabled =false;
            MegaBinController.onPlatform = false;
        }

    }


    /// <summary>
    /// Timeline: grey at 2 s, white again at 3 s, grey at 4 s, and the whole glider is destroyed at
    /// 5 s.
    /// </summary>
    IEnumerator DestroyGlider() //grey out. then destroy
    {
        yield return new WaitForSeconds(2f);
        sprite.color = greyOut;
        
        yield return new WaitForSeconds(1f);
        sprite.color = Color.white;
        
        yield return new WaitForSeconds(1f);
        sprite.color = greyOut;
        
        yield return new WaitForSeconds(1f);
        Destroy(transform.parent.gameObject);
    }
    

}
