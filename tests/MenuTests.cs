/*
 * Checks the title, options, cut scene, result and pause screens by driving their scripts with key
 * taps and game time. Loading a scene here only records its name, so each navigation is checked by
 * the active scene's name, read through Scene(). Level and power-up progress live in the object
 * that Game(n) returns and in its hiddenPower asset, and the tests read those to see what a screen
 * changed. Screens that ignore keys at first are tapped once too early and once after the wait.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void TitleSkyFadesEachLayerInTurnAndRestarts()
    {
        // The sky stays inactive while its four layers are assigned, so MenuAlpha starts with all
        // of them in place.
        var sky = new GameObject("Sky");
        sky.SetActive(false);
        var menu = sky.AddComponent<MenuAlpha>();
        var layers = new[] { "Noon", "Sunset", "Night", "Sunrise" }.Select(n => new GameObject(n, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>()).ToArray();
        menu.Noon = layers[0].gameObject;
        menu.Sunset = layers[1].gameObject;
        menu.Night = layers[2].gameObject;
        menu.Sunrise = layers[3].gameObject;
        sky.SetActive(true);

        // Times are cumulative. At 3.9 s noon has faded and sunset is untouched. At 12.4 s sunset
        // and night have faded too, and noon waits behind at sorting order -4 with full alpha. At
        // 16.1 s noon is back at order 0 and every other layer is opaque again, so the cycle has
        // restarted.
        Seconds(3.9f);
        Assert.True(layers[0].color.a <= 0.1f);
        Assert.Equal(1f, layers[1].color.a);

        Seconds(8.5f);
        Assert.True(layers[1].color.a <= 0.1f && layers[2].color.a <= 0.1f);
        Assert.Equal(-4, layers[0].sortingOrder);
        Assert.Equal(1f, layers[0].color.a);

        Seconds(3.7f);
        Assert.Equal(0, layers[0].sortingOrder);
        Assert.All(layers.Skip(1), layer => Assert.Equal(1f, layer.color.a));
    }

    [Fact]
    public void TitleMenuSlotsLoadScenesOneThreeTwoAndQuit()
    {
        // Game(2) supplies the progress that choosing the quit slot resets to level 0.
        var game = Game(2);
        var pointer = new GameObject("Pointer").AddComponent<PointerController>();
        // Slots are 0.5 apart going down from y = 2. Slot one loads sceneName1, slot two
        // sceneName3, slot three sceneName2, and slot four quits.
        pointer.transform.position = new Vector3(0, 2, 0);
        pointer.gap = 0.5f;
        pointer.sceneName1 = "Controls";
        pointer.sceneName2 = "Stage1-1";
        pointer.sceneName3 = "Credits";
        Host.Run(1);

        // Space and Return both choose, DownArrow and S move down, and UpArrow and W move up.
        Tap(KeyCode.Space);
        Assert.Equal("Controls", Scene());
        Tap(KeyCode.DownArrow);
        Assert.Equal(1.5f, pointer.transform.position.y);
        Tap(KeyCode.Return);
        Assert.Equal("Credits", Scene());
        Tap(KeyCode.S);
        Tap(KeyCode.Space);
        Assert.Equal("Stage1-1", Scene());
        // From y = 1.0, two taps of S stop at 0.5, the fourth slot, so the pointer goes no lower
        // than the last slot.
        Tap(KeyCode.S);
        Tap(KeyCode.S);
        Assert.Equal(0.5f, pointer.transform.position.y);
        // Choosing the fourth slot quits, which resets the level to 0. Afterwards UpArrow and W
        // climb from 0.5 back to 1.5.
        Tap(KeyCode.Space);
        Assert.Equal(0, game.CurrentLevel());
        Tap(KeyCode.UpArrow);
        Tap(KeyCode.W);
        Assert.Equal(1.5f, pointer.transform.position.y);
    }

    [Fact]
    public void OptionsArrowsSetTheChosenRowsVolumeWithinItsRange()
    {
        // With maxVolume 2, the asserts fit steps of 0.5 on bars that start at the Slider's 0.
        var sound = new GameObject("Pointer").AddComponent<SoundController>();
        sound.sfxBar = new GameObject("Sfx", typeof(Slider)).GetComponent<Slider>();
        sound.musicBar = new GameObject("Music", typeof(Slider)).GetComponent<Slider>();
        sound.maxVolume = 2;
        sound.rightArrow = new GameObject("Right");
        sound.leftArrow = new GameObject("Left");
        Host.Run(1);

        // After RightArrow is pressed and released, the right arrow is scaled to 1.1 for one frame
        // and then returns to 1.
        Host.Press(KeyCode.RightArrow);
        Host.Run(1);
        Host.Release(KeyCode.RightArrow);
        Host.Run(1);
        Assert.Equal(1.1f, sound.rightArrow.transform.localScale.x, 3);
        Host.Run(1);
        Assert.Equal(1f, sound.rightArrow.transform.localScale.x);
        // On the top row, two taps of D take the effects bar from 0 to 1.
        Tap(KeyCode.D);
        Tap(KeyCode.D);
        Assert.Equal(1f, sound.sfxBar.value);

        // On the music row, A at 0 leaves the bar at 0, which is why a single D then gives 0.5. W
        // returns to the effects row, where LeftArrow lowers 1 to 0.5.
        Tap(KeyCode.DownArrow);
        Tap(KeyCode.A);
        Tap(KeyCode.D);
        Assert.Equal(0.5f, sound.musicBar.value);
        Tap(KeyCode.W);
        Tap(KeyCode.LeftArrow);
        Assert.Equal(0.5f, sound.sfxBar.value);
    }

    [Fact]
    public void LeavingAScreenWaitsASecondThenTakesAnyKey()
    {
        // Keys are ignored for about the first second: an A at 0.5 s loads nothing, while one at
        // 1.1 s loads the menu.
        var exit = new GameObject("Exit").AddComponent<ExitGameState>();
        exit.sceneName = "Menu";
        Seconds(0.5f);
        Tap(KeyCode.A);
        Assert.Equal("", Scene());
        Seconds(0.6f);
        Tap(KeyCode.A);
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void OptionsScreenIsLeftOnlyWithSpace()
    {
        // On an object tagged OptionsScene, A still does nothing after the first second, and only
        // Space leaves.
        var exit = new GameObject("Exit") { tag = "OptionsScene" }.AddComponent<ExitGameState>();
        exit.sceneName = "Menu";
        Seconds(1.1f);
        Tap(KeyCode.A);
        Assert.Equal("", Scene());
        Tap(KeyCode.Space);
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void CutSceneAdvancesTheLevelAndLoadsTheNextStage()
    {
        var game = Game(2);
        // Advancing from level 2 loads Stage2-1 and sets level 3. A key just after start is
        // refused, and one about a second later is taken.
        new GameObject("CutScene").AddComponent<LoadNextLevel>();
        Host.Run(1);
        Tap(KeyCode.A);
        Assert.Equal("", Scene());
        Seconds(1f);
        Tap(KeyCode.A);
        Assert.Equal("Stage2-1", Scene());
        Assert.Equal(3, game.CurrentLevel());
    }

    [Fact]
    public void NoStageLoadsAfterTheLast()
    {
        // At level 5 there is no next stage: a key after the wait loads nothing and the level
        // stays 5.
        var game = Game(5);
        new GameObject("CutScene").AddComponent<LoadNextLevel>();
        Seconds(1.1f);
        Tap(KeyCode.A);
        Assert.Equal("", Scene());
        Assert.Equal(5, game.CurrentLevel());
    }

    [Fact]
    public void RetryReloadsTheStageJustPlayed()
    {
        var game = Game(2);
        // Retrying at level 2 reloads Stage1-2 and keeps level 2. Together with the cut scene
        // test, this ties level 2 to Stage1-2 and level 3 to Stage2-1.
        new GameObject("Retry").AddComponent<RetryCurrentStage>();
        Seconds(1.1f);
        Tap(KeyCode.A);
        Assert.Equal("Stage1-2", Scene());
        Assert.Equal(2, game.CurrentLevel());
    }

    [Fact]
    public void NewGameResetsTheLevelAndPowers()
    {
        var game = Game(3);
        game.hiddenPower.glideObtained = game.hiddenPower.boostObtained = game.hiddenPower.beamObtained = game.hiddenPower.cloneObtained = true;
        // ResetProgress acts on its first frame, setting the level to 0 and clearing all four
        // powers in the shared asset.
        new GameObject("Reset").AddComponent<ResetProgress>().hiddenPower = game.hiddenPower;
        Host.Run(1);
        Assert.Equal(0, game.CurrentLevel());
        Assert.False(game.hiddenPower.glideObtained || game.hiddenPower.boostObtained || game.hiddenPower.beamObtained || game.hiddenPower.cloneObtained);
    }

    [Fact]
    public void GameStateHidesTheCursorKeepsTheLevelAndResetsOnQuit()
    {
        var game = Game(3);
        game.globalEnergy.currentEnergy = 40;
        game.hiddenPower.beamObtained = true;
        // After one frame the cursor is hidden. NextLevel on this controller also shows through
        // GameController.instance, which reports level 4.
        Host.Run(1);
        Assert.False(Cursor.visible);
        game.NextLevel();
        Assert.Equal(4, GameController.instance.CurrentLevel());

        // Quitting restores the start values: energy 1, beam lost, level 0.
        Application.Quit();
        Assert.Equal(1f, game.globalEnergy.currentEnergy);
        Assert.False(game.hiddenPower.beamObtained);
        Assert.Equal(0, game.CurrentLevel());

        // A GameController on an OptionsScene-tagged object shows the cursor again.
        new GameObject("Options") { tag = "OptionsScene" }.AddComponent<GameController>();
        Host.Run(1);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void ResultPageSwapsToTheSergeantOnceShown()
    {
        var page = new GameObject("Result").AddComponent<ResultPage>();
        Stage.Wire(page);
        // The sergeant starts hidden so that the swap can be seen.
        page.sgtMjr.SetActive(false);
        // A tap at 1 s is ignored. One at 1.6 s shows the sergeant, box and skip prompt, and hides
        // the level-cleared text and both digits.
        Seconds(1f);
        Tap(KeyCode.A);
        Assert.False(page.sgtMjr.activeSelf);
        Seconds(0.6f);
        Tap(KeyCode.A);
        Assert.True(page.sgtMjr.activeSelf && page.box.activeSelf && page.skipPrompt.activeSelf);
        Assert.False(page.levelCleared.activeSelf || page.firstDigit.activeSelf || page.secondDigit.activeSelf);
    }

    /// <summary>
    /// Builds a tally with ten inactive children named 0 to 9; the child whose index equals the
    /// digit is expected to show. firstDigit chooses tens over ones, and Stars is the prefab the
    /// tally copies at starPos.
    /// </summary>
    static DigitTally Digits(EnemyDefeatedTracker tracker, bool firstDigit)
    {
        var tally = new GameObject("Digits");
        for (int i = 0; i < 10; i++)
        {
            new GameObject(i.ToString()).transform.SetParent(tally.transform);
            tally.transform.GetChild(i).gameObject.SetActive(false);
        }
        var digits = tally.AddComponent<DigitTally>();
        digits.enemyTracker = tracker;
        digits.firstDigit = firstDigit;
        digits.rewardingStars = Stage.Prefab("Stars");
        digits.starPos = tally.transform;
        return digits;
    }

    [Fact]
    public void TallyShowsTheEnemiesLeftThenBoos()
    {
        var stage = new Stage();
        // With 23 enemies and 5 defeated, 18 are left: the tens tally shows child 1, and the ones
        // tally shows child 8 but not child 1.
        stage.enemies.totalEnemies = 23;
        stage.enemies.nEnemiesDefeated = 5;
        // One frame before the tallies exist lets the counts reach enemyTracker, and the digits
        // need one more frame.
        Host.Run(1);
        var tens = Digits(stage.enemies.enemyTracker, true);
        var ones = Digits(stage.enemies.enemyTracker, false);
        Host.Run(1);
        Assert.True(tens.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(ones.transform.GetChild(8).gameObject.activeSelf);
        Assert.False(ones.transform.GetChild(1).gameObject.activeSelf);

        // The score bang plays by 0.3 s. By 1.6 s the boo plays and the cheer does not, since
        // enemies remain.
        Seconds(0.3f);
        Assert.True(stage.audio.scoreBangSound.isPlaying);
        Seconds(1.3f);
        Assert.True(stage.audio.levelBooSound.isPlaying);
        Assert.False(stage.audio.levelCheerSound.isPlaying);
    }

    [Fact]
    public void TallyCheersWithStarsWhenAllWereDefeated()
    {
        var stage = new Stage();
        // With the total left as Stage sets it, one defeat counts as all: by 1.7 s the cheer plays
        // and a copy of Stars exists.
        stage.enemies.nEnemiesDefeated = 1;
        Host.Run(1);
        Digits(stage.enemies.enemyTracker, false);
        Seconds(1.7f);
        Assert.True(stage.audio.levelCheerSound.isPlaying);
        Assert.NotNull(GameObject.Find("Stars(Clone)"));
    }

    [Fact]
    public void HiddenItemReportShowsWhetherTheGlideWasFound()
    {
        // Each pass builds a new report with hidden Found and Missed children, then checks that
        // after a frame only the one matching glideObtained shows.
        foreach (bool found in new[] { true, false })
        {
            var report = new GameObject("Report");
            new GameObject("Found").transform.SetParent(report.transform);
            new GameObject("Missed").transform.SetParent(report.transform);
            report.transform.GetChild(0).gameObject.SetActive(false);
            report.transform.GetChild(1).gameObject.SetActive(false);
            var check = report.AddComponent<CheckHiddenItemFound>();
            check.hiddenAbility = ScriptableObject.CreateInstance<HiddenPowerUps>();
            check.hiddenAbility.glideObtained = found;
            Host.Run(1);
            Assert.Equal(found, report.transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(!found, report.transform.GetChild(1).gameObject.activeSelf);
        }
    }

    [Fact]
    public void PauseMenuFreezesTimeAndItsButtonsWork()
    {
        var stage = new Stage();
        // Level 2 makes LeaveGame's reset to 0 visible.
        stage.game.level.currentLevel = 2;
        var buttons = new GameObject("Buttons").AddComponent<UIButtonsManager>();
        buttons.transform.SetParent(stage.ui.pauseScreen.transform);
        buttons.controls = new GameObject("Controls");
        Host.Run(1);

        // Escape pauses, setting timeScale to 0 and showing the pause screen; P resumes.
        Tap(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(stage.ui.pauseScreen.activeSelf);
        Tap(KeyCode.P);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(stage.ui.pauseScreen.activeSelf);

        // P also pauses. With the controls page open, Escape leaves the pause screen up.
        // LeaveControl hides the page, and DeactivateSelf closes the pause and restores timeScale
        // 1.
        Tap(KeyCode.P);
        buttons.OnControls();
        Tap(KeyCode.Escape);
        Assert.True(stage.ui.pauseScreen.activeSelf);
        buttons.LeaveControl();
        Assert.False(buttons.controls.activeSelf);
        buttons.DeactivateSelf();
        Assert.False(stage.ui.pauseScreen.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Loading a scene from the pause menu restores timeScale 1, so the loaded scene does not
        // start frozen. LeaveGame resets the level to 0.
        Tap(KeyCode.Escape);
        buttons.LoadScene("Menu");
        Assert.Equal("Menu", Scene());
        Assert.Equal(1f, Time.timeScale);
        buttons.LeaveGame();
        Assert.Equal(0, stage.game.CurrentLevel());
    }
}
