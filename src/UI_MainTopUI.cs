/*
 * Refreshes the main menu's top bar every frame from PlayerDataManager: gold, the player level
 * shown one-based, and experience as text and as a fill ratio. The coin button opens the store tab
 * of the button group.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_MainTopUI : MonoBehaviour
{
    public Text goldText;

    public Text levelText;
    public Text expText;
    public Slider expScrollbar;

    public GUI_Button moreCoinButton;

    public UI_ButtonTabGroup buttonGroup;


    private void Update()
    {
        goldText.text = PlayerDataManager.inter.gold.ToString();

        int[] levelData = PlayerDataManager.inter.playerLevelData;
        levelText.text = (levelData[0]+1).ToString();
        expText.text = levelData[1] + "/" + levelData[2];
        // Index 1 is divided by index 2, with 1f forcing float division; 30 of 120 gives 0.25.
        expScrollbar.value = (levelData[1] * 1f) / (levelData[2]);

        moreCoinButton.SetNewListener(moreCoinButton_OnClick);
    }

    private void moreCoinButton_OnClick(GameObject go)
    {
        buttonGroup.ShowUI(UI_ButtonTab.UIType.Store);
    }
}
