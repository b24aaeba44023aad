/*
 * Each test starts in a fresh world, as a fresh run of the game would: the engine stand-in reset,
 * the game's statics back to their first values, PlayerPrefs of its own, Random seeded, and the
 * start's assets and scenes registered. Tests run one at a time, as the engine is one world.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World
{
    protected World()
    {
        Engine.Reset();
        foreach (Type type in typeof(GameController).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
            type.TypeInitializer?.Invoke(null, null);
        }
        PlayerPrefs.folder = Path.Combine(Path.GetTempPath(), "UnityShootingTests");
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Scenes.Register();
    }

    /// <summary>Loads the level scene with the level to play, as the level list's play button does.</summary>
    protected static void PlayLevel(GameLevel level)
    {
        GameController.gameLevelPrefab = level;
        Engine.LoadScene(level.loadSceneName);
        Engine.Frames(2);
    }

    protected static ShootingPlayerController Player { get { return ShootingPlayerController.instance; } }
    protected static GameController Game { get { return GameController.instance; } }

    protected static void Click(Button button) { button.onClick.Invoke(); }
}
