/*
 * Acts as the tab bar that switches between the five main menu screens. It subclasses LayoutGroup
 * so Unity's layout pass calls CalculateLayoutInputHorizontal, which restyles the tabs instead of
 * positioning them. The selected tab type is static, so it is shared by every group and persists
 * when the menu scene reloads; it starts as GameLevel, the enum's first value. Start wires clicks,
 * hides every screen, and shows the saved one. ShowUI later swaps screens and restyles the tabs.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_ButtonTabGroup : LayoutGroup
{
    /// <summary>
    /// Static, so the last chosen tab is reopened the next time the menu is built.
    /// </summary>
    private static UI_ButtonTab.UIType m_currentButtonID;

    public UI_ButtonTab.UIType currentButtonID
    {
        get { return m_currentButtonID; }
    }
    public UI_ButtonTab[] buttons;

    public float buttonHigh = 100f;
    private float groupWidth = 1080;


    /// <summary>
    /// Marks the layout dirty when tabs are added or removed so the highlight pass runs again.
    /// </summary>
    protected override void OnTransformChildrenChanged()
    {
        SetDirty();
    }

    /// <summary>
    /// Child positions and sizes are left to the children; this group only changes highlight state.
    /// </summary>
    public override void SetLayoutVertical()
    {

    }

    public override void SetLayoutHorizontal()
    {
      
    }
    /// <summary>
    /// UI Lifecycle: the first part to run
    /// </summary>
    public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();

        // Runs during every layout rebuild, in edit mode too, keeping tab highlights in step with
        // currentButtonID.
        ResetButtons();
    }

    public override void CalculateLayoutInputVertical()
    {

      
    }


    protected override void Start()
    {
        base.Start();
        for (int i = 0; i < buttons.Length; i++)
        {
            // Every tab reports clicks to the same handler, which reads the tab's type from the
            // clicked object.
            buttons[i].SetNewListener(button_OnClick);
        }

        
        // Every screen is hidden first so that only the saved tab's screen ends up visible.
        HideUI();
      
        SetUIActive(currentButtonID, true);
      
    }

    private void ResetButtons()
    {

        // Returns early on an empty array, avoiding a division for no tabs.
        if (buttons.Length <= 0)
        {
           
          
            return;
        }
        RectTransform rect = GetComponent<RectTransform>();
        groupWidth = rect.rect.width;
        // For example, a 1080-wide group with 5 tabs gives 1080 / 6 = 180.
        float width = groupWidth / (buttons.Length + 1);
        float totalOffset = 0;
    
        for (int i = 0; i < buttons.Length; i++)
        {
            UI_ButtonTab button = buttons[i];
            // Exactly the tabs whose type matches the current selection are highlighted; ids
            // follow array order.
            if (button.uiType == currentButtonID)
            {
                button.Highlight();
               
                totalOffset = width;
            }
            else
            {
                button.ClearHighlight();
            }
            button.id = i;
        }

    }
    private void button_OnClick(GameObject go)
    {
        // The clicked GameObject must carry a UI_ButtonTab, or this throws.
        ShowUI(go.GetComponent<UI_ButtonTab>().uiType);
    }

    public void ShowUI(UI_ButtonTab.UIType type)
    {
        // Clicking the already open tab does nothing, so its screen is not hidden and shown again.
        if (type == currentButtonID)
        {
            return;
        }
        SetUIActive(currentButtonID, false);
        
        m_currentButtonID = type;
        // The static id is changed before restyling, so ResetButtons highlights the new tab.
        ResetButtons();
        SetUIActive(currentButtonID, true);


    }
    private void HideUI()
    {
        // Each screen singleton is checked, since a scene may lack some of them.
        if (Cyvotor_ComponentSingletonObject<UI_GameLevelListUI>.instance != null)
        {
            Cyvotor_ComponentSingletonObject<UI_GameLevelListUI>.instance.Hide();
        }
        if (Cyvotor_ComponentSingletonObject<UI_HuntUI>.instance != null)
        {
            Cyvotor_ComponentSingletonObject<UI_HuntUI>.instance.Hide();
        }
        if (Cyvotor_ComponentSingletonObject<UI_BattleUI>.instance != null)
        {
            Cyvotor_ComponentSingletonObject<UI_BattleUI>.instance.Hide();
        }
        if (Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>.instance != null)
        {
            Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>.instance.Hide();
        }
        if (Cyvotor_ComponentSingletonObject<UI_StoreManagerUI>.instance != null)
        {
            Cyvotor_ComponentSingletonObject<UI_StoreManagerUI>.instance.Hide();
        }
    }
    private void SetUIActive(UI_ButtonTab.UIType uiID, bool isShow)
    {
        //however the below methods will be executed when the game is still in the Editor mode
        //so there is a need to stop running it when the game is not running
        if (!Application.isPlaying)
            return;

           
        // Unlike HideUI, these calls assume the screen singleton for the given type exists
        // whenever the game is playing.
        switch (uiID)
        {
            case UI_ButtonTab.UIType.GameLevel:
                if (isShow)
                {
                    Cyvotor_ComponentSingletonObject<UI_GameLevelListUI>.instance.Show();
                }
                else
                {
                    Cyvotor_ComponentSingletonObject<UI_GameLevelListUI>.instance.Hide();
                }
                break;
            case UI_ButtonTab.UIType.Hunt:
                if (isShow)
                {
                    Cyvotor_ComponentSingletonObject<UI_HuntUI>.instance.Show();
                }
                else
                {
                    Cyvotor_ComponentSingletonObject<UI_HuntUI>.instance.Hide();
                }
                break;
            case UI_ButtonTab.UIType.Battle:
                if (isShow)
                {
                    Cyvotor_ComponentSingletonObject<UI_BattleUI>.instance.Show();
                }
                else
                {
                    Cyvotor_ComponentSingletonObject<UI_BattleUI>.instance.Hide();
                }
                break;
            case UI_ButtonTab.UIType.Arsenal:
                if (isShow)
                {
                    Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>.instance.Show();
                }
                else
                {
                    Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>.instance.Hide();
                }
                break;
            case UI_ButtonTab.UIType.Store:
                if (isShow)
                {
                    Cyvotor_ComponentSingletonObject<UI_StoreManagerUI>.instance.Show();
                }
                else
                {
                    Cyvotor_ComponentSingletonObject<UI_StoreManagerUI>.instance.Hide();
            }
                break;
        }
    }

  
}
