using UnityEngine;

public class GliderController : MonoBehaviour
{
    private Rigidbody2D rb2d;
    
    private SpriteRenderer sprite;
    
    // Start is called before the first frame update
    void Start()
    {
        rb2d = gameObject.GetComponent<Rigidbody2D>();
        rb2d.freezeRotation = true;
        // Low gravity gives a slow glide. Holding down raises it to 0.1, and releasing down
        // restores 0.02.
        rb2d.gravityScale = 0.02f;
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.RightArrow))
        {
            // Translate moves 2 units per second in local space, outside the physics simulation.
            transform.Translate(Vector2.right * 2 * Time.deltaTime);
            //bins animation changes while holding controls on glider
            sprite.flipX = false;
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Translate(Vector2.left * 2 * Time.deltaTime);
            //bins animation changes while holding controls on glider
            sprite.flipX = true;
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            rb2d.gravityScale = 0.1f;
        }

        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            rb2d.gravityScale = 0.02f;
        }
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        //require collidee stop moving while on glider
        if (!collision.gameObject.CompareTag("Player"))
        {
            // Touching anything but the player makes the body kinematic, so gravity no longer
            // moves it.
            rb2d.isKinematic = true;
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        //enables player physics while not on glider
        if (collision.gameObject.CompareTag("Player"))
        {
            // Gravity 2 makes the glider fall normally after the player leaves it.
            rb2d.gravityScale = 2f;
        }
        
        // The player's glider animation flag is cleared when any contact ends, not only the
        // player's.
        MegaBinController.instance.anim.SetBool("IsOnGlider", false);

    }
}
