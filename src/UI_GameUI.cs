/*
 * Drives the in-game HUD for a shooting level. On start it subscribes to the GameController's
 * wind, fire and alert events and wires the pause and booster buttons. It then switches panels on
 * to match the level's mode, limit type and goal type. Each frame it redraws the score text and
 * progress slider from the controller's gaming data, measured against the three-star score. The
 * event handlers rotate the wind arrow, flash the hit-result HUD and show the alert panel as the
 * controller raises them. The controller singleton must exist before Start runs, or the component
 * disables itself and none of this wiring happens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UI_GameUI : Cyvotor_ComponentSingletonObject<UI_GameUI>
{
    [Header("UIs")]
    public GameObject windUI;
    public GameObject gameLevelUI;
    public GameObject bulletUI;
    public GameObject timeRaceUI;
    public GameObject killUI;
    public GameObject scoreUI;
    public GameObject battleUI;
    public GameObject scoreHUDUI;
    public GameObject alertUI;

    public Transform arrowIcon;

    [Header("UIComponent")]
    public Text windText;
    public Text scoreText;
    public Text hitScoreText;
    public Slider scoreSlider;
    public Cyvotor_TweenRuntime[] stars;

    [Header("Button")]
    public GUI_Button pauseButton;
    public GUI_Button clearWindButton;
    public GUI_Button maxZoomButton;
    public GUI_Button scoreBounsButton;

    /// <summary>
    /// Score needed for three stars. It is cached in Start only in Levels mode and stays 0
    /// otherwise, which Update treats as an empty slider rather than dividing by zero.
    /// </summary>
    private float maxScore;

    public override void Awake()
    {
        // Registers this component as the shared instance in Awake, so code that reads
        // UI_GameUI.instance from its own Start finds it.
        SetInstance(this);
    }
    private void Start()
    {
        // Without a controller there are no events to subscribe to and Update would read from a
        // null instance, so the component disables itself, which also stops Update.
        if (Cyvotor_ComponentSingletonObject<GameController>.instance == null)
        {            
            enabled = false;
            return;
        }

        Cyvotor_ComponentSingletonObject<GameController>.instance.onWindUpdate += OnWindUpdate;
        Cyvotor_ComponentSingletonObject<GameController>.instance.onFired += OnFired;
        Cyvotor_ComponentSingletonObject<GameController>.instance.onAlert += OnAlert;

        if (Cyvotor_ComponentSingletonObject<GameController>.instance.haveWind)
        {
            windUI.SetActive(true);
        }
        else
        {
            windUI.SetActive(false);            
        }

        // Button Event
        pauseButton.SetNewListener(pauseButton_OnClick);
        // All three booster buttons share one handler, which tells them apart by the booster
        // component on the clicked object.
        clearWindButton.SetNewListener(GameBooster_OnClick);
        maxZoomButton.SetNewListener(GameBooster_OnClick);
        scoreBounsButton.SetNewListener(GameBooster_OnClick);

        // Every mode-specific panel starts hidden; the switch below turns on only the ones that
        // match this level.
        battleUI.SetActive(false);
        gameLevelUI.SetActive(true);

        bulletUI.SetActive(false);
        timeRaceUI.SetActive(false);
        killUI.SetActive(false);
        scoreUI.SetActive(false);

        alertUI.SetActive(false);

        switch (Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.gameMode)
        {
            case ShootingGameMode.Levels:
                {
                    pauseButton.gameObject.SetActive(true);
                    switch (Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.limitType)
                    {
                        case ShootingGameLimitType.Bullet:
                            maxScore = Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.GetStarScore(3);
                            // Star markers are placed along the slider's width, offset by half the
                            // width so that 0 is the slider's middle in local space. With width
                            // 400, a star score of 50 and a max of 200, the marker sits at
                            // 0.25*400 - 200 = -100.
                            float setWidth = scoreSlider.GetComponent<RectTransform>().sizeDelta.x;
                            for (int i = 0; i < stars.Length; i++)
                            {
                                float starScore = Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.GetStarScore(i + 1);
                                float scoreValue = starScore / maxScore;
                                stars[i].transform.localPosition = new Vector3(scoreValue * setWidth - (setWidth * 0.5f), 40f, 0f);
                            }
                            bulletUI.SetActive(true);
                            break;
                        case ShootingGameLimitType.Time:
                            // Time-limited levels still need maxScore for the slider, but their
                            // star markers are not moved.
                            maxScore = Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.GetStarScore(3);
                            timeRaceUI.SetActive(true);
                            break;
                    }

                    switch (Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.goalType)
                    {
                        case ShootingGameGoalType.Score:
                            scoreUI.SetActive(true);
                            break;
                        case ShootingGameGoalType.Kill:
                            killUI.SetActive(true);
                            break;
                    }
                }
                break;
            case ShootingGameMode.Battle:
                {
                    battleUI.SetActive(true);
                    // Battle mode hides the pause button, so the pause screen cannot be opened
                    // from this HUD.
                    pauseButton.gameObject.SetActive(false);
                }
                break;
        }

        // The hit-result HUD stays hidden until the first OnFired.
        scoreHUDUI.SetActive(false);
    }

    private void Update()
    {
        float curScore = Cyvotor_ComponentSingletonObject<GameController>.instance.gamingData.gameScore;
        // Reads the controller every frame, so the controller must outlive this component.
        scoreText.text = "Score:" + curScore.ToString() + "/" + Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.GetStarScore(3);
        scoreSlider.value = maxScore > 0 ? curScore / maxScore : 0;
    }

    private void pauseButton_OnClick(GameObject go)
    {
        Cyvotor_ComponentSingletonObject<UI_PauseUI>.instance.Show();
    }

    private void OnWindUpdate(Vector3 dir, float intensity)
    {
        // Vector3.Angle is unsigned (0 to 180), so the sign comes from dir.x. Wind toward +x gives
        // a negative Z rotation; for example, dir (1,0,0) gives 90, which becomes -90 and turns
        // the arrow to the right.
        float angle = Vector3.Angle(Vector3.up, dir);
        angle = dir.x > 0 ? -angle : angle;
        arrowIcon.transform.localEulerAngles = new Vector3(0f, 0f, angle);

        windText.text = "Wind:" + intensity.ToString("0.00");
        // Re-shows the wind panel even if a ClearWind booster hid it, and replays its tween on
        // every update.
        windUI.SetActive(true);
        windUI.GetComponent<Cyvotor_TweenRuntime>().Play();        
    }

    private void GameBooster_OnClick(GameObject go)
    {
        UI_GameUI_GameBoosterUI ui = go.GetComponent<UI_GameUI_GameBoosterUI>();
        // UseBooster returns false when the booster is spent or its effect is already active, so
        // panels change only on a real use; ClearWind is the only type with a UI effect here.
        if (ui.UseBooster())
        {
            switch (ui.booster.type)
            {
                case ShootingGameBooster.BoosterType.ClearWind:
                    windUI.SetActive(false);
                    break;
                case ShootingGameBooster.BoosterType.MaxZoom:
                    break;
                case ShootingGameBooster.BoosterType.ScoreBouns:
                    break;
            }
        }
    }

    private void OnFired(FireData data)
    {
        switch (Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.goalType)
        {
            case ShootingGameGoalType.Score:
                if (!data.isMiss)
                {
                    // Score goals show the ring value, so ring 8 becomes X8.
                    hitScoreText.text = "X" + data.ring.ToString();
                }
                else
                {
                    hitScoreText.text = "MISS";
                }
                break;
            case ShootingGameGoalType.Kill:
                if (!data.isMiss)
                {
                    // Kill goals name the organ type of the first target in the fire data.
                    hitScoreText.text = "Hit " + data.targets[0].organTargetType.ToString();
                }
                else
                {
                    hitScoreText.text = "MISS";
                }
                break;
        }
        

        scoreHUDUI.SetActive(true);
        // The panel is activated and its tween replayed on every shot, so each result restarts the
        // animation.
        scoreHUDUI.GetComponent<Cyvotor_TweenRuntime>().Play();        
    }

    private void OnAlert()
    {
        // Only shows the panel; nothing in this class hides it again after Start.
        alertUI.SetActive(true);
    }
}
