/*
 * Tests of the battle mode against an AI opponent, run in the simulated engine on top of the hub
 * fixture. PlayBattle drives a match to its end: it logs each shot from Game.onFired as the
 * shooter and the ring scored, fires my turns through Program.Shoot with a horizontal drag chosen
 * per round, and steps the engine until each shot is logged and the shooter is back in Wait. The
 * screen tests start from the hub's battle tab, while the level tests play whole battles and check
 * turns, scores, rewards, the HUD and the result screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public abstract class BattleWorld : HubWorld
{
    protected static UI_Game_BattleUI hud { get { return Scenes.battleHUD; } }
    protected static UI_Game_BattleCompleteUI result { get { return Scenes.battleResult; } }

    /// <summary>Plays the battle to its end: my shots dragged by the round's drag (none: at the centre), the AI's as it takes them; calls back after each shot.</summary>
    protected static List<KeyValuePair<ShootingPlayer, int>> PlayBattle(System.Action afterShot = null, params float[] roundDrags)
    {
        List<KeyValuePair<ShootingPlayer, int>> shots = new List<KeyValuePair<ShootingPlayer, int>>();
        // The shooter is read when onFired runs; the turn-order check in the level tests relies on
        // that being whoever just fired.
        Game.onFired += data => shots.Add(new KeyValuePair<ShootingPlayer, int>(Game.gamingData.currentPlayer, data.ring));
        while (Game.gameStatus == GameController.GameStatus.Gaming)
        {
            int count = shots.Count;
            if (Game.gamingData.currentPlayer == GameController.mPlayer)
            {
                // The drag is indexed by the current round, so roundDrags needs an entry for every
                // round played. For example, {0, 300, 300} aims at the centre in round 0 and drags
                // 300 in rounds 1 and 2, and an empty array means a drag of 0 throughout.
                float drag = roundDrags.Length > 0 ? roundDrags[Game.gamingData.roundCount] : 0;
                Assert.True(Program.Shoot(new Vector3(drag, 0, 0)));
            }
            // The AI fires on its own, so both turns share this wait, which ends once a new shot
            // is logged and the shooter is back in Wait.
            Assert.True(Engine.RunUntil(() => shots.Count > count && Player.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Wait));
            Engine.Frame();
            if (afterShot != null) afterShot();
        }
        return shots;
    }
}

public class BattleScreenTests : BattleWorld
{
    [Theory]
    [InlineData(4, "Silver", 2)]
    [InlineData(7, "Gold", -1)]
    public void TheScreenShowsTheStageForTheWinCount(int wins, string stage, int litStars)
    {
        // Setting winCount to one below first makes the second assignment a step up to wins; once
        // the tab is shown, preWinCount must have reached wins.
        PlayerDataManager.inter.winCount = wins - 1;
        PlayerDataManager.inter.winCount = wins;
        OpenHub();
        Scenes.tabs.ShowUI(UI_ButtonTab.UIType.Battle);
        Engine.Frame();
        Assert.Equal(stage, Scenes.battle.stageName.text);
        Assert.Equal(stage, Scenes.battle.stageImage.sprite.name);
        Assert.Equal(wins, PlayerDataManager.inter.preWinCount);
        // A negative litStars marks the Gold row, where a count text (X2 at 7 wins) replaces the
        // stars; at 4 wins, which is Silver, two stars are lit and one is gray.
        if (litStars < 0)
        {
            Assert.True(Scenes.battle.starCountText.gameObject.activeSelf);
            Assert.Equal("X2", Scenes.battle.starCountText.text);
            return;
        }
        Assert.False(Scenes.battle.starCountText.gameObject.activeSelf);
        // An Image without a material counts as lit; the gray material marks an unlit star.
        string[] materials = Scenes.battle.starRoot.GetComponentsInChildren<Image>().Select(i => i.material == null ? "lit" : i.material.name).ToArray();
        Assert.Equal(new[] { "lit", "lit", "Cyvotor_ButtonGrayMaterial" }, materials);
    }

    [Fact]
    public void MatchmakingFindsAnOpponentAndLoadsTheBattle()
    {
        OpenHub();
        Scenes.tabs.ShowUI(UI_ButtonTab.UIType.Battle);
        Engine.Frame();
        Application.internetReachability = NetworkReachability.NotReachable;
        Click(Scenes.battle.battleButton);
        Assert.Equal(UI_BattleUI.BattleStatus.Wait, Scenes.battle.status);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Click(Scenes.battle.battleButton);
        // The battle level is chosen as soon as the click is handled, before any frame runs.
        Assert.Same(Scenes.battleLevel, GameController.gameLevelPrefab);
        Engine.Frames(2);
        Assert.Equal(UI_BattleUI.BattleStatus.MatchPlayer, Scenes.battle.status);
        Assert.True(Scenes.battle.matchUI.matchingUI.activeSelf);
        Assert.Equal("Me", Scenes.battle.matchUI.mPlayerName.text);
        Click(Scenes.battle.cancelConnectButton);
        Engine.Run(8);
        Assert.Equal(UI_BattleUI.BattleStatus.Wait, Scenes.battle.status);

        Click(Scenes.battle.battleButton);
        // 1.1 s into a new search the timer reads whole seconds, so it shows 00:01.
        Engine.Run(1.1f);
        Assert.Equal("00:01", Scenes.battle.matchUI.matchTimeText.text);
        Assert.True(Engine.RunUntil(() => Scenes.battle.status == UI_BattleUI.BattleStatus.Matched, 6 * 60));
        Assert.False(Scenes.battle.matchUI.matchingUI.activeSelf);
        Assert.Equal(GameController.oPlayer.playerName, Scenes.battle.matchUI.oPlayerName.text);
        Assert.True(Engine.RunUntil(() => Engine.activeScene == "Battle", 70));
        // Time.time spans the whole test, including the 8 s after cancelling and the 1.1 s above,
        // so this range bounds how long matching and loading took.
        Assert.InRange(Time.time, 10.9f, 16.2f);
    }

    [Fact]
    public void RankingListsFiftySampleRows()
    {
        OpenHub();
        Scenes.tabs.ShowUI(UI_ButtonTab.UIType.Battle);
        Click(Scenes.battle.transform.Find("RankingButton").GetComponent<Button>());
        Engine.Frame();
        UI_StageRankingUI ranking = Scenes.ranking;
        UI_StageRanking_ItemUI[] rows = ranking.itemRoot.GetComponentsInChildren<UI_StageRanking_ItemUI>();
        // The list holds fixed sample rows, running from TestPlayer:1 at Gold with 55 stars down
        // to 6 stars at row 50.
        Assert.Equal(50, rows.Length);
        Assert.Equal(new[] { "NO.1", "TestPlayer:1", "Gold", "X55" }, new[] { rows[0].rankText.text, rows[0].nameText.text, rows[0].stageText.text, rows[0].starCountText.text });
        Assert.Equal("NO.50", rows[49].rankText.text);
        Assert.Equal("X6", rows[49].starCountText.text);
    }
}

public class BattleLevelTests : BattleWorld
{
    [Theory]
    [InlineData(10, new float[] { 0, 0 }, true)]
    [InlineData(0, new float[] { 300, 300 }, false)]
    [InlineData(10, new float[] { 0, 300, 300 }, true)]
    public void TurnsAlternateTwelveShotsARoundAndTheBestOfThreeRoundsDecidesTheBattle(int levelID, float[] roundDrags, bool win)
    {
        // Starting from one win, a won battle must leave 2 and a lost one 0, as checked below.
        PlayerDataManager.inter.winCount = 1;
        Scenes.battleLevel.levelID = levelID;
        PlayLevel(Scenes.battleLevel);
        Assert.Same(GameController.mPlayer, Game.gamingData.currentPlayer);
        List<KeyValuePair<ShootingPlayer, int>> shots = PlayBattle(null, roundDrags);
        // There are twelve shots a round, so three drags mean 36 shots, and the number of rounds
        // played must equal roundDrags.Length.
        Assert.Equal(12 * roundDrags.Length, shots.Count);
        Assert.Equal(Enumerable.Range(0, shots.Count).Select(i => i % 2 == 0 ? GameController.mPlayer : GameController.oPlayer), shots.Select(s => s.Key));
        for (int round = 0; round < roundDrags.Length; round++)
        {
            IEnumerable<KeyValuePair<ShootingPlayer, int>> roundShots = shots.Skip(12 * round).Take(12);
            int mine = roundShots.Where(s => s.Key == GameController.mPlayer).Sum(s => s.Value);
            int ai = roundShots.Where(s => s.Key == GameController.oPlayer).Sum(s => s.Value);
            Assert.Equal(mine, GameController.mPlayer.GetRoundData(round).score);
            Assert.Equal(ai, GameController.oPlayer.GetRoundData(round).score);
            // A tied round counts as a win for both players.
            Assert.Equal(mine >= ai, GameController.mPlayer.GetRoundWin(round));
            Assert.Equal(ai >= mine, GameController.oPlayer.GetRoundWin(round));
        }
        Assert.All(shots.Where(s => s.Key == GameController.oPlayer), s => Assert.Contains(s.Value, new[] { 0, 7, 8, 9, 10 }));
        Assert.Equal(GameController.GameStatus.LevelComplete, Game.gameStatus);
        Assert.Equal(win, GameController.mPlayer.isWin);
        Assert.Equal(!win, GameController.oPlayer.isWin);
        Assert.Equal(win ? 2 : 0, PlayerDataManager.inter.winCount);
        Assert.Equal(win ? 300 : 0, PlayerDataManager.inter.gold);
    }

    [Fact]
    public void TheHudShowsBothScoresTheTurnAndTheShotsLeft()
    {
        PlayLevel(Scenes.battleLevel);
        Assert.Equal("Me", hud.mPlayerUI.playerNameText.text);
        Assert.True(Scenes.gameUI.battleUI.activeSelf);
        Assert.False(Scenes.gameUI.pauseButton.gameObject.activeSelf);
        UI_RedDotUI redDotUI = Player.GetComponentInChildren<UI_RedDotUI>(true);
        List<string> seen = new List<string>();
        PlayBattle(() =>
        {
            seen.Add(hud.setText.text + " " + hud.roundText.text);
            int round = Game.gamingData.roundCount;
            int m = GameController.mPlayer.GetRoundData(round).score, o = GameController.oPlayer.GetRoundData(round).score;
            Assert.Equal(m.ToString(), hud.mPlayerUI.scoreText.text);
            Assert.Equal(o.ToString(), hud.aiPlayerUI.scoreText.text);
            // My panel drops to sibling index 1 only while the AI leads the round; a tie keeps it
            // at 0.
            Assert.Equal(o > m ? 1 : 0, hud.mPlayerUI.transform.GetSiblingIndex());
            // On the AI's turn, the red dot UI must be hidden once the AI aims. A frame later the
            // lens UVs must be centred, with the first two u values averaging 0.5 to three places,
            // and the flash must sit on the AI's panel.
            if (Game.gamingData.currentPlayer == GameController.oPlayer)
            {
                Assert.True(Engine.RunUntil(() => Player.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Aim));
                Assert.False(redDotUI.ui.activeSelf);
                Engine.Frame();
                Vector2[] uv = Player.redDot.lens.GetComponent<MeshFilter>().mesh.uv;
                Assert.Equal(0.5f, (uv[0].x + uv[1].x) / 2, 3);
                Assert.Equal(hud.aiPlayerUI.transform.position, hud.currentPlayerFlash.position);
            }
        });
        // The first entry is taken after the opening shot, when the AI is up, and the second when
        // it is my turn again.
        Assert.Equal("5 " + GameController.oPlayer.playerName + "'s Round", seen[0]);
        Assert.Equal("4 Your Round", seen[1]);
        Assert.Equal(Color.yellow == hud.mPlayerUI.trophys[0].color, GameController.mPlayer.GetRoundWin(0));
    }

    [Fact]
    public void TheResultShowsBothNamesTheRoundWinsAndTheWinner()
    {
        PlayLevel(Scenes.battleLevel);
        PlayBattle();
        Engine.Run(1.1f);
        Assert.True(Scenes.completeUI.battleUI.activeSelf);
        Assert.False(Scenes.completeUI.gameLevelUI.activeSelf);
        Assert.False(Scenes.completeUI.restartButton.gameObject.activeSelf);
        Assert.False(Scenes.completeUI.nextButton.gameObject.activeSelf);
        Assert.Equal(GameController.oPlayer.playerName, result.oPlayerUI.playerNameText.text);
        // Round wins are counted over three rounds and the score reads m:o, such as 2:1; equal
        // counts, possible because a tie counts for both, must show LEVEL THE SCORE.
        int m = Enumerable.Range(0, 3).Count(GameController.mPlayer.GetRoundWin), o = Enumerable.Range(0, 3).Count(GameController.oPlayer.GetRoundWin);
        Assert.Equal(m + ":" + o, result.scoreText.text);
        Assert.Equal(m == o ? "LEVEL THE SCORE" : m > o ? "YOU WIN!" : "YOU LOSE!", result.titleText.text);
        Assert.Equal(m != o, result.flash.activeSelf);
        if (m != o) Assert.Equal((m > o ? result.mPlayerUI : result.oPlayerUI).transform.position, result.flash.transform.position);
    }
}
