/*
 * Holds the state of one match built from a GameLevel: score, shots, time, rewards, rounds and,
 * for kill goals, a running kill count. The constructor copies the level's kill goal into its own
 * GamingKillGoalData, and AddKillTarget then adds to that copy as targets die. meetMinGoal and
 * goalSuccess compare the current score or kill count with the level's one-star and three-star
 * thresholds. Characters must be registered with AddCharacterToGame before EnemyAlert, EnemyRun or
 * enemyRunOut can reach them.
 */
using System.Collections.Generic;
using UnityEngine;

public enum ShootingGameMode
{
    Levels, //one player plays a level against its goal
    Battle, //the player plays rounds against the AI player
}

public enum ShootingGameGoalType
{
    Score, //uses current score to detemine goal success
    Kill,  //uses character and organ type to determine goal success
}

public enum ShootingGameLimitType
{
    Bullet, //the level ends when its bullets are used up
    Time,   //the level ends when its time is up
}

public class GamingData
{
    /// <summary>
    /// Field initializers run before this body, so killGoalData already exists when Copy is called.
    /// Score goals need no extra data and leave it empty.
    /// </summary>
    public GamingData(GameLevel setGameLevel)
    {
        gameLevel = setGameLevel;

        //check goaltype and copy data from it
        switch(gameLevel.goalType)
        {
            case ShootingGameGoalType.Score:
                break;
            case ShootingGameGoalType.Kill:
                killGoalData.Copy(gameLevel.killGoalData);
                break;
        }
    }

    public GameLevel gameLevel;
    public int starLevel;          //3star = 3, 2star = 2, 1star = 1

    public int gameScore;          //The score player got in this game
    public int fireCount;          //The bullets player fired in this game
    private int m_rewardCoin;      //The rewards coin will be gived to player
    private int m_rewardExp;       //The rewards exp will be get by player
    public float gameTimeFloat;    //The game time in this game
    public float gamingStartTime;  //The game start time plus level delay
    public int roundCount;         //How many rounds in this two person game
    public bool isNewBestScore;    //Is this a new best score level
    public ShootingPlayer currentPlayer; //ShootingPlayer in two person game

    /// <summary>
    /// Negative values are ignored and the reward keeps its last value, so setting -5 after 20
    /// leaves 20.
    /// </summary>
    public int rewardCoin
    {
        set
        {
            if (value >= 0)
                m_rewardCoin = value;
        }
        get { return m_rewardCoin; }
    }

    public int rewardExp
    {
        set
        {
            if (value >= 0)
                m_rewardExp = value;
        }
        get { return m_rewardExp; }
    }

    public int setFireCount; //fire limit

    /// <summary>
    /// The cast truncates toward zero, so 12.9 seconds reads as 12.
    /// </summary>
    public int gameTime
    {
        get { return (int)gameTimeFloat; }
    }

    /// <summary>
    /// Characters grouped by type. Only AddCharacterToGame fills it, and nothing here ever empties
    /// it.
    /// </summary>
    private Dictionary<ShootingCharacters.CharactersType, List<ShootingCharacters>> inGameCharacters
    = new Dictionary<ShootingCharacters.CharactersType, List<ShootingCharacters>>();

    /// <summary>
    /// Compares with the one-star threshold. With star scores 100, 200 and 300, a score of 150
    /// meets the minimum goal but not goalSuccess. A goal type other than the two shown returns
    /// false.
    /// </summary>
    public bool meetMinGoal
    {
        get
        {
            //determine goalType and check goal meets tje min goal or not
            switch (gameLevel.goalType)
            {
                case ShootingGameGoalType.Score:
                    if (gameScore >= gameLevel.GetStarScore(1))
                        return true;
                    break;
                case ShootingGameGoalType.Kill:
                    if (killGoalData.killCount >= gameLevel.GetStarScore(1))
                        return true;
                    break;
            }

            return false;
        }
    }

    /// <summary>
    /// Uses the three-star threshold, the same value that maxKillCount reports.
    /// </summary>
    public bool goalSuccess
    {
        get
        {
            //determine goalType and check goal meets the success condition or not
            switch (gameLevel.goalType)
            {
                case ShootingGameGoalType.Score:
                    if (gameScore >= gameLevel.GetStarScore(3))
                        return true;
                    break;
                case ShootingGameGoalType.Kill:
                    if (killGoalData.killCount >= gameLevel.GetStarScore(3))
                        return true;
                    break;
            }

            return false;
        }
    }

    /// <summary>
    /// Uses the truncated gameTime. A 60 s limit with 12.9 s elapsed gives 48, and 61.7 s elapsed
    /// gives -1, which is clamped to 0.
    /// </summary>
    public int gameTimeLeft
    {
        get
        {
            int timeLeft = gameLevel.timeLimit - gameTime; //get time left
            timeLeft = timeLeft < 0 ? 0 : timeLeft;        //if timeLeft is negative, set it to zero
            return timeLeft;                               //return timeLeft
        }
    }

