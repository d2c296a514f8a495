using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlimeController : MonoBehaviour
{
    private Animator anim;
    
    private GameObject Player; //can either be bin or cat. note: similar setup to boss fight swimming scene
    private float moveSpeed = 1.5f;
    public GameObject Heart;

    private float slimeHP = 1f;
    public bool isAlive = true;
    private Color slimeAlpha; //color used during death fade script to affect alpha of roach sprite

    private bool isChase; //for some reason, using this with 'OnBecameVisible' fixes issue where slime needed movement triggered by 2 actions to chase correctly
    public GameObject deathVisualFeedback;
    private float deathTime = 6f; //after 6 seconds roach will disappear

    // Start is called before the first frame update
    void Awake()
    {
        anim = GetComponent<Animator>();
        Player = GameObject.FindGameObjectWithTag("Player"); //allows platform to find the cat and bin
        slimeAlpha = gameObject.GetComponent<SpriteRenderer>().color; //find roach color
    }

    void Start()
    {
        
    }

    void OnBecameVisible()
    {
        //fixes issue where slime needed movement called by 2 actions
        isChase = true;
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame so the alpha written by FadeTo reaches the sprite. FadeTo only
        // updates the stored color.
        gameObject.GetComponent<SpriteRenderer>().color = slimeAlpha; //this changes the sprites Alpha, thus fading the roach out of view
        
        // Falling below y -7 counts as a defeat and removes the slime without the death animation
        // or fade.
        if (gameObject.transform.position.y < -7f)
        {
            EnemyQtyTracker.instance.nEnemiesDefeated += 1;
            Destroy(gameObject);
        }
        
        if (isAlive)
        {
            if (isChase) //chases if roach is on screen
            {
                float step = moveSpeed * Time.deltaTime;
                // MoveTowards never overshoots the target. At 1.5 units per second and 60 fps,
                // each step is 0.025 units.
                transform.position = Vector3.MoveTowards(transform.position, Player.transform.position, step);
            }
            
            //changes sprite/model depending on which direction it's moving
            if (Player.transform.position.x < transform.position.x)
            {
                gameObject.GetComponent<SpriteRenderer>().flipX = false;
            }
            
            // When the x positions are equal, neither branch runs and the last facing is kept.
            if (Player.transform.position.x > transform.position.x)
            {
                gameObject.GetComponent<SpriteRenderer>().flipX = true;
            }
        }
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        
        // A bullet removes the full 1 HP. A laser hit takes half, so two laser hits are needed.
        if (collision.gameObject.tag.Equals("Bullet"))
        {
            slimeHP -= 1;
        }

        if (collision.gameObject.tag.Equals("LaserBeam"))
        {
            slimeHP -= .5f;
        }
        
        // Disabling the box collider below is what stops later hits from reaching this block
        // again.
        if (slimeHP <= 0)
        {
            isAlive = false;
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            anim.SetTrigger("isDead");
            AudioManager.Instance.PlayRoachDead();
            gameObject.GetComponent<BoxCollider2D>().enabled = false; //disable box so bugs don't happen anymore
            // The fade lasts 4 s, inside the 6 s destroy delay, so it can finish before the object
            // is removed.
            StartCoroutine(FadeTo(0.0f, 4f)); //do fade coroutine
            
            EnemyQtyTracker.instance.nEnemiesDefeated += 1;
            Destroy(gameObject, deathTime); //enough time for coroutine to play out
            
            // Random.value is in 0 to 1, so this drops a heart roughly one time in ten.
            if (Random.value > 0.9)
            {
                Instantiate(Heart, transform.position, transform.rotation);
            }
        }
        
        // Only a bullet is used up by the hit.
        if (collision.gameObject.tag.Equals("Bullet"))
        {
            Destroy(collision.gameObject);
        }

    }
    
    private void DeathParticle()
    {
        //explosion sfx
        Instantiate(deathVisualFeedback, transform.position, transform.rotation);
    }
    
    IEnumerator FadeTo(float aValue, float aTime)
    {
        float alpha = slimeAlpha.a; //availaible roach color
        
        // t grows by deltaTime/aTime, so the loop spans about aTime seconds. For example, aTime 4
        // at 60 fps is about 240 frames.
        for (float t = 0.0f; t < 1; t += Time.deltaTime / aTime)
        {
            // RGB is forced to white, so any tint on the sprite is replaced once fading starts.
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t)); //lerps new colou
            slimeAlpha = newColor;
            yield return null;
        }
    }
}
