/*
 * Tests for stage pieces: hidden-power pickups, moving and evil platforms, the glider with its
 * sensor and destroyer, and a flashing sprite. Each test builds objects, advances simulated time
 * with Seconds or Host.Run, and sends Unity messages by name through SendMessage or Trigger in
 * place of real physics contacts. It then asserts on component state. Stage supplies the shared
 * game, player, audio and power icons. MegaBinController.onPlatform is a static flag that both the
 * platform and glider tests check after enter and exit.
 */
using UnityEngine;
using Xunit;

public class StageTests : EngineTest
{
    /// <summary>
    /// Builds a pickup with the given tag and wires it to the stage's hidden-power state, a fresh
    /// dark screen and the TreasureFeedback prefab. It runs one frame, then fires the player's
    /// trigger, so every caller gets a pickup that has already been touched.
    /// </summary>
    HiddenItemFound Pickup(Stage stage, string tag)
    {
        var pickup = Thing(tag, typeof(HiddenItemFound)).GetComponent<HiddenItemFound>();
        pickup.hiddenPower = stage.game.hiddenPower;
        pickup.darkScreen = new GameObject("DarkScreen");
        pickup.treasureFeedback = Stage.Prefab("TreasureFeedback");
        // One frame passes before the contact, so the pickup has run a frame before its trigger
        // arrives.
        Host.Run(1);
        Trigger(pickup.gameObject, "OnTriggerEnter2D", stage.player);
        return pickup;
    }

    [Fact]
    public void HiddenPowerIsFoundOnceAndTheDarkScreenLifts()
    {
        var stage = new Stage();
        var pickup = Pickup(stage, "PaperHidden");
        Assert.True(stage.game.hiddenPower.glideObtained);
        Assert.True(pickup.darkScreen.activeSelf);
        Assert.True(stage.audio.transformSound.isPlaying);
        Assert.NotNull(GameObject.Find("TreasureFeedback(Clone)"));
        Assert.False(stage.powers.paperHidden.activeSelf);
        Assert.True(stage.powers.paperHiddenObtained.activeSelf);
        // The dark screen must still be up at 0.8 s and gone by 0.9 s, which pins its lift time
        // inside that window.
        Seconds(0.8f);
        Assert.True(pickup.darkScreen.activeSelf);
        Seconds(0.1f);
        Assert.False(pickup.darkScreen.activeSelf);
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
        // see, so the pickup is checked to be removed.
        Assert.True(pickup == null);

        // Stopping the sound first means isPlaying below reflects only the second pickup, which
        // must not play again once glide is owned.
        stage.audio.transformSound.Stop();
        Pickup(stage, "PaperHidden");
        Assert.False(stage.audio.transformSound.isPlaying);
    }

    [Fact]
    public void OnlyThePickupsTagDecidesItsPower()
    {
        var stage = new Stage();
        var powers = stage.game.hiddenPower;
        Pickup(stage, "PlasticHidden");
        // Each tag sets exactly one power: PlasticHidden gives boost, MetalHidden gives beam, and
        // PlasticUnhidden gives clone, while the others stay false.
        Assert.True(powers.boostObtained && !powers.glideObtained && !powers.beamObtained && !powers.cloneObtained);
        Assert.True(stage.powers.plasticHiddenObtained.activeSelf);
        Pickup(stage, "MetalHidden");
        Assert.True(powers.beamObtained && !powers.cloneObtained);
        Assert.False(stage.powers.metalHidden.activeSelf);
        Pickup(stage, "PlasticUnhidden");
        Assert.True(powers.cloneObtained && !powers.glideObtained);
        Assert.False(stage.powers.plasticMandatory.activeSelf);
        // The paper icon was never collected in this test, so it stays shown, while the collected
        // plastic icon is hidden.
        Assert.True(stage.powers.plasticHidden.activeSelf == false && stage.powers.paperHidden.activeSelf);
    }

    /// <summary>
    /// Platform at the origin moving right at 2 units/s for 1 s, with a 0.5 s pause at each end.
    /// </summary>
    static PlatformMovement Platform()
    {
        var platform = new GameObject("Platform").AddComponent<PlatformMovement>();
        platform.speed = 2;
        platform.moveTime = 1;
        platform.waitTime = 0.5f;
        platform.initialDirection = Vector2.right;
        return platform;
    }

