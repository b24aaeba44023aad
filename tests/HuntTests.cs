/*
 * Exercises the hunt screen and kill levels: how groups and levels are listed, what a play needs
 * from its scene, how characters spawn, wander, take alarm and run out, and how organ hits count
 * toward stars. KillLevel builds a one-level manager from Scenes helpers, and PlayLevel from World
 * loads it. Characters() also finds inactive objects, so it counts everything the level has
 * spawned.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Status = ShootingCharacters.CharactersStatus;

public class HuntScreenTests : HubWorld
{
    [Fact]
    public void ShowListsGroupsAndTheLevelsOfTheLastUnlockedOnesGroup()
    {
        // The star is set before the hub opens so the hunt list shows it.
        GameLevel first = Scenes.huntLevels.GetGroup(0).GetLevel(0);
        first.SetStar(2);
        OpenHub();
        Scenes.tabs.ShowUI(UI_ButtonTab.UIType.Hunt);
        // Two groups are listed, and the level rows come from group 0, the group that holds the
        // last unlocked level.
        Assert.Equal(2, Scenes.hunt.groupRoot.GetComponentsInChildren<UI_Hunt_GroupUI>().Length);
        UI_Hunt_LevelUI[] levels = Scenes.hunt.levelRoot.GetComponentsInChildren<UI_Hunt_LevelUI>();
        Assert.Equal(new[] { "Level:1", "Level:2" }, levels.Select(l => l.levelText.text).ToArray());
        // Level 1's two stars show as "2Stars", while locked level 2 shows its lock and the grey
        // material.
        Assert.Equal("2Stars", levels[0].starImage.sprite.name);
        Assert.True(levels[1].lockUI.activeSelf);
        Assert.Equal("Cyvotor_ButtonGrayMaterial", levels[1].starImage.material.name);
        // After the level rows comes one more child named "ComingSoon".
        Assert.Equal("ComingSoon", Scenes.hunt.levelRoot.GetChild(Scenes.hunt.levelRoot.childCount - 1).name);
        // The selected level 1 shows its unlock panel, the goal "Head Kill" and star thresholds 1,
        // 2 and 3.
        Assert.True(Scenes.hunt.unlockUI.activeSelf);
        Assert.Equal("Head Kill", Scenes.hunt.killText.text);
        Assert.Equal(new[] { "1", "2", "3" }, Scenes.hunt.starTexts.Select(t => t.text).ToArray());
        Assert.Equal("Level:1", Scenes.hunt.levelText.text);

        // Selecting locked level 2 shows the lock panel with a message naming the camp to clear,
        // and its goal reads "Kill".
        Click(levels[1].GetComponent<GUI_Button>());
        Assert.True(Scenes.hunt.lockUI.activeSelf);
        Assert.Equal("Need to unlock the 1th training camp", Scenes.hunt.lockText.text);
        Assert.Equal("Kill", Scenes.hunt.killText.text);

        // Group 1 reuses the same rows: it has one level, Level:3, and hides row 1.
        Click(Scenes.hunt.groupRoot.GetComponentsInChildren<GUI_Button>()[1]);
        Assert.False(levels[1].gameObject.activeSelf);
        Assert.Equal("Level:3", levels[0].levelText.text);
        Click(levels[0].GetComponent<GUI_Button>());
        // A locked level in group 1 shows a different message, "Not yet unlocked".
        Assert.Equal("Not yet unlocked", Scenes.hunt.lockText.text);

        // Once level 2 is unlocked, reopening group 0 shows its star image tinted black at 0.4
        // alpha with the "1Star" sprite.
        first.UnlockNextLevel();
        Click(Scenes.hunt.groupRoot.GetComponentsInChildren<GUI_Button>()[0]);
        Assert.Equal(new Color(0, 0, 0, 0.4f), levels[1].starImage.color);
        Assert.Equal("1Star", levels[1].starImage.sprite.name);
        Click(levels[0].GetComponent<GUI_Button>());
        // Hunt play goes through the "Load" scene with the chosen level kept as gameLevelPrefab;
        // this level names Scene02.
        Click(Scenes.hunt.playButton);
        Engine.Frame();
        Assert.Equal("Load", Engine.activeScene);
        Assert.Same(first, GameController.gameLevelPrefab);
        Assert.Equal("Scene02", first.loadSceneName);
    }
}

/// <summary>
/// Plays levels directly, without the hub.
/// </summary>
public class KillLevelTests : World
{
    /// <summary>
    /// The true argument includes inactive objects, so an empty result means nothing was spawned at
    /// all.
    /// </summary>
    static ShootingCharacters[] Characters() { return Object.FindObjectsOfType<ShootingCharacters>(true); }

    /// <summary>A kill level of its own on the deer: its star kills, its fixed organ when given, and the spawns.</summary>
    static GameLevel KillLevel(int[] starScores, ShootingOrganTargetType? organ, params object[] spawns)
    {
        // The name/value pairs set the level unlocked, give its star scores and its spawns; spawns
        // alternate a prefab and a count.
        GameLevel level = Scenes.KillLevel("Kill", Scenes.deer, organ, "m_isUnlock", true, "starScores", starScores, "m_spawnDatas", Scenes.Spawns(spawns));
        // The level sits alone in its own manager, "KillLevels".
        Scenes.LevelManager("KillLevels", new[] { level });
        return level;
    }

    [Theory]
    [InlineData(false, true, "No NavMesh!Unable to play!")]
    [InlineData(true, false, "No ShootingCharactersArea!Unable to play!")]
    public void AKillLevelNeedsAWalkableAreaAndCharacterAreas(bool walkable, bool areas, string error)
    {
        // The walkable ground of a hunt played before goes with its scene.
        if (!walkable) PlayLevel(Scenes.huntLevels.GetGroup(0).GetLevel(0));
        // Each case builds Scene02 lacking exactly one of the walkable mesh or the character
        // areas.
        Engine.RegisterScene("Scene02", () =>
        {
            Scenes.LevelScene();
            if (walkable) Scenes.Walkable();
            if (areas) Scenes.CharacterAreas();
        });
        PlayLevel(KillLevel(new[] { 1, 2, 3 }, null, Scenes.deer, 2));
        // The missing part gives exactly one error, the controller is deactivated and no character
        // is spawned.
        Assert.Equal(new[] { error }, errors);
        Assert.False(GameController.instance.gameObject.activeSelf);
        Assert.Empty(Characters());
    }

    [Fact]
    public void CharactersSpawnInLiveAreasFacingARandomWayAndRegistered()
    {
        PlayLevel(KillLevel(new[] { 1, 2, 3 }, null, Scenes.deer, 2, Scenes.bird, 1));
        ShootingCharacters[] all = Characters();
        // Characters come out in spawn order; the deer end near x 0 and the bird near x 10 in the
        // scene's areas.
        Assert.Equal(new[] { "Deer", "Deer", "Bird" }, all.Select(c => c.name).ToArray());
        Assert.Equal(0, all[0].transform.position.x, 1);
        Assert.Equal(10, all[2].transform.position.x, 1);
        // The two deer face different ways.
        Assert.NotEqual(all[0].transform.eulerAngles.y, all[1].transform.eulerAngles.y);
        Assert.False(Game.gamingData.enemyRunOut);
        Assert.True(Scenes.gameUI.killUI.activeSelf);
        // At the start nothing has run out, the kill panel is shown and the clear-wind button is
        // hidden.
        Assert.False(Scenes.gameUI.clearWindButton.gameObject.activeSelf);
    }

    [Fact]
    public void IdleCharactersWalkBetweenLivePointsAndPause()
    {
        Engine.RegisterScene("Wide", () =>
        {
            Scenes.LevelScene();
            // A walkable area centred at z 30, 60 across, holding one live terrestrial area at z
            // 25.
            NavMesh.AddWalkableArea(new Vector3(0, 0, 30), new Vector3(60, 0, 60));
            Scenes.Area(ShootingCharactersArea.AreaType.Live, ShootingCharacters.CharactersType.Terrestrial, new Vector3(0, 0, 25), 20);
        });
        GameLevel level = KillLevel(new[] { 1, 2, 3 }, null, Scenes.deer, 1);
        Scenes.Data(level, "m_sceneName", "Wide");
        PlayLevel(level);
        ShootingCharacters deer = Characters()[0];
        Animator animator = deer.GetComponent<Animator>();
        Vector3 start = deer.transform.position;
        // For 2.9 seconds the deer stands still with Speed 0.
        Engine.Run(2.9f);
        Assert.Equal(start, deer.transform.position);
        Assert.Equal(0, animator.GetFloat("Speed"));
        // Within 18 × 60 frames it starts walking with Speed 1 and agent speed 1, then stops again
        // elsewhere, still within z 15 to 35.
        Assert.True(Engine.RunUntil(() => animator.GetFloat("Speed") == 1, 18 * 60));
        Assert.Equal(1, deer.GetComponent<NavMeshAgent>().speed);
        Assert.True(Engine.RunUntil(() => animator.GetFloat("Speed") == 0));
        Assert.NotEqual(start, deer.transform.position);
        Assert.InRange(deer.transform.position.z, 15, 35);
    }

    [Fact]
    public void TheFirstShotAlertsAllAndAfterFifteenSecondsTheyRunOut()
    {
        PlayLevel(KillLevel(new[] { 1, 2, 3 }, null, Scenes.deer, 2));
        // A shot at x 300 hits nothing yet alerts every character: status Alert, the Alert flag
        // set, agents stopped and the alert panel shown.
        Program.Shoot(new Vector3(300, 0, 0));
        ShootingCharacters[] all = Characters();
        Assert.All(all, c => Assert.Equal(Status.Alert, c.status));
        Assert.True(all[0].GetComponent<Animator>().GetBool("Alert"));
        Assert.True(all[0].GetComponent<NavMeshAgent>().isStopped);
        Assert.True(Scenes.gameUI.alertUI.activeSelf);

        // The run starts at a Time.time of 16 to 17.5 seconds, which also covers the time spent
        // loading, and running sets Speed to 2.
        Assert.True(Engine.RunUntil(() => all[0].status == Status.Run));
        Assert.InRange(Time.time, 16, 17.5f);
        Assert.Equal(2, all[1].GetComponent<Animator>().GetFloat("Speed"));
        Assert.Equal(GameController.GameStatus.Gaming, Game.gameStatus);
        // The game stays Gaming until every character has run out at z 40, then turns to
        // LevelLose.
        Assert.True(Engine.RunUntil(() => Game.gameStatus != GameController.GameStatus.Gaming));
        Assert.All(all, c => Assert.True(c.isRunOut));
        Assert.Equal(40, all[0].transform.position.z, 1);
        Assert.Equal(GameController.GameStatus.LevelLose, Game.gameStatus);
        Engine.Frame();
        // A frame later the lose screen shows game over rather than the watch-video offer.
        Assert.True(Scenes.loseUI.gameOverUI.activeSelf);
        Assert.False(Scenes.loseUI.watchVideoUI.activeSelf);
    }

    [Fact]
    public void AHitOrganKillsAndCountsOnlyTheGoalCharacterAndOrgan()
    {
        // Star scores 1, 2 and 2 with the head as the fixed organ: one kill earns one star and two
        // kills all three.
        PlayLevel(KillLevel(new[] { 1, 2, 2 }, ShootingOrganTargetType.Head, Scenes.deer, 2, Scenes.bird, 1));
        UnityEngine.UI.Text kills = Info(UI_ShowGameInfo.InfoType.KillInfo);
        ShootingCharacters[] all = Characters();

        // A centred shot hits a deer's head: "Hit Head", Dead set, the Head child hidden and the
        // count at 1 of 2.
        Program.Shoot(Vector3.zero);
        Assert.Equal("Hit Head", Scenes.gameUI.hitScoreText.text);
        ShootingCharacters first = all.First(c => c.status == Status.Dead);
        Assert.True(first.GetComponent<Animator>().GetBool("Dead"));
        Assert.False(first.transform.Find("Head").gameObject.activeSelf);
        Assert.Equal("Head Kill:1/2", kills.text);

        ShootingCharacters bird = all[2];
        // The bird moved into the line of fire dies but does not count, as it is not the level's
        // goal character.
        bird.transform.position = new Vector3(0, 0, 15);
        Program.Shoot(Vector3.zero);
        Assert.Equal(Status.Dead, bird.status);
        Assert.Equal("Head Kill:1/2", kills.text);

        ShootingCharacters second = all.First(c => c.status != Status.Dead);
        // At y 0.7 the shot strikes the second deer's body, which kills it without counting.
        second.transform.position = new Vector3(0, 0.7f, 15);
        Program.Shoot(Vector3.zero);
        Assert.Equal("Hit Body", Scenes.gameUI.hitScoreText.text);
        Assert.Equal(Status.Dead, second.status);
        Assert.Equal("Head Kill:1/2", kills.text);

        // With no one left the level completes on one head kill, which earns one star.
        Assert.True(Engine.RunUntil(() => Game.gameStatus != GameController.GameStatus.Gaming));
        Assert.Equal(GameController.GameStatus.LevelComplete, Game.gameStatus);
        Assert.Equal(1, Game.gamingData.starLevel);
        // After 1.1 seconds the complete screen shows "Kill:1/2" and hides the next button.
        Engine.Run(1.1f);
        Assert.Equal("Kill:1/2", Scenes.completeUI.scoreText.text);
        Assert.False(Scenes.completeUI.nextButton.gameObject.activeSelf);
    }

    [Fact]
    public void HeadShotsOnEachOfTheFirstHuntsDeerCompleteItWithThreeStarsBeforeTheRest()
    {
        PlayLevel(Scenes.huntLevels.GetGroup(0).GetLevel(0));
        // Three centred shots are head kills on the first hunt's deer: the level completes at once
        // with three stars, nothing has run out, and gold reaches 300.
        for (int i = 0; i < 3; i++)
            Program.Shoot(Vector3.zero);
        Assert.Equal(GameController.GameStatus.LevelComplete, Game.gameStatus);
        Assert.False(Game.gamingData.enemyRunOut);
        Assert.Equal(3, Game.gamingData.starLevel);
        Assert.Equal(300, PlayerDataManager.inter.gold);
    }
}
