/*
 * Runs one shooting match. Awake clones the player controller prefab, hooks its fire event and
 * builds the per-match data from the level. Start picks scenery and skybox by level ID parity,
 * spawns targets or characters for the goal type and, in Battle mode, sets up the two players.
 * Update drives the status machine each frame, ending a Levels match on its bullet or time limit
 * and a Kill match once alerted enemies run out. Other components report hits through Fired,
 * KillTarget and NextRound, and SetStatus settles stars, rewards and best score before raising
 * onGameStatusChange.
 */
using UnityEngine;
using UnityEngine.AI;

public class GameController : Cyvotor_ComponentSingletonObject<GameController>
{
	public enum GameStatus
	{
		Wait,
		Gaming,
		LevelComplete,
		LevelLose,
	}

	/// <summary>
	/// Phases of a Kill-goal match: the first Fired call moves Hunting to Alert, and Update moves
	/// Alert to Run after 15 seconds.
	/// </summary>
	public enum KillGameStatus
	{
		Hunting,
		Alert,
		Run,
	}

	public delegate void OnWindUpdate(Vector3 dir, float intensity);
	public delegate void OnGameStatusChange(GameStatus changeStatus);
	public delegate void OnFired(FireData data);
	public delegate void OnBattleRoundUpdate(int round);
	public delegate void OnPlayerChange(ShootingPlayer changePlayer);
	public delegate void OnAlert();

	public OnWindUpdate onWindUpdate;
	public OnGameStatusChange onGameStatusChange;
	public OnFired onFired;
	public OnBattleRoundUpdate onBattleRoundUpdate;
	public OnPlayerChange onPlayerChange;
	public OnAlert onAlert;

	public Material[] MySkybox;
	public GameObject[] Envienment;

	/// <summary>
	/// Being static, these outlive this component across scene loads; Start only creates them when
	/// they are still null, so later battles reuse them.
	/// </summary>
	public static ShootingPlayer mPlayer;
	public static ShootingPlayer oPlayer;
	//Prefabs
	public static GameLevel				gameLevelPrefab;
	public static ShootingGun			gunPrefab;
	public static ShootingBullet		bulletPrefab;
	public static ShootingRedDot		redDotPrefab;

	public GameStatus					gameStatus = GameStatus.Wait;
	/// <summary>
	/// Starts as Hunting, the enum's default value, and nothing here sets it back to Hunting.
	/// </summary>
	KillGameStatus						killGameStatus;

	GamingData							m_gamingData;
	public GamingData					gamingData { get { return m_gamingData; } }
	//GameLevel
	public GameLevel					gameLevel;
	//Characters
	public ShootingPlayerController		playerController;
	ShootingWind						_gameWind;
	/// <summary>
	/// True only when the level allows wind and a wind has actually been rolled; clear wind and
	/// ClearWind leave the wind null.
	/// </summary>
	public bool haveWind {
		get {
			if (gameLevel.haveWind && _gameWind != null) {
				return true;
			}
			return false;
		}
	}
	public ShootingWind gameWind {
		get {
			return _gameWind;
		}
		set {
			_gameWind = value;
		}
	}
	ShootingTargetSetting				m_targetSetting;
	public ShootingTargetSetting		targetSetting { get { return m_targetSetting; }}
	/// <summary>
	/// Time.time of the shot that alerted the enemies in a Kill match, compared against in Update
	/// for the 15-second window.
	/// </summary>
	float alertTime = 0;

	public override void Awake ()
	{
		SetInstance (this);

		//Set Player
		if (playerController != null) {
			// Clones the assigned controller at this object's position and swaps the field to the
			// clone, so later calls reach the live instance; its onFire feeds OnFire to count
			// shots.
			GameObject playerInstance = Instantiate (playerController.gameObject);
			playerInstance.transform.position = this.transform.position;
			playerController = playerInstance.GetComponent<ShootingPlayerController> ();
			playerController.onFire += OnFire;
		}

		//Set Level
		if (gameLevelPrefab != null) {
			// A static level prefab, when set, takes precedence over the level assigned on this
			// component.
			gameLevel = gameLevelPrefab;
		}

		// Without a level Awake stops here and gamingData stays null.
		if (gameLevel == null) {
			return;
		}
		m_gamingData = new GamingData (gameLevel);
		gameLevel.LoadData ();
	}

