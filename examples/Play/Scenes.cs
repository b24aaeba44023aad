/*
 * Composes the game's scenes in code, as their scene data would, and registers them with the
 * engine stand-in: the main menu, the loading screen, the hub ("Level": level list, hunt, battle,
 * arsenal, store), a score level ("Scene01"), a kill level ("Scene02") and the battle ("Battle").
 * It also holds the game's data, as its assets would: the levels, the hunt levels, the battle
 * stages, the arsenal items, the store rows and the boosters. Serialized fields are filled through
 * Serialization.Set, as a scene file fills them; buttons that the scene data wires are wired here.
 * The example and the tests share these builders.
 */
using System;
using System.Collections.Generic;
using DigitalRuby.SoundManagerNamespace;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Static holder for one world. Register sets the asset fields once through Assets. Each scene
/// builder writes the scene fields (menu, tabs, gameUI and the rest) with the objects it just made,
/// so those fields point at the last build of their scene. Scene code and Program read all of them
/// by name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Key under which MainMenuScene is registered; Program.Main loads the first scene by this
    /// name, so the two must stay equal.
    /// </summary>
    public const string MainMenu = "MainMenu";

    //Assets of the current world, made by Register
    public static GameLevelManager levelManager;
    /// <summary>
    /// LevelScene hands this to each GameController as its playerController. Player() stores
    /// gunPrefab, redDotPrefab and bulletPrefab in it, so those three must be made first.
    /// </summary>
    public static ShootingPlayerController playerPrefab;
    public static ShootingGun gunPrefab;
    public static ShootingRedDot redDotPrefab;
    public static ShootingBullet bulletPrefab;
    /// <summary>
    /// The default target setting that Level gives every level before its own pairs run. Assets
    /// makes it ahead of the first Level call, which reads it.
    /// </summary>
    public static ShootingTargetSetting targetPrefab;
    /// <summary>
    /// Indexed by the int value of BoosterType: Assets fills slot i with type i, and both Booster
    /// and BoosterRow look a booster up with that index.
    /// </summary>
    public static ShootingGameBooster[] boosters;
    public static ShootingCharacters deer, bird;
    /// <summary>
    /// The hunt screen's level manager, kept apart from levelManager so that its levels get their
    /// own group and level IDs starting at 0.
    /// </summary>
    public static GameLevelManager huntLevels;
    public static BattleStageManager stages;
    /// <summary>
    /// The hub's battle screen receives this level, and its m_sceneName "Battle" matches the key
    /// BattleScene is registered under.
    /// </summary>
    public static GameLevel battleLevel;
    /// <summary>
    /// The second gun, which starts locked at price 500. The arsenal lists it next to gunPrefab.
    /// </summary>
    public static ShootingGun lockedGun;
    public static StoreItemManager storeItems;
    /// <summary>
    /// Group 0, level 0 of levelManager, which is "Level1" from Assets. It reads levelManager, so
    /// it can only be used after Register.
    /// </summary>
    public static GameLevel Level1 { get { return levelManager.GetGroup(0).GetLevel(0); } }

    /// <summary>Makes the assets and registers every scene; "Scene01" and "Scene02" are the score and kill levels' defaults.</summary>
    public static void Register()
    {
        // Assets runs before any scene is registered, and the scene builders read its static
        // fields. The builders below are passed as method groups and are not called here.
        Engine.Compose(Assets);
        Engine.RegisterScene(MainMenu, MainMenuScene);
        // Program's RunUntil waits while the active scene is "Load", so this key and that check
        // must match.
        Engine.RegisterScene("Load", LoadScene);
        Engine.RegisterScene("Level", HubScene);
        // "Scene01" and "Scene02" are the scene names the score and kill levels fall back on. Only
        // battleLevel sets its own m_sceneName.
        Engine.RegisterScene("Scene01", LevelScene);
        Engine.RegisterScene("Scene02", KillScene);
        Engine.RegisterScene("Battle", BattleScene);
    }

    /// <summary>
    /// Order matters here. The gun, red dot and bullet come before Player, which stores them.
    /// targetPrefab comes before the first Level. The boosters come before BoosterRow, and deer and
    /// bird before the kill levels that name them.
    /// </summary>
    static void Assets()
    {
        gunPrefab = Gun();
        redDotPrefab = RedDot();
        bulletPrefab = Prefab("Bullet").AddComponent<ShootingBullet>();
        playerPrefab = Player();
        targetPrefab = RingTargetSetting("Targets", null);
        // Three boosters, one for each BoosterType value 0, 1 and 2, so slot i always holds the
        // booster whose type is i.
        boosters = new ShootingGameBooster[3];
        for (int i = 0; i < boosters.Length; i++)
        {
            // The prefab name is the enum name of i followed by "Booster". The icon at 221 then
            // appends "Icon" to that name.
            boosters[i] = Prefab(((ShootingGameBooster.BoosterType)i) + "Booster").AddComponent<ShootingGameBooster>();
            boosters[i].type = (ShootingGameBooster.BoosterType)i;
            boosters[i].icon = new Sprite(boosters[i].name + "Icon");
        }

        //The score levels: a bullet limit, wind, a time limit on a moving target, falling targets and a mesh target
        GameLevel first = Level("Level1", "m_bulletLimit", 3, "starScores", new[] { 10, 20, 28 }, "m_isUnlock", true);
        // Each later level names the one before it as m_unlockPremise. With Level1 alone unlocked,
        // that forms an unlock chain from Level1 through Level5.
        GameLevel second = Level("Level2", "m_bulletLimit", 3, "starScores", new[] { 10, 20, 28 }, "m_unlockPremise", first,
            "m_haveWind", true, "m_minWindIntensity", 2f, "m_maxWindIntensity", 6f);
        // Time is the limit here, 30, instead of bullets. Its target moves, using a LocalPosition
        // ping-pong tween from RingTargetSetting.
        GameLevel third = Level("Level3", "m_limitType", ShootingGameLimitType.Time, "m_timeLimit", 30, "starScores", new[] { 20, 40, 60 },
            "m_unlockPremise", second, "m_targetSetting", RingTargetSetting("MovingTarget", Cyvotor_TweenRuntime.TweenType.LocalPosition));
        // Replaces the default ring target with falling targets, so no standing target is placed.
        GameLevel fourth = Level("Level4", "m_bulletLimit", 5, "starScores", new[] { 10, 25, 40 }, "m_unlockPremise", third,
            "m_targetSetting", FallingTargets());
        // The mesh target always scores 7, so the star scores 7, 14 and 21 need one, two and three
        // hits out of the three bullets.
        GameLevel fifth = Level("Level5", "m_bulletLimit", 3, "starScores", new[] { 7, 14, 21 }, "m_unlockPremise", fourth,
            "m_targetSetting", MeshTarget());
        // Two groups: Level1 to Level3 get group 0 and levelIDs 0 to 2, Level4 and Level5 get
        // group 1 and levelIDs 3 and 4.
        levelManager = LevelManager("Levels", new[] { first, second, third }, new[] { fourth, fifth });

        //The hunt levels: kill goals on the characters, the first by a fixed organ
        deer = Character("Deer", ShootingCharacters.CharactersType.Terrestrial);
        bird = Character("Bird", ShootingCharacters.CharactersType.Flying);
        // Deer kills with the organ fixed to Head. The pairs after the organ run last in
        // KillLevel, so they can override its defaults. This level spawns three deer and one bird.
        GameLevel head = KillLevel("Hunt1", deer, ShootingOrganTargetType.Head, "m_isUnlock", true, "starScores", new[] { 1, 2, 3 }, "m_spawnDatas", Spawns(deer, 3, bird, 1));
        // A null organ sets m_isFixedOrgan false and m_fixedOrgan to None. The goal is any deer
        // kill, and it unlocks after Hunt1.
        GameLevel next = KillLevel("Hunt2", deer, null, "m_unlockPremise", head, "starScores", new[] { 2, 3, 4 }, "m_spawnDatas", Spawns(deer, 4));
        // Its pairs set neither m_isUnlock nor m_unlockPremise; only the other two hunt levels get
        // one.
        GameLevel far = KillLevel("Hunt3", bird, null, "starScores", new[] { 1, 2, 3 }, "m_spawnDatas", Spawns(bird, 3, deer, 1));
        // IDs restart for this manager: Hunt1 and Hunt2 get levelIDs 0 and 1 in group 0, and Hunt3
        // gets levelID 2 in group 1.
        huntLevels = LevelManager("HuntLevels", new[] { head, next }, new[] { far });

        //The battle: its level and the stages that the win count climbs
        stages = Prefab("Stages").AddComponent<BattleStageManager>();
        BattleStage league = new BattleStage();
        // One league of three stages with star counts 3, 3 and 0, filled into private serialized
        // lists through Data.
        Data(league, "m_stages", new List<BattleStage.Stage> { Stage("Bronze", 3), Stage("Silver", 3), Stage("Gold", 0) });
        Data(stages, "m_battleStages", new List<BattleStage> { league });
        // Built as a score level first, then switched to Battle mode. Its default ring target is
        // replaced by a moving one.
        battleLevel = Level("Battle", "m_gameMode", ShootingGameMode.Battle, "m_sceneName", "Battle",
            "m_targetSetting", RingTargetSetting("BattleTarget", Cyvotor_TweenRuntime.TweenType.LocalPosition));
        // Called for its side effect: battleLevel gets m_levelManager set, with group 0, in-group
        // index 0 and levelID 0. The returned manager is kept nowhere.
        LevelManager("BattleLevels", new[] { battleLevel });

        //The arsenal: the player's items, and a second gun to buy
        foreach (ShootingItem item in new ShootingItem[] { gunPrefab, redDotPrefab, bulletPrefab })
        {
            Data(item, "unlock", true);
            item.uiModel = Prefab(item.name + "Model");
            item.icon = new Sprite(item.name + "Icon");
        }
        // The gun's one shown property, a value of 20 with the localized name "Power".
        gunPrefab.power = Data(new ShootingPropertyValue(), "name", Words("Power"), "value", 20f);
        lockedGun = UnityEngine.Object.Instantiate(gunPrefab);
        Engine.Asset(lockedGun.gameObject).name = "Gun2";
        // Set after the copy is made, so only the second gun is locked, and 264 gives it a price.
        Data(lockedGun, "unlock", false);
        lockedGun.price = 500;

        //The store: coins for money at the prices the billing knows, and the boosters for coins
        storeItems = Prefab("StoreItems").AddComponent<StoreItemManager>();
        // Coin rows bought with money. The price is a display string; 3000 and 9000 are the coin
        // counts.
        Data(storeItems.coinDatas, "m_itemDatas", new List<StoreItemData> { CoinRow("$0.99", 3000), CoinRow("$1.99", 9000) });
        // Booster rows bought with coins. The first argument indexes boosters, so boosters must be
        // filled before this line.
        Data(storeItems.gameBoosterDatas, "m_itemDatas", new List<StoreItemData> { BoosterRow(0, 250, "Clear Wind"), BoosterRow(1, 300, "Max Zoom"), BoosterRow(2, 200, "Score Bonus") });
    }

    static StoreItemData CoinRow(string price, int count)
    {
        return Data(new StoreItemData(), "m_buyType", StoreItemData.StoreItemBuyType.Money, "m_priceString", Words(price), "m_count", count, "m_name", Words("Coins"));
    }

    static StoreItemData BoosterRow(int booster, int price, string name)
    {
        // Every booster row grants 3 of its booster, and m_itemType marks the row as a game
        // booster.
        return Data(new StoreItemData(), "m_itemType", StoreItemData.StoreItemType.GameBooster, "m_price", price, "m_count", 3, "m_booster", boosters[booster], "m_name", Words(name));
    }

    static BattleStage.Stage Stage(string name, int stars)
    {
        // A battle stage with its star count, localized name and an icon sprite of the same name.
        return Data(new BattleStage.Stage(), "m_starCount", stars, "m_name", Words(name), "m_icon", new Sprite(name));
    }

    #region Helpers

    /// <summary>
    /// With ui set, the object gets a RectTransform. SetParent with false keeps the local position,
    /// and a null parent leaves a root object.
    /// </summary>
    public static GameObject New(string name, Transform parent = null, bool ui = false)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Makes a UI object when the parent is a RectTransform or T derives from UIBehaviour. For
    /// example, Add&lt;Text&gt; always gets a RectTransform, because Text derives from UIBehaviour.
    /// </summary>
    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return New(name, parent, parent is RectTransform || typeof(UIBehaviour).IsAssignableFrom(typeof(T))).AddComponent<T>();
    }

    /// <summary>
    /// A root object with no parent, passed through Engine.Asset. Callers then add its components.
    /// </summary>
    public static GameObject Prefab(string name)
    {
        return Engine.Asset(New(name));
    }

    /// <summary>Fills serialized fields from name and value pairs.</summary>
    public static T Data<T>(T target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
            Serialization.Set(target, (string)pairs[i], pairs[i + 1]);
        return target;
    }

    public static Text Label(string name, Transform parent)
    {
        return Add<Text>(name, parent);
    }

    public static GUI_Button Button(string name, Transform parent)
    {
        GUI_Button button = Add<GUI_Button>(name, parent);
        button.targetGraphic = button.gameObject.AddComponent<Image>();
        Label("Text", button.transform);
        return button;
    }

    /// <summary>
    /// Adds one tween entry going from `from` to `to`. The tween is returned so callers can set
    /// animationTime or playType.
    /// </summary>
    public static Cyvotor_TweenRuntime Tween(GameObject go, Cyvotor_TweenRuntime.TweenType type, Vector3 from, Vector3 to)
    {
        Cyvotor_TweenRuntime tween = go.AddComponent<Cyvotor_TweenRuntime>();
        tween.tweens.Add(new Cyvotor_TweenRuntime.Tween { type = type, from = from, to = to });
        return tween;
    }

    public static Cyvotor_AudioSetting Sound(string clip)
    {
        return new Cyvotor_AudioSetting { clip = new AudioClip(clip) };
    }

    /// <summary>
    /// A localized text with a single entry holding the given text.
    /// </summary>
    public static Cyvotor_MultiLanguage Words(string text)
    {
        return Data(new Cyvotor_MultiLanguage(), "m_texts", new List<Cyvotor_MultiLanguage.LanguageText> { new Cyvotor_MultiLanguage.LanguageText { text = text } });
    }

    /// <summary>
    /// A root canvas sized to the screen. Its transform is cast to RectTransform, which this code
    /// requires the Canvas object to carry.
    /// </summary>
    public static Transform Canvas(string name = "Canvas")
    {
        Canvas canvas = Add<Canvas>(name, null);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        return canvas.transform;
    }

    #endregion

    #region Level data

    /// <summary>
    /// Made by the first Level call. Every level object becomes its child, and later calls reuse it
    /// while it stays non-null.
    /// </summary>
    static GameObject levelHolder;

    /// <summary>A score level on the ring target by default; the pairs fill its serialized fields.</summary>
    public static GameLevel Level(string name, params object[] pairs)
    {
        if (levelHolder == null)
            levelHolder = Prefab("LevelData");
        GameLevel level = New(name, levelHolder.transform).AddComponent<GameLevel>();
        Data(level, "m_targetSetting", targetPrefab, "m_targetDistance", 20);
        return Data(level, pairs);
    }

    /// <summary>A kill level: five bullets, the goal character and, when given, its fixed organ; the pairs fill its other fields.</summary>
    public static GameLevel KillLevel(string name, ShootingCharacters goal, ShootingOrganTargetType? organ, params object[] pairs)
    {
        // Starts from Level, so kill levels also get the ring target and distance 20, then the
        // Kill goal and a limit of 5 bullets.
        GameLevel level = Level(name, "m_goalType", ShootingGameGoalType.Kill, "m_bulletLimit", 5);
        // Fills the level's kill goal object. With organ null, m_isFixedOrgan is false and
        // m_fixedOrgan is None.
        Data(level.killGoalData, "m_characters", goal, "m_isFixedOrgan", organ.HasValue, "m_fixedOrgan", organ ?? ShootingOrganTargetType.None);
        return Data(level, pairs);
    }

    /// <summary>A kill level's spawns from character and count pairs.</summary>
    public static List<GameLevelSpawnData> Spawns(params object[] pairs)
    {
        List<GameLevelSpawnData> list = new List<GameLevelSpawnData>();
        for (int i = 0; i < pairs.Length; i += 2)
            list.Add(Data(new GameLevelSpawnData(), "m_characters", pairs[i], "m_spawnCount", pairs[i + 1]));
        return list;
    }

    /// <summary>A level manager asset: each array is a group, in play order.</summary>
    public static GameLevelManager LevelManager(string name, params GameLevel[][] groups)
    {
        GameLevelManager manager = Prefab(name).AddComponent<GameLevelManager>();
        List<GameLevelGroup> list = new List<GameLevelGroup>();
        int levelID = 0;
        for (int g = 0; g < groups.Length; g++)
        {
            for (int i = 0; i < groups[g].Length; i++)
                Data(groups[g][i], "m_levelManager", manager, "m_myGroupID", g, "m_levelInGroupID", i, "m_levelID", levelID++);
            // Groups are named Group1, Group2 and so on. Each gets its own list built from the
            // array.
            list.Add(Data(new GameLevelGroup(), "m_name", "Group" + (g + 1), "m_levels", new List<GameLevel>(groups[g])));
        }
        return Data(manager, "m_groups", list);
    }

    #endregion

    #region Prefabs

    /// <summary>
    /// The gun with fire, red-dot and hand anchors. The fire point sits 0.5 ahead on z.
    /// </summary>
    static ShootingGun Gun()
    {
        GameObject go = Prefab("Gun");
        ShootingGun gun = go.AddComponent<ShootingGun>();
        gun.firePosition = New("FirePosition", go.transform).transform;
        gun.firePosition.localPosition = new Vector3(0, 0, 0.5f);
        gun.redDotPosition = New("RedDotPosition", go.transform).transform;
        gun.hand = New("Hand", go.transform).transform;
        gun.fireAudio = Sound("Fire");
        gun.loadBulletAudio = Sound("LoadBullet");
        // Sets GunToAimTween's private start position, start distance and position size.
        Data(go.AddComponent<GunToAimTween>(), "m_startPosition", new Vector3(-1, 1, 0), "m_startDistance", 0.5f, "m_positionSize", 0.3f);
        Cyvotor_Tools.SetLayer(go, 8);
        return gun;
    }

    /// <summary>
    /// The red dot's lens is a unit quad scaled to 0.05. Its lens mast scales from 1 to 0 over 0.7
    /// seconds, and its zoom is 50.
    /// </summary>
    static ShootingRedDot RedDot()
    {
        GameObject go = Prefab("RedDot");
        ShootingRedDot redDot = go.AddComponent<ShootingRedDot>();
        redDot.lens = Add<MeshRenderer>("Lens", go.transform);
        redDot.lens.sharedMaterial = new Material();
        Mesh quad = new Mesh();
        // Four corners in the XZ plane with matching UVs. The two triangles 0,1,2 and 2,1,3 share
        // the edge from vertex 1 to vertex 2, and the -90° X turn at 430 stands the quad up.
        quad.vertices = new[] { new Vector3(-0.5f, 0, 0.5f), new Vector3(0.5f, 0, 0.5f), new Vector3(-0.5f, 0, -0.5f), new Vector3(0.5f, 0, -0.5f) };
        quad.uv = new[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 0), new Vector2(1, 0) };
        quad.triangles = new[] { 0, 1, 2, 2, 1, 3 };
        redDot.lens.gameObject.AddComponent<MeshFilter>().sharedMesh = quad;
        redDot.lens.transform.localScale = Vector3.one * 0.05f;
        redDot.lens.transform.localEulerAngles = new Vector3(-90, 0, 0);
        redDot.lensMast = Add<MeshRenderer>("LensMast", go.transform);
        Tween(redDot.lensMast.gameObject, Cyvotor_TweenRuntime.TweenType.LocalScale, Vector3.one, Vector3.zero).animationTime = 0.7f;
        redDot.zoom.value = 50;
        // Same gun layer as the gun, so only the gun camera sees the red dot.
        Cyvotor_Tools.SetLayer(go, 8);
        return redDot;
    }

    /// <summary>
    /// The player prefab: a camera view holding a gun anchor and two cameras, a breathing sound,
    /// the item prefabs, and a red-dot overlay canvas parented under the player.
    /// </summary>
    static ShootingPlayerController Player()
    {
        GameObject go = Prefab("Player");
        ShootingPlayerController player = go.AddComponent<ShootingPlayerController>();
        Transform view = New("CameraView", go.transform).transform;
        New("Gun", view).transform.localPosition = new Vector3(0.2f, -0.2f, 0.4f);

        Camera main = Add<Camera>("MainCamera", view);
        // Draws every layer except 8, while the gun camera draws layer 8 alone. The gun and red
        // dot therefore show only through the gun camera.
        main.cullingMask = ~(1 << 8);
        // A field-of-view tween from 45 to 45. The gun camera's copy at 452 takes 0.7 seconds,
        // matching the red dot's lens-mast tween.
        Tween(main.gameObject, Cyvotor_TweenRuntime.TweenType.FieldOfView, Vector3.one * 45, Vector3.one * 45);
        main.gameObject.AddComponent<CameraShake>();
        main.gameObject.AddComponent<ShootingMainCamera>();
        Camera gunCamera = Add<Camera>("GunCamera", view);
        gunCamera.cullingMask = 1 << 8;
        Tween(gunCamera.gameObject, Cyvotor_TweenRuntime.TweenType.FieldOfView, Vector3.one * 45, Vector3.one * 45).animationTime = 0.7f;
        player.breatheAudio = go.AddComponent<AudioSource>();
        player.breatheAudio.clip = new AudioClip("Breathe");
        // The two cameras go into serialized private fields, so they are filled through Data.
        Data(player, "m_mainCamera", main, "m_gunCamera", gunCamera);
        player.gunControllerPrefab = gunPrefab;
        player.redDotPrefab = redDotPrefab;
        player.bulletPrefab = bulletPrefab;

        UI_RedDotUI redDotUI = Add<UI_RedDotUI>("RedDotUI", Canvas("PlayerCanvas"));
        redDotUI.transform.root.SetParent(go.transform, false);
        ((RectTransform)redDotUI.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        redDotUI.ui = New("UI", redDotUI.transform, true);
        redDotUI.slider = Add<Image>("AimSlider", redDotUI.ui.transform);
        redDotUI.targetNameText = Label("TargetName", redDotUI.ui.transform);
        redDotUI.redDot = (RectTransform)New("RedDot", redDotUI.ui.transform, true).transform;
        return player;
    }

    /// <summary>A target setting holding a ring target; a tween, when given, moves it.</summary>
    public static ShootingTargetSetting RingTargetSetting(string name, Cyvotor_TweenRuntime.TweenType? move)
    {
        // A target setting with one ring target as its child. When a tween type is given, the
        // target ping-pongs between x -2 and 2 over 4 seconds.
        GameObject go = Prefab(name);
        ShootingTargetSetting setting = go.AddComponent<ShootingTargetSetting>();
        ShootingTarget target = RingTarget("RingTarget", go.transform);
        if (move.HasValue)
        {
            Cyvotor_TweenRuntime tween = Tween(target.gameObject, move.Value, new Vector3(-2, 0, 0), new Vector3(2, 0, 0));
            tween.playType = Cyvotor_TweenRuntime.PlayType.PingPong;
            tween.animationTime = 4;
        }
        return setting;
    }

    /// <summary>A ring target with rings 10 down to 6 and the RoundTargetRenderer child that the editor's step leaves in it.</summary>
    static ShootingTarget RingTarget(string name, Transform parent)
    {
        // Five ring entries from 10 down to 6, a thin 2×2 box collider and a hit sound.
        ShootingTarget target = Add<ShootingTarget>(name, parent);
        List<ShootingTarget.RingData> rings = new List<ShootingTarget.RingData>();
        for (int ring = 10; ring >= 6; ring--)
            rings.Add(new ShootingTarget.RingData { ring = ring });
        Data(target, "ringDatas", rings);
        target.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.02f);
        target.hitAudio = Sound("Hit");
        target.AddRoundTargetRenderer();
        return target;
    }

    /// <summary>A target setting that stands no target: ring targets of their own fall from above, one after another.</summary>
    public static ShootingTargetSetting FallingTargets()
    {
        // Uses the SpawnTarget type with a move time of 6. The single spawn template is a separate
        // root ring target passed through Engine.Asset.
        ShootingTargetSetting setting = Prefab("FallingTargets").AddComponent<ShootingTargetSetting>();
        setting.type = ShootingTargetSetting.TargetSettingType.SpawnTarget;
        setting.moveTime = 6;
        setting.spawnTarget = new[] { Engine.Asset(RingTarget("FallingTarget", null).gameObject) };
        return setting;
    }

    /// <summary>A target setting whose target is a mesh that scores its fixed score.</summary>
    public static ShootingTargetSetting MeshTarget()
    {
        // Built as a ring setting and then turned into a mesh target: the renderer is removed and
        // the score is fixed at 7.
        ShootingTargetSetting setting = RingTargetSetting("MeshTarget", null);
        ShootingTarget target = setting.GetComponentInChildren<ShootingTarget>(true);
        target.targetType = ShootingTargetType.Mesh;
        target.RemoveTargetRenderer();
        target.score = 7;
        return setting;
    }

    /// <summary>A character prefab whose head and body are organ targets.</summary>
    static ShootingCharacters Character(string name, ShootingCharacters.CharactersType kind)
    {
        // The head is a 0.3 sphere and the body a box 0.7 below it. Each is an organ target, so
        // kill levels can fix on one of them. The NavMeshAgent needs the walkable area that
        // KillScene adds.
        GameObject go = Prefab(name);
        ShootingCharacters character = go.AddComponent<ShootingCharacters>();
        character.charactersType = kind;
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<Animator>();
        ShootingTarget head = Add<ShootingTarget>("Head", go.transform);
        Data(head, "m_organTargetType", ShootingOrganTargetType.Head);
        head.gameObject.AddComponent<SphereCollider>().radius = 0.3f;
        ShootingTarget body = Add<ShootingTarget>("Body", go.transform);
        Data(body, "m_organTargetType", ShootingOrganTargetType.Body);
        body.transform.localPosition = new Vector3(0, -0.7f, 0);
        body.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.8f, 1.2f);
        return character;
    }

    #endregion

    #region Scenes

    public static MainMenuHandler menu;
    public static Button startButton;

    /// <summary>
    /// The main menu: init, a random background, audio, a canvas with an event system, and a menu
    /// and a setting panel, each with buttons wired to the menu handler.
    /// </summary>
    static void MainMenuScene()
    {
        New("Init").AddComponent<InitController>();
        RandomSprite background = New("Background").AddComponent<RandomSprite>();
        background.gameObject.AddComponent<SpriteRenderer>();
        background.sprites = new[] { new Sprite("Background1"), new Sprite("Background2") };
        AudioManager audio = New("AudioManager").AddComponent<AudioManager>();
        audio.clips = new[] { new AudioClip("Music1"), new AudioClip("Ingame"), new AudioClip("Button_Click") };
        Transform canvas = Canvas();
        New("EventSystem").AddComponent<EventSystem>();
        menu = New("MainMenu", canvas, true).AddComponent<MainMenuHandler>();
        menu.MenuPanel = New("MenuPanel", canvas, true);
        menu.SettingPanel = New("SettingPanel", canvas, true);
        // Kept in startButton so other code can click Start without a name lookup.
        startButton = Wired(Button("StartButton", menu.MenuPanel.transform), menu.StartGame);
        Wired(Button("SettingButton", menu.MenuPanel.transform), menu.CallSettingPanel);
        Wired(Button("MoreGamesButton", menu.MenuPanel.transform), menu.MoreGames);
        Wired(Button("RateUsButton", menu.MenuPanel.transform), menu.RateUs);
        // The sound button's child "Text" becomes menu.text. It starts as "Sound   on", with three
        // spaces.
        menu.text = Wired(Button("SoundButton", menu.SettingPanel.transform), menu.SoundOnOff).GetComponentInChildren<Text>();
        menu.text.text = "Sound   on";
        Wired(Button("BackButton", menu.SettingPanel.transform), menu.CallMenuPanel);
    }

    /// <summary>A click listener that the scene data holds, as a button's persistent call.</summary>
    static T Wired<T>(T button, UnityAction call) where T : Button
    {
        button.onClick.AddListener(call);
        return button;
    }

    /// <summary>
    /// The loading screen is just the controller with a slider under a canvas.
    /// </summary>
    static void LoadScene()
    {
        LoadSceneController controller = Add<LoadSceneController>("LoadScene", Canvas());
        controller.slider = Add<Slider>("Slider", controller.transform);
    }

    /// <summary>
    /// Also the first half of HubScene, so the hub scene holds this "Canvas" plus its own
    /// "HubCanvas".
    /// </summary>
    public static void LevelListScene()
    {
        Transform canvas = Canvas();
        New("EventSystem").AddComponent<EventSystem>();
        UI_GameLevelListUI list = Add<UI_GameLevelListUI>("LevelList", canvas);
        list.levelManager = levelManager;

        GUI_ScrollChildCenter scroll = Add<GUI_ScrollChildCenter>("Scroll", list.transform);
        scroll.content = (RectTransform)Add<GridLayoutGroup>("Content", scroll.transform).transform;
        // The scroll content doubles as the root for the group pages, with one Page grid as the
        // root for level icons.
        list.levelGroupRoot = scroll.content;
        list.levelRoot = Add<GridLayoutGroup>("Page", scroll.content).transform;
        list.lastFlash = New("LastFlash", canvas, true).transform;
        list.levelName = Label("LevelName", list.transform);
        list.starScoreText = new[] { Label("Star1", list.transform), Label("Star2", list.transform), Label("Star3", list.transform) };
        list.playButton = Button("PlayButton", list.transform);

        // A root template for the level icons: a button with unlock and lock parts, a number, and
        // a stars image that uses one of three star sprites.
        UI_GameLevel_LevelIcon icon = Engine.Asset(Button("LevelIcon", null).gameObject).AddComponent<UI_GameLevel_LevelIcon>();
        icon.gameObject.AddComponent<GUI_Materials>();
        icon.unlockUI = New("Unlock", icon.transform, true);
        icon.lockUI = New("Lock", icon.transform, true);
        icon.levelText = Label("Number", icon.unlockUI.transform);
        icon.starLevel = Add<Image>("Stars", icon.unlockUI.transform);
        icon.starLevelSprite = new[] { new Sprite("Star1"), new Sprite("Star2"), new Sprite("Star3") };
        list.levelIcon = icon;
    }

    public static UI_ButtonTabGroup tabs;
    public static UI_MainTopUI top;
    public static UI_HuntUI hunt;
    public static UI_BattleUI battle;
    public static UI_StageRankingUI ranking;
    public static UI_ArsenalManagerUI arsenal;
    public static UI_StoreManagerUI store;
    public static UI_TipsUI tips;
    public static RateUsScript rateUs;
    public static UI_ShowVideoBounsInfo videoInfo;

    /// <summary>The hub: the level list, the hunt, battle, arsenal and store screens, the tab group, the top bar, the tips and the rate-us panel.</summary>
    public static void HubScene()
    {
        // Builds the level list first, then adds the hub's other screens on a second canvas.
        LevelListScene();
        Transform canvas = Canvas("HubCanvas");

        hunt = Add<UI_HuntUI>("Hunt", canvas);
        hunt.levelManager = huntLevels;
        hunt.groupRoot = New("Groups", hunt.transform, true).transform;
        hunt.levelRoot = New("Levels", hunt.transform, true).transform;
        hunt.comingSoonUI = New("ComingSoon", hunt.levelRoot, true).transform;
        // Group and level button templates are root assets that the hunt screen is given. The
        // level template shows stars with the 1Star, 2Stars and 3Stars sprites.
        hunt.groupUI = Engine.Asset(Button("Group", null).gameObject).AddComponent<UI_Hunt_GroupUI>();
        UI_Hunt_LevelUI levelUI = Engine.Asset(Button("HuntLevel", null).gameObject).AddComponent<UI_Hunt_LevelUI>();
        levelUI.gameObject.AddComponent<GUI_Materials>();
        levelUI.levelText = Label("Level", levelUI.transform);
        levelUI.starImage = Add<Image>("Stars", levelUI.transform);
        levelUI.unlockUI = New("Unlock", levelUI.transform, true);
        levelUI.lockUI = New("Lock", levelUI.transform, true);
        levelUI.star1Icon = new Sprite("1Star");
        levelUI.star2Icon = new Sprite("2Stars");
        levelUI.star3Icon = new Sprite("3Stars");
        hunt.levelUI = levelUI;
        hunt.unlockUI = New("Unlock", hunt.transform, true);
        hunt.lockUI = New("Lock", hunt.transform, true);
        hunt.playButton = Button("HuntPlay", hunt.unlockUI.transform);
        hunt.levelText = Label("Level", hunt.transform);
        hunt.killText = Label("Kill", hunt.transform);
        hunt.lockText = Label("LockText", hunt.lockUI.transform);
        hunt.starTexts = new[] { Label("Star1", hunt.transform), Label("Star2", hunt.transform), Label("Star3", hunt.transform) };

        // Given the score levels' manager, the stage manager and battleLevel. The battle level's
        // own manager from 251 is not passed here.
        battle = Add<UI_BattleUI>("Battle", canvas);
        battle.levelManager = levelManager;
        battle.battleStageManager = stages;
        battle.gameLevel = battleLevel;
        battle.matchUI = Add<UI_Battle_MatchPlayerUI>("Match", battle.transform);
        battle.matchUI.mPlayerName = Label("Me", battle.matchUI.transform);
        battle.matchUI.oPlayerName = Label("Opponent", battle.matchUI.transform);
        battle.matchUI.matchingUI = New("Matching", battle.matchUI.transform, true);
        battle.matchUI.matchTimeText = Label("Time", battle.matchUI.matchingUI.transform);
        battle.cancelConnectButton = Button("Cancel", battle.matchUI.transform);
        battle.battleButton = Button("BattleButton", battle.transform);
        battle.stageImage = Add<Image>("Stage", battle.transform);
        battle.stageName = Label("StageName", battle.transform);
        battle.starCountText = Label("StarCount", battle.transform);
        battle.starRoot = New("Stars", battle.transform, true).transform;
        battle.star = Add<Image>("Star", battle.starRoot).gameObject;
        battle.star.AddComponent<GUI_Materials>();

        ranking = Add<UI_StageRankingUI>("Ranking", battle.transform);
        ranking.battleStageManager = stages;
        ranking.itemRoot = New("Rows", ranking.transform, true).transform;
        UI_StageRanking_ItemUI row = Engine.Asset(New("Row", null, true)).AddComponent<UI_StageRanking_ItemUI>();
        row.rankText = Label("Rank", row.transform);
        row.nameText = Label("Name", row.transform);
        row.stageText = Label("Stage", row.transform);
        row.starCountText = Label("Stars", row.transform);
        ranking.itemUI = row;
        // The ranking starts hidden. Program's Clickable skips inactive buttons, so CloseRanking
        // can only be tapped after RankingButton has opened the ranking.
        ranking.gameObject.SetActive(false);
        Wired(Button("RankingButton", battle.transform), () => ranking.gameObject.SetActive(true));
        Wired(Button("CloseRanking", ranking.transform), () => ranking.gameObject.SetActive(false));

        arsenal = Add<UI_ArsenalManagerUI>("Arsenal", canvas);
        // The arsenal camera and the model root are plain scene objects. The root turns at 30
        // degrees a second around Y, according to its rotateSpeed value.
        arsenal.arsenalCamera = New("ArsenalCamera").AddComponent<Camera>();
        arsenal.arsenalRoot = New("ArsenalModels").transform;
        arsenal.arsenalRoot.gameObject.AddComponent<Cyvotor_RotateObject>().rotateSpeed = new Vector3(0, 30, 0);
        arsenal.gunRoot = New("Guns", arsenal.arsenalRoot).transform;
        arsenal.redDotRoot = New("RedDots", arsenal.arsenalRoot).transform;
        arsenal.bulletRoot = New("Bullets", arsenal.arsenalRoot).transform;
        arsenal.itemUIRoot = New("Items", arsenal.transform, true).transform;
        UI_Arsenal_ItemUI itemUI = Engine.Asset(Button("Item", null).gameObject).AddComponent<UI_Arsenal_ItemUI>();
        // The item template's button is the GUI_Button that Button created on it.
        itemUI.button = itemUI.GetComponent<GUI_Button>();
        itemUI.iconImage = Add<Image>("Icon", itemUI.transform);
        itemUI.lockUI = New("Lock", itemUI.transform, true);
        itemUI.unlockUI = New("Unlock", itemUI.transform, true);
        itemUI.statusText = Label("Status", itemUI.unlockUI.transform);
        itemUI.gameObject.AddComponent<GUI_Materials>();
        arsenal.itemUI = itemUI;
        arsenal.propertyValueIcon = Add<Image>("PropertyIcon", arsenal.transform);
        arsenal.pageNameText = Label("Page", arsenal.transform);
        arsenal.introductionText = Label("Introduction", arsenal.transform);
        arsenal.propertyValueName = Label("PropertyName", arsenal.transform);
        arsenal.propertyValueText = Label("PropertyValue", arsenal.transform);
        arsenal.gunsPageButton = Button("Guns", arsenal.transform);
        arsenal.redDotsPageButton = Button("RedDots", arsenal.transform);
        arsenal.bulletsPageButton = Button("Bullets", arsenal.transform);
        arsenal.buyButton = Button("Buy", arsenal.transform);
        arsenal.chooseButton = Button("Choose", arsenal.transform);
        // Two gun entries, the unlocked gun and lockedGun, against one red dot and one bullet.
        arsenal.gunDatas.Add(new UI_ArsenalManagerUI.ItemData { itemPrefab = gunPrefab.gameObject });
        arsenal.gunDatas.Add(new UI_ArsenalManagerUI.ItemData { itemPrefab = lockedGun.gameObject });
        arsenal.redDotDatas.Add(new UI_ArsenalManagerUI.ItemData { itemPrefab = redDotPrefab.gameObject });
        arsenal.bulletDatas.Add(new UI_ArsenalManagerUI.ItemData { itemPrefab = bulletPrefab.gameObject });

        store = Add<UI_StoreManagerUI>("Store", canvas);
        store.itemManager = storeItems;
        store.coinUIRoot = New("Coins", store.transform, true).transform;
        store.boosterUIRoot = New("Boosters", store.transform, true).transform;
        // A root template for each store row: a buy button, item and coin icons, and price, name
        // and count labels.
        UI_Store_ItemUI storeItem = Engine.Asset(New("StoreItem", null, true)).AddComponent<UI_Store_ItemUI>();
        storeItem.buyButton = Button("Buy", storeItem.transform);
        storeItem.icon = Add<Image>("Icon", storeItem.transform);
        storeItem.buyIcon = Add<Image>("Coin", storeItem.transform);
        storeItem.price = Label("Price", storeItem.transform);
        storeItem.itemName = Label("Name", storeItem.transform);
        storeItem.getCount = Label("Count", storeItem.transform);
        store.itemUI = storeItem;
        // The gold video info is set to the Gold show type, with count and reward labels.
        videoInfo = Add<UI_ShowVideoBounsInfo>("GoldVideo", store.transform);
        videoInfo.showType = UI_ShowVideoBounsInfo.ShowType.Gold;
        videoInfo.countText = Label("Count", videoInfo.transform);
        videoInfo.getCountText = Label("Get", videoInfo.transform);

        tips = Add<UI_TipsUI>("Tips", canvas);
        tips.text = Label("Text", tips.transform);
        // The hub tips start with this text. The alpha tween at 729 goes from 1 to 0.
        tips.text.text = "Your Coin is insufficient!";
        Tween(tips.gameObject, Cyvotor_TweenRuntime.TweenType.Alpha, Vector3.one, Vector3.zero);

        // Five tabs, one for each UIType value 0 to 4. Each is named after its type plus "Tab" and
        // labelled with the type name, and each plays Button_Click.
        tabs = Add<UI_ButtonTabGroup>("Tabs", canvas);
        ((RectTransform)tabs.transform).sizeDelta = new Vector2(1080, 100);
        tabs.buttons = new UI_ButtonTab[5];
        for (int i = 0; i < 5; i++)
        {
            UI_ButtonTab.UIType type = (UI_ButtonTab.UIType)i;
            GUI_Button button = Add<GUI_Button>(type + "Tab", tabs.transform);
            button.gameObject.AddComponent<Image>();
            Label("Name", button.transform).text = type.ToString();
            Add<Image>("IconImage", New("Icon", button.transform, true).transform);
            button.gameObject.AddComponent<GUI_ButtonPlaySound>().audioClip = new AudioClip("Button_Click");
            tabs.buttons[i] = button.gameObject.AddComponent<UI_ButtonTab>();
            tabs.buttons[i].uiType = type;
        }

        top = Add<UI_MainTopUI>("Top", canvas);
        top.goldText = Label("Gold", top.transform);
        top.levelText = Label("Level", top.transform);
        top.expText = Label("Exp", top.transform);
        top.expScrollbar = Add<Slider>("ExpBar", top.transform);
        top.moreCoinButton = Button("MoreCoins", top.transform);
        // The top bar is given the tab group, so the tabs must be built before it.
        top.buttonGroup = tabs;

        // Six rating buttons wired to RateUsScript, five star objects, and a "Thanks!" object that
        // starts hidden.
        Transform panel = New("RateUsPanel", canvas, true).transform;
        rateUs = panel.gameObject.AddComponent<RateUsScript>();
        rateUs.RateUsPanel = panel.gameObject;
        rateUs.Star1 = New("Star1", panel, true);
        rateUs.Star2 = New("Star2", panel, true);
        rateUs.Star3 = New("Star3", panel, true);
        rateUs.Star4 = New("Star4", panel, true);
        rateUs.Star5 = New("Star5", panel, true);
        rateUs.ThanksText = New("Thanks", panel, true);
        Label("Text", rateUs.ThanksText.transform).text = "Thanks!";
        rateUs.ThanksText.SetActive(false);
        Wired(Button("Rate1Star", panel), rateUs.RateOneStar);
        Wired(Button("Rate2Stars", panel), rateUs.RateTwoStars);
        Wired(Button("Rate3Stars", panel), rateUs.RateThreeStars);
        Wired(Button("Rate4Stars", panel), rateUs.RateFourStars);
        Wired(Button("Rate5Stars", panel), rateUs.RateFiveStars);
        Wired(Button("RateBack", panel), rateUs.BackButton);
    }

    //The in-game UI of a level scene
    public static UI_GameUI gameUI;
    /// <summary>
    /// These fields and gameUI are replaced each time LevelScene runs, and BattleScene reads two of
    /// them right after that.
    /// </summary>
    public static UI_LevelCompleteUI completeUI;
    public static UI_LevelLoseUI loseUI;
    public static UI_PauseUI pauseUI;

    /// <summary>A level scene: the game controller with its player, and the in-game UI.</summary>
    public static void LevelScene()
    {
        // The game controller gets two environments, two skyboxes and the player prefab. A
        // separate background camera renders a Background mesh object.
        GameController controller = New("GameController").AddComponent<GameController>();
        controller.Envienment = new[] { New("Environment1"), New("Environment2") };
        controller.MySkybox = new[] { new Material(), new Material() };
        controller.playerController = playerPrefab;
        Camera background = New("BackgroundCamera").AddComponent<Camera>();
        background.gameObject.AddComponent<GameBackgroundRenderer>();
        New("Background", background.transform).AddComponent<MeshFilter>();

        Transform canvas = Canvas();
        New("EventSystem").AddComponent<EventSystem>();
        // Each level scene has one gaming UI manager on its canvas, above the game, complete, lose
        // and pause screens.
        canvas.gameObject.AddComponent<UI_GamingUIManager>();

        gameUI = Add<UI_GameUI>("GameUI", canvas);
        Transform ui = gameUI.transform;
        gameUI.windUI = New("WindUI", ui, true);
        // The wind UI and, at 808, the score HUD scale from 0 to 1.
        Tween(gameUI.windUI, Cyvotor_TweenRuntime.TweenType.LocalScale, Vector3.zero, Vector3.one);
        gameUI.arrowIcon = New("Arrow", gameUI.windUI.transform, true).transform;
        gameUI.windText = Label("WindText", gameUI.windUI.transform);
        gameUI.gameLevelUI = New("GameLevelUI", ui, true);
        gameUI.bulletUI = New("BulletUI", ui, true);
        gameUI.timeRaceUI = New("TimeRaceUI", ui, true);
        gameUI.killUI = New("KillUI", ui, true);
        gameUI.scoreUI = New("ScoreUI", ui, true);
        gameUI.battleUI = New("BattleUI", ui, true);
        gameUI.alertUI = New("AlertUI", ui, true);
        gameUI.scoreHUDUI = New("ScoreHUD", ui, true);
        Tween(gameUI.scoreHUDUI, Cyvotor_TweenRuntime.TweenType.LocalScale, Vector3.zero, Vector3.one);
        gameUI.hitScoreText = Label("HitScore", gameUI.scoreHUDUI.transform);
        gameUI.scoreText = Label("ScoreText", gameUI.scoreUI.transform);
        gameUI.scoreSlider = Add<Slider>("ScoreSlider", gameUI.scoreUI.transform);
        gameUI.stars = new Cyvotor_TweenRuntime[3];
        for (int i = 0; i < 3; i++)
            gameUI.stars[i] = Add<Cyvotor_TweenRuntime>("Star" + (i + 1), gameUI.scoreSlider.transform);
        gameUI.pauseButton = Button("PauseButton", ui);
        // Each booster button looks its booster up by (int)type in boosters.
        gameUI.clearWindButton = Booster(ShootingGameBooster.BoosterType.ClearWind, ui);
        gameUI.maxZoomButton = Booster(ShootingGameBooster.BoosterType.MaxZoom, ui);
        gameUI.scoreBounsButton = Booster(ShootingGameBooster.BoosterType.ScoreBouns, ui);

        completeUI = Add<UI_LevelCompleteUI>("LevelCompleteUI", canvas);
        completeUI.scoreText = Label("Score", completeUI.transform);
        completeUI.starLevelImage = Add<Image>("StarLevel", completeUI.transform);
        completeUI.starLevelIcon = new[] { new Sprite("1Star"), new Sprite("2Stars"), new Sprite("3Stars") };
        completeUI.mainButton = Button("MainButton", completeUI.transform);
        completeUI.restartButton = Button("RestartButton", completeUI.transform);
        completeUI.nextButton = Button("NextButton", completeUI.transform);
        completeUI.gameLevelUI = New("GameLevelUI", completeUI.transform, true);
        completeUI.battleUI = New("BattleUI", completeUI.transform, true);
        completeUI.completeAudio = Sound("Complete");
        // Only the first two infos go on the complete screen. The rest fill parts of the in-game
        // UI, each info object named after its type.
        GameInfo(UI_ShowGameInfo.InfoType.RewardCoin, completeUI.gameLevelUI.transform);
        GameInfo(UI_ShowGameInfo.InfoType.RewardExp, completeUI.gameLevelUI.transform);
        GameInfo(UI_ShowGameInfo.InfoType.BestScore, gameUI.gameLevelUI.transform);
        GameInfo(UI_ShowGameInfo.InfoType.Bullet, gameUI.bulletUI.transform);
        GameInfo(UI_ShowGameInfo.InfoType.RoundLeft, gameUI.bulletUI.transform);
        GameInfo(UI_ShowGameInfo.InfoType.TimeLeft, gameUI.timeRaceUI.transform);
        GameInfo(UI_ShowGameInfo.InfoType.TimeFloatLeft, gameUI.timeRaceUI.transform);
        GameInfo(UI_ShowGameInfo.InfoType.Score, gameUI.scoreUI.transform);
        GameInfo(UI_ShowGameInfo.InfoType.KillInfo, gameUI.killUI.transform);

        loseUI = Add<UI_LevelLoseUI>("LevelLoseUI", canvas);
        loseUI.watchVideoUI = New("WatchVideoUI", loseUI.transform, true);
        loseUI.gameOverUI = New("GameOverUI", loseUI.transform, true);
        // The lose screen has a watch-video part and a game-over part, each with a fixed text.
        Label("Text", loseUI.watchVideoUI.transform).text = "Watch a video for 2 more bullets";
        Label("Text", loseUI.gameOverUI.transform).text = "GAME OVER";
        loseUI.mainButton = Button("MainButton", loseUI.transform);
        loseUI.restartButton = Button("RestartButton", loseUI.transform);
        loseUI.watchVideoButton = Button("WatchVideoButton", loseUI.watchVideoUI.transform);
        loseUI.loseAudio = Sound("Lose");

        pauseUI = Add<UI_PauseUI>("PauseUI", canvas);
        pauseUI.mainButton = Button("MainButton", pauseUI.transform);
        pauseUI.restartButton = Button("RestartButton", pauseUI.transform);

        // The level's own tips, kept in a local variable. The static tips field keeps pointing at
        // the hub's tips.
        UI_TipsUI tips = Add<UI_TipsUI>("TipsUI", canvas);
        tips.text = Label("Text", tips.transform);
        Tween(tips.gameObject, Cyvotor_TweenRuntime.TweenType.Alpha, Vector3.one, Vector3.zero);
    }

    /// <summary>
    /// The button is named after the booster type plus "Button". It has a count badge and an icon,
    /// and the booster is taken from boosters at the type's int value.
    /// </summary>
    static GUI_Button Booster(ShootingGameBooster.BoosterType type, Transform parent)
    {
        GUI_Button button = Button(type + "Button", parent);
        UI_GameUI_GameBoosterUI boosterUI = button.gameObject.AddComponent<UI_GameUI_GameBoosterUI>();
        button.gameObject.AddComponent<GUI_Materials>();
        boosterUI.button = button;
        boosterUI.booster = boosters[(int)type];
        boosterUI.countUI = New("Count", button.transform, true);
        boosterUI.countText = Label("CountText", boosterUI.countUI.transform);
        boosterUI.icon = Add<Image>("Icon", button.transform);
        return button;
    }

    /// <summary>
    /// The text sits on the same object as the info, which is named after the info type. The text
    /// is returned to the caller.
    /// </summary>
    public static Text GameInfo(UI_ShowGameInfo.InfoType type, Transform parent)
    {
        UI_ShowGameInfo info = Add<UI_ShowGameInfo>(type.ToString(), parent);
        info.infoType = type;
        info.text = info.gameObject.AddComponent<Text>();
        return info.text;
    }

    /// <summary>A kill level's scene: the level scene, the walkable ground and the characters' areas.</summary>
    public static void KillScene()
    {
        // The level scene is built first, then the ground the characters' NavMeshAgents walk on,
        // then their areas.
        LevelScene();
        Walkable();
        CharacterAreas();
    }

    public static void Walkable()
    {
        NavMesh.AddWalkableArea(new Vector3(0, 0, 30), new Vector3(60, 0, 60));
    }

    /// <summary>A live and a hide area for each kind of character.</summary>
    public static void CharacterAreas()
    {
        // For each kind, a live area at z 20 and a hide area at z 40. Flying areas sit at x 10 and
        // terrestrial ones at x 0, and each area is 0.01 in every axis.
        Area(ShootingCharactersArea.AreaType.Live, ShootingCharacters.CharactersType.Terrestrial, new Vector3(0, 0, 20), 0.01f);
        Area(ShootingCharactersArea.AreaType.Hide, ShootingCharacters.CharactersType.Terrestrial, new Vector3(0, 0, 40), 0.01f);
        Area(ShootingCharactersArea.AreaType.Live, ShootingCharacters.CharactersType.Flying, new Vector3(10, 0, 20), 0.01f);
        Area(ShootingCharactersArea.AreaType.Hide, ShootingCharacters.CharactersType.Flying, new Vector3(10, 0, 40), 0.01f);
    }

    public static ShootingCharactersArea Area(ShootingCharactersArea.AreaType type, ShootingCharacters.CharactersType kind, Vector3 position, float size)
    {
        // The object is named after the area type, so areas of both kinds share the names LiveArea
        // and HideArea.
        ShootingCharactersArea area = New(type + "Area").AddComponent<ShootingCharactersArea>();
        area.areaType = type;
        area.charactersType = kind;
        area.transform.position = position;
        area.size = Vector3.one * size;
        return area;
    }

    public static UI_Game_BattleUI battleHUD;
    public static UI_Game_BattleCompleteUI battleResult;

    /// <summary>The battle's scene: the level scene with the battle HUD and the battle part of the complete screen.</summary>
    public static void BattleScene()
    {
        // LevelScene must run first, because the next lines attach to the gameUI.battleUI and
        // completeUI.battleUI it just made.
        LevelScene();
        battleHUD = gameUI.battleUI.AddComponent<UI_Game_BattleUI>();
        Transform players = New("Players", battleHUD.transform, true).transform;
        // The two HUD players sit at x -300 and 300, both at y 800. On the result screen, the
        // players sit at y 0.
        battleHUD.mPlayerUI = BattlePlayer("Me", players, new Vector3(-300, 800, 0));
        battleHUD.aiPlayerUI = BattlePlayer("AI", players, new Vector3(300, 800, 0));
        battleHUD.currentPlayerFlash = New("Current", battleHUD.transform, true).transform;
        battleHUD.setText = Label("Set", battleHUD.transform);
        battleHUD.setTime = Label("SetTime", battleHUD.transform);
        battleHUD.roundText = Label("Round", battleHUD.transform);
        // The round text scales from 0 to 1.
        Tween(battleHUD.roundText.gameObject, Cyvotor_TweenRuntime.TweenType.LocalScale, Vector3.zero, Vector3.one);

        battleResult = completeUI.battleUI.AddComponent<UI_Game_BattleCompleteUI>();
        battleResult.mPlayerUI = BattlePlayer("Me", battleResult.transform, new Vector3(-300, 0, 0));
        battleResult.oPlayerUI = BattlePlayer("Opponent", battleResult.transform, new Vector3(300, 0, 0));
        battleResult.titleText = Label("Title", battleResult.transform);
        battleResult.scoreText = Label("Score", battleResult.transform);
        battleResult.flash = New("Flash", battleResult.transform, true);
        battleResult.winUI = New("Win", battleResult.transform, true);
    }

    /// <summary>
    /// A battle player panel at the given local position with name and score labels and three
    /// trophy images.
    /// </summary>
    static UI_Game_BattlePlayerUI BattlePlayer(string name, Transform parent, Vector3 position)
    {
        UI_Game_BattlePlayerUI ui = Add<UI_Game_BattlePlayerUI>(name, parent);
        ui.transform.localPosition = position;
        ui.playerNameText = Label("Name", ui.transform);
        ui.scoreText = Label("Score", ui.transform);
        ui.trophys = new[] { Add<Image>("Trophy1", ui.transform), Add<Image>("Trophy2", ui.transform), Add<Image>("Trophy3", ui.transform) };
        return ui;
    }

    #endregion
}