    [Fact]
    public void PlatformMovesWaitsAndComesBack()
    {
        var platform = Platform();
        // OnBecameVisible starts the motion. Traced: after 1 s at 2 units/s x = 2, it holds for
        // 0.5 s, returns to 0 over 1 s, holds 0.5 s, then 0.5 s rightward gives x = 1.
        platform.gameObject.SendMessage("OnBecameVisible");
        Seconds(1f);
        Assert.Equal(2f, platform.transform.position.x, 0.1f);
        Seconds(0.5f);
        Assert.Equal(2f, platform.transform.position.x, 0.1f);
        Seconds(1f);
        Assert.Equal(0f, platform.transform.position.x, 0.1f);
        Seconds(0.5f);
        Assert.Equal(0f, platform.transform.position.x, 0.1f);
        Seconds(0.5f);
        Assert.Equal(1f, platform.transform.position.x, 0.1f);
    }

    [Fact]
    public void PlatformCarriesThePlayerWhileInside()
    {
        var platform = Platform();
        platform.gameObject.AddComponent<PlatformPlayerSensor>();
        var player = Thing("Player");
        player.transform.position = new Vector3(0, 1, 0);
        platform.gameObject.SendMessage("OnBecameVisible");
        Host.Run(1);
        // A stay contact from the player sets the shared onPlatform flag.
        Trigger(platform.gameObject, "OnTriggerStay2D", player);
        Assert.True(MegaBinController.onPlatform);
        float start = platform.transform.position.x;
        Seconds(0.5f);
        // The player started at x = 0, so its x must equal the platform's displacement to three
        // decimals, and its height stays at 1.
        Assert.Equal(platform.transform.position.x - start, player.transform.position.x, 3);
        Assert.Equal(1f, player.transform.position.y);

        Trigger(platform.gameObject, "OnTriggerExit2D", player);
        Assert.False(MegaBinController.onPlatform);
        float x = player.transform.position.x;
        Seconds(0.3f);
        // After exit the player no longer follows and has no parent.
        Assert.Equal(x, player.transform.position.x);
        Assert.Null(player.transform.parent);
    }

    [Fact]
    public void EvilPlatformStartsOnThePlayersOverlapAndIsRemovedAtItsEnd()
    {
        var platform = Platform();
        platform.speed = 10;
        platform.moveTime = 10;
        // The platform is disabled, so it sits at x = 15 until the trigger starts it, as the 0.5 s
        // check shows.
        platform.enabled = false;
        platform.transform.position = new Vector3(15, 0, 0);
        platform.gameObject.AddComponent<EvilPlatformDestroyer>();
        var trigger = Thing("Trigger", typeof(TriggerEvilPlatform));
        trigger.GetComponent<TriggerEvilPlatform>().evilPlatformMovement = platform;
        Seconds(0.5f);
        Assert.Equal(15f, platform.transform.position.x);

        Trigger(trigger, "OnTriggerStay2D", Thing("Player"));
        Seconds(0.1f);
        Assert.True(platform.transform.position.x > 15);
        Seconds(0.1f);
        // Within 0.2 s of starting, the EvilPlatformDestroyer has removed the platform.
        Assert.True(platform == null);
    }

    /// <summary>
    /// The glider, its player sensor and the sensor's activator, as the prefab holds them.
    /// </summary>
    static GliderPlayerSensor Glider()
    {
        var glider = new GameObject("Glider", typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(Rigidbody2D), typeof(GliderController));
        // The sensor is a child of the glider and the activator a child of the sensor. Tests reach
        // the glider through sensor.transform.parent and the activator through GetChild(0).
        var sensor = Thing("Sensor", typeof(GliderPlayerSensor));
        sensor.transform.SetParent(glider.transform);
        Thing("Activator", typeof(GliderActivator)).transform.SetParent(sensor.transform);
        return sensor.GetComponent<GliderPlayerSensor>();
    }

    [Fact]
    public void UnusedGliderGreysWhitensAndGoes()
    {
        var sensor = Glider();
        var sprite = sensor.transform.parent.GetComponent<SpriteRenderer>();
        // With no rider, alpha is 0.5 at 2.05 s, 1 at 3.05 s and 0.5 at 4.05 s, and the glider is
        // gone by 5.05 s.
        Seconds(2.05f);
        Assert.Equal(0.5f, sprite.color.a);
        Seconds(1f);
        Assert.Equal(1f, sprite.color.a);
        Seconds(1f);
        Assert.Equal(0.5f, sprite.color.a);
        Seconds(1f);
        Assert.True(sprite == null);
    }

