using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/*
 * The battle level's scene, beside the start's: the start's level scene with the battle HUD and
 * the battle part of the complete screen.
 */
public abstract class BattleWorld : HubWorld
{
    protected static UI_Game_BattleUI hud;
    protected static UI_Game_BattleCompleteUI result;

    protected BattleWorld()
    {
        Engine.RegisterScene("Battle", () =>
        {
            Scenes.LevelScene();
            hud = Scenes.gameUI.battleUI.AddComponent<UI_Game_BattleUI>();
            Transform players = Scenes.New("Players", hud.transform, true).transform;
            hud.mPlayerUI = PlayerUI("Me", players);
            hud.aiPlayerUI = PlayerUI("AI", players);
            hud.currentPlayerFlash = Scenes.New("Current", hud.transform, true).transform;
            hud.setText = Scenes.Label("Set", hud.transform);
            hud.setTime = Scenes.Label("SetTime", hud.transform);
            hud.roundText = Scenes.Label("Round", hud.transform);
            Scenes.Tween(hud.roundText.gameObject, Cyvotor_TweenRuntime.TweenType.LocalScale, Vector3.zero, Vector3.one);

            result = Scenes.completeUI.battleUI.AddComponent<UI_Game_BattleCompleteUI>();
            result.mPlayerUI = PlayerUI("Me", result.transform);
            result.oPlayerUI = PlayerUI("Opponent", result.transform);
            result.mPlayerUI.transform.position = new Vector3(-300, 0, 0);
            result.oPlayerUI.transform.position = new Vector3(300, 0, 0);
            result.titleText = Scenes.Label("Title", result.transform);
            result.scoreText = Scenes.Label("Score", result.transform);
            result.flash = Scenes.New("Flash", result.transform, true);
            result.winUI = Scenes.New("Win", result.transform, true);
        });
    }

    static UI_Game_BattlePlayerUI PlayerUI(string name, Transform parent)
    {
        UI_Game_BattlePlayerUI ui = Scenes.Add<UI_Game_BattlePlayerUI>(name, parent);
        ui.playerNameText = Scenes.Label("Name", ui.transform);
        ui.scoreText = Scenes.Label("Score", ui.transform);
        ui.trophys = new[] { Scenes.Add<Image>("Trophy1", ui.transform), Scenes.Add<Image>("Trophy2", ui.transform), Scenes.Add<Image>("Trophy3", ui.transform) };
        return ui;
    }

