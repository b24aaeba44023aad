/*
 * The "Level" scene in full, as the game's hub: the start's level list plus the hunt, battle,
 * arsenal and store screens, the top bar, the tab group and the tips, composed as scene data
 * would. Register replaces the start's "Level" scene with it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Hub
{
    public static UI_ButtonTabGroup tabs;
    public static UI_MainTopUI top;
    public static UI_HuntUI hunt;
    public static UI_BattleUI battle;
    public static UI_ArsenalManagerUI arsenal;
    public static UI_StoreManagerUI store;
    public static UI_TipsUI tips;
    public static GameLevelManager huntLevels;
    public static BattleStageManager stages;
    public static GameLevel battleLevel;
    public static ShootingGun lockedGun;
    public static StoreItemManager storeItems;

    public static void Register()
    {
        Engine.Compose(() =>
        {
            GameLevel head = Scenes.Level("Hunt1", "m_goalType", ShootingGameGoalType.Kill, "m_isUnlock", true, "starScores", new[] { 1, 2, 3 });
            Scenes.Data(head.killGoalData, "m_isFixedOrgan", true, "m_fixedOrgan", ShootingOrganTargetType.Head);
            GameLevel next = Scenes.Level("Hunt2", "m_goalType", ShootingGameGoalType.Kill, "m_unlockPremise", head, "starScores", new[] { 2, 3, 4 });
            GameLevel far = Scenes.Level("Hunt3", "m_goalType", ShootingGameGoalType.Kill);
            huntLevels = Scenes.LevelManager("HuntLevels", new[] { head, next }, new[] { far });

            stages = Scenes.Prefab("Stages").AddComponent<BattleStageManager>();
            BattleStage league = new BattleStage();
            Scenes.Data(league, "m_stages", new List<BattleStage.Stage> { Stage("Bronze", 3), Stage("Silver", 3), Stage("Gold", 0) });
            Scenes.Data(stages, "m_battleStages", new List<BattleStage> { league });
            battleLevel = Scenes.Level("Battle", "m_gameMode", ShootingGameMode.Battle, "m_sceneName", "Battle",
                "m_targetSetting", Scenes.RingTargetSetting("BattleTarget", Cyvotor_TweenRuntime.TweenType.LocalPosition));
            Scenes.LevelManager("BattleLevels", new[] { battleLevel });

            foreach (ShootingItem item in new ShootingItem[] { Scenes.gunPrefab, Scenes.redDotPrefab, Scenes.bulletPrefab })
            {
                Scenes.Data(item, "unlock", true);
                item.uiModel = Scenes.Prefab(item.name + "Model");
                item.icon = new Sprite(item.name + "Icon");
            }
            Scenes.gunPrefab.power = Scenes.Data(new ShootingPropertyValue(), "name", Scenes.Words("Power"), "value", 20f);
            lockedGun = Object.Instantiate(Scenes.gunPrefab);
            Engine.Asset(lockedGun.gameObject).name = "Gun2";
            Scenes.Data(lockedGun, "unlock", false);
            lockedGun.price = 500;

            ShootingGameBooster booster = Scenes.Prefab("ClearWindBooster").AddComponent<ShootingGameBooster>();
            storeItems = Scenes.Prefab("StoreItems").AddComponent<StoreItemManager>();
            Scenes.Data(storeItems.coinDatas, "m_itemDatas", new List<StoreItemData> { Scenes.Data(new StoreItemData(),
                "m_buyType", StoreItemData.StoreItemBuyType.Money, "m_priceString", Scenes.Words("$0.99"), "m_count", 3000, "m_name", Scenes.Words("Coins")) });
            Scenes.Data(storeItems.gameBoosterDatas, "m_itemDatas", new List<StoreItemData> { Scenes.Data(new StoreItemData(),
                "m_itemType", StoreItemData.StoreItemType.GameBooster, "m_price", 250, "m_count", 3, "m_booster", booster, "m_name", Scenes.Words("Clear Wind")) });
        });
        Engine.RegisterScene("Level", Scene);
    }

    static BattleStage.Stage Stage(string name, int stars)
    {
        return Scenes.Data(new BattleStage.Stage(), "m_starCount", stars, "m_name", Scenes.Words(name), "m_icon", new Sprite(name));
    }

    static void Scene()
    {
        Scenes.LevelListScene();
        Transform canvas = Scenes.Canvas("HubCanvas");

        hunt = Scenes.Add<UI_HuntUI>("Hunt", canvas);
        hunt.levelManager = huntLevels;
        hunt.groupRoot = Scenes.New("Groups", hunt.transform, true).transform;
        hunt.levelRoot = Scenes.New("Levels", hunt.transform, true).transform;
        hunt.comingSoonUI = Scenes.New("ComingSoon", hunt.levelRoot, true).transform;
        hunt.groupUI = Engine.Asset(Scenes.Button("Group", null).gameObject).AddComponent<UI_Hunt_GroupUI>();
        UI_Hunt_LevelUI levelUI = Engine.Asset(Scenes.Button("HuntLevel", null).gameObject).AddComponent<UI_Hunt_LevelUI>();
        levelUI.gameObject.AddComponent<GUI_Materials>();
        levelUI.levelText = Scenes.Label("Level", levelUI.transform);
        levelUI.starImage = Scenes.Add<Image>("Stars", levelUI.transform);
        levelUI.unlockUI = Scenes.New("Unlock", levelUI.transform, true);
        levelUI.lockUI = Scenes.New("Lock", levelUI.transform, true);
        levelUI.star1Icon = new Sprite("1Star");
        levelUI.star2Icon = new Sprite("2Stars");
        levelUI.star3Icon = new Sprite("3Stars");
        hunt.levelUI = levelUI;
        hunt.unlockUI = Scenes.New("Unlock", hunt.transform, true);
        hunt.lockUI = Scenes.New("Lock", hunt.transform, true);
        hunt.playButton = Scenes.Button("Play", hunt.unlockUI.transform);
        hunt.levelText = Scenes.Label("Level", hunt.transform);
        hunt.killText = Scenes.Label("Kill", hunt.transform);
        hunt.lockText = Scenes.Label("LockText", hunt.lockUI.transform);
        hunt.starTexts = new[] { Scenes.Label("Star1", hunt.transform), Scenes.Label("Star2", hunt.transform), Scenes.Label("Star3", hunt.transform) };

        battle = Scenes.Add<UI_BattleUI>("Battle", canvas);
        battle.levelManager = Scenes.levelManager;
        battle.battleStageManager = stages;
        battle.gameLevel = battleLevel;
        battle.matchUI = Scenes.Add<UI_Battle_MatchPlayerUI>("Match", battle.transform);
        battle.matchUI.mPlayerName = Scenes.Label("Me", battle.matchUI.transform);
        battle.matchUI.oPlayerName = Scenes.Label("Opponent", battle.matchUI.transform);
        battle.matchUI.matchingUI = Scenes.New("Matching", battle.matchUI.transform, true);
        battle.matchUI.matchTimeText = Scenes.Label("Time", battle.matchUI.matchingUI.transform);
        battle.cancelConnectButton = Scenes.Button("Cancel", battle.matchUI.transform);
        battle.battleButton = Scenes.Button("BattleButton", battle.transform);
        battle.stageImage = Scenes.Add<Image>("Stage", battle.transform);
        battle.stageName = Scenes.Label("StageName", battle.transform);
        battle.starCountText = Scenes.Label("StarCount", battle.transform);
        battle.starRoot = Scenes.New("Stars", battle.transform, true).transform;
        battle.star = Scenes.Add<Image>("Star", battle.starRoot).gameObject;
        battle.star.AddComponent<GUI_Materials>();

        arsenal = Scenes.Add<UI_ArsenalManagerUI>("Arsenal", canvas);
        arsenal.arsenalCamera = Scenes.New("ArsenalCamera").AddComponent<Camera>();
        arsenal.arsenalRoot = Scenes.New("ArsenalModels").transform;
        arsenal.gunRoot = Scenes.New("Guns", arsenal.arsenalRoot).transform;
        arsenal.redDotRoot = Scenes.New("RedDots", arsenal.arsenalRoot).transform;
        arsenal.bulletRoot = Scenes.New("Bullets", arsenal.arsenalRoot).transform;
        arsenal.itemUIRoot = Scenes.New("Items", arsenal.transform, true).transform;
        UI_Arsenal_ItemUI itemUI = Engine.Asset(Scenes.Button("Item", null).gameObject).AddComponent<UI_Arsenal_ItemUI>();
        itemUI.button = itemUI.GetComponent<GUI_Button>();
        itemUI.iconImage = Scenes.Add<Image>("Icon", itemUI.transform);
        itemUI.statusText = Scenes.Label("Status", itemUI.transform);
        itemUI.lockUI = Scenes.New("Lock", itemUI.transform, true);
        itemUI.unlockUI = Scenes.New("Unlock", itemUI.transform, true);
        itemUI.gameObject.AddComponent<GUI_Materials>();
        arsenal.itemUI = itemUI;
        arsenal.propertyValueIcon = Scenes.Add<Image>("PropertyIcon", arsenal.transform);
        arsenal.pageNameText = Scenes.Label("Page", arsenal.transform);
        arsenal.introductionText = Scenes.Label("Introduction", arsenal.transform);
        arsenal.propertyValueName = Scenes.Label("PropertyName", arsenal.transform);
        arsenal.propertyValueText = Scenes.Label("PropertyValue", arsenal.transform);
        arsenal.gunsPageButton = Scenes.Button("Guns", arsenal.transform);
        arsenal.redDotsPageButton = Scenes.Button("RedDots", arsenal.transform);
        arsenal.bulletsPageButton = Scenes.Button("Bullets", arsenal.transform);
        arsenal.buyButton = Scenes.Button("Buy", arsenal.transform);
        arsenal.chooseButton = Scenes.Button("Choose", arsenal.transform);
        arsenal.gunDatas.Add(new UI_ArsenalManagerUI.ItemData { itemPrefab = Scenes.gunPrefab.gameObject });
        arsenal.gunDatas.Add(new UI_ArsenalManagerUI.ItemData { itemPrefab = lockedGun.gameObject });
        arsenal.redDotDatas.Add(new UI_ArsenalManagerUI.ItemData { itemPrefab = Scenes.redDotPrefab.gameObject });
        arsenal.bulletDatas.Add(new UI_ArsenalManagerUI.ItemData { itemPrefab = Scenes.bulletPrefab.gameObject });

        store = Scenes.Add<UI_StoreManagerUI>("Store", canvas);
        store.itemManager = storeItems;
        store.coinUIRoot = Scenes.New("Coins", store.transform, true).transform;
        store.boosterUIRoot = Scenes.New("Boosters", store.transform, true).transform;
        UI_Store_ItemUI storeItem = Engine.Asset(Scenes.New("StoreItem", null, true)).AddComponent<UI_Store_ItemUI>();
        storeItem.buyButton = Scenes.Button("Buy", storeItem.transform);
        storeItem.icon = Scenes.Add<Image>("Icon", storeItem.transform);
        storeItem.buyIcon = Scenes.Add<Image>("Coin", storeItem.transform);
        storeItem.price = Scenes.Label("Price", storeItem.transform);
        storeItem.itemName = Scenes.Label("Name", storeItem.transform);
        storeItem.getCount = Scenes.Label("Count", storeItem.transform);
        store.itemUI = storeItem;

        tips = Scenes.Add<UI_TipsUI>("Tips", canvas);
        tips.text = Scenes.Label("Text", tips.transform);
        Scenes.Tween(tips.gameObject, Cyvotor_TweenRuntime.TweenType.LocalScale, Vector3.zero, Vector3.one);

        tabs = Scenes.Add<UI_ButtonTabGroup>("Tabs", canvas);
        ((RectTransform)tabs.transform).sizeDelta = new Vector2(1080, 100);
        tabs.buttons = new UI_ButtonTab[5];
        for (int i = 0; i < 5; i++)
        {
            GUI_Button button = Scenes.Add<GUI_Button>("Tab" + i, tabs.transform);
            button.gameObject.AddComponent<Image>();
            Scenes.Label("Name", button.transform);
            Scenes.Add<Image>("IconImage", Scenes.New("Icon", button.transform, true).transform);
            tabs.buttons[i] = button.gameObject.AddComponent<UI_ButtonTab>();
            tabs.buttons[i].uiType = (UI_ButtonTab.UIType)i;
        }

        top = Scenes.Add<UI_MainTopUI>("Top", canvas);
        top.goldText = Scenes.Label("Gold", top.transform);
        top.levelText = Scenes.Label("Level", top.transform);
        top.expText = Scenes.Label("Exp", top.transform);
        top.expScrollbar = Scenes.Add<Slider>("ExpBar", top.transform);
        top.moreCoinButton = Scenes.Button("MoreCoins", top.transform);
        top.buttonGroup = tabs;
    }
}
