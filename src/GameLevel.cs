/*
 * Describes one level through serialized fields: mode, goal and limit types, star thresholds,
 * spawn list, bullet and time limits, wind range and the scene to load. It also keeps the player's
 * saved progress for the level in PlayerPrefs, under keys built from the manager's name, the group
 * ID and the level's position in its group. LoadData reads stars, unlock state and best score into
 * cached fields that the getters then return. The setters write only values that beat the cached
 * ones. Finding the next level and the group scene both rely on the GameLevelManager reference.
 */
using System.Collections.Generic;
using UnityEngine;

//This class will catch data from the Auto setup game level manager
public class GameLevel : MonoBehaviour
{
    //The game mode is Levels (the player alone) or Battle (against the AI player)
    [SerializeField]
    [HideInInspector]
    private ShootingGameMode m_gameMode;

    public ShootingGameMode gameMode
    {
        get { return m_gameMode; }
    }

    //The limit type is Bullet (a bullet limit) or Time (a time limit)
    [SerializeField]
    [HideInInspector]
    private ShootingGameLimitType m_limitType;

    public ShootingGameLimitType limitType
    {
        get { return m_limitType; }
    }

    //The goal type in this game is "Score"(Default) or "Kill"
    [SerializeField]
    [HideInInspector]
    private ShootingGameGoalType m_goalType;

    public ShootingGameGoalType goalType
    {
        get { return m_goalType; }
    }

    [SerializeField]
    [HideInInspector]
    private bool m_isUnlock = false;
    /// <summary>
    /// Saved unlock state. Only GetUnlock sets it, so it stays false until LoadData runs.
    /// </summary>
    private bool m_isPlayerUnlock = false;

    //Is this level unlock?
    public bool isUnlock
    {
        // Reloads the premise level's saved data on every read. With a premise, the premise must
        // be unlocked and this level must also be unlocked by its serialized flag or its saved
        // flag. Without a premise, either flag is enough.
        get
        {
            if (unlockPremise != null)
            {
                unlockPremise.LoadData();

                if (unlockPremise.isUnlock)
                {
                    if (m_isPlayerUnlock || m_isUnlock)
                        return true;
                }

                return false;
            }
            else
            {
                if (m_isUnlock)
                    return true;
                return m_isPlayerUnlock;
            }
        }
    }

    //GameLevelManager itself
    [SerializeField]
    [HideInInspector]
    private GameLevelManager m_levelManager;

    //Position of level in group
    [SerializeField]
    [HideInInspector]
    private int m_myGroupID = 0;
    public int myGroupID
    {
        set { m_myGroupID = value; }
        get { return m_myGroupID; }
    }

    //Level ID
    [SerializeField]
    [HideInInspector]
    private int m_levelID = 0;
    public int levelID
    {
        set { m_levelID = value; }
        get { return m_levelID; }
    }

    //Position in Group
    [SerializeField]
    [HideInInspector]
    private int m_levelInGroupID = 0;
    public int levelInGroupID
    {
        set { m_levelInGroupID = value; }
        get { return m_levelInGroupID; }
    }

    //The best score in this level
    [SerializeField]
    [HideInInspector]
    private int m_bestScore = 0;
    public int bestScore
    {
        get { return m_bestScore; }
    }

    //Get three star score datas, setting in the inspect manually
    [SerializeField]
    [HideInInspector]
    private int[] starScores = new int[3];
    /// <summary>
    /// Cached star count. It is zero until GetStar reads it, and only SetStar raises it.
    /// </summary>
    [HideInInspector]
    private int m_starCount = 0;

    //Star count got in this level
    public int starCount
    {
        get { return m_starCount; }
    }

    //Each level need to defeat this level to unlock
    [SerializeField]
    [HideInInspector]
    private GameLevel m_unlockPremise;

    public GameLevel unlockPremise
    {
        get { return m_unlockPremise; }
    }

    //Level name in this level
    [SerializeField]
    [HideInInspector]
    private string m_levelName;

    public string levelName
    {
        get { return m_levelName; }
    }

