/*
 * Draws one level button in the hunt list. SetLevel stores the level, reloads its saved data, and
 * shows either its star rating or a greyed lock state. UI_HuntUI reads the stored level back when
 * the button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Hunt_LevelUI : MonoBehaviour
{
    public Sprite star3Icon;
    public Sprite star2Icon;
    public Sprite star1Icon;

    public Text levelText;
    public Image starImage;

    public GameObject unlockUI;
    public GameObject lockUI;

    private GUI_Materials m_guiMaterials;
    public GUI_Materials guiMaterials
    {
        get
        {
            // Fetched on first use, so it is available whenever SetLevel first runs.
            if (m_guiMaterials == null)
            {
                m_guiMaterials = GetComponent<GUI_Materials>();
            }
            return m_guiMaterials;
        }
    }

    private GameLevel m_level;
    public GameLevel level
    {
        get
        {
            return m_level;
        }
    }

    private void Start()
    {

    }

   
    public void SetLevel(GameLevel setLevel)
    {
        // A null level leaves the button showing whatever it showed before.
        if (setLevel == null)
        {
            return;
        }

        m_level = setLevel;
        setLevel.LoadData();

        levelText.text = "Level:" + (setLevel.levelID + 1);

        if (setLevel.isUnlock)
        {
            // The colour is reset first, because a previous level with 0 stars may have dimmed it.
            starImage.color = Color.white;
            switch (setLevel.starCount)
            {
                case 0:
                    // An unlocked level with no stars reuses the one-star sprite, tinted black at
                    // 40% alpha. Star counts outside 0 to 3 keep the previous sprite.
                    starImage.color = new Color(0f, 0f, 0f, 0.4f);
                    starImage.sprite = star1Icon;
                    break;
                case 1:
                    starImage.sprite = star1Icon;
                    break;
                case 2:
                    starImage.sprite = star2Icon;
                    break;
                case 3:
                    starImage.sprite = star3Icon;
                    break;
            }

            unlockUI.SetActive(true);
            lockUI.SetActive(false);

            guiMaterials.CancelGrayShader();
        }
        else
        {
            unlockUI.SetActive(false);
            lockUI.SetActive(true);

            guiMaterials.SetGrayShader();
        }
    }
}
