/*
 * Shows the matching panel: the two player names, a ticking wait time, and a "matching" indicator
 * that is on only between Matching and Matched.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_Battle_MatchPlayerUI : MonoBehaviour
{
    public Image mPlayerIcon;
    public Text mPlayerName;

    public Image oPlayerIcon;
    public Text oPlayerName;

    public Text matchTimeText;

    public GameObject matchingUI;
    int matchTime = 0;
    private void Start()
    {
        matchingUI.SetActive(false);
      
    }
    /// <summary>
    /// Receives whole seconds from UI_BattleUI each frame while matching.
    /// </summary>
    public void SetMatchTime(int setTime)
    {
        matchTime = setTime;
        matchTimeText.text = Cyvotor_Tools.TimeString(matchTime, 2);
    }
    public void SetMPlayerData(ShootingPlayer data)
    {
        // The passed data is not read; the local name is fixed to "Me".
        mPlayerName.text = "Me";
    }
    public void SetOPlayerData(ShootingPlayer data)
    {
        oPlayerName.text = data.playerName;
    }

    public void Matching()
    {
        matchingUI.SetActive(true);
    }
    public void Matched()
    {
        matchingUI.SetActive(false);

    }
}
