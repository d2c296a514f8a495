/*
 * Handles everything the player's body touches: solid collisions, trigger overlaps and the hurt
 * flash that follows damage. Damage paths set isFlashing. CheckFlash then plays the hurt feedback
 * once and raises the controller's godMode flag, which every damage branch checks, until
 * FlashEffect has run for flashTotalDuration. While MegaBinController.isTransformed is set, the
 * player destroys enemies and projectiles; otherwise they cost HP. The isCrushable flag ties a
 * Crushable2 collision to a Crushable trigger, so only the two together kill.
 */
using UnityEngine;

/// <summary>
/// 
/// This Script manages everything that happens in the level whenever MegaBin makes
/// physical contact to another object.
/// 
/// </summary>

public class MegaBinCollisionManager : MonoBehaviour
{
    /// <summary>
    /// Blink interval and total invulnerable time, in seconds; with the defaults of 0.1 and 1 the
    /// sprite toggles about ten times.
    /// </summary>
    public float flashDuration = 0.1f;
    public float flashTotalDuration = 1f;
    public bool isFlashing;
    public float flashTimer;
    public float flashTotalTimer;

    public GameObject enemyDeadEffect;    
    public RatController ratStatus;
    public SlimeController slimeStatus;

    /// <summary>
    /// Set only while a Crushable2 collider is touched, so Crushed kills only when the player is
    /// inside a Crushable trigger at the same time.
    /// </summary>
    bool isCrushable;

    GameObject feedbackFollowing;
    public GameObject superThrashFeedback;

    GameplayUI gameplayUi;

    public GameObject Heart;

    void Start()
    {
        // Expects a GameplayUI on the same GameObject; CheckFlash uses it for the hurt face.
        gameplayUi = GetComponent<GameplayUI>();
    }

