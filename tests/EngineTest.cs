using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine and does the host's part: objects, frames, keys, contacts.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Host.Reset();
    }

    protected static void Tap(KeyCode key)
    {
        // The key is held for one frame, then released for one, so code reading presses and code
        // reading releases each see it.
        Host.Press(key);
        Host.Run(1);
        Host.Release(key);
        Host.Run(1);
    }

    protected static void Seconds(float seconds)
    {
        // Counts 60 frames a second, so 0.5 seconds runs 30 frames.
        Host.Run((int)Math.Round(seconds * 60));
    }

    /// <summary>
    /// An object with a collider, for contacts.
    /// </summary>
    protected static GameObject Thing(string tag, params Type[] components)
    {
        var thing = new GameObject(tag, components) { tag = tag };
        thing.AddComponent<BoxCollider2D>();
        return thing;
    }

    protected static void Trigger(GameObject receiver, string message, GameObject other)
    {
        // Sends the other object's collider, so it needs one, as Thing adds.
        receiver.SendMessage(message, other.GetComponent<Collider2D>());
    }

    protected static GameController Game(int level)
    {
        var game = new GameObject("GameController").AddComponent<GameController>();
        game.level = ScriptableObject.CreateInstance<LevelManager>();
        game.level.currentLevel = level;
        game.globalEnergy = ScriptableObject.CreateInstance<EnergyManager>();
        game.hiddenPower = ScriptableObject.CreateInstance<HiddenPowerUps>();
        return game;
    }
}
