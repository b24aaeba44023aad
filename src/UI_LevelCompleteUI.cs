/*
 * Shows the result screen after a level is won. Show picks the Levels or Battle layout from the
 * controller's game mode and sets the star image and the visible buttons. It then writes the score
 * line for the goal type and plays the completion sound. The main and restart handlers are public
 * because the lose and pause screens call them through this singleton, so this object must exist
 * wherever those screens are used.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_LevelCompleteUI : Cyvotor_ComponentSingletonObject<UI_LevelCompleteUI> {    
    public Text scoreText;
    public Image starLevelImage;

    public GUI_Button mainButton;
    public GUI_Button restartButton;
    public GUI_Button nextButton;

    public GameObject gameLevelUI;
    public GameObject battleUI;

    public Sprite[] starLevelIcon;
    public Cyvotor_AudioSetting completeAudio;

    private void Start()
    {
        // Hidden in Start, so the screen appears only when Show is called.
        Hide();

        mainButton.SetNewListener(mainButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        nextButton.SetNewListener(nextButton_OnClick);
    }

    public override void Show()
    {
        base.Show();

        switch (Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.gameMode)
        {
            case ShootingGameMode.Levels:
                {
                    gameLevelUI.SetActive(true);
                    battleUI.SetActive(false);

                    restartButton.gameObject.SetActive(true);
                    nextButton.gameObject.SetActive(true);
                    Debug.Log("Star:" + Cyvotor_ComponentSingletonObject<GameController>.instance.gamingData.starLevel);
                    // starLevel is 1-based while the sprite array is 0-based, so 2 stars picks
                    // starLevelIcon[1]. Zero stars, or more stars than there are sprites, leaves
                    // the previous sprite.
                    int star = Cyvotor_ComponentSingletonObject<GameController>.instance.gamingData.starLevel - 1;
                    if (star < starLevelIcon.Length && star >= 0)
                    {
                        starLevelImage.sprite = starLevelIcon[star];
                    }
                }
                break;
            case ShootingGameMode.Battle:
                {
                    gameLevelUI.SetActive(false);
                    battleUI.SetActive(true);

                    restartButton.gameObject.SetActive(false);
                    nextButton.gameObject.SetActive(false);
                    battleUI.GetComponent<UI_Game_BattleCompleteUI>().Show();
                }
                break;
        }

        switch (Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.goalType)
        {
            case ShootingGameGoalType.Score:
                scoreText.text = Cyvotor_ComponentSingletonObject<GameController>.instance.gamingData.gameScore + "/"
                    + Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.GetStarScore(3);
                break;
            case ShootingGameGoalType.Kill:
                // This runs after the mode switch, so it overrides the Next button that the Levels
                // branch turned on.
                nextButton.gameObject.SetActive(false);
                scoreText.text = "Kill:" +
                    Cyvotor_ComponentSingletonObject<GameController>.instance.gamingData.curKillCount + "/" +
                    Cyvotor_ComponentSingletonObject<GameController>.instance.gamingData.maxKillCount;
                break;
        }      

        Cyvotor_AudioManager.inter.Play(completeAudio);
    }

    public void mainButton_OnClick(GameObject go)
    {
        // Loads the scene by name, so a scene called Level must be in the build settings.
        SceneManager.LoadScene("Level");
    }

    public void restartButton_OnClick(GameObject go)
    {        
        // Reloads the current level's scene. GameController.gameLevelPrefab is not changed here,
        // so the same level is replayed.
        SceneManager.LoadScene(Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.loadSceneName);
    }

    private void nextButton_OnClick(GameObject go)
    {        
        GameLevel nextLevel = Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.GetNextLevel();        
        // Sets the static level before loading, as the hunt screen's play button does, so the new
        // scene starts on the next level.
        GameController.gameLevelPrefab = nextLevel;
        SceneManager.LoadScene(nextLevel.loadSceneName);
    }
}
