/*
 * Builds the hunt level-select screen from a GameLevelManager. Show creates or reuses one button
 * per group, loads every level's saved data and picks the current level. It then fills the level
 * list for that level's group and the info panel. Group buttons swap the level list, and level
 * buttons change currentLevel and refresh the info panel. The play button passes the chosen level
 * to GameController through a static field before loading its scene. Buttons are pooled in two
 * lists and never destroyed, so repeated Show calls reuse them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_HuntUI : Cyvotor_ComponentSingletonObject<UI_HuntUI>
{
    public GameLevelManager levelManager;

    [Header("LevelListUI")]
    public Transform groupRoot;
    public Transform levelRoot;
    public Transform comingSoonUI;
    public UI_Hunt_GroupUI groupUI;
    public UI_Hunt_LevelUI levelUI;
    
    [Header("LevelInfoUI")]
    public GameObject unlockUI;
    public GameObject lockUI;
    public GUI_Button playButton;
    public Text levelText;
    public Text killText;
    public Text lockText;
    public Text[] starTexts;
    
    /// <summary>
    /// Group of the last unlocked level found in Show; it stays 0 if no level is unlocked.
    /// </summary>
    private int currentGroupID;
    private GameLevel currentLevel;
    
    private List<UI_Hunt_GroupUI> groupUIs = new List<UI_Hunt_GroupUI>();
    private List<UI_Hunt_LevelUI> levelUIs = new List<UI_Hunt_LevelUI>();


    private void Start()
    {
        playButton.SetNewListener(playButton_OnClick);
    }


    public override void Show()
    {
        base.Show();

        // Group buttons are only ever added. If the manager has fewer groups than on a previous
        // Show, the extra buttons stay.
        for (int i = 0; i < levelManager.groupCount; i++)
        {
            GameLevelGroup gameLevelGroup = levelManager.GetGroup(i);
            if (i >= groupUIs.Count)
            {
                var go = Instantiate(groupUI.gameObject, groupRoot);
                var newGroupUI = go.GetComponent<UI_Hunt_GroupUI>();
                groupUIs.Add(newGroupUI);                

                // The listener is attached once, when the button is created; reused buttons keep
                // it.
                newGroupUI.GetComponent<GUI_Button>().SetNewListener(GroupOnClick);
            }

            groupUIs[i].SetGroupID(i);

            for (int j = 0; j < gameLevelGroup.levelCount; j++)
            {
                GameLevel gameLevel = gameLevelGroup.GetLevel(j);
                gameLevel.LoadData();

                // Levels are scanned in order, so the last unlocked one wins. With levels 1 to 3
                // unlocked in group 0 and level 1 unlocked in group 1, the selection ends on group
                // 1's first level.
                if (gameLevel.isUnlock)
                {
                    currentGroupID = i;
                    currentLevel = gameLevel;
                }

                // Falls back to the first level scanned only when currentLevel is still null.
                // Because currentLevel persists across Show calls, an earlier selection survives
                // unless an unlocked level overrides it.
                if (currentLevel == null)
                {
                    currentLevel = gameLevel;
                }
            }
        }

        ShowGroupLevel(currentGroupID);
        ShowLevelInfo();
    }

    private void GroupOnClick(GameObject go)
    {
        ShowGroupLevel(go.GetComponent<UI_Hunt_GroupUI>().groupID);
    }

    private void ShowGroupLevel(int groupID)
    {
        // A group index out of range leaves the level list unchanged.
        if (groupID < levelManager.groupCount)
        {
            GameLevelGroup gameLevelGroup = levelManager.GetGroup(groupID);

            // Loops over the larger of the level count and the pool size, so buttons are created
            // when needed and surplus ones are hidden. A group of 5 shown after a group of 8 shows
            // 5 buttons and hides 3.
            int maxLevelCount = gameLevelGroup.levelCount > levelUIs.Count ? gameLevelGroup.levelCount : levelUIs.Count;

            for (int i = 0; i < maxLevelCount; i++)
            {
                if (i >= levelUIs.Count)
                {
                    var go = Instantiate(levelUI.gameObject, levelRoot);
                    var newLevelUI = go.GetComponent<UI_Hunt_LevelUI>();
                    levelUIs.Add(newLevelUI);                    

                    newLevelUI.GetComponent<GUI_Button>().SetNewListener(LevelOnClick);
                }

                if (i >= gameLevelGroup.levelCount)
                {
                    levelUIs[i].gameObject.SetActive(false);
                }
                else
                {
                    levelUIs[i].SetLevel(gameLevelGroup.GetLevel(i));                    
                    levelUIs[i].gameObject.SetActive(true);
                }
            }
        }

        // Keeps the coming-soon entry after all level buttons, including newly instantiated ones.
        comingSoonUI.SetAsLastSibling();
    }

    private void ShowLevelInfo()
    {
        if (currentLevel == null)
        {
            return;
        }

        // Reloads saved data so the lock state and star scores reflect progress made since Show.
        currentLevel.LoadData();

        if (currentLevel.isUnlock)
        {
            unlockUI.SetActive(true);
            lockUI.SetActive(false);
        }
        else
        {
            unlockUI.SetActive(false);
            lockUI.SetActive(true);

            if (currentLevel.unlockPremise != null)
            {
                // Level IDs are zero-based, so levelID 2 is shown as the 3th training camp.
                lockText.text = "Need to unlock the " + (currentLevel.unlockPremise.levelID + 1) + "th training camp";
            }
            else
            {
                lockText.text = "Not yet unlocked";
            }
        }

        if (currentLevel.killGoalData.isFixedOrgan)
        {
            killText.text = currentLevel.killGoalData.fixedOrgan.ToString() + " Kill";
        }
        else
        {
            killText.text = "Kill";
        }

        for (int j = 0; j < starTexts.Length; j++)
        {
            starTexts[j].text = currentLevel.GetStarScore(j + 1).ToString();
        }

        levelText.text = "Level:" + (currentLevel.levelID + 1);
    }

    private void LevelOnClick(GameObject go)
    {
        UI_Hunt_LevelUI ui = go.GetComponent<UI_Hunt_LevelUI>();
        currentLevel = ui.level;
        ShowLevelInfo();
    }


    private void playButton_OnClick(GameObject go)
    {
        if (currentLevel == null)
        {
            return;
        }

        // A static field is set so the chosen level is still reachable after the scene changes.
        GameController.gameLevelPrefab = currentLevel;
        LoadSceneController.LoadScene(currentLevel.loadSceneName);
    }
    public override void Hide()
    {
        base.Hide();
    }
}
