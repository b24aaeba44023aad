using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public abstract class HubWorld : World
{
    protected HubWorld()
    {
        Hub.Register();
    }

    protected static void OpenHub()
    {
        Engine.LoadScene("Level");
        Engine.Frames(2);
    }
}

public class TabTests : HubWorld
{
    static bool Shown(MonoBehaviour screen) { return screen.gameObject.activeSelf; }

    [Fact]
    public void TheTabGroupShowsOneScreenAndHighlightsItsTab()
    {
        OpenHub();
        Assert.True(Shown(UI_GameLevelListUI.instance));
        Assert.False(Shown(Hub.hunt) || Shown(Hub.battle) || Shown(Hub.arsenal) || Shown(Hub.store));
        UI_ButtonTab levelTab = Hub.tabs.buttons[0], huntTab = Hub.tabs.buttons[1];
        Assert.Equal(levelTab.highlightColor, levelTab.GetComponent<Image>().color);
        Assert.Equal(1, levelTab.transform.Find("Name").GetComponent<Text>().color.a);
        Assert.Equal(new Vector3(-70, 0, 0), levelTab.transform.Find("Icon").localPosition);
        Assert.Equal(0, huntTab.transform.Find("Name").GetComponent<Text>().color.a);
        Assert.Equal(Vector3.one * 0.7f, huntTab.transform.Find("Icon").localScale);

        Click(huntTab.GetComponent<GUI_Button>());
        Assert.True(Shown(Hub.hunt));
        Assert.False(Shown(UI_GameLevelListUI.instance));
        Assert.Equal(huntTab.highlightColor, huntTab.GetComponent<Image>().color);
        Assert.Equal(levelTab.standardColor, levelTab.GetComponent<Image>().color);

        Click(Hub.tabs.buttons[3].GetComponent<GUI_Button>());
        Assert.True(Shown(Hub.arsenal));
        Assert.True(Hub.arsenal.arsenalRoot.gameObject.activeSelf);
        Assert.False(Shown(Hub.hunt));
    }

    [Fact]
    public void TheTopBarShowsGoldAndLevelAndOpensTheStore()
    {
        PlayerDataManager.inter.gold = 1234;
        OpenHub();
        Assert.Equal("1234", Hub.top.goldText.text);
        Assert.Equal("1", Hub.top.levelText.text);
        Assert.Equal("0/300", Hub.top.expText.text);
        Click(Hub.top.moreCoinButton);
        Assert.Equal(UI_ButtonTab.UIType.Store, Hub.tabs.currentButtonID);
        Assert.True(Hub.store.gameObject.activeSelf);
        Engine.Frame();
        Assert.Equal(2, Hub.store.GetComponentsInChildren<UI_Store_ItemUI>().Length);
    }

    [Fact]
    public void TipsStartHiddenAndShowTheirTextWithTheTween()
    {
        OpenHub();
        Assert.False(Hub.tips.gameObject.activeSelf);
        Hub.tips.Show("Hello");
        Assert.True(Hub.tips.gameObject.activeSelf);
        Assert.Equal("Hello", Hub.tips.text.text);
        Assert.Equal(Vector3.zero, Hub.tips.transform.localScale);
        Engine.Run(0.5f);
        Assert.InRange(Hub.tips.transform.localScale.x, 0.4f, 0.6f);
    }
}