    [Fact]
    public void RiddenGliderStaysAndLeavingSwitchesItOff()
    {
        var stage = new Stage();
        var sensor = Glider();
        var glider = sensor.transform.parent;
        var activator = sensor.transform.GetChild(0).gameObject;
        Seconds(1f);
        Trigger(sensor.gameObject, "OnTriggerStay2D", stage.player);
        Assert.True(MegaBinController.onPlatform);
        // While ridden, five seconds pass without the fade or removal seen in the unused case.
        Seconds(5f);
        Assert.False(glider == null);
        Assert.Equal(1f, glider.GetComponent<SpriteRenderer>().color.a);

        Trigger(sensor.gameObject, "OnTriggerExit2D", stage.player);
        Assert.False(MegaBinController.onPlatform);
        // Each assert fails if either member is still enabled, so leaving switches off all four:
        // both colliders on the sensor and glider, the activator's collider and the controller.
        Assert.False(sensor.GetComponent<BoxCollider2D>().enabled || glider.GetComponent<PolygonCollider2D>().enabled);
        Assert.False(activator.GetComponent<BoxCollider2D>().enabled || glider.GetComponent<GliderController>().enabled);
        // The activator's contact re-enables the sensor, making the glider usable again.
        Trigger(activator, "OnTriggerStay2D", stage.player);
        Assert.True(sensor.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void GliderFliesWithTheArrowsAndStopsOnContact()
    {
        var stage = new Stage();
        var glider = Glider().transform.parent;
        var body = glider.GetComponent<Rigidbody2D>();
        Host.Run(1);
        // Idle gravity is 0.02; holding Down raises it to 0.1 and releasing restores it. The right
        // arrow moves about 2 units in 1 s, and the left arrow flips the sprite.
        Assert.Equal(0.02f, body.gravityScale);
        Host.Press(KeyCode.RightArrow);
        Seconds(1f);
        Assert.Equal(2f, glider.position.x, 1);
        Assert.False(glider.GetComponent<SpriteRenderer>().flipX);
        Host.Release(KeyCode.RightArrow);
        Host.Press(KeyCode.LeftArrow);
        Host.Run(1);
        Assert.True(glider.GetComponent<SpriteRenderer>().flipX);

        Host.Press(KeyCode.DownArrow);
        Host.Run(1);
        Assert.Equal(0.1f, body.gravityScale);
        Host.Release(KeyCode.DownArrow);
        Host.Run(1);
        Assert.Equal(0.02f, body.gravityScale);

        glider.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(stage.player));
        // A player contact leaves the body dynamic, while ground makes it kinematic.
        Assert.False(body.isKinematic);
        glider.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Thing("Ground")));
        Assert.True(body.isKinematic);
        stage.player.GetComponent<Animator>().SetBool("IsOnGlider", true);
        glider.gameObject.SendMessage("OnCollisionExit2D", new Collision2D(stage.player));
        // When the player leaves, gravity jumps to 2 and the animator's IsOnGlider flag is
        // cleared.
        Assert.Equal(2f, body.gravityScale);
        Assert.False(stage.player.GetComponent<Animator>().GetBool("IsOnGlider"));
    }

    [Fact]
    public void GliderCrashesOnAnythingButThePlayerAndIsRemoved()
    {
        var stage = new Stage();
        var glider = new GameObject("Glider", typeof(SpriteRenderer), typeof(Animator), typeof(GliderDestroyer));
        Host.Run(1);
        glider.SendMessage("OnCollisionEnter2D", new Collision2D(stage.player));
        // A player contact plays no crash sound; any other contact plays it and sets the Destroyed
        // animator trigger.
        Assert.False(stage.audio.gliderCollidesSound.isPlaying);
        glider.SendMessage("OnCollisionEnter2D", new Collision2D(Thing("Ground")));
        Assert.True(stage.audio.gliderCollidesSound.isPlaying);
        Assert.Contains("Destroyed", glider.GetComponent<Animator>().triggers);
        glider.SendMessage("DestroyAfterFeedback");
        // Destroy takes effect at the end of the frame, so one frame runs before the null check.
        Host.Run(1);
        Assert.True(glider == null);

        var unseen = new GameObject("Glider", typeof(GliderDestroyer));
        // Leaving the camera view also removes a glider.
        unseen.SendMessage("OnBecameInvisible");
        Host.Run(1);
        Assert.True(unseen == null);
    }

    [Fact]
    public void FlashHidesTheSpriteFromVanishUntilReappear()
    {
        var flash = new GameObject("Sign", typeof(SpriteRenderer)).AddComponent<Flash>();
        flash.vanish = 0.5f;
        flash.reappear = 1f;
        var sprite = flash.GetComponent<SpriteRenderer>();
        // Alpha stays 1 until vanish at 0.5 s and is 0 at 0.55 s. It is back to 1 at 1.05 s, after
        // reappear, and is 0 again at 1.55 s.
        Seconds(0.45f);
        Assert.Equal(1f, sprite.color.a);
        Seconds(0.1f);
        Assert.Equal(0f, sprite.color.a);
        Seconds(0.5f);
        Assert.Equal(1f, sprite.color.a);
        Seconds(0.5f);
        Assert.Equal(0f, sprite.color.a);
    }
}
