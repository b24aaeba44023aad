/*
 * Builds the end-of-battle summary from the three rounds stored on GameController.mPlayer and
 * oPlayer. Each round one player won lights that player's trophy and adds to their win count. The
 * two counts are shown as "me:opponent". With unequal counts, the flash and win badge move over
 * the winner's panel and the title reads win or lose. Equal counts hide both and show the tie
 * title.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Game_BattleCompleteUI : MonoBehaviour
{
    public UI_Game_BattlePlayerUI mPlayerUI;
    public UI_Game_BattlePlayerUI oPlayerUI;
    public Text titleText;
    public Text scoreText;
    public GameObject flash;
    public GameObject winUI;

    public void Show()
    {
        int mWinCount = 0;
        int oWinCount = 0;

        // Exactly three rounds are read; both players must hold round data for indices 0 to 2.
        for (int i = 0; i < 3; i++)
        {
            ShootingPlayer.RoundData roundMData = GameController.mPlayer.GetRoundData(i);
            ShootingPlayer.RoundData roundOData = GameController.oPlayer.GetRoundData(i);

            mPlayerUI.playerNameText.text = "Me";
            oPlayerUI.playerNameText.text = GameController.oPlayer.playerName;

            if (roundMData.isWin)
            {
                mPlayerUI.SetRoundWin(i);
                mWinCount++;
            }
            if (roundOData.isWin)
            {
                oPlayerUI.SetRoundWin(i);
                oWinCount++;
            }
        }
        scoreText.text = mWinCount + ":" + oWinCount;
        // For example, 2:1 places the flash over the local player's panel and shows "YOU WIN!",
        // while 1:1 counts as a tie.
        if( mWinCount != oWinCount)
        {
            //赢了
            flash.SetActive(true);
            winUI.SetActive(true);
            if( mWinCount > oWinCount)
            {
                flash.transform.position = mPlayerUI.transform.position;
                winUI.transform.position = mPlayerUI.transform.position;
                titleText.text = "YOU WIN!";
            }
            else
            {
                flash.transform.position = oPlayerUI.transform.position;
                winUI.transform.position = oPlayerUI.transform.position;
                titleText.text = "YOU LOSE!";
            }
        }

        else
        {
            flash.SetActive(false);
            winUI.SetActive(false);
            titleText.text = "LEVEL THE SCORE";
            //平局
        }

    }
}
