/*
 * Exercises start-up, player data and the menus: screen scaling and daily resets at launch,
 * persisted and clamped player values, energy regrowth, level progress from exp, video reward
 * quotas, the main menu's panels and sound, the loading screen and the rate prompt. Engine.Reset
 * acts as an app restart: values set before it are read back afterwards from PlayerPrefs. Several
 * tests seed PlayerPrefs before the first scene load so start-up reads them.
 */
using System;
using DigitalRuby.SoundManagerNamespace;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartUpTests : World
{
    [Fact]
    public void StartUpKeepsTheScreenAwakeScalesItDownAndLoadsThePlayer()
    {
        PlayerPrefs.SetInt("PlayerGold", 77);
        // Start-up scales the screen so its long side is 1920: 1440 × 2560 scales by 0.75 to 1080
        // × 1920, and 2400 × 1080 by 0.8 to 1920 × 864.
        Screen.width = 1440;
        Screen.height = 2560;
        Engine.LoadScene(Scenes.MainMenu);
        Engine.Frame();
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(1080, Screen.width);
        Assert.Equal(1920, Screen.height);
        Assert.Equal(77, PlayerDataManager.inter.gold);

        // Reset also clears registered scenes, so they are registered again before the second
        // load.
        Engine.Reset();
        Scenes.Register();
        Screen.width = 2400;
        Screen.height = 1080;
        Engine.LoadScene(Scenes.MainMenu);
        Engine.Frame();
        Assert.Equal(1920, Screen.width);
        Assert.Equal(864, Screen.height);
    }

    [Theory]
    [InlineData(2, 0)]
    [InlineData(0, 5)]
    public void AFirstStartOnANewDayResetsTheDailyCounters(int daysSinceOpen, int goldVideosLeft)
    {
        // Sets the last open one hour before daysSinceOpen days ago: two days back clears the gold
        // video count to 0 and sets the spin wheel count to 2, and the same day keeps 5 and 0.
        PlayerPrefs.SetString("LastOpenAppTime", DateTime.Now.AddDays(-daysSinceOpen).AddHours(-1).ToString());
        PlayerPrefs.SetInt("Player_VideoGetGold", 5);
        PlayerPrefs.SetInt("Player_SpinWheelCount", 0);
        Engine.LoadScene(Scenes.MainMenu);
        Engine.Frame();
        Assert.Equal(goldVideosLeft, PlayerDataManager.inter.playerNewDayData.videoGetGold);
        Assert.Equal(goldVideosLeft, PlayerPrefs.GetInt("Player_VideoGetGold"));
        Assert.Equal(daysSinceOpen > 0 ? 2 : 0, PlayerPrefs.GetInt("Player_SpinWheelCount"));
    }
}

public class PlayerDataTests : World
{
    static PlayerDataManager Restart()
    {
        Engine.Reset();
        return PlayerDataManager.inter;
    }

    [Fact]
    public void ValuesSurviveARestartClampedAtZeroAndEnergyAtFive()
    {
        PlayerDataManager data = PlayerDataManager.inter;
        data.gold = 120;
        // Negative diamonds store as 0; the -1 exp is not kept, so 40 survives; energy 9 stores as
        // 5, which counts as full.
        data.diamond = -3;
        data.exp = 40;
        data.exp = -1;
        data.winCount = 4;
        data.energy = 9;
        data = Restart();
        Assert.Equal(120, data.gold);
        Assert.Equal(0, data.diamond);
        Assert.Equal(40, data.exp);
        Assert.Equal(4, data.winCount);
        Assert.Equal(5, data.energy);
        Assert.True(data.isFullEnergy);
    }

    [Fact]
    public void EnergyGrowsBackOnePerHalfHour()
    {
        PlayerPrefs.SetInt("PlayerEnergy", 1);
        // After 65 minutes Init alone changes nothing; a frame later energy is 3, one point per
        // whole half hour, and it persists.
        PlayerPrefs.SetString("LastGetEnergyTime", DateTime.Now.AddMinutes(-65).ToString());
        TimeManager.inter.Init();
        Assert.Equal(1, PlayerDataManager.inter.energy);
        Engine.Frame();
        Assert.Equal(3, PlayerDataManager.inter.energy);
        Assert.Equal(3, Restart().energy);
    }

