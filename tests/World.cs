/*
 * Each test starts in a fresh world, as a fresh run of the game would: the engine stand-in reset,
 * the game's statics back to their first values (empty lists, defaults elsewhere), PlayerPrefs of
 * its own, Random seeded, and the start's assets and scenes registered. Tests run one at a time,
 * as the engine is one world.
 */
using System;
using System.IO;
using System.Reflection;
using DigitalRuby.SoundManagerNamespace;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World : IDisposable
{
    /// <summary>Exceptions that the scripts threw; Unity logs them and goes on, a test fails on them.</summary>
    protected readonly System.Collections.Generic.List<string> exceptions = new System.Collections.Generic.List<string>();
    /// <summary>Errors that the scripts logged.</summary>
    protected readonly System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();

    protected World()
    {
        Engine.Reset();
        Application.logMessageReceived += OnLog;
        foreach (Type type in typeof(GameController).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsLiteral || f.IsInitOnly) continue;
                bool fresh = f.FieldType.IsValueType || (typeof(System.Collections.IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsArray);
                f.SetValue(null, fresh ? Activator.CreateInstance(f.FieldType) : null);
            }
        }
        SoundManager.MusicVolume = SoundManager.SoundVolume = 1;
        PlayerPrefs.folder = Path.Combine(Path.GetTempPath(), "UnityShootingTests");
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Scenes.Register();
    }

    void OnLog(string message, string stack, LogType type)
    {
        if (type == LogType.Exception) exceptions.Add(message + "\n" + stack);
        if (type == LogType.Error) errors.Add(message);
    }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
    }

    /// <summary>Loads the level scene with the level to play, as the level list's play button does.</summary>
    protected static void PlayLevel(GameLevel level)
    {
        GameController.gameLevelPrefab = level;
        Engine.LoadScene(level.loadSceneName);
        Engine.Frames(2);
    }

    protected static GameLevel Level1 { get { return Scenes.Level1; } }

    /// <summary>A one-level manager of its own, so that the level's saved data starts empty.</summary>
    protected static GameLevel NewLevel(params object[] pairs)
    {
        GameLevel level = Scenes.Level("Custom", "m_bulletLimit", 3, "starScores", new[] { 10, 20, 28 }, "m_isUnlock", true);
        Scenes.Data(level, pairs);
        Scenes.LevelManager("Custom" + Engine.frameCount, new[] { level });
        return level;
    }

    protected static void PressAndAim(Vector3 drag) { Assert.True(Program.PressAndAim(drag)); }

    protected static void ReleaseAndLand() { Assert.True(Program.ReleaseAndLand()); }

    protected static string[] Played(AudioSource source)
    {
        return source.played.ConvertAll(c => c.name).ToArray();
    }

    protected static AudioSource GameAudio { get { return Cyvotor_AudioManager.inter.GetComponent<AudioSource>(); } }

    protected static ShootingPlayerController Player { get { return ShootingPlayerController.instance; } }
    protected static GameController Game { get { return GameController.instance; } }

    protected static void Click(Button button) { button.onClick.Invoke(); }

    /// <summary>The level scene's display of the given game value.</summary>
    protected static Text Info(UI_ShowGameInfo.InfoType type)
    {
        return System.Array.Find(UnityEngine.Object.FindObjectsOfType<UI_ShowGameInfo>(true), i => i.infoType == type).text;
    }
}