    public float gameTimeFloatLeft
    {
        get
        {
            float timeLeft = gameLevel.timeLimit - gameTimeFloat; //get time left
            timeLeft = timeLeft < 0 ? 0 : timeLeft;               //if timeLeft is negative, set it to zero
            return timeLeft;                                      //return timeLeft
        }
    }

    private GamingKillGoalData killGoalData = new GamingKillGoalData(); //Kill Goal Data

    public int curKillCount
    {
        get
        {
            return killGoalData.killCount; 	//return kill count
        }
    }

    public int maxKillCount
    {
        get
        {
            return gameLevel.GetStarScore(3); 	//return max kill count
        }
    }

    //Is all enemy run out or dead?
    public bool enemyRunOut
    {
        // True when every registered character is either dead or has run out. With no characters
        // registered it is true at once.
        get
        {
            foreach (KeyValuePair<ShootingCharacters.CharactersType, List<ShootingCharacters>> pair in inGameCharacters)
            {
                foreach (ShootingCharacters characters in pair.Value)
                {
                    if (characters.status != ShootingCharacters.CharactersStatus.Dead)
                    {
                        if (!characters.isRunOut)
                            return false;
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Counts down from three, matching the three entries in ShootingPlayer.rounds. A roundCount of
    /// 1 leaves 2, and 4 or more gives 0.
    /// </summary>
    public int roundLeft
    {
        get
        {
            int roundLeft = 3 - roundCount; //get round left
            roundLeft = roundLeft < 0 ? 0 : roundLeft; //if roundLeft is negative, set it to zero
            return roundLeft; //return roundLeft
        }
    }

    /// <summary>
    /// Forwards to the kill goal data, which filters by character name and, when an organ is fixed,
    /// by organ.
    /// </summary>
    public void AddKillTarget(ShootingCharacters characters, ShootingOrganTargetType organTargetType)
    {
        killGoalData.AddKillCount(characters, organTargetType);
    }

    /// <summary>
    /// Creates the list for a type on first use. Adding the same character twice puts it in the
    /// list twice, so Alert and Run would then reach it twice.
    /// </summary>
    public void AddCharacterToGame(ShootingCharacters characters)
    {
        if (!inGameCharacters.ContainsKey(characters.charactersType))
        {
            inGameCharacters.Add(characters.charactersType, new List<ShootingCharacters>());
        }
        inGameCharacters[characters.charactersType].Add(characters);
    }

    //Enemy alert for aiming
    public void EnemyAlert()
    {
        // Calls Alert on every registered character, dead or alive, because no status is checked
        // here.
        foreach (KeyValuePair<ShootingCharacters.CharactersType, List<ShootingCharacters>> pair in inGameCharacters)
        {
            foreach (ShootingCharacters characters in pair.Value)
            {
                characters.Alert();
            }
        }
    }

    //Enemy run
    public void EnemyRun()
    {
        foreach (KeyValuePair<ShootingCharacters.CharactersType, List<ShootingCharacters>> pair in inGameCharacters)
        {
            foreach (ShootingCharacters characters in pair.Value)
            {
                characters.Run();
            }
        }
    }

    /// <summary>
    /// Extends the level's kill goal with a running count. Its fields are inherited as protected so
    /// that Copy can fill them.
    /// </summary>
    public class GamingKillGoalData : GameLevelKillGoalData
    {
        private int m_killCount;

        public GamingKillGoalData()
        {

        }

        public int killCount
        {
            get { return m_killCount; }
        }

        /// <summary>
        /// Takes the character, organ flag and organ from the level's data and restarts the count
        /// at zero, so one level's data can seed a fresh match each time.
        /// </summary>
        public void Copy(GameLevelKillGoalData data)
        {
            m_characters = data.characters;
            m_isFixedOrgan = data.isFixedOrgan;
            m_fixedOrgan = data.fixedOrgan;

            m_killCount = 0;
        }

        /// <summary>
        /// Adds one kill only when the killed character's name matches the goal character's name
        /// and, if an organ is fixed, the hit organ matches. A null character or a goal with no
        /// character counts nothing.
        /// </summary>
        public void AddKillCount(ShootingCharacters killCharacters, ShootingOrganTargetType organTargetType)
        {
            if (killCharacters == null)
                return;

            if (m_characters == null)
                return;

            if (killCharacters.name != characters.name)
                return;

            bool isCount = true;

            if(isFixedOrgan)
            {
                if (organTargetType != fixedOrgan)
                    isCount = false;
            }


            if (isCount)
                m_killCount += 1;
        }
    }
}
