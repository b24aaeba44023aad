/*
 * Displays one level in the level grid. SetLevel loads the level's saved data first, so the unlock
 * state and star count it reads are current. Unlocked levels show their one-based number and a
 * star sprite, with the shader set back from gray. Locked levels show the lock overlay in gray.
 * Clicks go to a listener supplied by the list screen.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_GameLevel_LevelIcon : MonoBehaviour
{
    public Text levelText;
    public Image starLevel;
    public Sprite[] starLevelSprite;
    public GameObject unlockUI;
    public GameObject lockUI;

    private GameLevel m_Level;

    private GUI_Button button;
    private GUI_Materials gui_Materials;
    private UI_GameLevelListUI GameLevelStart;
    private GameObject Button;


    public GameLevel getLevel
    {
        get { return m_Level; }
    }

    void Awake()
    {
        button = GetComponent<GUI_Button>();
        gui_Materials = GetComponent<GUI_Materials>();
    }

    public void SetLevel(GameLevel level)
    {

        // Loads the level's stored data before isUnlock and starCount are read below.
        level.LoadData();

        m_Level = level;
        if (level.isUnlock)
        {
            unlockUI.SetActive(true);
            lockUI.SetActive(false);

            levelText.text = (level.levelID + 1).ToString();
            // The sprite array is indexed by stars minus one: 2 stars uses starLevelSprite[1].
            // Out-of-range counts keep the existing sprite.
            int index = level.starCount - 1;
            if (index >= 0 && index < starLevelSprite.Length)
            {
                starLevel.sprite = starLevelSprite[index];
            }
            // With no stars earned, the star image is hidden.
            if(level.starCount == 0)
            {
                starLevel.gameObject.SetActive(false);
            }

            gui_Materials.CancelGrayShader();


            Debug.Log("GO " + this.gameObject);
        }
        else
        {
            unlockUI.SetActive(false);
            lockUI.SetActive(true);

            gui_Materials.SetGrayShader();
        }
    }

    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        // Fetches the button here in case Awake has not run yet.
        if (button == null)
        {
            button = GetComponent<GUI_Button>();
        }
        button.SetNewListener(clickEvent);

    }
   

}
