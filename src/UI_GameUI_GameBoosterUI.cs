/*
 * Controls one booster button in the game HUD. On start it loads the booster's saved count; when
 * none remain it greys the button and hides the counter. It also hides itself entirely on
 * Kill-goal levels. UseBooster is called by the HUD's click handler: it sets the matching flag on
 * the player controller, spends one from the count and greys the button, so each button works at
 * most once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameUI_GameBoosterUI : MonoBehaviour
{
    public GUI_Button button;
    public ShootingGameBooster booster;

    public GameObject countUI;
    public Text countText;
    public Image icon;
    
    private GUI_Materials guiMaterials;
    /// <summary>
    /// Cleared when the stored count starts at zero or after one use; once it is false, UseBooster
    /// always returns false.
    /// </summary>
    private bool haveBooster = true;

    private void Start()
    {
        guiMaterials = GetComponent<GUI_Materials>();
        booster.Load();

        // This must run before any click, since guiMaterials is assigned only here and
        // SetGrayShader uses it.
        if (booster.count <= 0)
        {
            countUI.SetActive(false);
            haveBooster = false;
            guiMaterials.SetGrayShader();            
        }

        icon.sprite = booster.icon;

        // Outside a game scene the button keeps its default visibility.
        if (Cyvotor_ComponentSingletonObject<GameController>.instance == null)
        {
            return;
        }

        switch(Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.goalType)
        {
            case ShootingGameGoalType.Score:
                {
                    gameObject.SetActive(true);
                }
                break;
            case ShootingGameGoalType.Kill:
                {
                    gameObject.SetActive(false);
                }
                break;
        }
    }

    private void Update()
    {
        // The counter is hidden when the count starts at 0, so it is refreshed only while visible.
        if (countUI.activeSelf)
        {
            countText.text = booster.count.ToString();
        }
    }

    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        button.SetNewListener(clickEvent);
    }

    public void SetGrayShader()
    {
        guiMaterials.SetGrayShader();
    }

    public bool UseBooster()
    {
        if (!haveBooster)
        {
            return false;
        }

        switch (booster.type)
        {
            case ShootingGameBooster.BoosterType.ClearWind:
                {
                    // A flag already set on the player means the effect is active, so the count is
                    // not spent again.
                    if (Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.useClearWind)
                    {
                        return false;                        
                    }
                    Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.useClearWind = true;
                    // ClearWind is the only booster that also acts on the controller at once;
                    // MaxZoom and ScoreBouns only raise their player flags.
                    Cyvotor_ComponentSingletonObject<GameController>.instance.ClearWind();                    
                }
                break;
            case ShootingGameBooster.BoosterType.MaxZoom:
                {
                    if (Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.useMaxZoom)
                    {
                        return false;                        
                    }
                    Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.useMaxZoom = true;
                }
                break;
            case ShootingGameBooster.BoosterType.ScoreBouns:
                {
                    if (Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.useScoreBouns)
                    {
                        return false;                        
                    }
                    Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.useScoreBouns = true;
                }
                break;
        }

        // Reached only after a flag was newly set. For example, a count of 3 becomes 2, yet the
        // button still greys out because haveBooster allows just one use.
        booster.ChangeCount(-1);
        SetGrayShader();
        haveBooster = false;

        return true;
    }
}
