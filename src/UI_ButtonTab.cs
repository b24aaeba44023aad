/*
 * Styles a single bottom-bar tab and forwards its clicks. Selected tabs get the highlight color, a
 * visible name, and a full-size icon shifted left; others get a hidden name, a smaller centered
 * gray icon and the standard color. Each public method calls Awake itself when its references are
 * still null, because the group's layout pass can call them before this component's Awake has run,
 * including in edit mode. The "Name", "Icon" and "Icon/IconImage" children must exist.
 */
using DigitalRuby.SoundManagerNamespace;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UI_ButtonTab : MonoBehaviour
{
    public enum UIType
    {
        GameLevel,
        Hunt,
        Battle,
        Arsenal,
        Store,
    }
    public Color highlightColor = Color.green;
    public Color standardColor = Color.white;

    private Image background;
    private Image iconImage;
    private GUI_Button button;
    private Text nameUI;
    private Transform iconUI;
    private int m_id;

    public UIType uiType;
    /// <summary>
    /// Set by UI_ButtonTabGroup to the tab's index in its buttons array.
    /// </summary>
    public int id
    {
        get { return m_id; }
        set { m_id = value; }
    }
    void Awake()
    {
        background = GetComponent<Image>();
        button = GetComponent<GUI_Button>();
        
        nameUI = transform.Find("Name").GetComponent<Text>();
        iconUI = transform.Find("Icon");
        iconImage = iconUI.Find("IconImage").GetComponent<Image>();
    }

    public void SetID(int setID)
    {
        id = setID;
    }

    public void Highlight()
    {
        if (nameUI == null)
        {
            Awake();
        }
        background.color = highlightColor;
        nameUI.color = new Color(nameUI.color.r, nameUI.color.g, nameUI.color.b, 1);

        // The icon moves left by 70 units to make room for the name, which becomes fully opaque.
        iconUI.localPosition = new Vector3(-70, 0, 0);
        iconUI.localScale = Vector3.one;
        if (iconImage != null)
        {
            iconImage.color = Color.white;
        }
    }
    public void ClearHighlight( )
    {
        if( nameUI == null)
        {
            Awake();
        }
        background.color = standardColor;

        // Only alpha changes, so the name keeps its color while turning invisible.
        nameUI.color = new Color(nameUI.color.r, nameUI.color.g, nameUI.color.b, 0);

        iconUI.localPosition = new Vector3(0, 0, 0);
        // Unselected icons shrink to 70% and are tinted gray.
        iconUI.localScale = Vector3.one * 0.7f;

        if (iconImage != null)
        {
            iconImage.color = new Color(0.7f, 0.7f, 0.7f, 1);
        }
    }
    public void SetSize(float width,float high)
    {
        if (background == null)
        {
            Awake();
        }
        background.rectTransform.sizeDelta = new Vector2(width, high);
    }

    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick buttonEvent)
    {
        if (button == null)
        {
            Awake();
        }
        button.SetNewListener(buttonEvent);
    }
   
}
