using UnityEngine;

public class GliderDestroyer : MonoBehaviour
{

    private SpriteRenderer glider;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        glider = gameObject.GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only non-player contacts start the destroy animation and sound.
        if (!collision.gameObject.CompareTag("Player"))
        {
            AudioManager.Instance.PlayGliderCollides();
            anim.SetTrigger("Destroyed");
        }
        
    }
    
    //disappears after destroy animplays out
    void DestroyAfterFeedback()
    {
        MegaBinController.instance.anim.SetBool("IsOnGlider", false);
        Destroy(gameObject);
    }
    
    //disappear if off camera view
    void OnBecameInvisible()
    {
        // Leaving every camera's view removes the glider, even while it is being ridden.
        Destroy(gameObject);
    }

}
