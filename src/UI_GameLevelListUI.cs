/*
 * Builds the level-select screen from GameLevelManager. Awake sizes the grids from the canvas
 * width, clones one level grid per group, and fills each with level icons. The last unlocked level
 * found becomes the selected one. Selecting an icon moves a flash marker onto it and shows its
 * number and star score thresholds. The Play button stores the selected level in
 * GameController.gameLevelPrefab, switches the music and loads that level's scene. Start swaps the
 * menu music in when an AudioManager is present.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DigitalRuby.SoundManagerNamespace;

public class UI_GameLevelListUI : Cyvotor_ComponentSingletonObject<UI_GameLevelListUI>
{
    public GameLevelManager levelManager;
    public UI_GameLevel_LevelIcon levelIcon;
    public Transform levelGroupRoot;
    public Transform levelRoot;
    /// <summary>
    /// Static index of the group holding the last unlocked level, overwritten while groups are
    /// filled.
    /// </summary>
    public static int unlockGroupID;
    [Header("Level Info")]
    public Text levelName;
    public Text[] starScoreText;
    public GUI_Button playButton;

    private int currentGroupID;

    /// <summary>
    /// The selected level; Play reads it, so at least one level must be unlocked before Play is
    /// pressed.
    /// </summary>
    private UI_GameLevel_LevelIcon lastUnlockIcon;

    public Transform lastFlash;

    private Canvas canvas;
    private GUI_ScrollChildCenter childCenter;
    public override void Awake()
    {
        base.Awake();

        canvas = GetComponentInParent<Canvas>();

        childCenter = GetComponentInChildren<GUI_ScrollChildCenter>();

        // Each scroll page is the canvas width minus 600 wide and 2400 tall.
        childCenter.content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(canvas.GetComponent<RectTransform>().rect.width - 600, 2400);
        Transform[] levelRootArr = new Transform[levelManager.groupCount];
        // For example, a 1920-wide canvas gives (1920 - 1200) / 4 = 180; a 2200-wide one gives
        // 250, which the next line caps at 230.
        float spacing = (canvas.GetComponent<RectTransform>().rect.width - 1200) / 4f;

        spacing = spacing > 230? 230:spacing;
        levelRoot.GetComponent<GridLayoutGroup>().spacing = new Vector2(spacing,157);

        // The grid is cloned before any icons are added, so every clone starts empty and already
        // has the spacing set above; group 0 reuses the original.
        for (int i = 0; i < levelManager.groupCount; i++)
        {
            if (i == 0)
            {
                levelRootArr[i] = levelRoot;
            }
            else
            {
                levelRootArr[i] = GameObject.Instantiate(levelRoot, levelGroupRoot);

            }

        }
        // Filling happens in a second pass, after all group grids exist.
        for (int i = 0; i < levelManager.groupCount; i++)
        {
            ShowGroup(i, levelRootArr[i]);
        }
        playButton.SetNewListener(PlayButton_OnClick);
    }

    private void Start()
    {
        Debug.Log("Inside Start Method");

        if(AudioManager.Instance)
        {
            //Stop a music by source name
            AudioManager.Instance.StopMusic("Ingame");

            //Play a music by name
            AudioManager.Instance.PlayMusic("Music1");
        }

    }

    void ShowGroup(int index, Transform root)
    {
        if (index >= levelManager.groupCount)
        {
            return;
        }
        GameLevelGroup group = levelManager.GetGroup(index);

        for (int i = 0; i < group.levelCount; i++)
        {
            GameLevel level = group.GetLevel(i);
            UI_GameLevel_LevelIcon levelIcon = GetLevelIcon(root);
            levelIcon.SetLevel(level);
            // Each unlocked level overwrites the selection, so the last unlocked level in the last
            // group processed ends up selected.
            if (level.isUnlock)
            {
                unlockGroupID = index;

                ShowLevelInfo(levelIcon);
            }
        }

    }
    UI_GameLevel_LevelIcon GetLevelIcon(Transform root)
    {
        // Each level gets a fresh icon cloned from the template and parented to its group's grid.
        GameObject go = GameObject.Instantiate(levelIcon.gameObject, root);

        UI_GameLevel_LevelIcon li = go.GetComponent<UI_GameLevel_LevelIcon>();
        li.SetNewListener(LevelIcon_OnClick);
        return li;
    } 

    private void ShowLevelInfo(UI_GameLevel_LevelIcon icon)
    {
        lastUnlockIcon = icon;
        // The flash is reparented onto the selected icon and moved to sibling index 0, so it
        // renders behind the icon's other children.
        lastFlash.parent = lastUnlockIcon.transform;
        lastFlash.localPosition = Vector3.zero;
        lastFlash.SetSiblingIndex(0);
        // Level ids are zero-based, so they are shown plus one.
        levelName.text = "Level:" + (icon.getLevel.levelID + 1);

        // Shows the score needed for stars 1 to 3; starScoreText needs at least three entries.
        for(int i = 0;i < 3;i++)
        {
            starScoreText[i].text = icon.getLevel.GetStarScore(i + 1).ToString();
        }
    }
    private void LevelIcon_OnClick(GameObject go)
    {
        UI_GameLevel_LevelIcon levelIcon = go.GetComponent<UI_GameLevel_LevelIcon>();
        // Clicks on locked levels are ignored, leaving the current selection in place.
        if (levelIcon.getLevel.isUnlock)
        {
            ShowLevelInfo(levelIcon);
        }
    }
    private void PlayButton_OnClick (GameObject go)
    {

        if (AudioManager.Instance)
        {
            //Stop a music by source name
            AudioManager.Instance.StopMusic("Music1");

            //Play a music by name
            AudioManager.Instance.PlayMusic("Ingame");
        }


        Debug.Log("Go " + go);
        GameController.gameLevelPrefab = lastUnlockIcon.getLevel;
        SceneManager.LoadScene(lastUnlockIcon.getLevel.loadSceneName);
    }
    /// <summary>
    /// Does the same as the Play click handler, but without changing the music.
    /// </summary>
    public void PlayButton()
    {
      
        GameController.gameLevelPrefab = lastUnlockIcon.getLevel;
        SceneManager.LoadScene(lastUnlockIcon.getLevel.loadSceneName);
    }
  
}
