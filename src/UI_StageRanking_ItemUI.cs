/*
 * Fills one leaderboard row with rank, player name, stage name and star count.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StageRanking_ItemUI : MonoBehaviour
{
    public Text rankText;
    public Text nameText;
    public Text stageText;
    public Text starCountText;

    void Start()
    {
    }

    void Update()
    {

    }

    public void SetStage(BattleStage.Stage setStage, string playerName, int rank, int starCount)
    {
        // The rank is zero-based, so 0 shows "NO.1".
        rankText.text = "NO." + (rank + 1);
        nameText.text = playerName;
        stageText.text = setStage.name;
        starCountText.text = "X" + starCount;
    }

}
