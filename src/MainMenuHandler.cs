/*
 * Runs the main menu. Start plays menu music and hides settings. Each button handler plays a click
 * when an AudioManager exists, then loads the level, swaps panels or opens a store page.
 * SoundOnOff mutes or restores both audio systems together.
 */
using DigitalRuby.SoundManagerNamespace;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuHandler : MonoBehaviour
{
    public GameObject MenuPanel;

    public GameObject SettingPanel;

    public Text text;

    /// <summary>
    /// Starts false each time this component loads, so the first SoundOnOff press always mutes,
    /// whatever the earlier volume was.
    /// </summary>
    bool soundToggle;

    // Use this for initialization
    void Start()
    {
        // Unity's bool check on the instance skips audio when no AudioManager exists or it was
        // destroyed, instead of throwing.
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlayMusic("Music1");
        }
        SettingPanel.SetActive(false);
    }

    public void StartGame()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("Button_Click");
        }
        LoadSceneController.LoadScene("Level");
    }

    public void CallSettingPanel()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("Button_Click");
        }
        // Hiding one panel before showing the other leaves exactly one of them visible.
        MenuPanel.SetActive(false);
        SettingPanel.SetActive(true);
    }

     public void CallMenuPanel()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("Button_Click");
        }
        SettingPanel.SetActive(false);
        MenuPanel.SetActive(true);
    }

    public void MoreGames()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("Button_Click");
        }
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }

    public void RateUs()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("Button_Click");
        }
    }

    public void SoundOnOff()
    {
        // Odd presses set both volumes to 0 and both Cyvotor_AudioManager flags to true; even presses
        // restore 1 and false.
        soundToggle = !soundToggle;
        if (soundToggle)
        {
            Debug.Log("SoundOnOff");
            text.text = "Sound   Off";
            Cyvotor_AudioManager.soundOff = true;
            Cyvotor_AudioManager.musiceOff = true;
            SoundManager.MusicVolume = 0;
            SoundManager.SoundVolume = 0;
        }
        else
        {
            Debug.Log("SoundOnOff");
            text.text = "Sound   on";
            Cyvotor_AudioManager.soundOff = false;
            Cyvotor_AudioManager.musiceOff = false;
            SoundManager.MusicVolume = 1;
            SoundManager.SoundVolume = 1;
        }
    }
}