    [Fact]
    public void LevelAndExpProgressComeFromExpAndShowInTheTopBar()
    {
        // playerLevelData gives the level index, the exp into that level and the exp it needs: 0
        // gives [0, 0, 300] and 615 gives [3, 115, 250].
        Assert.Equal(new[] { 0, 0, 300 }, PlayerDataManager.inter.playerLevelData);
        PlayerDataManager.inter.exp = 615;
        Assert.Equal(new[] { 3, 115, 250 }, PlayerDataManager.inter.playerLevelData);
        PlayerDataManager.inter.exp = 100000;
        Assert.Equal(29, PlayerDataManager.inter.playerLevelData[0]);

        // 120 of 300 exp shows as level 1, "120/300" and a bar at 0.4.
        PlayerDataManager.inter.exp = 120;
        PlayerDataManager.inter.gold = 55;
        Engine.LoadScene("Level");
        Engine.Frame();
        Assert.Equal("55", Scenes.top.goldText.text);
        Assert.Equal("1", Scenes.top.levelText.text);
        Assert.Equal("120/300", Scenes.top.expText.text);
        Assert.Equal(0.4f, Scenes.top.expScrollbar.value, 3);
    }

    [Fact]
    public void VideoRewardsAddTheirQuotaUpToTheDailyCaps()
    {
        TimeManager.inter.Init();
        PlayerDataManager data = PlayerDataManager.inter;
        Engine.LoadScene("Level");
        Scenes.tabs.ShowUI(UI_ButtonTab.UIType.Store);
        UI_ShowVideoBounsInfo info = Scenes.videoInfo;
        // Ten gold videos are allowed and give 100 each, so gold reaches 1000; the info then shows
        // 0 left and "X100".
        for (int i = 0; i < 9; i++) data.GetGoldForVideo();
        Assert.True(data.canGetGoldForVideo);
        data.GetGoldForVideo();
        Assert.False(data.canGetGoldForVideo);
        Assert.Equal(1000, data.gold);
        Engine.Frame();
        Assert.Equal("0", info.countText.text);
        Assert.Equal("X100", info.getCountText.text);

        data.GetDiamondForVideo();
        data.GetEnergyForVideo();
        Assert.True(data.canGetDiamondForVideo);
        Assert.True(data.canGetEnergyForVideo);
        // With the spin wheel count at 0 a spin is allowed; the video spin uses it up, and a
        // negative count clamps to 0.
        data.playerNewDayData.spinWheelCount = 0;
        Assert.True(data.canSpinWheel);
        data.GetSpinWheelForVideo();
        Assert.False(data.canSpinWheel);
        data.SetSpinWheelCount(-5);
        Assert.Equal(0, data.playerNewDayData.spinWheelCount);
        data.BuyDailyDiamondGoods();
        data.BounsEnergy(2);
        // After the restart diamond reads 1, energy 3, the video spin count 1 and the daily
        // diamond goods -1.
        data = Restart();
        Assert.Equal(1, data.diamond);
        Assert.Equal(3, data.energy);
        Assert.Equal(1, data.playerNewDayData.videoGetSpinWheel);
        Assert.Equal(-1, data.playerNewDayData.buyDailyDiamondGoods);
    }
}

