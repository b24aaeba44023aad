/*
 * Maps a cumulative win count onto a stage. Each stage in m_battleStages, taken in list order,
 * covers as many consecutive wins as its starCount, and GetStage returns the stage that covers
 * winCount.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleStageManager : MonoBehaviour
{

    [SerializeField, HideInInspector]
    private List<BattleStage> m_battleStages = new List<BattleStage>();

    public BattleStage.Stage GetStage(int winCount, ref int starCount)
    {
        int stars = 0;
        winCount = winCount < 0 ? 0 : winCount;
        for (int i = 0; i < m_battleStages.Count; i++)
        {
            for (int s = 0; s < m_battleStages[i].stageCount; s++)
            {
                var stage = m_battleStages[i].GetStage(s);

                // starCount comes back as a 1-based position inside the stage. With stages of 3
                // and 5 stars and winCount 4, the first stage is skipped (stars becomes 3) and the
                // second gives 4 - 3 + 1 = 2.
                if (winCount >= stars && winCount < stars + stage.starCount)
                {
                    starCount = winCount - stars;
                    starCount = starCount + 1;

                    return stage;
                }
                else if (i == m_battleStages.Count - 1 && s == m_battleStages[i].stageCount - 1)
                {
                    starCount = winCount - stars;
                    starCount = starCount + 1;

                    return stage;
                }

                stars += stage.starCount;
            }
        }
        // Reached when there are no stages or the final entry has none; starCount is then left as
        // passed in.
        return null;
    }

}