    //SpawnData, Set in the inspect tool
    [SerializeField]
    [HideInInspector]
    private List<GameLevelSpawnData> m_spawnDatas = new List<GameLevelSpawnData>();

    public int spawnDataCount
    {
        get { return m_spawnDatas.Count; }
    }

    //The scene name will be load in this level
    [SerializeField]
    [HideInInspector]
    private string m_sceneName;

    //The level bullet number in this level
    [SerializeField]
    [HideInInspector]
    private int m_bulletLimit;

    public int bulletLimit
    {
        get { return m_bulletLimit; }
    }

    //The time limit IF YOU WANT TO. The goal type should be score and the limit type will be limited
    [SerializeField]
    [HideInInspector]
    private int m_timeLimit = 60;

    public int timeLimit
    {
        get { return m_timeLimit; }
    }

    //The target distance in this level
    [SerializeField]
    [Range(20, 130)]
    [HideInInspector]
    private int m_targetDistance = 20;

    public int targetDistance
    {
        get { return m_targetDistance; }
    }

    //The target setting in this level
    [SerializeField]
    [HideInInspector]
    private ShootingTargetSetting m_targetSetting;

    public ShootingTargetSetting targetSetting
    {
        get { return m_targetSetting; }
    }

    //Kill goal data, copy from in unity inspect
    [SerializeField]
    [HideInInspector]
    private GameLevelKillGoalData m_killGoalData = new GameLevelKillGoalData();

    public GameLevelKillGoalData killGoalData
    {
        get { return m_killGoalData; }
    }

    //has wind in this level?
    [SerializeField]
    [HideInInspector]
    private bool m_haveWind = false;

    public bool haveWind
    {
        get { return m_haveWind; }
    }

    //The min wind intensity
    [SerializeField]
    [HideInInspector]
    private float m_minWindIntensity = 0.5f;

    public float minWindIntensity
    {
        get { return m_minWindIntensity; }
    }

    //The max wind intensity
    [SerializeField]
    [HideInInspector]
    private float m_maxWindIntensity = 1f;

    public float maxWindIntensity
    {
        get { return m_maxWindIntensity; }
    }

    //Get score by star level, you can fine that in the inspect
    public int GetStarScore(int star)
    {
        // Stars 1 to 3 map to indexes 0 to 2. Any other star, such as 0 or 4, gives a threshold of
        // 0.
        int index = star - 1;

        if (index < starScores.Length && index >= 0)
        {
            return starScores[index];
        }
        return 0;
    }

    //get scene name in game group
    public string groupSceneName
    {
        get
        {
            // Reads the group through the manager, so the manager must be assigned. A group ID
            // past the last group gives an empty name.
            if (myGroupID < m_levelManager.groupCount)
                return m_levelManager.GetGroup(myGroupID).sceneName;
            return string.Empty;
        }
    }

    /// <summary>
    /// Picks the level's own scene first, then its group's scene, then a default chosen by goal
    /// type.
    /// </summary>
    public string loadSceneName
    {
        get
        {
            //if this level in m_sceneName variable is not empty, return!
            if (!string.IsNullOrEmpty(m_sceneName))
                return m_sceneName;

            //else return m_groupSceneName variable!
            if (!string.IsNullOrEmpty(groupSceneName))
                return groupSceneName;

            //if all scene setup is empty, return default scene name
            switch(goalType)
            {
                case ShootingGameGoalType.Score: //return score scene
                    return "Scene01"; 
                case ShootingGameGoalType.Kill: //return kill scene
                    return "Scene02";
            }

            return "Scene01";
        }
    }

    //Load Data from PlayerPrefs
    public void LoadData()
    {
        // Each call reads PlayerPrefs and overwrites the matching cached value.
        GetStar();
        GetUnlock();
        GetBestScore();
    }

