/*
 * Drives whole levels through the World fixture to check the shooting flow from start to finish.
 * Pressing aims, releasing fires, the bullet flies in slowed time, the hit is shown, and the
 * player goes back to waiting. Each test starts a level with PlayLevel, then feeds it mouse input
 * or Program.Shoot calls and advances simulated time through Engine. It then reads the player's
 * gamingStatus, the game's gamingData, saved player data and UI texts. The tests cover completing,
 * losing, time limits, wind, boosters, pause, the end screens, moving and spawned targets, and HUD
 * info fields, including how rewards change across replays.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Status = ShootingPlayerController.PlayerGamingStatus;

public class TargetLevelTests : World
{
    [Fact]
    public void PressAimsAndReleaseFiresTheBulletAtTheRing()
    {
        PlayLevel(Level1);
        Transform gun = Player.gunController.transform;
        Vector3 gunStart = gun.localPosition;
        UI_RedDotUI redDotUI = Player.GetComponentInChildren<UI_RedDotUI>(true);

        // Aiming at Program.centre puts the shot on the ring's centre, which Level1 scores as 10.
        Input.MoveMouse(Program.centre);
        Input.Press();
        // One frame after the press is enough for the status to reach ToAim, with the breathing
        // sound playing and the load sound sent to GameAudio.
        Engine.Frame();
        Assert.Equal(Status.ToAim, Player.gamingStatus);
        Assert.True(Player.breatheAudio.isPlaying);
        Assert.Contains("LoadBullet", Played(GameAudio));
        // Half a second into ToAim, the gun has already left its resting local position.
        Engine.Run(0.5f);
        Assert.NotEqual(gunStart, gun.localPosition);
        Assert.True(Engine.RunUntil(() => Player.gamingStatus == Status.Aim));
        Assert.Equal(29.5f, Player.mainCamera.fieldOfView, 1);
        // The expected value depends only on the screen's aspect ratio. With the 1080:1920 aspect
        // that the background quad test expects, it is 1920 * 13.5 / 1080 = 24.
        Assert.Equal(Screen.height * 13.5f / Screen.width, Player.gunCamera.fieldOfView, 1);
        // The red dot UI is checked one frame after Aim is reached, once it shows the target name
        // and a fill between 0.9 and 1.
        Engine.Frame();
        Assert.True(redDotUI.ui.activeSelf);
        Assert.Equal("10Point", redDotUI.targetNameText.text);
        Assert.InRange(redDotUI.slider.fillAmount, 0.9f, 1f);

        Input.Release();
        // Two frames after release the bullet is in flight. The camera is back at 45, time runs
        // below a tenth of normal speed, and the red dot is hidden.
        Engine.Frames(2);
        Assert.Equal(Status.BulletFly, Player.gamingStatus);
        Assert.Equal(45, Player.mainCamera.fieldOfView);
        Assert.True(Time.timeScale < 0.1f);
        Assert.False(redDotUI.ui.activeSelf);
        Assert.True(Engine.RunUntil(() => Player.gamingStatus == Status.ShowHitPos));
        Assert.Contains("Hit", Played(GameAudio));
        Assert.Contains("Fire", Played(GameAudio));
        // "X10" is the hit score text for a centre hit on Level1's ring.
        Assert.Equal("X10", Scenes.gameUI.hitScoreText.text);
        Engine.Frame();
        // A frame into ShowHitPos, the main camera has moved off its local origin.
        Assert.NotEqual(Vector3.zero, Player.mainCamera.transform.localPosition);

        Assert.True(Engine.RunUntil(() => Player.gamingStatus == Status.Wait));
        Engine.Frame();
        Assert.Equal("Score:10/28", Scenes.gameUI.scoreText.text);
        // The slider carries the same ratio as the text, 10 / 28 ≈ 0.357, checked to three
        // decimals.
        Assert.Equal(10f / 28, Scenes.gameUI.scoreSlider.value, 3);
        // Back in Wait, the gun is at its starting place and the zoom is undone, and exactly one
        // fire has been counted.
        Assert.Equal(gunStart, gun.localPosition);
        Assert.Equal(45, Player.mainCamera.fieldOfView);
        Assert.Equal(1, Game.gamingData.fireCount);
    }

    [Fact]
    public void PressOnUIDoesNotAimAndReleaseDuringToAimCancels()
    {
        PlayLevel(Level1);
        // While the pointer is over UI, a press leaves the player in Wait.
        EventSystem.pointerOverUI = true;
        Input.Press();
        Engine.Frame();
        Assert.Equal(Status.Wait, Player.gamingStatus);
        Input.Release();
        Engine.Frame();

        EventSystem.pointerOverUI = false;
        Input.Press();
        Engine.Frame();
        Assert.Equal(Status.ToAim, Player.gamingStatus);
        // Releasing before Aim is reached falls back to Wait, and two more seconds pass without
        // any shot being fired.
        Input.Release();
        Engine.Frame();
        Assert.Equal(Status.Wait, Player.gamingStatus);
        Engine.Run(2);
        Assert.Equal(Status.Wait, Player.gamingStatus);
        Assert.Equal(0, Game.gamingData.fireCount);
    }

    [Fact]
    public void BulletsPassPuncturableTargetsNearestFirstAndHideHitDestroyOnes()
    {
        // Builds a setting whose ring gets a copy placed one unit nearer the player (local z -1).
        // The copy is made puncturable and is hidden on hit.
        ShootingTargetSetting setting = Scenes.RingTargetSetting("TwoTargets", null);
        ShootingTarget front = Object.Instantiate(setting.GetComponentInChildren<ShootingTarget>(true), setting.transform);
        front.name = "Front";
        front.transform.localPosition = new Vector3(0, 0, -1);
        front.isPuncture = true;
        front.isHitDestroy = true;
        front.destroyAudio = Scenes.Sound("Destroy");
        // Only the original ring gets the bullet hole prefab, so a single hole is expected.
        setting.GetComponentInChildren<ShootingTarget>(true).bulletHoles = Scenes.Prefab("Hole");
        PlayLevel(NewLevel("m_targetSetting", setting));

        PressAndAim(Vector3.zero);
        Engine.Frame();
        // fireData.targets lists the targets along the shot, nearest first: the front copy, then
        // the ring behind it.
        Assert.Equal(new[] { "Front", "RingTarget" }, Player.fireData.targets.Select(t => t.name).ToArray());
        ReleaseAndLand();
        // "X20" matches two centre hits of 10, one on each copy of the same ring.
        Assert.Equal("X20", Scenes.gameUI.hitScoreText.text);
        Assert.False(Game.targetSetting.GetComponentsInChildren<ShootingTarget>(true).First(t => t.name == "Front").gameObject.activeSelf);
        Assert.Contains("Destroy", Played(GameAudio));
        // Once the front copy is inactive, exactly one active target is left. Its hole sits on the
        // shot's line, 0.012 in front of the setting's z.
        Transform hole = Game.targetSetting.GetComponentsInChildren<ShootingTarget>().Single().transform.Find("Hole(Clone)");
        Assert.Equal(new Vector3(0, 0, Game.targetSetting.transform.position.z - 0.012f), hole.position, new VectorNear());
    }
}

public class LevelEndTests : World
{
    /// <summary>
    /// Serves as the RunUntil condition for the end of a level: either the complete screen or the
    /// lose screen is showing.
    /// </summary>
    static bool Ended()
    {
        return Scenes.completeUI.gameObject.activeSelf || Scenes.loseUI.gameObject.activeSelf;
    }

    [Fact]
    public void LastBulletCompletesWithStarsRewardsUnlockAndBestScore()
    {
        PlayLevel(Level1);
        // Two centre hits and one shot at x = 150 end the level with 2 stars, paying 200 gold and
        // 200 exp.
        Program.Shoot(Vector3.zero);
        Program.Shoot(Vector3.zero);
        Program.Shoot(new Vector3(150, 0, 0));
        Assert.True(Engine.RunUntil(Ended, 600));
        Assert.Equal(GameController.GameStatus.LevelComplete, Game.gameStatus);
        Assert.Equal(2, Game.gamingData.starLevel);
        Assert.Equal(200, PlayerDataManager.inter.gold);
        Assert.Equal(200, PlayerDataManager.inter.exp);
        Assert.True(Game.gamingData.isNewBestScore);
        GameLevel second = Level1.GetNextLevel();
        // LoadData is called before isUnlock is read, so the check sees the saved unlock of the
        // next level.
        second.LoadData();
        Assert.True(second.isUnlock);

        // A replay pays only for the stars beyond those saved.
        Click(Scenes.completeUI.restartButton);
        Engine.Frames(2);
        for (int i = 0; i < 3; i++) Program.Shoot(Vector3.zero);
        Assert.True(Engine.RunUntil(Ended, 600));
        Assert.Equal(3, Game.gamingData.starLevel);
        // With 2 stars saved and 3 earned, the reward is the one extra star: 100 coins, taking
        // gold from 200 to 300.
        Assert.Equal(100, Game.gamingData.rewardCoin);
        Assert.Equal(300, PlayerDataManager.inter.gold);
        Assert.Equal(30, Level1.bestScore);

        // A replay for fewer stars than saved pays nothing and takes nothing.
        Click(Scenes.completeUI.restartButton);
        Engine.Frames(2);
        for (int i = 0; i < 3; i++) Program.Shoot(new Vector3(i == 0 ? 0 : 150, 0, 0));
        Assert.True(Engine.RunUntil(Ended, 600));
        // One centre hit and two shots at x = 150 earn 1 star, below the 3 saved, so rewardCoin is
        // 0 and gold and exp stay at 300.
        Assert.Equal(1, Game.gamingData.starLevel);
        Assert.Equal(0, Game.gamingData.rewardCoin);
        Assert.Equal(300, PlayerDataManager.inter.gold);
        Assert.Equal(300, PlayerDataManager.inter.exp);
    }

    [Fact]
    public void ScoreUnderOneStarLoses()
    {
        PlayLevel(NewLevel());
        // Three shots at x = 150 end a default NewLevel as LevelLose. The player is disabled, no
        // gold is paid and no star is saved.
        for (int i = 0; i < 3; i++) Program.Shoot(new Vector3(150, 0, 0));
        Assert.True(Engine.RunUntil(Ended, 600));
        Assert.Equal(GameController.GameStatus.LevelLose, Game.gameStatus);
        Assert.False(Player.enabled);
        Assert.Equal(0, PlayerDataManager.inter.gold);
        Assert.Equal(0, Game.gameLevel.starCount);
    }

    [Fact]
    public void TimeLimitCountsDownAndEndsWhenThePlayerIsNotMidShot()
    {
        PlayLevel(NewLevel("m_limitType", ShootingGameLimitType.Time, "m_timeLimit", 5));
        UnityEngine.UI.Text left = Info(UI_ShowGameInfo.InfoType.TimeLeft);
        UnityEngine.UI.Text floatLeft = Info(UI_ShowGameInfo.InfoType.TimeFloatLeft);
        // After 2.5 of the 5 seconds, the whole-number field reads "3" and the float field reads
        // 2.4x or 2.5x.
        Engine.Run(2.5f);
        Assert.Equal("3", left.text);
        Assert.Matches(@"^2\.[45]\d$", floatLeft.text);
        Assert.True(Scenes.gameUI.timeRaceUI.activeSelf);

        // The shot is released shortly before the limit runs out.
        PressAndAim(Vector3.zero);
        Input.Release();
        Engine.Run(1.5f);
        Assert.True(Time.time > 5);
        // Past five seconds the game is still Gaming while the player is in ShowHitPos. The level
        // only ends once the shot's sequence finishes.
        Assert.Equal(Status.ShowHitPos, Player.gamingStatus);
        Assert.Equal(GameController.GameStatus.Gaming, Game.gameStatus);
        Assert.True(Engine.RunUntil(() => Game.gameStatus != GameController.GameStatus.Gaming));
        Assert.Equal(GameController.GameStatus.LevelComplete, Game.gameStatus);
        Assert.Equal("0", left.text);
    }

    [Fact]
    public void ThreeStarScoreCompletesAtTheNextRound()
    {
        // With star scores 4, 6 and 10, one centre hit of 10 meets the third threshold. The level
        // completes as soon as Shoot returns, after a single fire.
        PlayLevel(NewLevel("starScores", new[] { 4, 6, 10 }));
        Program.Shoot(Vector3.zero);
        Assert.Equal(GameController.GameStatus.LevelComplete, Game.gameStatus);
        Assert.Equal(1, Game.gamingData.fireCount);
        Assert.Equal(3, Game.gamingData.starLevel);
        Assert.False(Player.enabled);
    }

    [Fact]
    public void WindChangesEachRoundAndMovesTheShot()
    {
        // Wind is on, with an intensity drawn between 5 and 15.
        PlayLevel(NewLevel("m_haveWind", true, "m_minWindIntensity", 5f, "m_maxWindIntensity", 15f));
        Assert.True(Scenes.gameUI.windUI.activeSelf);
        ShootingWind wind = Game.gameWind;
        // The wind text shows the intensity with two decimals, and the arrow icon is turned away
        // from 0.
        Assert.Equal("Wind:" + wind.intensity.ToString("0.00"), Scenes.gameUI.windText.text);
        Assert.NotEqual(0, Scenes.gameUI.arrowIcon.localEulerAngles.z);

        Program.Shoot(Vector3.zero);
        // The same centre aim no longer scores "X10", because the wind moves the shot. Each round
        // also brings a new ShootingWind object.
        Assert.NotEqual("X10", Scenes.gameUI.hitScoreText.text);
        Assert.NotSame(wind, Game.gameWind);
        Assert.Equal("Wind:" + Game.gameWind.intensity.ToString("0.00"), Scenes.gameUI.windText.text);
    }

    [Fact]
    public void BoostersComeFromTheSavedCountAndWorkOncePerLevel()
    {
        // Booster counts come from PlayerPrefs keys. No count is saved for the score bonus, so its
        // count UI is hidden, its button is grey, and clicking it does not switch it on.
        PlayerPrefs.SetInt("BoosterCountClearWind", 2);
        PlayerPrefs.SetInt("BoosterCountMaxZoom", 1);
        PlayLevel(NewLevel("m_haveWind", true));
        UI_GameUI_GameBoosterUI clearWind = Scenes.gameUI.clearWindButton.GetComponent<UI_GameUI_GameBoosterUI>();
        UI_GameUI_GameBoosterUI scoreBonus = Scenes.gameUI.scoreBounsButton.GetComponent<UI_GameUI_GameBoosterUI>();
        Assert.Equal("2", clearWind.countText.text);
        Assert.False(scoreBonus.countUI.activeSelf);
        Assert.Equal("Cyvotor_ButtonGrayMaterial", scoreBonus.button.targetGraphic.material.name);
        Click(Scenes.gameUI.scoreBounsButton);
        Assert.False(Player.useScoreBouns);

        // Clearing the wind removes the wind object and hides its UI. It takes one from the saved
        // count, 2 → 1, and greys the button, so a second click takes nothing more.
        Click(Scenes.gameUI.clearWindButton);
        Assert.Null(Game.gameWind);
        Assert.False(Scenes.gameUI.windUI.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("BoosterCountClearWind"));
        Assert.Equal("Cyvotor_ButtonGrayMaterial", clearWind.button.targetGraphic.material.name);
        Click(Scenes.gameUI.clearWindButton);
        Assert.Equal(1, PlayerPrefs.GetInt("BoosterCountClearWind"));

        Click(Scenes.gameUI.maxZoomButton);
        Assert.True(Player.useMaxZoom);
        // With max zoom on, aiming narrows the main camera to a field of view of 2.
        PressAndAim(Vector3.zero);
        Assert.Equal(2, Player.mainCamera.fieldOfView, 2);
        ReleaseAndLand();
        // The cleared wind stays gone into the next round, so a centre hit scores "X10" again.
        Assert.Null(Game.gameWind);
        Assert.Equal("X10", Scenes.gameUI.hitScoreText.text);
    }

    [Fact]
    public void PauseStopsTimeUntilResumedAndItsMainButtonGoesToTheLevelList()
    {
        PlayLevel(Level1);
        Click(Scenes.gameUI.pauseButton);
        Assert.True(Scenes.pauseUI.gameObject.activeSelf);
        // Pausing sets timeScale to 0, and presses during the pause leave the player in Wait.
        Assert.Equal(0, Time.timeScale);
        Input.Press();
        Engine.Frames(3);
        Assert.Equal(Status.Wait, Player.gamingStatus);
        Input.Release();
        Engine.Frame();

        // The pause screen's restartButton resumes the level: it hides the pause UI, sets
        // timeScale back to 1, and the next press aims.
        Click(Scenes.pauseUI.restartButton);
        Assert.False(Scenes.pauseUI.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Input.Press();
        Engine.Frame();
        Assert.Equal(Status.ToAim, Player.gamingStatus);

        Click(Scenes.gameUI.pauseButton);
        // The main button loads the "Level" scene with timeScale back at 1.
        Click(Scenes.pauseUI.mainButton);
        Engine.Frame();
        Assert.Equal("Level", Engine.activeScene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CompleteScreenCountsRateUsShowsAnAdAndGoesOn()
    {
        PlayLevel(Level1);
        for (int i = 0; i < 3; i++) Program.Shoot(Vector3.zero);
        // Half a second after the last shot, the game UI is hidden but the complete screen is not
        // yet up. By 1.1 seconds it is.
        Engine.Run(0.5f);
        Assert.False(Scenes.gameUI.gameObject.activeSelf);
        Assert.False(Scenes.completeUI.gameObject.activeSelf);
        Engine.Run(0.6f);
        Assert.True(Scenes.completeUI.gameObject.activeSelf);
        Assert.Equal("30/28", Scenes.completeUI.scoreText.text);
        Assert.Equal("3Stars", Scenes.completeUI.starLevelImage.sprite.name);
        Assert.Contains("Complete", Played(GameAudio));
        // Completing raises the saved RateUs count from 0 to 1, hides the top banner and counts
        // one interstitial.
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.False(BannerTopAd.Instance.isShowing);
        Assert.Equal(1, UnityAdsManager.Instance.interstitialCount);

        Click(Scenes.completeUI.nextButton);
        Engine.Frames(2);
        Assert.Same(Level1.GetNextLevel(), Game.gameLevel);
        Click(Scenes.gameUI.pauseButton);
        // After going to the next level, the restart button replays that same next level rather
        // than Level1.
        Click(Scenes.completeUI.restartButton);
        Engine.Frames(2);
        Assert.Same(Level1.GetNextLevel(), Game.gameLevel);
        Assert.Equal(GameController.GameStatus.Gaming, Game.gameStatus);
    }

    [Fact]
    public void RateUsCountStopsAtFifty()
    {
        // A RateUs count already at 50 is not raised by another completion.
        PlayerPrefs.SetInt("RateUs", 50);
        PlayLevel(NewLevel("starScores", new[] { 4, 6, 10 }));
        Program.Shoot(Vector3.zero);
        Engine.Run(1.2f);
        Assert.Equal(50, PlayerPrefs.GetInt("RateUs"));
    }

    [Fact]
    public void LoseScreenOffersOneVideoForTwoMoreBulletsThenGameOver()
    {
        PlayLevel(NewLevel());
        for (int i = 0; i < 3; i++) Program.Shoot(new Vector3(150, 0, 0));
        Assert.True(Engine.RunUntil(Ended, 600));
        Assert.False(Scenes.gameUI.gameObject.activeSelf);
        // The first loss offers the video, not the game-over view.
        Assert.True(Scenes.loseUI.watchVideoUI.activeSelf);
        Assert.False(Scenes.loseUI.gameOverUI.activeSelf);
        Assert.Contains("Lose", Played(GameAudio));

        Click(Scenes.loseUI.watchVideoButton);
        // The video resumes the level with fireCount set to 1, which leaves two shots before the
        // level ends again.
        Assert.Equal(1, Game.gamingData.fireCount);
        Assert.Equal(GameController.GameStatus.Gaming, Game.gameStatus);
        Assert.True(Player.enabled);
        Assert.True(Scenes.gameUI.gameObject.activeSelf);
        Assert.False(Scenes.loseUI.gameObject.activeSelf);

        Assert.True(Program.Shoot(new Vector3(150, 0, 0)));
        Assert.True(Program.Shoot(new Vector3(150, 0, 0)));
        Assert.True(Engine.RunUntil(Ended, 600));
        // A second loss no longer offers the video and shows game over.
        Assert.False(Scenes.loseUI.watchVideoUI.activeSelf);
        Assert.True(Scenes.loseUI.gameOverUI.activeSelf);

        Click(Scenes.loseUI.restartButton);
        Engine.Frames(2);
        // Restarting after the loss resets fireCount to 0.
        Assert.Equal(0, Game.gamingData.fireCount);
        Click(Scenes.gameUI.pauseButton);
        Click(Scenes.loseUI.mainButton);
        Engine.Frame();
        Assert.Equal("Level", Engine.activeScene);
    }
}

public class TargetSettingTests : World
{
    [Fact]
    public void MovingTargetsStopWhenThePlayerFiresAndMoveAgainOnReset()
    {
        // The setting's moveTran is driven by a LocalPosition tween, so it moves across ten
        // frames.
        PlayLevel(NewLevel("m_targetSetting", Scenes.RingTargetSetting("Moving", Cyvotor_TweenRuntime.TweenType.LocalPosition)));
        Transform moving = Game.targetSetting.moveTran;
        Vector3 before = moving.position;
        Engine.Frames(10);
        Assert.NotEqual(before, moving.position);

        PressAndAim(Vector3.zero);
        Input.Release();
        Engine.Frames(2);
        Assert.Equal(Status.BulletFly, Player.gamingStatus);
        // From BulletFly through ShowHitPos, moveTran holds still at the position it had when the
        // shot was fired.
        Vector3 stopped = moving.position;
        Assert.True(Engine.RunUntil(() => Player.gamingStatus == Status.ShowHitPos));
        Assert.Equal(stopped, moving.position);
        // Once the player is back in Wait, the target moves again.
        Assert.True(Engine.RunUntil(() => Player.gamingStatus == Status.Wait));
        Engine.Frames(10);
        Assert.NotEqual(stopped, moving.position);

        // Destroyed, the setting no longer listens to the player.
        int listeners = Player.onFire.GetInvocationList().Length;
        Object.DestroyImmediate(Game.targetSetting.gameObject);
        // Destroying the setting removes exactly one listener from Player.onFire.
        Assert.Equal(listeners - 1, Player.onFire.GetInvocationList().Length);
    }

    [Fact]
    public void SpawnTargetsDropFromAboveAndAreRecycledWhenTheyLand()
    {
        PlayLevel(Scenes.levelManager.GetGroup(1).GetLevel(0));
        // Group 1's first level starts with no targets. After one frame, two falling position
        // tweens exist.
        Assert.Empty(Game.targetSetting.GetComponentsInChildren<ShootingTarget>(true));
        Engine.Frame();
        Cyvotor_PositionTween[] falling = Object.FindObjectsOfType<Cyvotor_PositionTween>(true);
        Assert.Equal(2, falling.Length);
        Cyvotor_PositionTween first = falling[0];
        // The first one falls toward y = -1 from a start between 11 and 12. The second starts
        // between 19 and 20.
        Assert.Equal(-1, first.toVector.y);
        Assert.InRange(first.transform.position.y, 11, 12);
        Assert.InRange(falling[1].transform.position.y, 19, 20);

        // The first one is deactivated at about six seconds. Within 16 * 60 more frames it is
        // active again near the top, between 19 and 20.
        Assert.True(Engine.RunUntil(() => !first.gameObject.activeSelf));
        Assert.InRange(Time.time, 5.9f, 6.2f);
        Assert.True(Engine.RunUntil(() => first.gameObject.activeSelf, 16 * 60));
        Assert.InRange(first.transform.position.y, 19, 20);
        // Recycling keeps the number of tweens at 2 or 3.
        Assert.InRange(Object.FindObjectsOfType<Cyvotor_PositionTween>(true).Length, 2, 3);
    }

    [Fact]
    public void TheLastLevelsMeshTargetScoresItsFixedScoreAndItsNextButtonFindsNoLevel()
    {
        PlayLevel(Scenes.levelManager.GetGroup(1).GetLevel(1));
        Program.Shoot(Vector3.zero);
        // This level's mesh target scores "X7" for a centre hit.
        Assert.Equal("X7", Scenes.gameUI.hitScoreText.text);
        Program.Shoot(Vector3.zero);
        Program.Shoot(Vector3.zero);
        Engine.Run(1.1f);

        // The click's exception is logged, as Unity logs a listener's, and the level stays.
        Click(Scenes.completeUI.nextButton);
        // The exception from the next button lands in exceptions and is cleared, so it does not
        // fail the test.
        Assert.Single(exceptions);
        exceptions.Clear();
        Engine.Frame();
        Assert.Equal("Scene01", Engine.activeScene);
    }

    [Fact]
    public void HudValuesFollowTheGameAndOnceKeepsTheFirst()
    {
        PlayLevel(Level1);
        UnityEngine.UI.Text bullets = Info(UI_ShowGameInfo.InfoType.Bullet);
        UnityEngine.UI.Text score = Info(UI_ShowGameInfo.InfoType.Score);
        UnityEngine.UI.Text best = Info(UI_ShowGameInfo.InfoType.BestScore);
        UnityEngine.UI.Text rounds = Info(UI_ShowGameInfo.InfoType.RoundLeft);
        // A second Score field with once set is expected to keep the first value it showed.
        UnityEngine.UI.Text first = Scenes.GameInfo(UI_ShowGameInfo.InfoType.Score, Scenes.gameUI.transform);
        first.GetComponent<UI_ShowGameInfo>().once = true;
        Program.Shoot(Vector3.zero);
        Engine.Frame();
        // After one centre hit on Level1: 2 bullets and 2 rounds are left, the score reads 10, and
        // the once field and best score still read 0.
        Assert.Equal("2", bullets.text);
        Assert.Equal("10", score.text);
        Assert.Equal("0", first.text);
        Assert.Equal("0", best.text);
        Assert.Equal("2", rounds.text);
    }
}
