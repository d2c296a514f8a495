// Does the engine's part for one stage: builds it as its scene would, runs frames through the
// UnityEngine stand-in, and sends the keys, contacts and visibility that Unity would send.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Static so that Step can reach the stage's audio manager and rat after each action.
    /// </summary>
    static Stage stage;

    public static void Main()
    {
        stage = new Stage();
        // Sixty frames of 1/60 second make one second of game time, and the scripts' Start methods
        // run on the first of them.
        Step("The stage runs for a second", () => Host.Run(60));
        Step("The rat comes into view and walks", () =>
        {
            // Nothing renders, so visibility has to be sent by hand.
            stage.rat.gameObject.SendMessage("OnBecameVisible");
            Host.Run(60);
        });
        Step("The player eats the energy piece", () =>
        {
            // Handed to each player script that has OnTriggerStay2D, as a physics contact would
            // be.
            stage.player.SendMessage("OnTriggerStay2D", stage.energy.GetComponent<Collider2D>());
            Host.Run(1);
        });
        Step("The rat hits the player", () =>
        {
            stage.player.SendMessage("OnTriggerStay2D", stage.rat.GetComponent<Collider2D>());
            Host.Run(1);
        });
        Step("Escape pauses the game", () =>
        {
            // The down and up marks last one frame each, so the release is seen only in the second
            // Run.
            Host.Press(KeyCode.Escape);
            Host.Run(1);
            Host.Release(KeyCode.Escape);
            Host.Run(1);
        });
    }

    static void Step(string what, Action action)
    {
        action();
        // Collects every public AudioSource field of the audio manager that is playing after the
        // action.
        var sounds = typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioSource))
            .Select(f => (f.Name, source: (AudioSource)f.GetValue(stage.audio))).Where(s => s.source.isPlaying).ToList();
        Console.WriteLine(what);
        Console.WriteLine($"  HP {MegaBinHealthManager.instance.currentHP:0.##}, energy {MegaBinEnergyManager.instance.currentEnergy}, " +
            $"defeats {EnemyQtyTracker.instance.nEnemiesDefeated}, rat at x {stage.rat.transform.position.x:0.##}, " +
            $"paused {Time.timeScale == 0}, sounds played: {string.Join(", ", sounds.Select(s => s.Name))}");
        // Stopping them means the next step lists only the sounds it started.
        sounds.ForEach(s => s.source.Stop());
    }
}
