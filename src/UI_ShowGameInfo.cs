/*
 * Shows one live game value from GameController.instance in a Text, picked by infoType. It fills
 * the text on Start and refreshes it every frame unless once is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UI_ShowGameInfo : MonoBehaviour
{
    public enum InfoType
    {
        Bullet,
        Score,
        BestScore,
        RoundLeft,
        TimeLeft,
        TimeFloatLeft,
        RewardCoin,
        KillInfo,
        RewardExp
    }

    public InfoType infoType;

    public Text text;

    /// <summary>
    /// When true, the value is read only on Start, so later changes in the game are not shown.
    /// </summary>
    public bool once;

    void Start()
    {
        ShowInfo();
    }

    void Update()
    {
        if(!once)
            ShowInfo();
    }

    public void ShowInfo()
    {
        // Nothing is written until a GameController instance exists, so the text keeps its
        // previous content.
        if (GameController.instance == null)
            return;

        switch (infoType)
        {
            case InfoType.Bullet:
                // Remaining shots are the limit minus shots fired; a limit of 10 with 3 fired
                // shows "7".
                text.text = (GameController.instance.gameLevel.bulletLimit - GameController.instance.gamingData.fireCount).ToString();
                break;

            case InfoType.Score:
                text.text = GameController.instance.gamingData.gameScore.ToString();
                break;

            case InfoType.BestScore:
                text.text = GameController.instance.gameLevel.bestScore.ToString();
                break;

            case InfoType.RoundLeft:
                text.text = GameController.instance.gamingData.roundLeft.ToString();
                break;

            case InfoType.TimeLeft:
                text.text = GameController.instance.gamingData.gameTimeLeft.ToString();
                break;

            case InfoType.TimeFloatLeft:
                // Two decimals are always shown, so 7.5 seconds reads "7.50".
                text.text = GameController.instance.gamingData.gameTimeFloatLeft.ToString("0.00");
                break;

            case InfoType.RewardCoin:
                text.text ="X"+ GameController.instance.gamingData.rewardCoin.ToString();
                break;

            case InfoType.KillInfo:
                string prefix = string.Empty;

                // With a fixed target the enum value and a space come first, giving "P Kill:2/5";
                // otherwise the text is just "Kill:2/5".
                if (GameController.instance.gameLevel.killGoalData.isFixedOrgan)
                {
                    prefix = GameController.instance.gameLevel.killGoalData.fixedOrgan.ToString();
                    prefix += " ";
                }

                text.text = prefix+ "Kill:" + GameController.instance.gamingData.curKillCount + "/" + GameController.instance.gamingData.maxKillCount;
                break;

            case InfoType.RewardExp:
                text.text = "X"+ GameController.instance.gamingData.rewardExp;
                break;
        }
    }

}
