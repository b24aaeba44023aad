/*
 * Battle HUD for the game scene. Start subscribes to GameController's round and turn events and
 * sets the player names. Every frame, Update polls the game data for the sets remaining, both
 * current round scores, who is leading, and whose turn it is. OnRoundUpdate lights trophies for
 * the round that just ended. OnPlayerChange announces the new turn and plays the label's tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Game_BattleUI : MonoBehaviour
{
    public UI_Game_BattlePlayerUI mPlayerUI;
    public UI_Game_BattlePlayerUI aiPlayerUI;
    public Transform currentPlayerFlash;
    public Text setText;
    public Text setTime;
    public Text roundText;

    void Start()
    {
        // Without a GameController the events are not subscribed; Update still reads the instance
        // and both players every frame, so they must exist while this runs.
        if (Cyvotor_ComponentSingletonObject<GameController>.instance == null)
        {
            return;
        }

        Cyvotor_ComponentSingletonObject<GameController>.instance.onBattleRoundUpdate += OnRoundUpdate;
        Cyvotor_ComponentSingletonObject<GameController>.instance.onPlayerChange += OnPlayerChange;

        if( GameController.mPlayer != null)
        {
            mPlayerUI.playerNameText.text = "Me";
        }
        if (GameController.oPlayer != null)
        {
            aiPlayerUI.playerNameText.text = GameController.oPlayer.playerName;
        }
    }

    void Update()
    {

        // Two fire counts make up one set: setFireCount 3 gives 3 / 2 = 1.5, truncated to 1, plus
        // 1 gives set 2, so the display shows 6 - 2 = 4.
        int setIndex = (int)(Cyvotor_ComponentSingletonObject<GameController>.instance.gamingData.setFireCount / 2f) + 1;

        setText.text = (6 - setIndex).ToString();

        ShootingPlayer.RoundData roundMData = GameController.mPlayer.GetRoundData(Cyvotor_ComponentSingletonObject<GameController>.instance.gamingData.roundCount);

        int mscore = 0;
        // A player without data for the current round keeps the previous score text and counts as
        // 0 here.
        if (roundMData != null)
        {
            mscore = roundMData.score;

            mPlayerUI.scoreText.text = mscore.ToString();
        }

        ShootingPlayer.RoundData roundOData = GameController.oPlayer.GetRoundData(Cyvotor_ComponentSingletonObject<GameController>.instance.gamingData.roundCount);

        int oscore = 0;
        if (roundOData != null)
        {
            oscore = roundOData.score;

            aiPlayerUI.scoreText.text = oscore.ToString();
        }

        // The leader's panel becomes the first sibling in its parent; ties keep the local player
        // first.
        if (oscore > mscore)
        {
            aiPlayerUI.transform.SetSiblingIndex(0);
        }
        else
        {
            mPlayerUI.transform.SetSiblingIndex(0);
        }
        // The current-player marker follows whichever panel belongs to the player whose turn it
        // is, by reference comparison.
        if(GameController.mPlayer == Cyvotor_ComponentSingletonObject<GameController>.instance.gamingData.currentPlayer)
        {
            currentPlayerFlash.position = mPlayerUI.transform.position;
        }
        else
        {
            currentPlayerFlash.position = aiPlayerUI.transform.position;
        }

    }
    void OnRoundUpdate(int round)
    {
        ShootingPlayer.RoundData mroundData = GameController.mPlayer.GetRoundData(round);
        ShootingPlayer.RoundData oroundData = GameController.oPlayer.GetRoundData(round);
        // Unlike Update, this expects both players to have data for the given round.
        if( mroundData.isWin)
        {
            mPlayerUI.SetRoundWin(round);
        }
        if( oroundData.isWin)
        {
            aiPlayerUI.SetRoundWin(round);
        }
    }

    void OnPlayerChange(ShootingPlayer changePlayer)
    {
        if( changePlayer == GameController.mPlayer)
        {
            roundText.text = "Your Round";
        }
        else
        {
            roundText.text = GameController.oPlayer.playerName + "'s Round";
        }
        // The label is expected to carry a Cyvotor_TweenRuntime, which is replayed on each turn
        // change.
        roundText.GetComponent<Cyvotor_TweenRuntime>().Play();
    }
}
