/*
 * Runs the battle tab. On Start it shows the player's current stage and star progress. After the
 * battle button is pressed, a per-frame state machine creates two locally generated players, shows
 * the matching panel and then loads the chosen level's scene. SetStatus records when each state
 * began and runs that state's entry actions. Update reads that timestamp to decide when to move
 * on, in the order Login, Connected, MatchPlayer, Matched, InitData, LoadScene. Wait is the idle
 * state that Update never leaves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_BattleUI : Cyvotor_ComponentSingletonObject<UI_BattleUI>
{
    /// <summary>
    /// Declared in the order Update walks through them; Wait has no case in Update, so the machine
    /// stays idle there.
    /// </summary>
    public enum BattleStatus
    {
        Wait,
        Login,
        Connected,
        MatchPlayer,
        Matched,
        InitData,
        LoadScene,   
    }
    public GameLevelManager levelManager;   
    public UI_Battle_MatchPlayerUI matchUI;
    public GUI_Button cancelConnectButton;
    public GUI_Button battleButton;
    public BattleStageManager battleStageManager;

    public BattleStatus status;
    public GameLevel gameLevel;
    public Image stageImage;
    public Text starCountText;
    public Text stageName;
    public GameObject star;
    public Transform starRoot;
    /// <summary>
    /// Seconds spent in MatchPlayer so far, passed to the match panel each frame.
    /// </summary>
    private float matchTime;
    private float statusChangeTimeNote;
    private List<GameObject> stars = new List<GameObject>();
    /// <summary>
    /// How long MatchPlayer lasts before an opponent appears; it is rolled again each time
    /// MatchPlayer is entered.
    /// </summary>
    private float waitMatchTime = 1f;
    /// <summary>
    /// Stamps the entry time before running the entry actions, so Update's elapsed-time checks
    /// count from the moment the state was entered; status is assigned only after the entry actions
    /// finish.
    /// </summary>
    private void SetStatus(BattleStatus setStatus)
    {
        statusChangeTimeNote = Time.time;

        switch (setStatus)
        {
            case BattleStatus.Login:
                break;
            case BattleStatus.MatchPlayer:
                matchUI.gameObject.SetActive(true);
                matchUI.Matching();
                // Float Random.Range, so the fake search takes anywhere from 1 to 6 seconds.
                waitMatchTime = UnityEngine.Random.Range(1f, 6f);
                // The local player is a new ShootingPlayer with a random name, published through
                // GameController.mPlayer for the game scene to read.
                ShootingPlayer player = new ShootingPlayer();
                player.SetRandomName();
                GameController.mPlayer = player;
                matchUI.SetMPlayerData(player);
                break;
            case BattleStatus.Matched:
                // The opponent is also built here with a random name and stored in
                // GameController.oPlayer; both players must be set before the level scene reads
                // them.
                ShootingPlayer oplayer = new ShootingPlayer();
                oplayer.SetRandomName();
                GameController.oPlayer = oplayer;
                matchUI.SetOPlayerData(oplayer);
                matchUI.Matched();
             
                break;
            case BattleStatus.InitData:
                break;
            case BattleStatus.LoadScene:
                // Loads the scene named by the inspector-assigned gameLevel, the same level
                // BattleButton_OnClick stores in GameController.gameLevelPrefab.
                SceneManager.LoadScene(gameLevel.loadSceneName);
                break;
        }

        status = setStatus;
    }


    void Start()
    {
        // The template star itself becomes entry 0, so only stars beyond the first are
        // instantiated under starRoot.
        stars.Add(star);
        cancelConnectButton.SetNewListener(cancelConnectButton_OnClick);
        battleButton.SetNewListener(BattleButton_OnClick);

        int preWinCount = PlayerDataManager.inter.preWinCount;
        int winCount = PlayerDataManager.inter.winCount;

        int starCount = 0;
        // GetStage returns the stage for the current win count and writes, through the ref
        // argument, how many stars are earned in it.
        BattleStage.Stage stage = battleStageManager.GetStage(winCount,ref starCount);

        stageImage.sprite = stage.icon;
        stageName.text = stage.name;
       
        // Stages with a star slot count show one icon per slot: with stage.starCount 3 and
        // starCount 1, the first star is lit and two stay gray.
        if(stage.starCount > 0)
        {
            //显示星星
            starCountText.gameObject.SetActive(false);

            for (int i = 0; i < stage.starCount; i++)
            {
                if( i >= stars.Count)
                {
                    //重新创建
                    stars.Add(Instantiate(star, starRoot));
                }
                if (i < starCount)
                {
                    stars[i].GetComponent<GUI_Materials>().CancelGrayShader();
                }
                else
                {
                    stars[i].GetComponent<GUI_Materials>().SetGrayShader();
                }
            }
        }

        else
        {
            //显示数量
            starCountText.gameObject.SetActive(true);
            // Stages with no star slots show the earned count as text instead, for example "X5".
            starCountText.text = "X" + starCount;
        }

        // Records the current win count as seen, so the next Start finds preWinCount equal to
        // winCount.
        if (preWinCount != winCount )
        {
            PlayerDataManager.inter.preWinCount = winCount;

            battleStageManager.GetStage(preWinCount, ref starCount);
        }
    }

    void Update()
    {
        switch (status)
        {
            case BattleStatus.Login:
                SetStatus(BattleStatus.Connected);
                matchUI.gameObject.SetActive(true);
                break;
            case BattleStatus.Connected:
                SetStatus(BattleStatus.MatchPlayer);
                break;
            case BattleStatus.MatchPlayer:
                // Elapsed time is truncated to whole seconds when it is passed to the match panel.
                matchTime = Time.time - statusChangeTimeNote;
                if (Time.time - statusChangeTimeNote >= waitMatchTime)
                {
                    SetStatus(BattleStatus.Matched);
                }
                matchUI.SetMatchTime((int)matchTime);
                break;
            case BattleStatus.Matched:
                // Matched holds for one second so the opponent's name stays visible before loading
                // begins.
                if (Time.time - statusChangeTimeNote >= 1f)
                {
                    SetStatus(BattleStatus.InitData);
                }
                break;
            case BattleStatus.InitData:
                SetStatus(BattleStatus.LoadScene);
                break;
            case BattleStatus.LoadScene:
                break;
        }
       
       
    }

    private void BattleButton_OnClick(GameObject go)
    {
        // With no connection the click only logs a message and the status stays unchanged.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("The network is not available,Please check your network settings！");
            return;
        }
   
        GameController.gameLevelPrefab = gameLevel;
        SetStatus(BattleStatus.Login);
    }


    private void LevelIcon_OnClick(GameObject go)
    {
        if( Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("The network is not available,Please check your network settings！");
            return;
        }

        SetStatus(BattleStatus.Login);
        
    }
    private void cancelConnectButton_OnClick(GameObject go)
    {
        // Returning to Wait halts Update's transitions; the match panel's visibility is left as it
        // is.
        SetStatus(BattleStatus.Wait);
    }

   /// <summary>
   /// The match panel is a separate object, so it is hidden explicitly along with this screen.
   /// </summary>
   public override void Hide()
    {
        base.Hide();
        matchUI.gameObject.SetActive(false);
    }
}