    //Get NextLevel
    public GameLevel GetNextLevel()
    {
        //Get GameLevelManager
        if (m_levelManager != null)
        {
            // In a group of five levels, position 2 leads to position 3, and position 4 leads to
            // position 0 of the next group. The last level of the last group, or one followed by
            // an empty group, gets null.
            GameLevelGroup group = m_levelManager.GetGroup(myGroupID); //request group
            int levelID = m_levelInGroupID + 1; //next level id

            //if next level is in this group
            if (levelID < group.levelCount)
                return group.GetLevel(levelID);
            else //else
            {
                if (myGroupID < m_levelManager.groupCount - 1) //this is not the last one group
                {
                    group = m_levelManager.GetGroup(myGroupID + 1);

                    if(group.levelCount > 0)
                        return group.GetLevel(0);
                }
            }
        }

        return null; //else return nothing
    }

    //Unlock Next level
    public void UnlockNextLevel()
    {
        // Only saves the next level's unlock flag. That level's isUnlock reflects it after its own
        // LoadData runs.
        GameLevel nextLevel = GetNextLevel();

        if (nextLevel != null)
            nextLevel.Unlock();
    }

    //Get Star from PlayerPrefs
    public int GetStar()
    {
        // For a manager named Levels, group 1 and position 2, the key is
        // "LevelsStarCount:GroupID1LevelID2". A missing key reads as 0.
        m_starCount = PlayerPrefs.GetInt(m_levelManager.name + "StarCount:" + "GroupID" + myGroupID + "LevelID" + levelInGroupID); //Get Star
        return m_starCount;
    }
    
    //Set and Save Star to PlayerPrefs
    public void SetStar(int starC)
    {
        // Saves only a higher count, so replaying a level for fewer stars keeps the best result.
        if (starC > m_starCount)
        {
            PlayerPrefs.SetInt(m_levelManager.name + "StarCount:" + "GroupID" + myGroupID + "LevelID" + levelInGroupID, starC); //Save Star
            m_starCount = starC;
        }
    }

    //Get unlock state from PlayerPrefs
    private void GetUnlock()
    {
        // Any saved value other than the exact text True, including a missing key, counts as
        // locked.
        if (PlayerPrefs.GetString(m_levelManager.name + "LevelUnlock:" + "GroupID" + myGroupID + "LevelID" + levelInGroupID) == "True")
            m_isPlayerUnlock = true;
        else
            m_isPlayerUnlock = false;
    }

    //Unlock this level
    public void Unlock()
    {
        // Writes PlayerPrefs only. m_isPlayerUnlock does not change until GetUnlock runs again.
        PlayerPrefs.SetString(m_levelManager.name + "LevelUnlock:" + "GroupID" + myGroupID + "LevelID" + levelInGroupID, "True"); //Unlock Level
    }

    //Unlock All Levels
	public void UnlockedAllLevels(){
		// Writes True for group IDs 0 to 6 and level positions 0 to 19, under the keys that
		// GetUnlock reads, and logs each key it writes.
		int grpId = 0;
		while (grpId < 7) {
			for (int l = 0; l <= 19; l++) {
				PlayerPrefs.SetString(m_levelManager.name + "LevelUnlock:" + "GroupID" + grpId + "LevelID" + l, "True"); //Unlock Level
				Debug.Log("LevelUnlock:" + "GroupID " + grpId + "LevelID " + l);
			}
			grpId++;
		}

		Debug.Log ("Unlock All Levels");
	}

    //Get Best score from PlayerPrefs
    public void GetBestScore()
    {
        // A missing key reads as 0.
        m_bestScore = PlayerPrefs.GetInt(m_levelManager.name + "LevelBestScore:" + "GroupID" + myGroupID + "LevelID" + levelInGroupID); //Get best score
    }

    //Set best score to PlayerPrefs
    public bool SetBestScore(int setBestScore)
    {
        // Returns true and saves only when the new score is strictly higher; an equal score is
        // neither saved nor reported.
        if(setBestScore > m_bestScore)
        {
            PlayerPrefs.SetInt(m_levelManager.name + "LevelBestScore:" + "GroupID" + myGroupID + "LevelID" + levelInGroupID, setBestScore); //Save best score
            m_bestScore = setBestScore;
            return true;
        }

        return false;
    }

    //Get spawn data
    public GameLevelSpawnData GetSpawnData(int index)
    {
        // Only the upper bound is checked, and an index past the list gives null.
        if (index < spawnDataCount)
            return m_spawnDatas[index];

        return null;
    }
}
