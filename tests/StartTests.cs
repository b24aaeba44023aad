using UnityEngine;
using Xunit;

public class StartTests : World
{
    [Fact]
    public void MenuToResultAndBack()
    {
        Engine.LoadScene(Scenes.MainMenu);
        Engine.Frames(2);
        Click(Scenes.startButton);
        Assert.True(Engine.RunUntil(() => Engine.activeScene == "Level"));
        Engine.Frames(2);
        Click(UI_GameLevelListUI.instance.playButton);
        Assert.True(Engine.RunUntil(() => Engine.activeScene == "Scene01"));

        Program.Shoot(Vector3.zero);
        Assert.Equal("X10", Scenes.gameUI.hitScoreText.text);
        Program.Shoot(new Vector3(150, 0, 0));
        Assert.Equal("MISS", Scenes.gameUI.hitScoreText.text);
        Program.Shoot(new Vector3(-150, 0, 0));
        Assert.Equal("X10", Scenes.gameUI.hitScoreText.text);
        Assert.True(Engine.RunUntil(() => Scenes.completeUI.gameObject.activeSelf, 600));
        Engine.Frames(2);
        Assert.Equal("20/28", Scenes.completeUI.scoreText.text);
        Assert.Equal("2Stars", Scenes.completeUI.starLevelImage.sprite.name);
        Assert.Equal("X200", Scenes.rewardCoinText.text);
        Assert.Equal(200, PlayerDataManager.inter.gold);

        Click(Scenes.completeUI.mainButton);
        Assert.True(Engine.RunUntil(() => Engine.activeScene == "Level"));
        Engine.Frames(2);
        Assert.Equal("Level:2", UI_GameLevelListUI.instance.levelName.text);
    }
}
