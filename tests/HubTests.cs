/*
 * Exercises the hub scene "Level" through its screens: the tab group, the top bar, tips, the level
 * list and its level data, the arsenal and the store. HubWorld.OpenHub loads the scene and steps
 * two frames, so each test sets player data first (gold, stars, unlocks) and then opens the hub to
 * see that data shown. State is shared through PlayerDataManager.inter, PlayerPrefs and the Scenes
 * registry, and clicks go through the World base's Click helper.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Base for hub tests that adds only the OpenHub helper to World.
/// </summary>
public abstract class HubWorld : World
{
    protected static void OpenHub()
    {
        Engine.LoadScene("Level");
        // Two frames pass before any test reads the hub's text, colours or child counts.
        Engine.Frames(2);
    }
}

public class TabTests : HubWorld
{
    /// <summary>
    /// activeSelf reads only the screen's own flag, so a screen counts as shown even under an
    /// inactive parent.
    /// </summary>
    static bool Shown(MonoBehaviour screen) { return screen.gameObject.activeSelf; }

    [Fact]
    public void TheTabGroupShowsOneScreenAndHighlightsItsTab()
    {
        OpenHub();
        Assert.True(Shown(UI_GameLevelListUI.instance));
        // At open only the level list is up; the hunt, battle, arsenal and store screens all start
        // hidden.
        Assert.False(Shown(Scenes.hunt) || Shown(Scenes.battle) || Shown(Scenes.arsenal) || Shown(Scenes.store));
        // Tab order in the group: index 0 is the level tab, 1 the hunt tab, and 3 (clicked below)
        // the arsenal tab.
        UI_ButtonTab levelTab = Scenes.tabs.buttons[0], huntTab = Scenes.tabs.buttons[1];
        // The chosen tab gets its highlight colour, a fully opaque name and its icon moved to x
        // -70; an unchosen tab has a transparent name and an icon scaled to 0.7.
        Assert.Equal(levelTab.highlightColor, levelTab.GetComponent<Image>().color);
        Assert.Equal(1, levelTab.transform.Find("Name").GetComponent<Text>().color.a);
        Assert.Equal(new Vector3(-70, 0, 0), levelTab.transform.Find("Icon").localPosition);
        Assert.Equal(0, huntTab.transform.Find("Name").GetComponent<Text>().color.a);
        Assert.Equal(Vector3.one * 0.7f, huntTab.transform.Find("Icon").localScale);

        // One click swaps both the shown screen and the tab colours: the new tab takes
        // highlightColor and the old one falls back to standardColor.
        Click(huntTab.GetComponent<GUI_Button>());
        Assert.True(Shown(Scenes.hunt));
        Assert.False(Shown(UI_GameLevelListUI.instance));
        Assert.Equal(huntTab.highlightColor, huntTab.GetComponent<Image>().color);
        Assert.Equal(levelTab.standardColor, levelTab.GetComponent<Image>().color);

        Click(Scenes.tabs.buttons[3].GetComponent<GUI_Button>());
        Assert.True(Shown(Scenes.arsenal));
        // Opening the arsenal also activates its inner arsenalRoot.
        Assert.True(Scenes.arsenal.arsenalRoot.gameObject.activeSelf);
        Assert.False(Shown(Scenes.hunt));
    }

    [Fact]
    public void TheTopBarShowsGoldAndLevelAndOpensTheStore()
    {
        // Gold is set before the hub opens so the top bar reads 1234 when it starts.
        PlayerDataManager.inter.gold = 1234;
        OpenHub();
        Assert.Equal("1234", Scenes.top.goldText.text);
        // With no exp the shown level is 1 and the bar reads 0 of the 300 needed.
        Assert.Equal("1", Scenes.top.levelText.text);
        Assert.Equal("0/300", Scenes.top.expText.text);
        // The coin button switches the tab group to Store rather than opening a separate window.
        Click(Scenes.top.moreCoinButton);
        Assert.Equal(UI_ButtonTab.UIType.Store, Scenes.tabs.currentButtonID);
        Assert.True(Scenes.store.gameObject.activeSelf);
        // The store rows exist only after a frame; it lists five items.
        Engine.Frame();
        Assert.Equal(5, Scenes.store.GetComponentsInChildren<UI_Store_ItemUI>().Length);
    }

    [Fact]
    public void TipsStartHiddenAndShowTheirTextUntilTheTweenFadesItOut()
    {
        OpenHub();
        Assert.False(Scenes.tips.gameObject.activeSelf);
        // Show activates the tip, sets its text and starts it fully opaque.
        Scenes.tips.Show("Hello");
        Assert.True(Scenes.tips.gameObject.activeSelf);
        Assert.Equal("Hello", Scenes.tips.text.text);
        Assert.Equal(1, Scenes.tips.text.color.a);
        Engine.Run(0.5f);
        // Half a second in, alpha is between 0.4 and 0.6; 2.5 seconds in, the text has faded to 0.
        Assert.InRange(Scenes.tips.text.color.a, 0.4f, 0.6f);
        Engine.Run(2);
        Assert.Equal(0, Scenes.tips.text.color.a);
    }
}

public class LevelListTests : HubWorld
{
    [Fact]
    public void PagesAndIconsShowEachLevelAndPlayStartsTheShownOne()
    {
        // Two stars on level 1 and level 2 unlocked, both before the list is built.
        Scenes.Level1.SetStar(2);
        Scenes.Level1.UnlockNextLevel();
        OpenHub();
        UI_GameLevelListUI list = UI_GameLevelListUI.instance;
        // Each page cell is the screen width less 600 wide and 2400 high.
        Assert.Equal(new Vector2(Screen.width - 600, 2400), list.levelGroupRoot.GetComponent<GridLayoutGroup>().cellSize);
        UI_GameLevel_LevelIcon[] icons = list.GetComponentsInChildren<UI_GameLevel_LevelIcon>();
        // Five level icons are split over two pages under levelGroupRoot.
        Assert.Equal(5, icons.Length);
        Assert.Equal(2, list.levelGroupRoot.childCount);
        Assert.Equal("1", icons[0].levelText.text);
        // A starred level shows the sprite for its count; an unstarred one hides its star image.
        Assert.Equal("Star2", icons[0].starLevel.sprite.name);
        Assert.False(icons[1].starLevel.gameObject.activeSelf);
        // The list opens on Level:2, the furthest level unlocked, and shows "28" for that level's
        // third star score.
        Assert.Equal("Level:2", list.levelName.text);
        Assert.Equal("28", list.starScoreText[2].text);

        // Clicking an unlocked icon moves the selection back to Level:1.
        Click(icons[0].GetComponent<GUI_Button>());
        Assert.Equal("Level:1", list.levelName.text);
        // Play loads Scene01 a frame later and hands the chosen level to the GameController.
        Click(list.playButton);
        Engine.Frame();
        Assert.Equal("Scene01", Engine.activeScene);
        Assert.Same(Scenes.Level1, GameController.instance.gameLevel);
    }

    [Fact]
    public void LockedIconsAreGreyedAndCannotBeShown()
    {
        OpenHub();
        UI_GameLevelListUI list = UI_GameLevelListUI.instance;
        UI_GameLevel_LevelIcon locked = list.GetComponentsInChildren<UI_GameLevel_LevelIcon>()[1];
        // A locked icon shows its lock, takes the grey button material and keeps white text.
        Assert.True(locked.lockUI.activeSelf);
        Assert.Equal("Cyvotor_ButtonGrayMaterial", locked.GetComponent<Image>().material.name);
        Assert.Equal(Color.white, locked.GetComponentInChildren<Text>(true).color);
        // Clicking a locked icon leaves the selection on Level:1.
        Click(locked.GetComponent<GUI_Button>());
        Assert.Equal("Level:1", list.levelName.text);
    }

    [Fact]
    public void LevelDataGroupsNamesAndMembership()
    {
        GameLevelManager manager = Scenes.levelManager;
        GameLevel first = Scenes.Level1;
        Assert.True(manager.ContainsLevel(first));
        Assert.False(manager.ContainsLevel(Scenes.battleLevel));
        // Two groups hold the five levels, three in Group1 and two in Group2; AddGroup appends one
        // named "Unnamed".
        Assert.Equal(new[] { "Group1", "Group2" }, manager.groupNames);
        manager.AddGroup();
        Assert.Equal(new[] { "Group1", "Group2", "Unnamed" }, manager.groupNames);
        // GetNextLevel runs across groups: the last level of group 0 (index 2) leads to the first
        // of group 1, and the last of group 1 has no next level.
        Assert.Same(manager.GetGroup(1).GetLevel(0), manager.GetGroup(0).GetLevel(2).GetNextLevel());
        Assert.Null(manager.GetGroup(1).GetLevel(1).GetNextLevel());
        // Removing group 0 leaves two groups, drops level 1 from membership and makes index 2
        // return null.
        manager.RemoveGroup(manager.GetGroup(0));
        Assert.Equal(2, manager.groupCount);
        Assert.False(manager.ContainsLevel(first));
        Assert.Null(manager.GetGroup(2));
    }

    [Fact]
    public void UnlockAllLevelsUnlocksEveryLevel()
    {
        GameLevel far = Scenes.huntLevels.GetGroup(1).GetLevel(0);
        // isUnlock is read in LoadData, so the second LoadData is what picks up the unlock that
        // UnlockedAllLevels saved.
        far.LoadData();
        Assert.False(far.isUnlock);
        far.UnlockedAllLevels();
        far.LoadData();
        Assert.True(far.isUnlock);
    }
}

public class ArsenalTests : HubWorld
{
    /// <summary>
    /// Read again on each call, so after a page change it returns the new page's rows.
    /// </summary>
    static UI_Arsenal_ItemUI[] Items() { return Scenes.arsenal.itemUIRoot.GetComponentsInChildren<UI_Arsenal_ItemUI>(); }

    [Fact]
    public void PagesListItemsAndShowTheChosenOne()
    {
        OpenHub();
        // Showing the arsenal through the tab group needs a frame before its item rows exist.
        Scenes.tabs.ShowUI(UI_ButtonTab.UIType.Arsenal);
        Engine.Frame();
        UI_Arsenal_ItemUI[] items = Items();
        // The guns page has two items: the first is unlocked, and the second shows "Lock" with the
        // grey material.
        Assert.Equal(2, items.Length);
        Assert.Equal("GunIcon", items[0].iconImage.sprite.name);
        Assert.False(items[0].lockUI.activeSelf);
        Assert.True(items[1].lockUI.activeSelf);
        Assert.Equal("Lock", items[1].statusText.text);
        Assert.Equal("Cyvotor_ButtonGrayMaterial", items[1].iconImage.material.name);
        Assert.Equal("GUNS", Scenes.arsenal.pageNameText.text);
        // The selected gun's model is cloned under gunRoot, and its property reads "Power" with
        // "+20% in game!".
        Assert.Equal("GunModel(Clone)", Scenes.arsenal.gunRoot.GetChild(0).name);
        Assert.Equal("Power", Scenes.arsenal.propertyValueName.text);
        Assert.Equal("+20% in game!", Scenes.arsenal.propertyValueText.text);

        // The red dots page lists one item, and the page buttons swap buttonShowColor and
        // buttonHideColor.
        Click(Scenes.arsenal.redDotsPageButton);
        Engine.Frame();
        Assert.Equal("RED DOTS", Scenes.arsenal.pageNameText.text);
        Assert.Single(Items());
        Assert.Equal(Scenes.arsenal.buttonShowColor, Scenes.arsenal.redDotsPageButton.targetGraphic.color);
        Assert.Equal(Scenes.arsenal.buttonHideColor, Scenes.arsenal.gunsPageButton.targetGraphic.color);
    }

    [Fact]
    public void BuyTakesTheGoldOrShowsTheTipAndChooseEquipsForTheNextLevel()
    {
        PlayerDataManager.inter.gold = 300;
        OpenHub();
        Scenes.tabs.ShowUI(UI_ButtonTab.UIType.Arsenal);
        Engine.Frame();
        // Selecting the locked gun shows its buy button with the price 500.
        Click(Items()[1].button);
        Assert.True(Scenes.arsenal.buyButton.gameObject.activeSelf);
        Assert.Equal("500", Scenes.arsenal.buyButton.GetComponentInChildren<Text>().text);
        // 300 gold is short of 500, so the buy shows a tip and takes nothing.
        Click(Scenes.arsenal.buyButton);
        Assert.True(Scenes.tips.gameObject.activeSelf);
        Assert.Equal(300, PlayerDataManager.inter.gold);

        PlayerDataManager.inter.gold = 600;
        // With 600 gold the buy leaves 100, hides the buy button, offers "Choose", clears the lock
        // and saves UnlockGun2 as 1.
        Click(Scenes.arsenal.buyButton);
        Assert.Equal(100, PlayerDataManager.inter.gold);
        Assert.False(Scenes.arsenal.buyButton.gameObject.activeSelf);
        Assert.Equal("Choose", Scenes.arsenal.chooseButton.GetComponentInChildren<Text>().text);
        Assert.False(Items()[1].lockUI.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockGun2"));

        // Choosing marks this gun "Eauipped" on the button and its row, hides the other row's
        // status and saves its index 1 as PlayerChooseGunID.
        Click(Scenes.arsenal.chooseButton);
        Engine.Frame();
        Assert.Equal("Eauipped", Scenes.arsenal.chooseButton.GetComponentInChildren<Text>().text);
        Assert.Equal("Eauipped", Items()[1].statusText.text);
        Assert.False(Items()[0].statusText.gameObject.activeInHierarchy);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerChooseGunID"));
        // The next level played spawns the chosen gun, Gun2.
        PlayLevel(Level1);
        Assert.Equal("Gun2(Clone)", Player.gunController.name);
    }
}

public class StoreTests : HubWorld
{
    /// <summary>
    /// IAPManager whose Charge always returns true, so once it is added a money purchase succeeds.
    /// </summary>
    class PaidStore : IAPManager
    {
        protected override bool Charge(string productId) { return true; }
    }

    /// <summary>
    /// Opens the hub on every call, so gold must be set before it; the store rows appear after one
    /// frame.
    /// </summary>
    static UI_Store_ItemUI[] Rows()
    {
        OpenHub();
        Scenes.tabs.ShowUI(UI_ButtonTab.UIType.Store);
        Engine.Frame();
        return Scenes.store.GetComponentsInChildren<UI_Store_ItemUI>();
    }

    [Fact]
    public void RowsShowPriceNameAndCountAndCoinPricesBuyBoosters()
    {
        PlayerDataManager.inter.gold = 300;
        UI_Store_ItemUI[] rows = Rows();
        // Row 0 is priced in money, "$0.99" with no coin icon, and grants X3000 coins.
        Assert.Equal("$0.99", rows[0].price.text);
        Assert.False(rows[0].buyIcon.gameObject.activeSelf);
        Assert.Equal("Coins", rows[0].itemName.text);
        Assert.Equal("X3000", rows[0].getCount.text);
        // Row 2 is priced at 250 coins; its coin icon is shown and its price is moved to x 14, and
        // its icon is the first booster's sprite.
        Assert.Equal("250", rows[2].price.text);
        Assert.True(rows[2].buyIcon.gameObject.activeSelf);
        Assert.Equal(new Vector2(14, 0), rows[2].price.rectTransform.anchoredPosition);
        Assert.Same(Scenes.boosters[0].icon, rows[2].icon.sprite);

        // The count saved before, as after a restart, is added to.
        PlayerPrefs.SetInt("BoosterCountClearWind", 4);
        // 300 - 250 leaves 50 gold, and the saved 4 boosters grow by 3 to 7.
        Click(rows[2].buyButton);
        Assert.Equal(50, PlayerDataManager.inter.gold);
        Assert.Equal(7, PlayerPrefs.GetInt("BoosterCountClearWind"));
        Assert.Equal("Purchase success!", Scenes.tips.text.text);
        // 50 gold is short of 250, so the second buy changes nothing and shows the
        // insufficient-coin tip.
        Click(rows[2].buyButton);
        Assert.Equal(50, PlayerDataManager.inter.gold);
        Assert.Equal("Your Coin is insufficient!", Scenes.tips.text.text);
    }

    [Fact]
    public void MoneyItemsGoToTheBillingStandInWhichAnswersUnpaid()
    {
        UI_Store_ItemUI[] rows = Rows();
        // With the default Charge the money buy fails and gold stays 0.
        Click(rows[0].buyButton);
        Assert.Equal("Failed Purchase!", Scenes.tips.text.text);
        Assert.Equal(0, PlayerDataManager.inter.gold);

        // After the PaidStore object is added, the same row succeeds and adds its 3000 coins.
        new GameObject("PaidStore").AddComponent<PaidStore>();
        Click(rows[0].buyButton);
        Assert.Equal("Successful Purchase!", Scenes.tips.text.text);
        Assert.Equal(3000, PlayerDataManager.inter.gold);
    }
}
