/*
 * Shows each frame how many video rewards of one kind are left today and how much one video gives.
 * The daily counts come from PlayerDataManager.inter.playerNewDayData.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ShowVideoBounsInfo : MonoBehaviour
{
    public enum ShowType
    {
        Gold,
        Diamond,
        Moves,
        Energy
    }

    public Text countText;
    public Text getCountText;

    public ShowType showType = ShowType.Diamond;

    void Update()
    {
        // Each kind has a daily cap of 10, so 3 videos already watched for gold leaves 7.
        int leftCount = 0;
        int getCount = 0;

        switch (showType)
        {
            case ShowType.Gold:
                leftCount = PlayerDataManager.maxVideoGetGoldCount - PlayerDataManager.inter.playerNewDayData.videoGetGold;
                getCount = PlayerDataManager.GetVideoGoldQuota;
                break;

            case ShowType.Diamond:
                leftCount = PlayerDataManager.maxVideoGetDiamondCount - PlayerDataManager.inter.playerNewDayData.videoGetDiamond;
                getCount = PlayerDataManager.GetVideoDiamondQuota;
                break;

            case ShowType.Moves:
                leftCount = PlayerDataManager.maxVideoGetMovesCount - PlayerDataManager.inter.playerNewDayData.videoGetMoves;
                getCount = PlayerDataManager.GetVideoMovesQuota;
                break;

            case ShowType.Energy:
                leftCount = PlayerDataManager.maxVideoGetEnergyCount - PlayerDataManager.inter.playerNewDayData.videoGetEnergy;
                getCount = PlayerDataManager.GetVideoEnergyQuota;
                break;
        }

        // countText may be left unassigned, but getCountText is written without a check.
        if (countText != null)
            countText.text = leftCount.ToString();

        getCountText.text = "X" + getCount;
    }
}
