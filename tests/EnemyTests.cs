/*
 * Checks how the rat, the slime, the roach detector and the paper plane behave on a Stage built
 * afresh for each test. Tests advance game time with Seconds and single frames with Host.Run. They
 * deliver contacts with Trigger or SendMessage, naming the message method, so each assert reads
 * the state after a known stretch of time. Removal is checked with ==, which in this engine treats
 * a destroyed object as null. Defeats are read from the stage's enemy counter.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : EngineTest
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test, so every test gets its own Stage.
    /// </summary>
    readonly Stage stage;

    public EnemyTests()
    {
        stage = new Stage();
    }

    /// <summary>
    /// Sends OnTriggerEnter2D to the enemy with an object that Thing makes for the given tag. The
    /// shot is handed back so the caller can check whether the enemy removed it.
    /// </summary>
    GameObject Shoot(GameObject enemy, string tag)
    {
        var shot = Thing(tag);
        Trigger(enemy, "OnTriggerEnter2D", shot);
        return shot;
    }

    /// <summary>
    /// Builds a slime at x = 3 and keeps it inactive until Heart is set, so its controller first
    /// runs on a complete object. The tests read x = 3 as the spot it holds until it is seen.
    /// </summary>
    SlimeController Slime()
    {
        var slime = new GameObject("Slime") { tag = "SlimeEnemy" };
        slime.SetActive(false);
        slime.transform.position = new Vector3(3, 0, 0);
        slime.AddComponent<SpriteRenderer>();
        slime.AddComponent<Animator>();
        slime.AddComponent<Rigidbody2D>();
        slime.AddComponent<BoxCollider2D>();
        var controller = slime.AddComponent<SlimeController>();
        controller.Heart = Stage.Prefab("Heart", "Heart");
        slime.SetActive(true);
        return controller;
    }

    [Fact]
    public void RatWaitsToBeSeenThenWalksBetweenItsLimits()
    {
        var rat = stage.rat;
        // Unseen, the rat stays at its starting x of 4.
        Seconds(1f);
        Assert.Equal(4f, rat.transform.position.x);

        // The asserted positions fit a speed of one unit a second between limits at 2 and 6. It
        // goes right from 4 to 5 (flipX true), on to 6 and back to 5.5 (facing left), then left to
        // 2 and back up to 2.5 (flipX true again).
        rat.gameObject.SendMessage("OnBecameVisible");
        Seconds(1f);
        Assert.Equal(5f, rat.transform.position.x, 1);
        Assert.True(rat.GetComponent<SpriteRenderer>().flipX);
        Seconds(1.5f);
        Assert.Equal(5.5f, rat.transform.position.x, 1);
        Assert.False(rat.GetComponent<SpriteRenderer>().flipX);
        Seconds(4f);
        Assert.Equal(2.5f, rat.transform.position.x, 1);
        Assert.True(rat.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void RatPastItsLimitTurnsOnlyOnce()
    {
        // Starting at 8, beyond the right limit, it heads left and keeps going, reaching 7 a
        // second later instead of turning back and forth at the limit.
        stage.rat.transform.position = new Vector3(8, 0, 0);
        stage.rat.gameObject.SendMessage("OnBecameVisible");
        Seconds(1f);
        Assert.Equal(7f, stage.rat.transform.position.x, 1);
    }

    [Fact]
    public void RatFlinchesBlinksAndDiesOnTheThirdBullet()
    {
        var rat = stage.rat;
        // One frame first, so the rat has started before it is hit.
        Host.Run(1);
        var bullet = Shoot(rat.gameObject, "Bullet");
        Assert.Equal("RatFlinch", rat.GetComponent<Animator>().state);
        // The hit removes the bullet within 0.1 s and starts a blink: the sprite is hidden at 0.1
        // s and shown again by 1.1 s.
        Seconds(0.1f);
        Assert.True(bullet == null);
        Assert.False(rat.GetComponent<SpriteRenderer>().enabled);
        Seconds(1f);
        Assert.True(rat.GetComponent<SpriteRenderer>().enabled);

        // Shots two and three kill it at once: the death sound, the isDead trigger, the disabled
        // collider and one counted defeat all show before any time passes.
        Shoot(rat.gameObject, "Bullet");
        Shoot(rat.gameObject, "Bullet");
        Assert.False(rat.isAlive);
        Assert.True(stage.audio.ratDeadSound.isPlaying);
        Assert.Contains("isDead", rat.GetComponent<Animator>().triggers);
        Assert.False(rat.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(1, stage.enemies.nEnemiesDefeated);
        // After death it fades to about half alpha at 2 s and is removed between 5.9 s and 6.1 s.
        // Assert.True(rat == null) is used instead of Assert.Null because only the overloaded ==
        // counts a destroyed object as null.
        Seconds(2f);
        Assert.Equal(0.5f, rat.GetComponent<SpriteRenderer>().color.a, 1);
        Seconds(3.9f);
        Assert.False(rat == null);
        Seconds(0.2f);
        Assert.True(rat == null);
    }

    [Fact]
    public void SlimeChasesThePlayerOnceSeenAndDiesToABullet()
    {
        var slime = Slime();
        // Before it is seen, the slime neither moves nor faces right.
        Seconds(0.5f);
        Assert.Equal(3f, slime.transform.position.x);
        Assert.False(slime.GetComponent<SpriteRenderer>().flipX);

        slime.gameObject.SendMessage("OnBecameVisible");
        // Once seen, it moves 1.5 units left in a second. With the player moved to x = 5, it faces
        // right within one frame.
        Seconds(1f);
        Assert.Equal(1.5f, slime.transform.position.x, 1);
        stage.player.transform.position = new Vector3(5, 0, 0);
        Host.Run(1);
        Assert.True(slime.GetComponent<SpriteRenderer>().flipX);
        // Touching the player does not remove the player a frame later.
        Trigger(slime.gameObject, "OnTriggerEnter2D", stage.player);
        Host.Run(1);
        Assert.False(stage.player == null);

        // One bullet kills it, with the roach death sound and one defeat. A second later the
        // bullet is gone, the slime has stopped at 1.5 with alpha near 0.75, and 6.1 s after the
        // shot it has been removed.
        var bullet = Shoot(slime.gameObject, "Bullet");
        Assert.False(slime.isAlive);
        Assert.True(stage.audio.roachDeadSound.isPlaying);
        Assert.Equal(1, stage.enemies.nEnemiesDefeated);
        Seconds(1f);
        Assert.True(bullet == null);
        Assert.Equal(1.5f, slime.transform.position.x, 1);
        Assert.Equal(0.75f, slime.GetComponent<SpriteRenderer>().color.a, 1);
        Seconds(5.1f);
        Assert.True(slime == null);
    }

    [Fact]
    public void SlimeTakesTwoLaserHits()
    {
        // One bullet kills a slime, but the first laser hit leaves it alive and only the second
        // kills it.
        var slime = Slime();
        Shoot(slime.gameObject, "LaserBeam");
        Assert.True(slime.isAlive);
        Shoot(slime.gameObject, "LaserBeam");
        Assert.False(slime.isAlive);
    }

    [Fact]
    public void SlimeFallingOutOfTheStageIsCountedAndRemoved()
    {
        var slime = Slime();
        // Below the stage at y = -8, one frame is enough for the slime to be removed and counted
        // as a defeat.
        slime.transform.position = new Vector3(3, -8, 0);
        Host.Run(1);
        Assert.True(slime == null);
        Assert.Equal(1, stage.enemies.nEnemiesDefeated);
    }

    [Fact]
    public void RoachesKnowWhileThePlayerIsInRange()
    {
        // The detector works on CockroachController.inRange, a static flag rather than one held
        // per roach. A bullet entering changes nothing, the player entering sets the flag and the
        // player leaving clears it.
        var detector = Thing("Detector", typeof(ShootDetector));
        Trigger(detector, "OnTriggerEnter2D", Thing("Bullet"));
        Assert.False(CockroachController.inRange);
        Trigger(detector, "OnTriggerEnter2D", stage.player);
        Assert.True(CockroachController.inRange);
        Trigger(detector, "OnTriggerExit2D", stage.player);
        Assert.False(CockroachController.inRange);
    }

    [Fact]
    public void PaperPlaneFliesRightAndVanishesOnAnythingButRoachesAndEnergy()
    {
        // A plane is a Bullet-tagged object with a body and a PlanesController; after one frame
        // its velocity points right.
        var plane = Thing("Bullet", typeof(Rigidbody2D), typeof(PlanesController));
        Host.Run(1);
        Assert.True(plane.GetComponent<Rigidbody2D>().velocity.x > 0);
        // A roach and the energy pickup do not stop it, but ground removes it within a frame.
        Trigger(plane, "OnTriggerEnter2D", Thing("RoachEnemy"));
        Trigger(plane, "OnTriggerEnter2D", stage.energy);
        Host.Run(1);
        Assert.False(plane == null);
        Trigger(plane, "OnTriggerEnter2D", Thing("Ground"));
        Host.Run(1);
        Assert.True(plane == null);

        // An untouched plane is gone by 1.05 s, and becoming invisible removes one within a frame.
        var unused = Thing("Bullet", typeof(Rigidbody2D), typeof(PlanesController));
        Seconds(1.05f);
        Assert.True(unused == null);
        var offScreen = Thing("Bullet", typeof(Rigidbody2D), typeof(PlanesController));
        offScreen.SendMessage("OnBecameInvisible");
        Host.Run(1);
        Assert.True(offScreen == null);
    }
}