	void Start(){
        // Even level IDs use environment and skybox 0, odd ones index 1; e.g. level 7 gives 7 % 2
        // == 1, so Envienment[1] and MySkybox[1]. A negative odd ID gives -1 in C# and also takes
        // the odd branch.
        if (gameLevel.levelID %2 == 0)
        {
            Debug.Log("Even Number " + gameLevel.levelID);
            Envienment[0].SetActive(true);
            Envienment[1].SetActive(false);
            RenderSettings.skybox = MySkybox[0];
        } 
        else
        {
            Envienment[1].SetActive(true);
            Envienment[0].SetActive(false);
            RenderSettings.skybox = MySkybox[1];
            Debug.Log("Odd Number " + gameLevel.levelID);
        }
		//根据目标类型，生成目标对象
		switch (gameLevel.goalType) {
		case ShootingGameGoalType.Score://计分模式
			if (gameLevel.targetSetting != null) {
				GameObject targetSettingInstance = Instantiate (gameLevel.targetSetting.gameObject);
				// Places the target setting on the Z axis halfway to the target distance, e.g. a
				// distance of 50 puts it at z = 25.
				targetSettingInstance.transform.position = new Vector3 (0, 0, gameLevel.targetDistance * 0.5f);
				m_targetSetting = targetSettingInstance.GetComponent<ShootingTargetSetting> ();
			}
			break;
		case ShootingGameGoalType.Kill://击杀模式
			// Kill mode needs a baked NavMesh and at least one characters area; otherwise the
			// controller deactivates its object, which also stops its Update.
			if (NavMesh.CalculateTriangulation ().vertices.Length == 0) {
				Debug.LogError ("No NavMesh!Unable to play!");
				this.gameObject.SetActive (false);
				return;
			}
			if (ShootingCharactersArea.areasCount <= 0) {
				Debug.LogError ("No ShootingCharactersArea!Unable to play!");
				this.gameObject.SetActive (false);
				return;
			}
			// Each spawn entry yields spawnCount copies at random Live-area points for its
			// characters type, and each one is registered with gamingData.
			for (int spawnDataIndex = 0; spawnDataIndex < gameLevel.spawnDataCount; spawnDataIndex++) {
				GameLevelSpawnData spawnData = gameLevel.GetSpawnData (spawnDataIndex);
				for (int i = 0; i < spawnData.spawnCount; i++) {
					GameObject charactersInstance = Instantiate (
						                                spawnData.characters.gameObject,
						                                ShootingCharactersArea.GetRandomPoint (ShootingCharactersArea.AreaType.Live,
							                                spawnData.characters.charactersType),
						                                Quaternion.identity
					                                );
					// The integer overload of Random.Range gives whole degrees from 0 to 359.
					charactersInstance.transform.eulerAngles = new Vector3 (0, Random.Range (0, 360), 0);
					// Restores the prefab's name, dropping the "(Clone)" suffix Unity adds to
					// instances.
					charactersInstance.name = spawnData.characters.name;
					gamingData.AddCharacterToGame (charactersInstance.GetComponent<ShootingCharacters> ());
				}
			}
			break;
		}
	    //根据游戏模式生成对战对象
		switch (gameLevel.gameMode) {
		case ShootingGameMode.Levels:
			break;
		case ShootingGameMode.Battle:
			if (mPlayer == null) {
				mPlayer = new ShootingPlayer ();
			}
			if (oPlayer == null) {
				oPlayer = new ShootingPlayer ();
				oPlayer.SetRandomName ();
			}
			Debug.Log ("Battle!");
			// With currentPlayer still null, this first call hands the turn to mPlayer.
			ChangeBattlePlayer ();
			break;
		}
	}

