/*
 * The start. Does the host's part and no more: loads the first scene, runs the player loop and
 * feeds the player's input from the arguments, in order; the game's own classes do the rest.
 * Each argument is one step:
 *   Name, Name#2   taps the first (second) clickable button of that name
 *   dx,dy          one shot: press, drag by dx,dy pixels while the player aims, hold until the aim
 *                  is ready, release
 *   wait:N         lets N seconds of frames run
 *   Space          taps that key for one frame
 * After each step it runs frames until no scene load is pending and prints what the game's UI
 * shows: the scene when it changed, each text and image sprite that newly shows or changed, and
 * the buttons that can be clicked. The player's progress is kept in saveFolder between runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>Where PlayerPrefs keeps the player's progress; deleting it starts a new player.</summary>
    public static readonly string saveFolder = Path.Combine(AppContext.BaseDirectory, "SavedGame");

    public static void Main(string[] args)
    {
        Engine.Reset();
        PlayerPrefs.folder = saveFolder;
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        Engine.LoadScene(Scenes.MainMenu);
        Play(args, Console.Out);
    }

    /// <summary>Plays the steps in the loaded world and writes what the UI shows after each.</summary>
    public static void Play(string[] steps, TextWriter output)
    {
        Dictionary<Component, string> shown = new Dictionary<Component, string>();
        string scene = null;
        for (int i = -1; i < steps.Length; i++)
        {
            if (i >= 0)
            {
                output.WriteLine("> " + steps[i]);
                Step(steps[i], output);
            }
            Engine.Frames(2);
            Engine.RunUntil(() => !Engine.sceneLoadPending && Engine.activeScene != "Load", 1200);
            Engine.Frames(2);
            if (scene != Engine.activeScene)
            {
                scene = Engine.activeScene;
                output.WriteLine("Scene: " + scene);
            }
            shown = Show(shown, output);
            output.WriteLine("Buttons: " + string.Join(", ", Clickable().Keys));
        }
    }

    static void Step(string step, TextWriter output)
    {
        string[] parts = step.Split(',');
        float x, y, seconds;
        Button button;
        KeyCode key;
        if (step.StartsWith("wait:") && float.TryParse(step.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            Engine.Frames(Mathf.RoundToInt(seconds / Engine.frameTime));
        else if (parts.Length == 2 && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
        {
            if (ShootingPlayerController.instance == null || !Shoot(new Vector3(x, y, 0)))
                output.WriteLine("No shot: the level does not take one now");
        }
        else if (Clickable().TryGetValue(step, out button))
            button.onClick.Invoke();
        else if (step.Length > 0 && char.IsLetter(step[0]) && Enum.TryParse(step, out key))
        {
            Input.PressKey(key);
            Engine.Frame();
        }
        else
            output.WriteLine("Skipped: " + step + " is no button, shot, wait or key here");
    }

    /// <summary>The buttons that a tap reaches now, by name ("(Clone)" left off), the second of a name as Name#2.</summary>
    static Dictionary<string, Button> Clickable()
    {
        Dictionary<string, Button> buttons = new Dictionary<string, Button>();
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            if (!button.isActiveAndEnabled) continue;
            string name = button.name.Replace("(Clone)", ""), unique = name;
            for (int n = 2; buttons.ContainsKey(unique); n++)
                unique = name + "#" + n;
            buttons[unique] = button;
        }
        return buttons;
    }

    /// <summary>Writes each text and image sprite on an active object that is new or changed since the last step.</summary>
    static Dictionary<Component, string> Show(Dictionary<Component, string> before, TextWriter output)
    {
        Dictionary<Component, string> now = new Dictionary<Component, string>();
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            if (text.text != "") now[text] = text.text;
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
            if (image.sprite != null) now[image] = "[" + image.sprite.name + "]";
        foreach (KeyValuePair<Component, string> pair in now)
        {
            string was;
            if (!before.TryGetValue(pair.Key, out was) || was != pair.Value)
                output.WriteLine("  " + PathOf(pair.Key.transform) + ": " + pair.Value);
        }
        return now;
    }

    static string PathOf(Transform t)
    {
        string path = t.name;
        for (t = t.parent; t != null && t.parent != null; t = t.parent)
            path = t.name + "/" + path;
        return path.Replace("(Clone)", "");
    }

    /// <summary>One shot as the player gives it; false when the level no longer takes one.</summary>
    public static bool Shoot(Vector3 drag)
    {
        ShootingPlayerController player = ShootingPlayerController.instance;
        if (!Engine.RunUntil(() => player.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Wait && player.enabled
            && GameController.instance.gameStatus == GameController.GameStatus.Gaming, 1200))
            return false;
        return PressAndAim(drag) && ReleaseAndLand();
    }

    public static Vector3 centre { get { return new Vector3(Screen.width / 2, Screen.height / 2, 0); } }

    /// <summary>Presses, drags by the given pixels and holds until the aim is ready.</summary>
    public static bool PressAndAim(Vector3 drag)
    {
        Input.MoveMouse(centre);
        Input.Press();
        Engine.Frame();
        Input.MoveMouse(centre + drag);
        return Engine.RunUntil(() => ShootingPlayerController.instance.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Aim, 600);
    }

    /// <summary>Releases and runs until the player waits for the next bullet, or no longer plays.</summary>
    public static bool ReleaseAndLand()
    {
        ShootingPlayerController player = ShootingPlayerController.instance;
        Input.Release();
        Engine.Frame();
        return Engine.RunUntil(() => player.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Wait || !player.enabled);
    }
}