    void Update()
    {
        CheckFlash();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Crushable2"))
        {
            isCrushable = true;
        }

        // Slime contact is checked only on collision enter, so a slime hurts once per touch rather
        // than on every physics step.
        if (collision.gameObject.tag.Equals("SlimeEnemy") && !MegaBinController.instance.godMode && !MegaBinController.instance.isTransformed)
        {
            slimeStatus = collision.gameObject.GetComponent<SlimeController>();
            if (slimeStatus.isAlive)
            {
                isFlashing = true;
                MegaBinHealthManager.instance.UpdateHP(-0.1f);
            }
        }

        if (collision.gameObject.tag.Equals("SlimeEnemy") && MegaBinController.instance.isTransformed)
        {
            // Random.value lies between 0 and 1, so a heart drops about one time in ten;
            // EnemyCollision uses the same odds.
            if(Random.value > 0.9)
            {
                Instantiate(Heart, collision.gameObject.transform.position, collision.gameObject.transform.rotation);
            }
            AudioManager.Instance.PlayRoachDead();
            EnemyQtyTracker.instance.nEnemiesDefeated++;
            Destroy(collision.gameObject);
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Crushable2"))
        {
            isCrushable = false;
        }
    }

    void OnTriggerStay2D(Collider2D triggered)
    {
        // OnTriggerStay2D fires on every physics step while the overlap lasts, so each handler has
        // to remove or gate its target: pickups are destroyed and damage checks godMode.
        AttainNormalThrash(triggered);
        ReplenishHealth(triggered);
        EnemyCollision(triggered);
        Crushed(triggered);
    }

    void CheckFlash()
    {
        if (isFlashing)
        {
            // On the first flashing frame godMode is still false, so the sound, the animation and
            // the hurt face run once; the godMode assignment after this block makes later frames
            // skip it.
            if (!MegaBinController.instance.godMode)
            {
                AudioManager.Instance.PlayHurt();
                MegaBinController.instance.anim.Play("Hurt");

                if (MegaBinHealthManager.instance.currentHP > 0)
                {
                    gameplayUi.GetHurt();
                    gameplayUi.Invoke("StopBeingHurt", 0.3f);
                }
            }
            MegaBinController.instance.godMode = true;
            FlashEffect();
        }
    }

    void FlashEffect()
    {
        flashTotalTimer += Time.deltaTime;

        // Once the total time is reached, everything resets and the renderer is forced back on,
        // whatever state the blinking left it in.
        if (flashTotalTimer >= flashTotalDuration)
        {
            isFlashing = false;
            MegaBinController.instance.godMode = false;
            flashTotalTimer = 0;
            gameObject.GetComponent<SpriteRenderer>().enabled = true;

            return;
        }

        flashTimer += Time.deltaTime;
        // Example: with a deltaTime of 0.02 and a flashDuration of 0.1, the renderer flips every
        // fifth frame.
        if (flashTimer >= flashDuration)
        {
            flashTimer = 0;
            if (gameObject.GetComponent<SpriteRenderer>().enabled)
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Lets the player eat two classes of thrash pieces: normal thrash and super thrash
    /// </summary>
    void AttainNormalThrash(Collider2D triggered)
    {
        if (triggered.gameObject.CompareTag("Energy") || triggered.gameObject.CompareTag("Energy2"))
        {
            if (triggered.gameObject.CompareTag("Energy"))
            {
                AudioManager.Instance.PlayEat();
            } 
            else if (triggered.gameObject.CompareTag("Energy2"))
            {
                AudioManager.Instance.PlayEat();
                // The super thrash feedback is parented to the player so that it follows them.
                feedbackFollowing = Instantiate(superThrashFeedback, transform.position, transform.rotation);
                feedbackFollowing.transform.SetParent(gameObject.transform);
            }

            if (!MegaBinController.instance.isTransformed)
            {
                MegaBinController.instance.anim.Play("Eating");
            }
            
            // Destroy is deferred to the end of the frame, so the tag can still be read below to
            // choose the energy amount: 1 for Energy, 50 for Energy2.
            Destroy(triggered.gameObject);

            if (triggered.gameObject.CompareTag("Energy"))
            {
                MegaBinEnergyManager.instance.UpdateEnergy(1f);
            }
            else
            {
                MegaBinEnergyManager.instance.UpdateEnergy(50f);
            }
        }
    }

    void ReplenishHealth(Collider2D triggered)
    {
        if (triggered.gameObject.CompareTag("Heart"))
        {
            AudioManager.Instance.PlayEat();

            if (!MegaBinController.instance.isTransformed)
            {
                MegaBinController.instance.anim.Play("Eating");
            }
            
            Destroy(triggered.gameObject);
            MegaBinHealthManager.instance.UpdateHP(0.5f);
        }
    }

    void EnemyCollision(Collider2D triggered)
    {
        // While transformed, the player destroys enemies and projectiles; touching the Boss
        // instead costs the boss 20 HP and ends the transformation through ReturnToNormal.
        if (MegaBinController.instance.isTransformed)
        {
            if (triggered.gameObject.CompareTag("RoachEnemy"))
            {
                if (Random.value > 0.9)
                {
                    Instantiate(Heart, triggered.gameObject.transform.position, triggered.gameObject.transform.rotation);
                }
                AudioManager.Instance.PlayRoachDead();
                Instantiate(enemyDeadEffect, triggered.gameObject.transform.position, triggered.gameObject.transform.rotation);
                EnemyQtyTracker.instance.nEnemiesDefeated += 1;
                Destroy(triggered.gameObject);
            }
            else if (triggered.gameObject.CompareTag("RatEnemy"))
            {
                if (Random.value > 0.9)
                {
                    Instantiate(Heart, triggered.gameObject.transform.position, triggered.gameObject.transform.rotation);
                }
                AudioManager.Instance.PlayRatDead();
                Instantiate(enemyDeadEffect, triggered.gameObject.transform.position, triggered.gameObject.transform.rotation);
                EnemyQtyTracker.instance.nEnemiesDefeated += 1;
                Destroy(triggered.gameObject);
            }
            else if (triggered.gameObject.CompareTag("RoachBullet"))
            {
                Destroy(triggered.gameObject);
            }
            else if (triggered.gameObject.CompareTag("BubbleAttack"))
            {
                Destroy(triggered.gameObject);
            }
            else if (triggered.gameObject.CompareTag("BossProjectile"))
            {
                Destroy(triggered.gameObject);
            }
            else if (triggered.gameObject.CompareTag("Boss"))
            {
                AudioManager.Instance.PlaySlimeSquish();
                triggered.gameObject.GetComponent<BossBehaviour>().bossHP -= 20;
                MegaBinController.instance.ReturnToNormal();
            }
        }

        // While not transformed, each hazard tag costs its own amount of HP and starts the flash.
        // The godMode check in every branch stops repeat damage during the flash. Rats hurt only
        // while isAlive; roaches and projectiles have no alive check.
        if (!MegaBinController.instance.isTransformed)
        {
            if (triggered.gameObject.CompareTag("RatEnemy") && !MegaBinController.instance.godMode)
            {
                ratStatus = triggered.GetComponent<RatController>();
                if (ratStatus.isAlive)
                {
                    MegaBinHealthManager.instance.UpdateHP(-0.2f);
                    isFlashing = true;
                }
            }
            else if (triggered.gameObject.CompareTag("RoachEnemy") && !MegaBinController.instance.godMode)
            {
                MegaBinHealthManager.instance.UpdateHP(-0.1f);
                isFlashing = true;
            }
            else if (triggered.gameObject.CompareTag("BossRoach") && !MegaBinController.instance.godMode)
            {
                MegaBinHealthManager.instance.UpdateHP(-0.3f);
                isFlashing = true;
            }
            else if (triggered.gameObject.CompareTag("BossRat") && !MegaBinController.instance.godMode)
            {
                MegaBinHealthManager.instance.UpdateHP(-0.15f);
                isFlashing = true;
            }
            else if (triggered.gameObject.CompareTag("RoachBullet") && !MegaBinController.instance.godMode)
            {
                MegaBinHealthManager.instance.UpdateHP(-0.1f);
                isFlashing = true;
            }
            else if (triggered.gameObject.CompareTag("PukePool") && !MegaBinController.instance.godMode)
            {
                isFlashing = true;
                MegaBinHealthManager.instance.UpdateHP(-0.1f);
            }
            else if (triggered.gameObject.CompareTag("BubbleAttack") && !MegaBinController.instance.godMode)
            {
                isFlashing = true;
                MegaBinHealthManager.instance.UpdateHP(-0.1f);
            }
            else if (triggered.gameObject.CompareTag("BossProjectile") && !MegaBinController.instance.godMode)
            {
                isFlashing = true;
                MegaBinHealthManager.instance.UpdateHP(-0.1f);
            }
        }        
    }

    void Crushed(Collider2D triggered)
    {
        // Needs both the Crushable trigger and an ongoing Crushable2 collision. isCrushable is
        // cleared after Die so the kill does not repeat on the next physics step while the overlap
        // lasts.
        if (triggered.gameObject.tag.Equals("Crushable") && isCrushable)
        {
            isFlashing = true;
            MegaBinController.instance.Die();
            isCrushable = false;
        }
    }
}
