/*
 * A patrolling rat enemy starts walking once it becomes visible, moving along initialDirection
 * scaled by moveForce and turning around at leftLimit and rightLimit by negating moveForce. Each
 * bullet trigger costs one hit point. A hit it survives plays a flinch, and Update then blinks the
 * sprite. The last hit may drop a Heart, plays the death animation and sound, and disables the
 * collider. It then fades the rat out through ratAlpha, which Update reapplies every frame, counts
 * the kill and destroys the object after deathTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RatController : MonoBehaviour {
    public bool isFacingRight;
    public bool isMoving;
    public float rightLimit;
    public float leftLimit;
    public Vector2 initialDirection;

    private Rigidbody2D rb2dRat;
    private SpriteRenderer SrRat;
    private Animator anim;
    public GameObject Heart;

    private Color ratAlpha;
    public bool isFlashing;
    public float flashTimer;
    public float flashTotalTimer;
    public float flashDuration = 0.1f;
    public float flashTotalDuration = 1f;
    private bool gotHit = false;

    public float moveForce = 1f;
    public float maxSpeed = 3f;
    public int enemyHp = 3;
    public bool isAlive = true;
    private float deathTime = 6f;

    public GameObject deathVisualFeedback;

    private void Awake() {
        anim = GetComponent<Animator>();
        rb2dRat = GetComponent<Rigidbody2D>();
        SrRat = GetComponent<SpriteRenderer>();
        ratAlpha = gameObject.GetComponent<SpriteRenderer>().color;

        // The left check runs second, so a negative sign in either value wins: moveForce 1 with
        // initialDirection.x -1 faces left.
        if (moveForce > 0 || initialDirection.x > 0) {
            isFacingRight = true;
        }

        if (moveForce < 0 || initialDirection.x < 0) {
            isFacingRight = false;
        }
    }
    void Start () {
    }

    private void OnBecameVisible() {
        isMoving = true;
    }
    void Update() {
        // FadeTo only writes ratAlpha, so the fade becomes visible only because this line copies
        // it to the renderer each frame.
        gameObject.GetComponent<SpriteRenderer>().color = ratAlpha;

        if (gotHit && isAlive) {
            FlashEffect();
        }

        // Moves Right
        if (isFacingRight && isMoving && isAlive) {
            SrRat.flipX = true;
        }
        // Moves Left
        if (!isFacingRight && isMoving && isAlive) {
            SrRat.flipX = false;
        }

        if (isMoving && isAlive) {
            // The sign of moveForce sets the direction. With the defaults and initialDirection
            // (1,0), the rat covers 1 unit per second.
            transform.Translate(initialDirection * moveForce * Time.deltaTime);
        }

        // The facing check stops the rat from flipping again every frame while it is still past a
        // limit, so it must head back before the other limit can act.
        if (rb2dRat.transform.position.x >= rightLimit && isMoving && isAlive && isFacingRight) {
            isFacingRight = false;
            moveForce *= -1f;
        } else if (rb2dRat.transform.position.x <= leftLimit && isMoving && isAlive && !isFacingRight) {
            isFacingRight = true;
            moveForce *= -1f;
        }

    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.tag.Equals("Bullet") && isAlive) {
            this.enemyHp--;

            // gotHit is set only while hit points remain, so the killing shot does not start the
            // blink.
            if (enemyHp > 0) {
                gotHit = true;
            }

            if (gotHit) {
                anim.Play("RatFlinch");
            }
            if (enemyHp <= 0) {

                // Random.value above 0.90 drops a Heart on roughly one kill in ten.
                if (Random.value > 0.90) {
                    Instantiate(Heart, transform.position, transform.rotation);
                }

                // Set isAlive to false to let other methods know that it's dead.
                isAlive = false;
                isMoving = false;
                gameObject.GetComponent<SpriteRenderer>().enabled = true;
                Vector3 ratPos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.035f, gameObject.transform.position.z);
                gameObject.transform.position = ratPos;

                anim.SetTrigger("isDead");
                AudioManager.Instance.PlayRatDead();
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
                StartCoroutine(FadeTo(0.0f, 4.0f));
                EnemyQtyTracker.instance.nEnemiesDefeated++;
                // The 6 second delay outlasts the 4 second fade started above.
                Destroy(gameObject, deathTime);
            }
            // Destroys the bullet when it collides with the rat, regardless if it's dead or not.
            Destroy(collision.gameObject);
        }
    }


    private void DeathParticle() {
        Instantiate(deathVisualFeedback, transform.position, transform.rotation);
    }


    private void FlashEffect() {

        // With the defaults, the sprite toggles every 0.1 s for 1 s, about ten toggles, and ends
        // visible.
        flashTotalTimer += Time.deltaTime;

        if (flashTotalTimer >= flashTotalDuration) {       //Stop the flash effect after the total duration has passed
            gotHit = false;
            isFlashing = false;
            flashTotalTimer = 0;
            gameObject.GetComponent<SpriteRenderer>().enabled = true;   //Make sure the sprite is showing
            return;
        }

        flashTimer += Time.deltaTime;

        if (flashTimer >= flashDuration) {
            flashTimer = 0;
            if (gameObject.GetComponent<SpriteRenderer>().enabled == true) {
                gameObject.GetComponent<SpriteRenderer>().enabled = false;    //"Blink" effect
            } else {
                gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    IEnumerator FadeTo(float aValue, float aTime) {
        float alpha = ratAlpha.a;
        // t grows by deltaTime/aTime, so the alpha moves from its start toward aValue over about
        // aTime seconds, with the colour forced to white.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime) {
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
            ratAlpha = newColor;
            yield return null;
        }
    }
}