public class MainMenuTests : World
{
    [Fact]
    public void MenuPlaysMusicSwapsPanelsOpensTheStoreAndMutes()
    {
        Engine.LoadScene(Scenes.MainMenu);
        Engine.Frame();
        // Source 0 plays the music and source 1 the button clicks.
        AudioSource[] sources = AudioManager.Instance.GetComponents<AudioSource>();
        Assert.Equal("Music1", sources[0].clip.name);
        Assert.True(sources[0].isPlaying);
        Assert.False(Scenes.menu.SettingPanel.activeSelf);

        // The settings and back buttons swap the two panels; with MoreGames, which opens one URL,
        // that makes three clicks.
        Click(Scenes.menu.MenuPanel.transform.Find("SettingButton").GetComponent<Button>());
        Assert.False(Scenes.menu.MenuPanel.activeSelf);
        Assert.True(Scenes.menu.SettingPanel.activeSelf);
        Click(Scenes.menu.SettingPanel.transform.Find("BackButton").GetComponent<Button>());
        Assert.True(Scenes.menu.MenuPanel.activeSelf);
        Assert.False(Scenes.menu.SettingPanel.activeSelf);
        Scenes.menu.MoreGames();
        Assert.Single(Application.openedURLs);
        Assert.Equal(new[] { "Button_Click", "Button_Click", "Button_Click" }, Played(sources[1]));

        // The sound toggle flips both the sound and music flags and its label; the music volume
        // follows a frame later, 0 off and 1 on.
        Scenes.menu.SoundOnOff();
        Assert.Equal("Sound   Off", Scenes.menu.text.text);
        Assert.True(Cyvotor_AudioManager.soundOff && Cyvotor_AudioManager.musiceOff);
        Engine.Frame();
        Assert.Equal(0, sources[0].volume);
        Scenes.menu.SoundOnOff();
        Assert.Equal("Sound   on", Scenes.menu.text.text);
        Assert.False(Cyvotor_AudioManager.soundOff || Cyvotor_AudioManager.musiceOff);
        Assert.Equal(1, SoundManager.SoundVolume);
        Engine.Frame();
        Assert.Equal(1, sources[0].volume);

        // Start loads the "Load" scene, the fourth click sound.
        Click(Scenes.startButton);
        Engine.Frame();
        Assert.Equal("Load", Engine.activeScene);
        Assert.Equal(4, Played(sources[1]).Length);
    }

    [Fact]
    public void LoadingScreenFillsItsSliderAndOpensTheAskedScene()
    {
        Engine.LoadScene(Scenes.MainMenu);
        Engine.Frame();
        // LoadSceneController.LoadScene opens the loading screen, whose slider starts between
        // 0.001 and 0.02, grows, and reaches "Level" within 120 frames.
        LoadSceneController.LoadScene("Level");
        Engine.Frame();
        Slider slider = UnityEngine.Object.FindObjectsOfType<LoadSceneController>()[0].slider;
        Engine.Frame();
        Assert.InRange(slider.value, 0.001f, 0.02f);
        float last = slider.value;
        Engine.Run(0.75f);
        Assert.True(slider.value > last);
        Assert.True(Engine.RunUntil(() => Engine.activeScene == "Level", 120));
    }
}

public class RateUsTests : World
{
    /// <summary>
    /// Sets SerPlayerPref and the stored RateUs count, then opens the hub where the prompt decides
    /// whether to show.
    /// </summary>
    static RateUsScript Compose(int count)
    {
        PlayerPrefs.SetInt("SerPlayerPref", 1);
        PlayerPrefs.SetInt("RateUs", count);
        Engine.LoadScene("Level");
        Engine.Frame();
        return Scenes.rateUs;
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, true)]
    [InlineData(3, false)]
    [InlineData(5, true)]
    [InlineData(50, false)]
    public void ThePromptShowsOnlyForCountsOneTwoAndFive(int count, bool shown)
    {
        Assert.Equal(shown, Compose(count).RateUsPanel.activeSelf);
    }

    [Fact]
    public void AStarButtonLightsItsStarsThanksAndCloses()
    {
        RateUsScript rate = Compose(2);
        // Three stars lights stars up to the third, thanks the player and stores 50, a count the
        // prompt skips; it closes between 1.9 and 2.1 seconds without opening a URL.
        Click(rate.transform.Find("Rate3Stars").GetComponent<Button>());
        Assert.True(rate.Star3.activeSelf);
        Assert.False(rate.Star4.activeSelf);
        Assert.True(rate.ThanksText.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("RateUs"));
        Engine.Run(1.9f);
        Assert.True(rate.RateUsPanel.activeSelf);
        Engine.Run(0.2f);
        Assert.False(rate.RateUsPanel.activeSelf);
        Assert.Empty(Application.openedURLs);
    }

    [Fact]
    public void FiveStarsOpenTheStorePageAndBackJustCloses()
    {
        RateUsScript rate = Compose(5);
        // Five stars closes within 1.6 seconds and opens one URL; back closes at once and leaves
        // the count at 1.
        Click(rate.transform.Find("Rate5Stars").GetComponent<Button>());
        Engine.Run(1.6f);
        Assert.False(rate.RateUsPanel.activeSelf);
        Assert.Single(Application.openedURLs);

        rate = Compose(1);
        Click(rate.transform.Find("RateBack").GetComponent<Button>());
        Assert.False(rate.RateUsPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
    }
}
