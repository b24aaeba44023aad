/*
 * Holds one player's battle widgets and marks a won round by tinting that round's trophy yellow,
 * ignoring rounds beyond the trophy count.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_Game_BattlePlayerUI : MonoBehaviour
{
    public Image playerIcon;
    public Image[] trophys;
    public Text playerNameText;
    public Text scoreText;
    public void SetRoundWin(int round)
    {
        if (round < trophys.Length)
            trophys[round].color = Color.yellow;
    }
}
