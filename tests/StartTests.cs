/*
 * Runs the start program's steps from the main menu and checks the transcript it writes: scene
 * names, the tappable buttons, a "> " line per step, the watched UI texts and "Skipped:" lines for
 * steps that can't apply. Play splits the output into lines, dropping trailing carriage returns.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : World
{
    /// <summary>The start's steps from the main menu; the lines it prints.</summary>
    static string[] Play(params string[] steps)
    {
        StringWriter output = new StringWriter();
        Engine.LoadScene(Scenes.MainMenu);
        Program.Play(steps, output);
        return output.ToString().Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
    }

    [Fact]
    public void TheStartPlaysAScoreLevelFromItsArgumentsAndPrintsWhatTheUIShows()
    {
        string[] lines = Play("StartButton", "PlayButton", "0,0", "150,0", "-150,0", "wait:2", "MainButton");
        Assert.Equal(new[] { "Scene: MainMenu", "Buttons: StartButton, SettingButton, MoreGamesButton, RateUsButton", "> StartButton", "Scene: Level" }, lines.Take(4));
        Assert.Contains("Buttons: PlayButton, GameLevelTab, HuntTab, BattleTab, ArsenalTab, StoreTab, MoreCoins, LevelIcon, LevelIcon#2, LevelIcon#3, LevelIcon#4, LevelIcon#5", lines);
        // 28 is the length of the hit score line's prefix; two X10 hits and one miss score 20 of
        // 28 for two stars and 200 gold.
        Assert.Equal(new[] { "X10", "MISS", "X10" }, lines.Where(l => l.StartsWith("  GameUI/ScoreHUD/HitScore: ")).Select(l => l.Substring(28)));
        Assert.Contains("  GameUI/BulletUI/Bullet: 0", lines);
        Assert.Contains("  LevelCompleteUI/Score: 20/28", lines);
        Assert.Contains("  LevelCompleteUI/StarLevel: [2Stars]", lines);
        Assert.Contains("Buttons: MainButton, RestartButton, NextButton", lines);
        Assert.Equal("  LevelList/LevelName: Level:2", lines.Last(l => l.Contains("LevelName")));
        Assert.Equal(200, PlayerDataManager.inter.gold);
    }

    [Fact]
    public void StepsTapOnlyWhatATapReachesWaitTapKeysAndSkipTheRest()
    {
        // Steps not available on the current screen, such as BackButton on the main menu or "1,x",
        // are skipped; locked LevelIcon#2 doesn't change the selection, and Space asks for one
        // screenshot.
        string[] lines = Play("BackButton", "SettingButton", "SoundButton", "1,x", "BackButton", "StartButton", "LevelIcon#2", "PlayButton", "Space");
        Assert.Equal("Skipped: BackButton is no button, shot, wait or key here", lines[3]);
        Assert.Contains("  SettingPanel/SoundButton/Text: Sound   Off", lines);
        Assert.Contains("Skipped: 1,x is no button, shot, wait or key here", lines);
        Assert.DoesNotContain("  LevelList/LevelName: Level:2", lines);
        Assert.Equal("Scene01", Engine.activeScene);
        Assert.Single(ScreenCapture.requests);

        int frames = Engine.frameCount;
        Program.Play(new[] { "wait:0.5" }, TextWriter.Null);
        // A wait of 0.5 seconds is 30 frames at 60 fps, plus 4 frames before and 4 after.
        Assert.Equal(frames + 4 + 30 + 4, Engine.frameCount);
    }
}
