/*
 * Shows the lose screen and offers a rewarded video to continue. Show plays the lose sound, then
 * uses the watchVideo flag to choose between the watch-video panel and the game-over panel.
 * Kill-goal levels and a completed GetReward both set that flag. GetReward resumes play: it
 * adjusts the controller's fire count, sets the status back to Gaming, re-enables and resets the
 * player, and swaps this screen for the HUD.
 */
using UnityEngine;

public class UI_LevelLoseUI : Cyvotor_ComponentSingletonObject<UI_LevelLoseUI>
{
    public GameObject watchVideoUI;
    public GameObject gameOverUI;

    public GUI_Button mainButton;
    public GUI_Button restartButton;
    public GUI_Button watchVideoButton;

    public Cyvotor_AudioSetting loseAudio;

    /// <summary>
    /// Once true it is never cleared in this class, so the video offer appears at most once for
    /// this object.
    /// </summary>
    private bool watchVideo;

    private void Start()
    {
        mainButton.SetNewListener(mainButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        watchVideoButton.SetNewListener(watchVideoButton_OnClick);
        Hide();
    }

    public override void Show()
    {
        base.Show();
        Cyvotor_AudioManager.inter.Play(loseAudio);

        switch(Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.goalType)
        {
            case ShootingGameGoalType.Kill:
                watchVideo = true;
                break;
        }

        if (!watchVideo)
        {
            watchVideoUI.SetActive(true);
            gameOverUI.SetActive(false);
        }
        else
        {
            watchVideoUI.SetActive(false);
            gameOverUI.SetActive(true);
        }
    }
    private void mainButton_OnClick(GameObject go)
    {
        Cyvotor_ComponentSingletonObject<UI_LevelCompleteUI>.instance.mainButton_OnClick(go);
    }

    private void restartButton_OnClick(GameObject go)
    {
        Cyvotor_ComponentSingletonObject<UI_LevelCompleteUI>.instance.restartButton_OnClick(go);
    }

    private void watchVideoButton_OnClick(GameObject go)
    {
        UnityAdsManager.Instance.ShowRewardedVideo(RewardType.WatchToResume);
    }
    void RewardedVideo()
    {
        GetReward();
    }

    public void GetReward()
    {
        // Reverses the lose state in order: shot count first, then game status, then the player,
        // and finally the screen swap.
        Cyvotor_ComponentSingletonObject<GameController>.instance.gamingData.fireCount -= 2;
        Cyvotor_ComponentSingletonObject<GameController>.instance.gameStatus = GameController.GameStatus.Gaming;
        Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.enabled = true;
        Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.ResetPlayer();
        
        Cyvotor_ComponentSingletonObject<UI_GameUI>.instance.Show();
        Hide();

        // Set last, so the next loss on this object goes straight to the game-over panel.
        watchVideo = true;
    }
}
