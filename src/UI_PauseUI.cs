/*
 * Pauses the game while shown by setting Time.timeScale to 0 and restores it to 1 on Hide. Every
 * path out of this screen therefore goes through Hide.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_PauseUI : Cyvotor_ComponentSingletonObject<UI_PauseUI>
{
    public GUI_Button mainButton;
    public GUI_Button restartButton;

    private void Start()
    {
        mainButton.SetNewListener(mainButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        Hide();
    }

    public override void Show()
    {
        base.Show();
        Time.timeScale = 0;
    }

    public override void Hide()
    {
        base.Hide();
        Time.timeScale = 1;
    }

    private void mainButton_OnClick(GameObject go)
    {
        // The scene load is requested first, then Hide restores the global time scale so the next
        // scene does not start frozen.
        Cyvotor_ComponentSingletonObject<UI_LevelCompleteUI>.instance.mainButton_OnClick(go);        
        Hide();
    }

    private void restartButton_OnClick(GameObject go)
    {        
        // Only closes the screen and resumes time; the level is not reloaded.
        Hide();
    }
}
