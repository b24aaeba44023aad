/*
 * The start. Does the host's part and no more: loads the first scene, runs the player loop and
 * feeds the player's input; the game's own classes do the rest. Each argument is one shot,
 * "dx,dy": press, drag by dx,dy pixels while the player aims, hold until the aim is ready, release.
 * It prints what the game's UI shows.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Engine.Reset();
        PlayerPrefs.folder = Path.Combine(AppContext.BaseDirectory, "NewPlayer");
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Scenes.Register();

        Engine.LoadScene(Scenes.MainMenu);
        Engine.Frames(2);
        Scenes.startButton.onClick.Invoke();
        Engine.RunUntil(() => Engine.activeScene == "Level");
        Engine.Frames(2);
        Console.WriteLine("Level list: " + UI_GameLevelListUI.instance.levelName.text);
        UI_GameLevelListUI.instance.playButton.onClick.Invoke();
        Engine.RunUntil(() => Engine.activeScene == "Scene01");

        foreach (string arg in args)
        {
            string[] parts = arg.Split(',');
            Vector3 drag = new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), 0);
            if (!Shoot(drag)) break;
            Console.WriteLine("Shot " + arg + ": " + Scenes.gameUI.hitScoreText.text + "  " + Scenes.gameUI.scoreText.text);
        }

        Engine.RunUntil(() => Scenes.completeUI.gameObject.activeSelf || Scenes.loseUI.gameObject.activeSelf, 600);
        Engine.Frames(2);
        if (Scenes.completeUI.gameObject.activeSelf)
        {
            Console.WriteLine("Level complete: " + Scenes.completeUI.scoreText.text + ", star level " + Scenes.completeUI.starLevelImage.sprite.name);
            Console.WriteLine("Reward coins " + Scenes.rewardCoinText.text + ", exp " + Scenes.rewardExpText.text + "; gold " + PlayerDataManager.inter.gold);
            Scenes.completeUI.mainButton.onClick.Invoke();
        }
        else if (!Scenes.loseUI.gameObject.activeSelf)
        {
            Console.WriteLine("The level goes on: " + (GameController.instance.gameLevel.bulletLimit - GameController.instance.gamingData.fireCount) + " bullets left");
            return;
        }
        else
        {
            Console.WriteLine("Level lost: " + GameController.instance.gamingData.gameScore + "/" + GameController.instance.gameLevel.GetStarScore(1) + " needed for one star");
            Scenes.loseUI.mainButton.onClick.Invoke();
        }
        GameLevel next = GameController.instance.gameLevel.GetNextLevel();
        next.LoadData();
        Console.WriteLine("Second level unlocked: " + next.isUnlock);

        Engine.RunUntil(() => Engine.activeScene == "Level");
        Engine.Frames(2);
        UI_GameLevel_LevelIcon second = UI_GameLevelListUI.instance.GetComponentsInChildren<UI_GameLevel_LevelIcon>()[1];
        Console.WriteLine("Back in the level list: " + UI_GameLevelListUI.instance.levelName.text + ", second level " + (second.unlockUI.activeSelf ? "unlocked" : "locked"));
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