    /// <summary>Plays the battle to its end: my shots at the centre, the AI's as it takes them; calls back after each shot.</summary>
    protected static List<KeyValuePair<ShootingPlayer, int>> PlayBattle(System.Action afterShot = null, float drag = 0)
    {
        List<KeyValuePair<ShootingPlayer, int>> shots = new List<KeyValuePair<ShootingPlayer, int>>();
        Game.onFired += data => shots.Add(new KeyValuePair<ShootingPlayer, int>(Game.gamingData.currentPlayer, data.ring));
        while (Game.gameStatus == GameController.GameStatus.Gaming)
        {
            int count = shots.Count;
            if (Game.gamingData.currentPlayer == GameController.mPlayer)
            {
                Assert.True(Program.Shoot(new Vector3(drag, 0, 0)));
            }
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
        PlayerDataManager.inter.winCount = wins - 1;
        PlayerDataManager.inter.winCount = wins;
        OpenHub();
        Hub.tabs.ShowUI(UI_ButtonTab.UIType.Battle);
        Engine.Frame();
        Assert.Equal(stage, Hub.battle.stageName.text);
        Assert.Equal(stage, Hub.battle.stageImage.sprite.name);
        Assert.Equal(wins, PlayerDataManager.inter.preWinCount);
        if (litStars < 0)
        {
            Assert.True(Hub.battle.starCountText.gameObject.activeSelf);
            Assert.Equal("X2", Hub.battle.starCountText.text);
            return;
        }
        Assert.False(Hub.battle.starCountText.gameObject.activeSelf);
        string[] materials = Hub.battle.starRoot.GetComponentsInChildren<Image>().Select(i => i.material == null ? "lit" : i.material.name).ToArray();
        Assert.Equal(new[] { "lit", "lit", "Cyvotor_ButtonGrayMaterial" }, materials);
    }

    [Fact]
    public void MatchmakingFindsAnOpponentAndLoadsTheBattle()
    {
        OpenHub();
        Hub.tabs.ShowUI(UI_ButtonTab.UIType.Battle);
        Engine.Frame();
        Application.internetReachability = NetworkReachability.NotReachable;
        Click(Hub.battle.battleButton);
        Assert.Equal(UI_BattleUI.BattleStatus.Wait, Hub.battle.status);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Click(Hub.battle.battleButton);
        Assert.Same(Hub.battleLevel, GameController.gameLevelPrefab);
        Engine.Frames(2);
        Assert.Equal(UI_BattleUI.BattleStatus.MatchPlayer, Hub.battle.status);
        Assert.True(Hub.battle.matchUI.matchingUI.activeSelf);
        Assert.Equal("Me", Hub.battle.matchUI.mPlayerName.text);
        Click(Hub.battle.cancelConnectButton);
        Engine.Run(8);
        Assert.Equal(UI_BattleUI.BattleStatus.Wait, Hub.battle.status);

        Click(Hub.battle.battleButton);
        Engine.Run(1.1f);
        Assert.Equal("00:01", Hub.battle.matchUI.matchTimeText.text);
        Assert.True(Engine.RunUntil(() => Hub.battle.status == UI_BattleUI.BattleStatus.Matched, 6 * 60));
        Assert.False(Hub.battle.matchUI.matchingUI.activeSelf);
        Assert.Equal(GameController.oPlayer.playerName, Hub.battle.matchUI.oPlayerName.text);
        Assert.True(Engine.RunUntil(() => Engine.activeScene == "Battle", 70));
        Assert.InRange(Time.time, 10.9f, 16.2f);
    }

    [Fact]
    public void RankingListsFiftySampleRows()
    {
        UI_StageRankingUI ranking = null;
        Engine.Compose(() =>
        {
            ranking = Scenes.Add<UI_StageRankingUI>("Ranking", Scenes.Canvas());
            ranking.battleStageManager = Hub.stages;
            ranking.itemRoot = Scenes.New("Rows", ranking.transform, true).transform;
            UI_StageRanking_ItemUI row = Engine.Asset(Scenes.New("Row", null, true)).AddComponent<UI_StageRanking_ItemUI>();
            row.rankText = Scenes.Label("Rank", row.transform);
            row.nameText = Scenes.Label("Name", row.transform);
            row.stageText = Scenes.Label("Stage", row.transform);
            row.starCountText = Scenes.Label("Stars", row.transform);
            ranking.itemUI = row;
        });
        Engine.Frame();
        UI_StageRanking_ItemUI[] rows = ranking.itemRoot.GetComponentsInChildren<UI_StageRanking_ItemUI>();
        Assert.Equal(50, rows.Length);
        Assert.Equal(new[] { "NO.1", "TestPlayer:1", "Gold", "X55" }, new[] { rows[0].rankText.text, rows[0].nameText.text, rows[0].stageText.text, rows[0].starCountText.text });
        Assert.Equal("NO.50", rows[49].rankText.text);
        Assert.Equal("X6", rows[49].starCountText.text);
    }
}

public class BattleLevelTests : BattleWorld
{
    [Theory]
    [InlineData(10, 0, true)]
    [InlineData(0, 300, false)]
    public void TurnsAlternateAndAfterTwelveShotsTheRoundDecidesTheBattle(int levelID, float drag, bool win)
    {
        PlayerDataManager.inter.winCount = 1;
        Hub.battleLevel.levelID = levelID;
        PlayLevel(Hub.battleLevel);
        Assert.Same(GameController.mPlayer, Game.gamingData.currentPlayer);
        List<KeyValuePair<ShootingPlayer, int>> shots = PlayBattle(null, drag);
        Assert.Equal(12, shots.Count);
        Assert.Equal(Enumerable.Range(0, 12).Select(i => i % 2 == 0 ? GameController.mPlayer : GameController.oPlayer), shots.Select(s => s.Key));
        int mine = shots.Where(s => s.Key == GameController.mPlayer).Sum(s => s.Value);
        int ai = shots.Where(s => s.Key == GameController.oPlayer).Sum(s => s.Value);
        Assert.Equal(mine, GameController.mPlayer.GetRoundData(0).score);
        Assert.Equal(ai, GameController.oPlayer.GetRoundData(0).score);
        Assert.All(shots.Where(s => s.Key == GameController.oPlayer), s => Assert.Contains(s.Value, new[] { 0, 7, 8, 9, 10 }));
        Assert.Equal(GameController.GameStatus.LevelComplete, Game.gameStatus);
        Assert.Equal(win, mine >= ai);
        Assert.Equal(mine >= ai, GameController.mPlayer.GetRoundWin(0));
        Assert.Equal(ai >= mine, GameController.oPlayer.GetRoundWin(0));
        Assert.Equal(mine >= ai ? 2 : 0, PlayerDataManager.inter.winCount);
        Assert.Equal(mine >= ai ? 300 : 0, PlayerDataManager.inter.gold);
    }

    [Fact]
    public void TheHudShowsBothScoresTheTurnAndTheShotsLeft()
    {
        PlayLevel(Hub.battleLevel);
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
            Assert.Equal(o > m ? 1 : 0, hud.mPlayerUI.transform.GetSiblingIndex());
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
        Assert.Equal("5 " + GameController.oPlayer.playerName + "'s Round", seen[0]);
        Assert.Equal("4 Your Round", seen[1]);
        Assert.Equal(Color.yellow == hud.mPlayerUI.trophys[0].color, GameController.mPlayer.GetRoundWin(0));
    }

    [Fact]
    public void TheResultShowsBothNamesTheRoundWinsAndTheWinner()
    {
        PlayLevel(Hub.battleLevel);
        PlayBattle();
        Engine.Run(1.1f);
        Assert.True(Scenes.completeUI.battleUI.activeSelf);
        Assert.False(Scenes.completeUI.gameLevelUI.activeSelf);
        Assert.False(Scenes.completeUI.restartButton.gameObject.activeSelf);
        Assert.False(Scenes.completeUI.nextButton.gameObject.activeSelf);
        Assert.Equal(GameController.oPlayer.playerName, result.oPlayerUI.playerNameText.text);
        bool m = GameController.mPlayer.GetRoundWin(0), o = GameController.oPlayer.GetRoundWin(0);
        Assert.Equal((m ? 1 : 0) + ":" + (o ? 1 : 0), result.scoreText.text);
        Assert.Equal(m && o ? "LEVEL THE SCORE" : m ? "YOU WIN!" : "YOU LOSE!", result.titleText.text);
        Assert.Equal(m != o, result.flash.activeSelf);
        if (m != o) Assert.Equal((m ? result.mPlayerUI : result.oPlayerUI).transform.position, result.flash.transform.position);
    }
}
