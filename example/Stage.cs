using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds one stage as its scene would hold it, wired as the inspector would wire it. Art and
/// sounds are blank placeholders. The scripts wake together once everything is wired.
/// </summary>
public class Stage
{
    public readonly GameController game;
    public readonly AudioManager audio;
    public readonly EnemyQtyTracker enemies;
    public readonly UIPowerTracker powers;
    public readonly GameObject player;
    public readonly GameplayUI ui;
    public readonly GameObject hud;
    public readonly CameraController cameraController;
    public readonly RatController rat;
    public readonly GameObject energy;
    readonly List<GameObject> parts = new List<GameObject>();

    public Stage(string sceneName = "Stage1-1")
    {
        // Must come before any object is made, because a GameObject records the active scene in
        // its field initializer.
        SceneManager.LoadScene(sceneName);

        game = Part("GameController", "Untagged", typeof(GameController)).GetComponent<GameController>();
        // Fresh asset instances mean the level, energy and found powers start at their defaults,
        // with level 0 being a new game.
        game.level = ScriptableObject.CreateInstance<LevelManager>();
        game.globalEnergy = ScriptableObject.CreateInstance<EnergyManager>();
        game.hiddenPower = ScriptableObject.CreateInstance<HiddenPowerUps>();

        audio = Part("AudioManager", "Untagged", typeof(AudioManager)).GetComponent<AudioManager>();
        enemies = Part("EnemyQtyTracker", "Untagged", typeof(EnemyQtyTracker)).GetComponent<EnemyQtyTracker>();
        enemies.enemyTracker = ScriptableObject.CreateInstance<EnemyDefeatedTracker>();
        // This is one, for the single rat below, so EnemyQtyTracker sets defeatedAll as soon as
        // one defeat is counted.
        enemies.totalEnemies = 1;
        powers = Part("UIPowerTracker", "Untagged", typeof(UIPowerTracker)).GetComponent<UIPowerTracker>();

        player = Part("MegaBin", "Player", typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D), typeof(Rigidbody2D),
            typeof(MegaBinController), typeof(MegaBinHealthManager), typeof(MegaBinEnergyManager), typeof(MegaBinCollisionManager), typeof(GameplayUI));
        // Shares GameController's energy asset, so the player's currentEnergy reads and writes the
        // same value.
        player.GetComponent<MegaBinEnergyManager>().globalEnergy = game.globalEnergy;
        var collisions = player.GetComponent<MegaBinCollisionManager>();
        // Prefabs are active at once and stay out of parts, and the rat reuses these same heart
        // and effect objects.
        collisions.Heart = Prefab("Heart", "Heart");
        collisions.enemyDeadEffect = Prefab("EnemyDeadEffect");
        collisions.superThrashFeedback = Prefab("SuperThrashFeedback");
        ui = player.GetComponent<GameplayUI>();
        ui.fadeLength = 1f;
        // Runs while the parts are still inactive; the sources it adds are not scripts, so nothing
        // wakes early.
        Wire(ui);
        Wire(powers);
        Wire(audio);

        hud = Part("HUD", "Untagged", typeof(UIBarManager));
        foreach (var bar in new[] { "HPBar", "EnergyBar" })
        {
            new GameObject(bar, typeof(RectTransform), typeof(Slider));
        }
        foreach (var image in new[] { "HPHandle", "EnergyHandle", "HPFill", "EnergyFill" })
        {
            new GameObject(image, typeof(RectTransform), typeof(Image));
        }

        cameraController = Part("Main Camera", "MainCamera", typeof(CameraController)).GetComponent<CameraController>();
        cameraController.transform.position = new Vector3(0, 1, -10);
        cameraController.player = player;
        cameraController.leftLimit = -5;
        cameraController.rightLimit = 30;
        cameraController.bottomLimit = 0;
        cameraController.topLimit = 10;
        cameraController.lookDownRange = -2;

        rat = Part("Rat", "RatEnemy", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D),
            typeof(RatController)).GetComponent<RatController>();
        // At x 4 the rat lies between its limits of 2 and 6, and it starts facing right.
        rat.transform.position = new Vector3(4, 0, 0);
        rat.initialDirection = Vector2.right;
        rat.leftLimit = 2;
        rat.rightLimit = 6;
        rat.Heart = collisions.Heart;
        rat.deathVisualFeedback = collisions.enemyDeadEffect;

        // Holds only a collider and the Energy tag; Program hands this collider to the player as a
        // trigger contact.
        energy = Part("Trash", "Energy", typeof(BoxCollider2D));
        energy.transform.position = new Vector3(1, 0, 0);

        foreach (var part in parts)
        {
            part.SetActive(true);
        }
    }

    /// <summary>
    /// A scene object, held inactive until the stage is wired, so that its scripts wake wired.
    /// </summary>
    public GameObject Part(string name, string tag, params Type[] components)
    {
        var part = new GameObject(name) { tag = tag };
        // Made inactive before any script is added, so AddComponent calls no Awake until the
        // constructor's last loop activates the object.
        part.SetActive(false);
        foreach (var component in components)
        {
            part.AddComponent(component);
        }
        parts.Add(part);
        return part;
    }

    public static GameObject Prefab(string name, string tag = "Untagged")
    {
        return new GameObject(name) { tag = tag };
    }

    /// <summary>
    /// Fills a script's public object, sound and sprite fields with blank placeholders.
    /// </summary>
    public static void Wire(MonoBehaviour script)
    {
        // GetFields with no flags returns only public fields, each is matched by exact type, and
        // fields of other types keep their values.
        foreach (var field in script.GetType().GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                // Each such field gets its own new UI object, named after the field and active at
                // once.
                field.SetValue(script, new GameObject(field.Name, typeof(RectTransform), typeof(Image)));
            }
            else if (field.FieldType == typeof(AudioSource))
            {
                // Each AudioSource field gets its own source on the script's object, so no two
                // fields share one.
                field.SetValue(script, script.gameObject.AddComponent<AudioSource>());
            }
            else if (field.FieldType == typeof(Sprite))
            {
                field.SetValue(script, new Sprite { name = field.Name });
            }
        }
    }
}
