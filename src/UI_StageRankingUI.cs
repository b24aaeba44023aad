/*
 * Builds 50 sample ranking entries and shows them as rows cloned from itemUI under itemRoot. Each
 * score is turned into a stage and star count by battleStageManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_StageRankingUI : MonoBehaviour
{
    public class RankingData
    {
        public string playerName;
        public int score;
        public int rank;
    }

    public BattleStageManager battleStageManager;
    public UI_StageRanking_ItemUI itemUI;
    public Transform itemRoot;

    private List<UI_StageRanking_ItemUI> itemUIs = new List<UI_StageRanking_ItemUI>();

    void Start()
    {
        // Sample scores fall from 60 at the top rank down to 11 at the last.
        RankingData[] datas = new RankingData[50];

        for (int i = 0; i < datas.Length; i++)
        {
            RankingData data = new RankingData();
            data.rank = i;
            data.playerName = "TestPlayer:" + (i + 1);
            data.score = 60 - i;
            datas[i] = data;
        }

        ShowRanking(datas);
    }

    private void ShowRanking(RankingData[] rankingDatas)
    {
        // Loops over the larger of the pool and the data, so rows are both created and hidden in
        // one pass.
        int allItemUICount = itemUIs.Count > rankingDatas.Length ? itemUIs.Count : rankingDatas.Length;

        for (int i = 0; i < allItemUICount; i++)
        {
            // New rows are cloned only when the pool is too small, and they are kept for reuse on
            // later calls.
            if (i >= itemUIs.Count)
            {
                GameObject itemUIGo = GameObject.Instantiate(itemUI.gameObject, itemRoot);
                UI_StageRanking_ItemUI newItemUI = itemUIGo.GetComponent<UI_StageRanking_ItemUI>();
                itemUIs.Add(newItemUI);
            }

            // Pooled rows with no data behind them are hidden rather than destroyed.
            if (i >= rankingDatas.Length)
            {
                itemUIs[i].gameObject.SetActive(false);
                continue;
            }

            int starCount = 0;
            // GetStage returns the stage and writes the star count through the ref argument.
            BattleStage.Stage tempStage = battleStageManager.GetStage(rankingDatas[i].score, ref starCount);
            itemUIs[i].gameObject.SetActive(true);
            // The row index is passed as the rank, not the rank field of the data.
            itemUIs[i].SetStage(tempStage, rankingDatas[i].playerName, i, starCount);
        }

    }

}
