/*
 * Composes the game's scenes in code, as their scene data would, and registers them with the
 * engine stand-in: the main menu, the loading screen, the level list and a target-shooting level.
 * Serialized fields are filled through Serialization.Set, as a scene file fills them. The example
 * and the tests share these builders.
 */
using System;
using System.Collections.Generic;
using DigitalRuby.SoundManagerNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    public const string MainMenu = "MainMenu";

    //Assets of the current world, made by Register
    public static GameLevelManager levelManager;
    public static ShootingPlayerController playerPrefab;
    public static ShootingGun gunPrefab;
    public static ShootingRedDot redDotPrefab;
    public static ShootingBullet bulletPrefab;
    public static ShootingTargetSetting targetPrefab;
    public static GameLevel Level1 { get { return levelManager.GetGroup(0).GetLevel(0); } }

    /// <summary>Makes the assets and registers every scene; the level scene is "Scene01", the score levels' default.</summary>
    public static void Register()
    {
        Engine.Compose(Assets);
        Engine.RegisterScene(MainMenu, MainMenuScene);
        Engine.RegisterScene("Load", LoadScene);
        Engine.RegisterScene("Level", LevelListScene);
        Engine.RegisterScene("Scene01", LevelScene);
    }

    static void Assets()
    {
        gunPrefab = Gun();
        redDotPrefab = RedDot();
        bulletPrefab = Prefab("Bullet").AddComponent<ShootingBullet>();
        playerPrefab = Player();
        targetPrefab = RingTargetSetting("Targets", null);

        GameLevel first = Level("Level1", "m_bulletLimit", 3, "starScores", new[] { 10, 20, 28 }, "m_isUnlock", true);
        GameLevel second = Level("Level2", "m_bulletLimit", 3, "starScores", new[] { 10, 20, 28 }, "m_unlockPremise", first);
        levelManager = LevelManager("Levels", new[] { first, second });
    }

    #region Helpers

    public static GameObject New(string name, Transform parent = null, bool ui = false)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return New(name, parent, parent is RectTransform || typeof(UIBehaviour).IsAssignableFrom(typeof(T))).AddComponent<T>();
    }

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

    public static Cyvotor_MultiLanguage Words(string text)
    {
        return Data(new Cyvotor_MultiLanguage(), "m_texts", new List<Cyvotor_MultiLanguage.LanguageText> { new Cyvotor_MultiLanguage.LanguageText { text = text } });
    }

    public static Transform Canvas(string name = "Canvas")
    {
        Canvas canvas = Add<Canvas>(name, null);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        return canvas.transform;
    }

    #endregion

    #region Level data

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
            list.Add(Data(new GameLevelGroup(), "m_name", "Group" + (g + 1), "m_levels", new List<GameLevel>(groups[g])));
        }
        return Data(manager, "m_groups", list);
    }

    #endregion

    #region Prefabs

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
        Data(go.AddComponent<GunToAimTween>(), "m_startPosition", new Vector3(-1, 1, 0), "m_startDistance", 0.5f, "m_positionSize", 0.3f);
        Cyvotor_Tools.SetLayer(go, 8);
        return gun;
    }

    static ShootingRedDot RedDot()
    {
        GameObject go = Prefab("RedDot");
        ShootingRedDot redDot = go.AddComponent<ShootingRedDot>();
        redDot.lens = Add<MeshRenderer>("Lens", go.transform);
        redDot.lens.sharedMaterial = new Material();
        Mesh quad = new Mesh();
        quad.vertices = new[] { new Vector3(-0.5f, 0, 0.5f), new Vector3(0.5f, 0, 0.5f), new Vector3(-0.5f, 0, -0.5f), new Vector3(0.5f, 0, -0.5f) };
        quad.uv = new[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 0), new Vector2(1, 0) };
        quad.triangles = new[] { 0, 1, 2, 2, 1, 3 };
        redDot.lens.gameObject.AddComponent<MeshFilter>().sharedMesh = quad;
        redDot.lens.transform.localScale = Vector3.one * 0.05f;
        redDot.lens.transform.localEulerAngles = new Vector3(-90, 0, 0);
        redDot.lensMast = Add<MeshRenderer>("LensMast", go.transform);
        Tween(redDot.lensMast.gameObject, Cyvotor_TweenRuntime.TweenType.LocalScale, Vector3.one, Vector3.zero).animationTime = 0.7f;
        redDot.zoom.value = 50;
        Cyvotor_Tools.SetLayer(go, 8);
        return redDot;
    }

    static ShootingPlayerController Player()
    {
        GameObject go = Prefab("Player");
        ShootingPlayerController player = go.AddComponent<ShootingPlayerController>();
        Transform view = New("CameraView", go.transform).transform;
        New("Gun", view).transform.localPosition = new Vector3(0.2f, -0.2f, 0.4f);

        Camera main = Add<Camera>("MainCamera", view);
        main.cullingMask = ~(1 << 8);
        Tween(main.gameObject, Cyvotor_TweenRuntime.TweenType.FieldOfView, Vector3.one * 45, Vector3.one * 45);
        main.gameObject.AddComponent<CameraShake>();
        main.gameObject.AddComponent<ShootingMainCamera>();
        Camera gunCamera = Add<Camera>("GunCamera", view);
        gunCamera.cullingMask = 1 << 8;
        Tween(gunCamera.gameObject, Cyvotor_TweenRuntime.TweenType.FieldOfView, Vector3.one * 45, Vector3.one * 45).animationTime = 0.7f;
        player.breatheAudio = go.AddComponent<AudioSource>();
        player.breatheAudio.clip = new AudioClip("Breathe");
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

    /// <summary>A target setting holding a ring target with rings 10 down to 6; a tween, when given, moves it.</summary>
    public static ShootingTargetSetting RingTargetSetting(string name, Cyvotor_TweenRuntime.TweenType? move)
    {
        GameObject go = Prefab(name);
        ShootingTargetSetting setting = go.AddComponent<ShootingTargetSetting>();
        ShootingTarget target = Add<ShootingTarget>("RingTarget", go.transform);
        List<ShootingTarget.RingData> rings = new List<ShootingTarget.RingData>();
        for (int ring = 10; ring >= 6; ring--)
            rings.Add(new ShootingTarget.RingData { ring = ring });
        Data(target, "ringDatas", rings);
        target.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.02f);
        target.hitAudio = Sound("Hit");
        if (move.HasValue)
        {
            Cyvotor_TweenRuntime tween = Tween(target.gameObject, move.Value, new Vector3(-2, 0, 0), new Vector3(2, 0, 0));
            tween.playType = Cyvotor_TweenRuntime.PlayType.PingPong;
            tween.animationTime = 4;
        }
        return setting;
    }

    #endregion

    #region Scenes

    public static MainMenuHandler menu;
    public static Button startButton;

    static void MainMenuScene()
    {
        New("Init").AddComponent<InitController>();
        AudioManager audio = New("AudioManager").AddComponent<AudioManager>();
        audio.clips = new[] { new AudioClip("Music1"), new AudioClip("Ingame"), new AudioClip("Button_Click") };
        Transform canvas = Canvas();
        menu = New("MainMenu", canvas, true).AddComponent<MainMenuHandler>();
        menu.MenuPanel = New("MenuPanel", canvas, true);
        menu.SettingPanel = New("SettingPanel", canvas, true);
        menu.text = Label("SoundText", menu.SettingPanel.transform);
        startButton = Add<Button>("StartButton", menu.MenuPanel.transform);
        startButton.onClick.AddListener(menu.StartGame);
    }

    static void LoadScene()
    {
        LoadSceneController controller = Add<LoadSceneController>("LoadScene", Canvas());
        controller.slider = Add<Slider>("Slider", controller.transform);
    }

    public static void LevelListScene()
    {
        Transform canvas = Canvas();
        New("EventSystem").AddComponent<EventSystem>();
        UI_GameLevelListUI list = Add<UI_GameLevelListUI>("LevelList", canvas);
        list.levelManager = levelManager;

        GUI_ScrollChildCenter scroll = Add<GUI_ScrollChildCenter>("Scroll", list.transform);
        scroll.content = (RectTransform)Add<GridLayoutGroup>("Content", scroll.transform).transform;
        list.levelGroupRoot = scroll.content;
        list.levelRoot = Add<GridLayoutGroup>("Page", scroll.content).transform;
        list.lastFlash = New("LastFlash", canvas, true).transform;
        list.levelName = Label("LevelName", list.transform);
        list.starScoreText = new[] { Label("Star1", list.transform), Label("Star2", list.transform), Label("Star3", list.transform) };
        list.playButton = Button("PlayButton", list.transform);

        UI_GameLevel_LevelIcon icon = Engine.Asset(Button("LevelIcon", null).gameObject).AddComponent<UI_GameLevel_LevelIcon>();
        icon.gameObject.AddComponent<GUI_Materials>();
        icon.unlockUI = New("Unlock", icon.transform, true);
        icon.lockUI = New("Lock", icon.transform, true);
        icon.levelText = Label("Number", icon.unlockUI.transform);
        icon.starLevel = Add<Image>("Stars", icon.unlockUI.transform);
        icon.starLevelSprite = new[] { new Sprite("Star1"), new Sprite("Star2"), new Sprite("Star3") };
        list.levelIcon = icon;
    }

    //The in-game UI of a level scene
    public static UI_GameUI gameUI;
    public static UI_LevelCompleteUI completeUI;
    public static UI_LevelLoseUI loseUI;
    public static UI_PauseUI pauseUI;
    public static Text rewardCoinText, rewardExpText;

    /// <summary>A level scene: the game controller with its player, and the in-game UI.</summary>
    public static void LevelScene()
    {
        GameController controller = New("GameController").AddComponent<GameController>();
        controller.Envienment = new[] { New("Environment1"), New("Environment2") };
        controller.MySkybox = new[] { new Material(), new Material() };
        controller.playerController = playerPrefab;

        Transform canvas = Canvas();
        New("EventSystem").AddComponent<EventSystem>();
        canvas.gameObject.AddComponent<UI_GamingUIManager>();

        gameUI = Add<UI_GameUI>("GameUI", canvas);
        Transform ui = gameUI.transform;
        gameUI.windUI = New("WindUI", ui, true);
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
        gameUI.scoreText = Label("Score", gameUI.scoreUI.transform);
        gameUI.scoreSlider = Add<Slider>("ScoreSlider", gameUI.scoreUI.transform);
        gameUI.stars = new Cyvotor_TweenRuntime[3];
        for (int i = 0; i < 3; i++)
            gameUI.stars[i] = Add<Cyvotor_TweenRuntime>("Star" + (i + 1), gameUI.scoreSlider.transform);
        gameUI.pauseButton = Button("PauseButton", ui);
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
        rewardCoinText = GameInfo(UI_ShowGameInfo.InfoType.RewardCoin, completeUI.gameLevelUI.transform);
        rewardExpText = GameInfo(UI_ShowGameInfo.InfoType.RewardExp, completeUI.gameLevelUI.transform);

        loseUI = Add<UI_LevelLoseUI>("LevelLoseUI", canvas);
        loseUI.watchVideoUI = New("WatchVideoUI", loseUI.transform, true);
        loseUI.gameOverUI = New("GameOverUI", loseUI.transform, true);
        loseUI.mainButton = Button("MainButton", loseUI.transform);
        loseUI.restartButton = Button("RestartButton", loseUI.transform);
        loseUI.watchVideoButton = Button("WatchVideoButton", loseUI.watchVideoUI.transform);
        loseUI.loseAudio = Sound("Lose");

        pauseUI = Add<UI_PauseUI>("PauseUI", canvas);
        pauseUI.mainButton = Button("MainButton", pauseUI.transform);
        pauseUI.restartButton = Button("RestartButton", pauseUI.transform);

        UI_TipsUI tips = Add<UI_TipsUI>("TipsUI", canvas);
        tips.text = Label("Text", tips.transform);
        Tween(tips.gameObject, Cyvotor_TweenRuntime.TweenType.Alpha, Vector3.one, Vector3.zero);
    }

    static GUI_Button Booster(ShootingGameBooster.BoosterType type, Transform parent)
    {
        GUI_Button button = Button(type + "Button", parent);
        UI_GameUI_GameBoosterUI boosterUI = button.gameObject.AddComponent<UI_GameUI_GameBoosterUI>();
        button.gameObject.AddComponent<GUI_Materials>();
        boosterUI.button = button;
        boosterUI.booster = Prefab(type.ToString()).AddComponent<ShootingGameBooster>();
        boosterUI.booster.type = type;
        boosterUI.countUI = New("Count", button.transform, true);
        boosterUI.countText = Label("CountText", boosterUI.countUI.transform);
        boosterUI.icon = Add<Image>("Icon", button.transform);
        return button;
    }

    public static Text GameInfo(UI_ShowGameInfo.InfoType type, Transform parent)
    {
        UI_ShowGameInfo info = Add<UI_ShowGameInfo>(type.ToString(), parent);
        info.infoType = type;
        info.text = info.gameObject.AddComponent<Text>();
        return info.text;
    }

    #endregion
}
