/*
 * Checks the player side of a Stage built for each test: the camera, the HUD, pickups, damage with
 * its blink and invulnerability, the transformed form, crushing, and the health and energy stores.
 * Contacts are sent as message methods by name: OnTriggerStay2D with the object touched, or
 * OnCollisionEnter2D and OnCollisionExit2D with a Collision2D around it. Health, energy and the
 * controller are looked up on the player each time they are read. The energy component writes the
 * game's shared globalEnergy asset, which is why quitting the application changes it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : EngineTest
{
    readonly Stage stage;

    public PlayerTests()
    {
        stage = new Stage();
    }

    MegaBinHealthManager Health
    {
        get { return stage.player.GetComponent<MegaBinHealthManager>(); }
    }

    MegaBinEnergyManager Energy
    {
        get { return stage.player.GetComponent<MegaBinEnergyManager>(); }
    }

    MegaBinController Controller
    {
        get { return stage.player.GetComponent<MegaBinController>(); }
    }

    static Image Screen(GameObject screen)
    {
        return screen.GetComponent<Image>();
    }

    [Fact]
    public void CameraFollowsWithinItsLimitsAndLooksDown()
    {
        // One frame first so the camera has started. With the player at x = 50, the camera stops
        // at its limit of 30 and holds y = 1 and z = -10.
        Host.Run(1);
        stage.player.transform.position = new Vector3(50, 0, 0);
        Seconds(3f);
        Assert.Equal(30f, stage.cameraController.transform.position.x, 2);
        Assert.Equal(1f, stage.cameraController.transform.position.y, 2);
        Assert.Equal(-10f, stage.cameraController.transform.position.z);

        // Holding S looks down, taking y below 0, and after release y returns to 1.
        Host.Press(KeyCode.S);
        Seconds(3f);
        Assert.True(stage.cameraController.transform.position.y < 0);
        Host.Release(KeyCode.S);
        Seconds(3f);
        Assert.Equal(1f, stage.cameraController.transform.position.y, 2);
    }

    [Fact]
    public void CameraTakesThePositionOfAnotherScenesFirstObject()
    {
        // New objects join the active scene, so the marker belongs to Stage2-1 even though
        // CutScene is active when the manager runs. The manager takes the position of that scene's
        // root object.
        SceneManager.LoadScene("Stage2-1");
        new GameObject("StageCamera").transform.position = new Vector3(3, 4, -10);
        SceneManager.LoadScene("CutScene");
        var cameraManager = new GameObject("Camera").AddComponent<AlternateSceneCameraManager>();
        cameraManager.sceneName = "Stage2-1";
        Host.Run(1);
        Assert.Equal(3f, cameraManager.transform.position.x);
        Assert.Equal(4f, cameraManager.transform.position.y);
    }

    [Fact]
    public void HudBarsFollowHpAndEnergyAndClearWhenEmpty()
    {
        // The exact 0.5 fits an empty store: +50 of the maximum 100 gives half a bar, while HP
        // stays full at 1.
        Energy.UpdateEnergy(50);
        Host.Run(1);
        Assert.Equal(1f, GameObject.Find("HPBar").GetComponent<Slider>().value);
        Assert.Equal(0.5f, GameObject.Find("EnergyBar").GetComponent<Slider>().value);
        Assert.Equal(0.38f, GameObject.Find("EnergyFill").GetComponent<Image>().color.g);
        Assert.Equal(0.22f, GameObject.Find("HPHandle").GetComponent<Image>().color.b);

        // After both are emptied, the HP bar drops to 0, and the fill and handle of an empty bar
        // turn fully transparent.
        Energy.UpdateEnergy(-50);
        Health.UpdateHP(-1);
        Host.Run(1);
        Assert.Equal(0f, GameObject.Find("HPBar").GetComponent<Slider>().value);
        Assert.Equal(0f, GameObject.Find("HPFill").GetComponent<Image>().color.a);
        Assert.Equal(0f, GameObject.Find("EnergyHandle").GetComponent<Image>().color.a);
    }

    [Fact]
    public void HudFacesAndOverlaysSwapAndBack()
    {
        var ui = stage.ui;
        // The first frame resets the faces: angry, dead and the transform prompt are hidden, even
        // though angry was switched on.
        ui.angryFace.SetActive(true);
        Host.Run(1);
        Assert.False(ui.angryFace.activeSelf || ui.deadFace.activeSelf || ui.transformReady.activeSelf);

        // Each state face replaces the neutral one, and the matching stop method swaps back.
        ui.GetHurt();
        Assert.True(ui.hurtFace.activeSelf && !ui.neutralFace.activeSelf);
        ui.StopBeingHurt();
        Assert.True(!ui.hurtFace.activeSelf && ui.neutralFace.activeSelf);
        ui.GetAngry();
        Assert.True(ui.angryFace.activeSelf && !ui.neutralFace.activeSelf);
        ui.StopBeingAngry();
        Assert.True(!ui.angryFace.activeSelf && ui.neutralFace.activeSelf);

        // InjuredNorms swaps in the injured sprites and a width of 84. NormalNorms restores the
        // original sprites and a height of 79.
        ui.InjuredNorms();
        Assert.Same(ui.newNeutral, Screen(ui.neutralFace).sprite);
        Assert.Same(ui.newHurt, Screen(ui.hurtFace).sprite);
        Assert.Equal(84f, ui.neutralFace.GetComponent<RectTransform>().sizeDelta.x);
        ui.NormalNorms();
        Assert.Same(ui.originalAttack, Screen(ui.angryFace).sprite);
        Assert.Equal(79f, ui.neutralFace.GetComponent<RectTransform>().sizeDelta.y);

        ui.TruckReady();
        Assert.True(ui.transformReady.activeSelf);
        ui.TruckUnavailable();
        Assert.False(ui.transformReady.activeSelf);

        // The black screen fades in over about a second: alpha is near 0.5 at 0.5 s and 1 at 1.1
        // s.
        ui.ScreenDarkens();
        Seconds(0.5f);
        Assert.Equal(0.5f, Screen(ui.blackScreen).color.a, 1);
        Seconds(0.6f);
        Assert.Equal(1f, Screen(ui.blackScreen).color.a);
    }

    [Fact]
    public void PickupsGiveEnergyAndHealth()
    {
        // One frame first so the player has started before it touches anything.
        Host.Run(1);
        // After the small pickup, energy reads 1, the eat sound and the Eating state start, and
        // the pickup is removed.
        Trigger(stage.player, "OnTriggerStay2D", stage.energy);
        Host.Run(1);
        Assert.Equal(1f, Energy.currentEnergy);
        Assert.True(stage.audio.eatSound.isPlaying);
        Assert.Equal("Eating", Controller.anim.state);
        Assert.True(stage.energy == null);

        // Energy2 adds 50, taking energy from 1 to 51, and leaves one child on the player.
        Trigger(stage.player, "OnTriggerStay2D", Thing("Energy2"));
        Host.Run(1);
        Assert.Equal(51f, Energy.currentEnergy);
        Assert.Equal(1, stage.player.transform.childCount);

        // A heart adds 0.5 at once: 0.2 becomes 0.7 without a frame passing.
        Health.currentHP = 0.2f;
        Trigger(stage.player, "OnTriggerStay2D", Thing("Heart"));
        Assert.Equal(0.7f, Health.currentHP, 3);
    }

    [Fact]
    public void HitsHurtAndFlashWithInvulnerabilityUntilTheFlashEnds()
    {
        Host.Run(1);
        // A roach bullet takes 0.1 HP, plays the hurt sound, starts the Hurt state and face, and
        // turns on godMode.
        var bullet = Thing("RoachBullet");
        Trigger(stage.player, "OnTriggerStay2D", bullet);
        Host.Run(1);
        Assert.Equal(0.9f, Health.currentHP, 3);
        Assert.True(stage.audio.hurtSound.isPlaying);
        Assert.Equal("Hurt", Controller.anim.state);
        Assert.True(stage.ui.hurtFace.activeSelf);
        Assert.True(Controller.godMode);

        // While godMode lasts, a boss roach does no damage and the sprite blinks, hidden at 0.1 s.
        // The hurt face is gone by 0.4 s.
        Trigger(stage.player, "OnTriggerStay2D", Thing("BossRoach"));
        Seconds(0.1f);
        Assert.Equal(0.9f, Health.currentHP, 3);
        Assert.False(stage.player.GetComponent<SpriteRenderer>().enabled);
        Seconds(0.3f);
        Assert.False(stage.ui.hurtFace.activeSelf);

        // At 1.1 s godMode ends and the sprite is shown again. A boss roach now takes 0.3, from
        // 0.9 to 0.6.
        Seconds(0.7f);
        Assert.False(Controller.godMode);
        Assert.True(stage.player.GetComponent<SpriteRenderer>().enabled);
        Trigger(stage.player, "OnTriggerStay2D", Thing("BossRoach"));
        Assert.Equal(0.6f, Health.currentHP, 3);
    }

    [Fact]
    public void DeadRatsAndSlimesDoNotHurt()
    {
        Host.Run(1);
        // A rat with isAlive false does no harm by trigger, and a dead slime none by collision, so
        // HP stays 1. Once the slime is alive again, its collision costs 0.1.
        stage.rat.isAlive = false;
        Trigger(stage.player, "OnTriggerStay2D", stage.rat.gameObject);
        var slime = Thing("SlimeEnemy", typeof(SpriteRenderer), typeof(SlimeController));
        slime.GetComponent<SlimeController>().isAlive = false;
        stage.player.SendMessage("OnCollisionEnter2D", new Collision2D(slime));
        Assert.Equal(1f, Health.currentHP);

        slime.GetComponent<SlimeController>().isAlive = true;
        stage.player.SendMessage("OnCollisionEnter2D", new Collision2D(slime));
        Assert.Equal(0.9f, Health.currentHP, 3);
    }

    [Fact]
    public void TransformedPlayerKillsEnemiesAbsorbsShotsAndHitsTheBoss()
    {
        Host.Run(1);
        // Transformed, the player meets a rat by trigger, a slime by collision, a bubble attack
        // and the boss.
        Controller.isTransformed = true;
        Trigger(stage.player, "OnTriggerStay2D", stage.rat.gameObject);
        var slime = Thing("SlimeEnemy", typeof(SpriteRenderer), typeof(SlimeController));
        stage.player.SendMessage("OnCollisionEnter2D", new Collision2D(slime));
        var bubble = Thing("BubbleAttack");
        Trigger(stage.player, "OnTriggerStay2D", bubble);
        var boss = Thing("Boss", typeof(BossBehaviour));
        Trigger(stage.player, "OnTriggerStay2D", boss);
        Host.Run(1);

        // After one frame the rat, slime and bubble are gone, and only the rat and slime count as
        // defeats. The rat death, roach death and slime squish sounds play, a death effect copy
        // exists and the boss is at 80 HP. The transformation has ended and HP is untouched at 1.
        Assert.True(stage.rat == null && slime == null && bubble == null);
        Assert.Equal(2, stage.enemies.nEnemiesDefeated);
        Assert.True(stage.audio.ratDeadSound.isPlaying && stage.audio.roachDeadSound.isPlaying && stage.audio.slimeSquishSound.isPlaying);
        Assert.NotNull(GameObject.Find("EnemyDeadEffect(Clone)"));
        Assert.Equal(80f, boss.GetComponent<BossBehaviour>().bossHP);
        Assert.False(Controller.isTransformed);
        Assert.Equal(1f, Health.currentHP);
    }

    [Fact]
    public void CrushingKillsOnlyWhileTouchingTheSecondCrusher()
    {
        Host.Run(1);
        var crusher = Thing("Crushable");
        var wall = Thing("Crushable2");
        // Touching the crusher after the collision with Crushable2 has ended does no harm.
        Trigger(stage.player, "OnTriggerStay2D", crusher);
        stage.player.SendMessage("OnCollisionEnter2D", new Collision2D(wall));
        stage.player.SendMessage("OnCollisionExit2D", new Collision2D(wall));
        Trigger(stage.player, "OnTriggerStay2D", crusher);
        Assert.Equal(1f, Health.currentHP);

        // While the collision with Crushable2 lasts, touching Crushable kills, and HP drops from 1
        // to 0.
        stage.player.SendMessage("OnCollisionEnter2D", new Collision2D(wall));
        Trigger(stage.player, "OnTriggerStay2D", crusher);
        Assert.Equal(0f, Health.currentHP);
    }

    [Fact]
    public void HpStaysWithinRangeAndAtZeroThePlayerDiesAndTheScreenWhitens()
    {
        Host.Run(1);
        // HP is capped at 1, so +0.5 at full changes nothing. At 0.6 the dead face stays hidden.
        Health.UpdateHP(0.5f);
        Assert.Equal(1f, Health.currentHP);
        Health.UpdateHP(-0.4f);
        Host.Run(1);
        Assert.False(stage.ui.deadFace.activeSelf);

        // A loss past zero stops at 0 and fires the Dead trigger. After 1.1 s the dead face has
        // replaced the neutral one and the white screen is opaque.
        Health.UpdateHP(-2f);
        Assert.Equal(0f, Health.currentHP);
        Assert.Contains("Dead", Controller.anim.triggers);
        Seconds(1.1f);
        Assert.True(stage.ui.deadFace.activeSelf);
        Assert.False(stage.ui.neutralFace.activeSelf);
        Assert.Equal(1f, Screen(stage.ui.whiteScreen).color.a);
    }

    [Fact]
    public void EnergyIsTheSharedAssetsValueWithinItsMaximum()
    {
        // UpdateEnergy writes the shared asset: +150 stops at the maximum of 100, and -120 from
        // there stops at 0.
        Energy.UpdateEnergy(150);
        Assert.Equal(100f, stage.game.globalEnergy.currentEnergy);
        Energy.UpdateEnergy(-120);
        Assert.Equal(0f, Energy.currentEnergy);

        // Quitting sets energy to 1, and relativeEnergy is that over the maximum: 1 / 100 = 0.01.
        Application.Quit();
        Assert.Equal(1f, Energy.currentEnergy);
        Assert.Equal(0.01f, Energy.relativeEnergy);
    }

    [Fact]
    public void DefeatsReachTheTrackerThatTheTallyReads()
    {
        // With two enemies on the stage, three bullets kill the rat, and a frame passes the count
        // to the tracker: 1 of 2, not all.
        stage.enemies.totalEnemies = 2;
        Trigger(stage.rat.gameObject, "OnTriggerEnter2D", Thing("Bullet"));
        Trigger(stage.rat.gameObject, "OnTriggerEnter2D", Thing("Bullet"));
        Trigger(stage.rat.gameObject, "OnTriggerEnter2D", Thing("Bullet"));
        Host.Run(1);
        Assert.Equal(1, stage.enemies.enemyTracker.enemiesDefeated);
        Assert.False(stage.enemies.enemyTracker.defeatedAll);

        // The transformed player kills a roach by touch, giving 2 of 2 and defeatedAll.
        Controller.isTransformed = true;
        Trigger(stage.player, "OnTriggerStay2D", Thing("RoachEnemy"));
        Host.Run(1);
        Assert.Equal(2, stage.enemies.enemyTracker.enemiesDefeated);
        Assert.Equal(2, stage.enemies.enemyTracker.totalEnemies);
        Assert.True(stage.enemies.enemyTracker.defeatedAll);
    }
}