	void Update()
	{
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // The second argument is a size multiplier, so the shot is saved at three times screen
            // resolution.
            ScreenCapture.CaptureScreenshot("Text", 3);
        }
        // Only Wait and Gaming do work; after LevelComplete or LevelLose, Update does nothing
        // beyond the screenshot key.
        switch (gameStatus) {
		case GameStatus.Wait:
			// Wait lasts a single frame: the first Update starts the match, stamping the start
			// time, and rolls the first wind.
			SetStatus (GameStatus.Gaming);
			UpdateWind ();
			break;
		//游戏进行中状态
		case GameStatus.Gaming:
			//玩家子弹结束时，判断此局是否完成目标
			switch (gameLevel.gameMode) {
			case ShootingGameMode.Levels: 
				bool isLevelEnd = false;
				switch (gameLevel.limitType) {
				case ShootingGameLimitType.Bullet:
					// The level ends once shots reach the limit and the controller is back in its
					// Wait status rather than mid-shot.
					if (gamingData.fireCount >= gameLevel.bulletLimit
						&& playerController.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Wait) {
						isLevelEnd = true;
					}
					break;
				case ShootingGameLimitType.Time:
					// Elapsed time is refreshed every frame; the level ends when time left is zero
					// or below while the player has control.
					gamingData.gameTimeFloat = Time.time - gamingData.gamingStartTime;
					if (gamingData.gameTimeLeft <= 0
						&& playerController.isPlayerControlStatus) {
						isLevelEnd = true;
					}
					break;
				}
				if (isLevelEnd) {
					playerController.enabled = false;
					if (gamingData.meetMinGoal) {
						SetStatus (GameStatus.LevelComplete);
					} else {
						SetStatus (GameStatus.LevelLose);
					}
					playerController.ResetPlayer ();
				}
				break;
			}
			switch (gameLevel.goalType) {
			case ShootingGameGoalType.Kill:
				switch (killGameStatus) {
				case KillGameStatus.Alert:
					// Fifteen seconds after the alert the enemies are told to run; e.g. an alert
					// at 40.0 s triggers on the first frame at or after 55.0 s.
					if (Time.time - alertTime >= 15) {
						gamingData.EnemyRun ();
						killGameStatus = KillGameStatus.Run;
					}
					break;
				case KillGameStatus.Run:
					// The match ends once gamingData reports enemyRunOut, won or lost by the
					// minimum goal.
					if (gamingData.enemyRunOut) {
						playerController.enabled = false;
						if (gamingData.meetMinGoal) {
							SetStatus (GameStatus.LevelComplete);
						} else {
							SetStatus (GameStatus.LevelLose);
						}
						playerController.ResetPlayer ();
					}
					break;
				}
				break;
			}
			break;
		}
	}

	void SetStatus(GameStatus setStatus)
	{
		switch (setStatus) {
		case GameStatus.Gaming:
			// This stamp is what the time limit in Update measures from.
			gamingData.gamingStartTime = Time.time;
			break;
		//游戏结束，完成目标时
		case GameStatus.LevelComplete:
			playerController.ResetPlayer ();
			//记录剩余挑战数据
			switch (gameLevel.gameMode) {
			case ShootingGameMode.Levels:
				int score = gamingData.gameScore;
				switch (gameLevel.goalType) {
				case ShootingGameGoalType.Score:
					score = gamingData.gameScore;
					break;
				case ShootingGameGoalType.Kill:
					score = gamingData.curKillCount;
					break;
				}
				// The highest threshold reached sets the stars; e.g. thresholds 10, 20, 30 and a
				// score of 25 give 2. Below the 1-star threshold starLevel keeps its prior value.
				if (score >= gameLevel.GetStarScore (3)) {
					gamingData.starLevel = 3;
				} else if (score >= gameLevel.GetStarScore (2)) {
					gamingData.starLevel = 2;
				} else if (score >= gameLevel.GetStarScore (1)) {
					gamingData.starLevel = 1;
				}
				// Pays 100 coins and 100 exp for each star beyond the level's recorded starCount;
				// e.g. 3 stars over a stored 1 gives 200 each, and matching the stored count gives
				// 0.
				int coinCount = (gamingData.starLevel - gameLevel.starCount) * 100;
				int expCount = (gamingData.starLevel - gameLevel.starCount) * 100;
				gamingData.rewardCoin = coinCount;
				gamingData.rewardExp = expCount;
				gameLevel.SetStar (gamingData.starLevel);
				gameLevel.UnlockNextLevel ();
				break;
			case ShootingGameMode.Battle:
				// A draw in SetPlayerWin marks both players as winners, so a drawn battle also
				// counts as a win here.
				if (mPlayer.isWin) {
					Debug.Log ("Battle Result:" + setStatus);
					PlayerDataManager.inter.winCount += 1;
					gamingData.rewardCoin = 300;
					gamingData.rewardExp = 300;
				} else {
                    PlayerDataManager.inter.winCount -= 1;
                }
				break;
			}
            
            PlayerDataManager.inter.gold += gamingData.rewardCoin;
            PlayerDataManager.inter.exp += gamingData.rewardExp;
        
			// The best score is always taken from gameScore, which Fired only raises in Levels
			// mode.
			gamingData.isNewBestScore = gameLevel.SetBestScore (gamingData.gameScore);
			break;
		}
		gameStatus = setStatus;
		if (onGameStatusChange != null) {
			onGameStatusChange (setStatus);
		}
		Debug.Log ("Current game status:" + setStatus);
	}
	/// <summary>
	/// 完成当前目标时，进行下一步操作
	/// </summary>
	public void NextRound()
	{
		//Set Round && Check Goal
		switch (gameLevel.gameMode) {
		case ShootingGameMode.Levels:
			switch (gameLevel.goalType) {
			case ShootingGameGoalType.Score:
				// A met goal completes the level and disables input; otherwise a new wind is
				// rolled, and the round counter rises either way.
				if (gamingData.goalSuccess) {
					SetStatus (GameStatus.LevelComplete);
					playerController.enabled = false;
				}
				break;
			case ShootingGameGoalType.Kill:
				if (gamingData.goalSuccess) {
					SetStatus (GameStatus.LevelComplete);
					playerController.enabled = false;
				}
				break;
			}
			if (gameStatus != GameStatus.LevelComplete) {
				UpdateWind ();
			}
			gamingData.roundCount += 1;
			break;
		case ShootingGameMode.Battle:
			// Every call passes the turn to the other player with fresh wind. Starting from 0,
			// calls 1 to 11 only count up, and the 12th, six shots per player, settles the round:
			// the higher score wins it and a tie gives both players the round.
			UpdateWind ();
			ChangeBattlePlayer ();
			if (gamingData.setFireCount >= 11) {//判断局数
				gamingData.setFireCount = 0;
				int m = mPlayer.GetRoundData (gamingData.roundCount).score;
				int o = oPlayer.GetRoundData (gamingData.roundCount).score;
				if (m > o) {
					mPlayer.SetRoundWin (gamingData.roundCount);
				} else if (m < o) {
					oPlayer.SetRoundWin (gamingData.roundCount);
				} else {
					mPlayer.SetRoundWin (gamingData.roundCount);
					oPlayer.SetRoundWin (gamingData.roundCount);
				}
				// Rounds are indices 0 to 2: the match ends after index 2 or once HavePlayerWin
				// finds the lead unreachable, and roundCount is held at 2 so it never passes the
				// third round.
				if (gamingData.roundCount >= 2 || HavePlayerWin ()) {
					SetPlayerWin ();
					SetStatus (GameStatus.LevelComplete);
					playerController.enabled = false;
				}
				if (onBattleRoundUpdate != null) {
					onBattleRoundUpdate (gamingData.roundCount);
				}
				if (gamingData.roundCount < 2) {
					gamingData.roundCount += 1;
				}
			} else {
				gamingData.setFireCount++;
			}
			break;
		}
	}

	bool HavePlayerWin()
	{
		int mWinCount = 0;
		int oWinCount = 0;
		for (int i = 0; i < 3; i++) {
			if (mPlayer.GetRoundWin (i)) {
				mWinCount++;
			}
			if (oPlayer.GetRoundWin (i)) {
				oWinCount++;
			}
		}
		// The rounds still to play after this one, 2 - roundCount, go to the trailing side; e.g.
		// at round 1 with wins 2 to 0, 0 + 1 < 2, so the match is decided early.
		if ((mWinCount + (2 - gamingData.roundCount)) < oWinCount) {
			return true;
		}
		if ((oWinCount + (2 - gamingData.roundCount)) < mWinCount) {
			return true;
		}
		return false;
	}

	void SetPlayerWin()
	{
		int mWinCount = 0;
		int oWinCount = 0;
		for (int i = 0; i < 3; i++) {
			if (mPlayer.GetRoundWin (i)) {
				mWinCount++;
			}
			if (oPlayer.GetRoundWin (i)) {
				oWinCount++;
			}
		}
		// Same tally as HavePlayerWin; equal round wins mark both players as winners.
		if (mWinCount > oWinCount) {
			mPlayer.isWin = true;
		} else if (mWinCount < oWinCount) {
			oPlayer.isWin = true;
		} else {
			mPlayer.isWin = true;
			oPlayer.isWin = true;
		}
	}

	public void ChangeBattlePlayer()
	{
		if (gamingData.currentPlayer == null) {
			gamingData.currentPlayer = mPlayer;
		} else {
			// Alternates between the two static players; on the opponent's turn the controller
			// instance is told to AIAim.
			gamingData.currentPlayer = (gamingData.currentPlayer == mPlayer ? oPlayer : mPlayer);
		}
		if (gamingData.currentPlayer == oPlayer) {
			ShootingPlayerController.instance.AIAim ();
		}
		if (onPlayerChange != null) {
			onPlayerChange (gamingData.currentPlayer);
		}
	}

	/// <summary>
	/// 风生成
	/// </summary>
	public void UpdateWind()
	{
		// Without level wind, any current wind is left as it is; with clear wind active the wind
		// is removed instead of rolled, and no onWindUpdate is raised.
		if (!gameLevel.haveWind) {
			return;
		}
		if (playerController.useClearWind) {
			_gameWind = null;
			return;
		}
		_gameWind = new ShootingWind();

		// A random direction in the XY plane with z always 0; if both components come out 0,
		// normalized yields a zero vector.
		_gameWind.direction = new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0).normalized;
		_gameWind.intensity = Random.Range (gameLevel.minWindIntensity, gameLevel.maxWindIntensity);

		if (onWindUpdate != null) {
			onWindUpdate (_gameWind.direction, _gameWind.intensity);
		}
	}
	public void ClearWind()
	{
		_gameWind = null;
	}

	void OnFire(FireData fireData)
	{
		// Subscribed in Awake to the cloned controller's onFire; this count feeds the bullet limit
		// in Update.
		m_gamingData.fireCount += 1;
	}

	public void Fired(FireData data)
	{
		// Levels adds the ring value to the match total, while Battle adds it to the current
		// player's current round.
		switch (gameLevel.gameMode) {
		case ShootingGameMode.Levels:
			m_gamingData.gameScore += data.ring;
			break;
		case ShootingGameMode.Battle:
			gamingData.currentPlayer.SetRoundScore (gamingData.roundCount, data.ring);
			break;
		}
		switch (gameLevel.goalType) {
		case ShootingGameGoalType.Kill:
			// Only the first shot of a Kill match alerts the enemies, stamps alertTime and raises
			// onAlert; later shots leave the phase alone.
			if (killGameStatus == KillGameStatus.Hunting) {
				gamingData.EnemyAlert ();
				alertTime = Time.time;
				killGameStatus = KillGameStatus.Alert;
				if (onAlert != null) {
					onAlert ();
				}
			}
			break;
		}


		if (onFired != null) {
			onFired (data);
		}
	}

	public void KillTarget(ShootingCharacters characters, ShootingOrganTargetType organTargetType)
	{
		m_gamingData.AddKillTarget (characters, organTargetType);
	}

}
