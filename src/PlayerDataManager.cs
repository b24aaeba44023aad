/*
 * Holds the player's currencies, energy, experience, win count and per-day counters in one lazily
 * created, scene-persistent component, mirroring them to PlayerPrefs. Most setters and grant
 * methods adjust a value and call Save at once. Spending or gaining energy through the setter
 * restarts TimeManager's regeneration clock, and Update turns elapsed 30-minute intervals into
 * energy. Init must follow TimeManager's loading so isNewDay is known before daily counters reset.
 */
using UnityEngine;

public class PlayerDataManager : MonoBehaviour
{
    private static PlayerDataManager _inter;

    private int _energy;

    public PlayerNewDayData _playerNewDayData = new PlayerNewDayData();

    private int _gold;

    private int _diamond;

    private int _exp;

    private int _preWinCount;
    private int _winCount;

    /// <summary>
    /// Energy cap. Update refills one point per getEnergyTime seconds (1800, i.e. 30 minutes) up to
    /// this value.
    /// </summary>
    public const int maxEnergy = 5;
    public const int getEnergyTime = 1800;
    /// <summary>
    /// The gold, diamond, energy and spin-wheel limits are compared with the daily counters by
    /// canGetGoldForVideo, canGetDiamondForVideo, canGetEnergyForVideo and canSpinWheel.
    /// </summary>
    public const int maxVideoGetGoldCount = 10;
    public const int maxVideoGetDiamondCount = 10;
    public const int maxVideoGetEnergyCount = 10;
    public const int maxVideoGetMovesCount = 10;
    public const int maxVideoGetSpinWheelCount = 1;
    /// <summary>
    /// Gold, diamond and energy quotas are the amounts added per video by GetGoldForVideo,
    /// GetDiamondForVideo and GetEnergyForVideo.
    /// </summary>
    public const int GetVideoGoldQuota = 100;
    public const int GetVideoDiamondQuota = 1;
    public const int GetVideoEnergyQuota = 1;
    public const int GetVideoMovesQuota = 1;
    public const int GetVideoSpinWheelQuota = 1;
    public const int BuyFullEnergyDiamondQuota = 10;

    [System.Serializable]
    public class PlayerNewDayData
    {
        public int videoGetGold;
        public int videoGetDiamond;
        public int videoGetEnergy;
        public int videoGetMoves;
        public int videoGetSpinWheel;
        public int spinWheelCount = 1;
        public int completedLevelCount;
        public int completedNewLevelCount;
        public int getStarCount;
        public int rechargeCount;
        public int buyDailyDiamondGoods = 1;

        public void Reset()
        {
            videoGetGold = videoGetDiamond = videoGetEnergy = videoGetMoves = videoGetSpinWheel = 0;
            // A new day grants two free spins and one daily diamond purchase and zeroes every
            // other counter.
            spinWheelCount = 2;
            completedLevelCount = completedNewLevelCount = getStarCount = rechargeCount = 0;
            buyDailyDiamondGoods = 1;

        }
    }

    public static PlayerDataManager inter
    {
        get
        {
            // First access builds a GameObject that survives scene loads, attaches this component,
            // and loads saved values before returning it.
            if (_inter == null)
            {
                GameObject go = new GameObject();
                go.name = "PlayerDataManger";
                _inter = go.AddComponent<PlayerDataManager>();
                DontDestroyOnLoad(go);
                _inter.Load();
            }
            return _inter;
        }
    }

    public PlayerNewDayData playerNewDayData
    {
        get
        {
            return _playerNewDayData;
        }
    }

    /// <summary>
    /// 是否还可以看视频得到金币
    /// </summary>
    /// <value><c>true</c> if this instance can get gold for video; otherwise, <c>false</c>.</value>
    public bool canGetGoldForVideo
    {
        get
        {
            // After ten video grants the counter equals the limit of 10 and this returns false.
            if (playerNewDayData.videoGetGold >= PlayerDataManager.maxVideoGetGoldCount)
                return false;

            return true;
        }
    }

    /// <summary>
    /// 是否还可以看视频得到能量值
    /// </summary>
    /// <value><c>true</c> if this instance can get energy for video; otherwise, <c>false</c>.</value>
    public bool canGetEnergyForVideo
    {
        get
        {
            if (playerNewDayData.videoGetEnergy >= PlayerDataManager.maxVideoGetEnergyCount)
                return false;

            return true;
        }
    }

    /// <summary>
    /// 是否还可以看视频得到钻石
    /// </summary>
    /// <value><c>true</c> if this instance can get diamond for video; otherwise, <c>false</c>.</value>
    public bool canGetDiamondForVideo
    {
        get
        {
            if (playerNewDayData.videoGetDiamond >= PlayerDataManager.maxVideoGetDiamondCount)
                return false;

            return true;
        }
    }

    /// <summary>
    /// 是否可以转动转盘
    /// </summary>
    /// <value><c>true</c> if this instance can spin wheel; otherwise, <c>false</c>.</value>
    public bool canSpinWheel
    {
        get
        {
            // Free spins left, or today's single video spin unused, allows a spin; false needs
            // both used up.
            if (playerNewDayData.spinWheelCount > 0 || playerNewDayData.videoGetSpinWheel < PlayerDataManager.maxVideoGetSpinWheelCount)
                return true;

            return false;
        }
    }


    /// <summary>
    /// 能量值
    /// </summary>
    /// <value>The energy.</value>
    public int energy
    {
        get { return _energy; }
        set
        {
            // Raising energy, or assigning any value while it sits at maxEnergy, restarts the
            // regeneration clock, so spending from full begins a fresh 30-minute wait.
            if (value > _energy)
            {
                TimeManager.SaveGetEnergyTime();
            }
            else if (_energy == maxEnergy)
            {
                TimeManager.SaveGetEnergyTime();
            }


            // Clamped to 0..maxEnergy before storing: from 2, assigning 7 stores 5; assigning -1
            // stores 0.
            SetValidate(ref _energy, value > maxEnergy ? maxEnergy : value);

            if (_energy > maxEnergy)
            {
                _energy = maxEnergy;
            }
        }
    }

    /// <summary>
    /// 能量值是否满了
    /// </summary>
    /// <value><c>true</c> if this instance is full energy; otherwise, <c>false</c>.</value>
    public bool isFullEnergy
    {
        get
        {
            if (energy >= maxEnergy)
                return true;
            return false;
        }
    }

    /// <summary>
    /// 金币
    /// </summary>
    /// <value>The gold.</value>
    public int gold
    {
        get { return _gold; }
        set
        {
            // Negative assignments store 0 rather than being rejected.
            SetValidate(ref _gold, value);
        }
    }

    public int exp
    {
        get { return _exp; }
        set
        {
            // Unlike gold, a negative exp assignment is ignored and the old value kept.
            if (value >= 0)
            {
                SetValidate(ref _exp, value);
            }
        }
    }

    /// <summary>
    /// 等级相关的数据
    /// </summary>
    /// <value>The player level data.</value>
    public int[] playerLevelData
    {
        get
        {
            // Returns {level, exp past the current level's threshold, width of the current band}.
            // The threshold for leaving level L is 300 + 50*L*L, compared with total exp rather
            // than a running sum.
            int[] levelData = new int[] { 0, exp, 0 };
            while (true)
            {
                int needExp = 300 + levelData[0] * levelData[0] * 50;

                int restExp = exp - needExp;
                if (restExp < 0)
                {
                    // This equals needExp minus the previous threshold. For exp 400 the loop
                    // passes 300 and 350, stops at 500, and gives {2, 50, 150}; below 300 it gives
                    // {0, exp, 300}.
                    levelData[2] = needExp - exp + levelData[1];
                    break;
                }
                levelData[1] = restExp;
                levelData[0]++;

                // Level is capped at 29, and that exit skips setting the band width, so element 2
                // stays 0.
                if (levelData[0] >= 29) break;
            }
            return levelData;
        }
    }

    /// <summary>
    /// 钻石
    /// </summary>
    /// <value>The diamond.</value>
    public int diamond
    {
        get { return _diamond; }
        set
        {
            SetValidate(ref _diamond, value);
        }
    }

    /// <summary>
    /// 战斗胜利的次数
    /// </summary>
    /// <value>The win count.</value>
    public int winCount
    {
        get { return _winCount; }
        set
        {
            // Only a real change moves the old value into _preWinCount; assigning the same count
            // keeps the earlier previous count.
            if (_winCount != value)
            {
                _preWinCount = _winCount;
                SetValidate(ref _winCount, value);
            }
        }
    }

    /// <summary>
    /// 上一次的战斗胜利次数
    /// </summary>
    /// <value>The pre win count.</value>
    public int preWinCount
    {
        // Has no PlayerPrefs key. Load sets it equal to winCount and Save does not write it, so
        // after a restart it matches winCount until the next change.
        get
        {
            return _preWinCount;
        }

        set
        {
            _preWinCount = value;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Load();

        //如果是新的一天，则重置数据
        if (TimeManager.isNewDay)
        {
            // isNewDay is only set by TimeManager.Load (run by TimeManager.Init); before that it
            // reads false and no reset happens.
            playerNewDayData.Reset();
            Save();
        }
    }


    /// <summary>
    /// 通过视频获取了金币
    /// </summary>
    public void GetGoldForVideo()
    {
        // Grants unconditionally, so callers check canGetGoldForVideo first. The field changes
        // directly, skipping the gold setter.
        playerNewDayData.videoGetGold += 1;
        _gold += GetVideoGoldQuota;
        Save();
    }

    /// <summary>
    /// 通过视频获取了钻石
    /// </summary>
    public void GetDiamondForVideo()
    {
        playerNewDayData.videoGetDiamond += 1;
        _diamond += GetVideoDiamondQuota;
        Save();
    }

    /// <summary>
    /// 通通视频获取了能量
    /// </summary>
    public void GetEnergyForVideo()
    {
        playerNewDayData.videoGetEnergy += 1;
        // Adds straight to _energy, bypassing the setter: the total can pass maxEnergy and the
        // regeneration clock is not restarted.
        _energy += GetVideoEnergyQuota;
        Save();
    }

    /// <summary>
    /// 通过视频获取了转盘
    /// </summary>
    public void GetSpinWheelForVideo()
    {
        // Counts the video spin only; spinWheelCount is unchanged, so canSpinWheel turns false
        // once this reaches 1 with no free spins left.
        playerNewDayData.videoGetSpinWheel += 1;
        Save();
    }



    /// <summary>
    /// 购买每日钻石商品
    /// </summary>
    public void BuyDailyDiamondGoods()
    {
        // Decrements with no floor, so calling at 0 leaves -1.
        playerNewDayData.buyDailyDiamondGoods -= 1;
        Save();
    }

    /// <summary>
    /// 设置转盘的次数
    /// </summary>
    /// <param name="changeValidate">Change validate.</param>
    public void SetSpinWheelCount(int changeValidate)
    {
        // Applies a signed change and clamps at 0: 1 spin with change -2 leaves 0.
        int value = playerNewDayData.spinWheelCount + changeValidate;
        SetValidate(ref playerNewDayData.spinWheelCount, value);
    }


    /// <summary>
    /// 奖励体力值
    /// </summary>
    /// <param name="bounsCount">Bouns count.</param>
    public void BounsEnergy(int bounsCount)
    {
        // Non-positive bonuses are ignored. Positive ones bypass the energy setter, so neither the
        // cap nor the clock restart applies.
        if (bounsCount > 0)
        {
            _energy += bounsCount;
            Save();
        }
    }

    protected void SetValidate(ref int currentValue, int newValue)
    {
        // Shared clamp-and-persist step: each value routed here ends up at least 0 and is written
        // to PlayerPrefs at once.
        currentValue = newValue < 0 ? 0 : newValue;
        Save();
    }

    public void Load()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with every value
        // at 0, overriding the field initialisers.
        _energy = PlayerPrefs.GetInt("PlayerEnergy");
        _gold = PlayerPrefs.GetInt("PlayerGold");
        _exp = PlayerPrefs.GetInt("PlayerExp");
        _diamond = PlayerPrefs.GetInt("PlayerDiamond");
        _preWinCount = _winCount = PlayerPrefs.GetInt("PlayerWinCount");
        playerNewDayData.videoGetGold = PlayerPrefs.GetInt("Player_VideoGetGold");
        playerNewDayData.videoGetDiamond = PlayerPrefs.GetInt("Player_VideoGetDiamond");
        playerNewDayData.videoGetEnergy = PlayerPrefs.GetInt("Player_VideoGetEnergy");
        playerNewDayData.videoGetMoves = PlayerPrefs.GetInt("Player_VideoGetMoves");
        playerNewDayData.videoGetSpinWheel = PlayerPrefs.GetInt("Player_VideoGetSpinWheel");
        playerNewDayData.spinWheelCount = PlayerPrefs.GetInt("Player_SpinWheelCount");
        playerNewDayData.completedLevelCount = PlayerPrefs.GetInt("Player_CompletedLevelCount");
        playerNewDayData.completedNewLevelCount = PlayerPrefs.GetInt("Player_CompletedNewLevelCount");
        playerNewDayData.getStarCount = PlayerPrefs.GetInt("Player_GetStarCount");
        playerNewDayData.rechargeCount = PlayerPrefs.GetInt("Player_RechargeCount");
        playerNewDayData.buyDailyDiamondGoods = PlayerPrefs.GetInt("BuyDailyDiamondGoods");
    }

    public void Save()
    {
        PlayerPrefs.SetInt("PlayerEnergy", _energy);
        PlayerPrefs.SetInt("PlayerGold", _gold);
        PlayerPrefs.SetInt("PlayerExp", _exp);
        PlayerPrefs.SetInt("PlayerDiamond", _diamond);
        PlayerPrefs.SetInt("PlayerWinCount", _winCount);
        PlayerPrefs.SetInt("Player_VideoGetGold", playerNewDayData.videoGetGold);
        PlayerPrefs.SetInt("Player_VideoGetDiamond", playerNewDayData.videoGetDiamond);
        PlayerPrefs.SetInt("Player_VideoGetEnergy", playerNewDayData.videoGetEnergy);
        PlayerPrefs.SetInt("Player_VideoGetMoves", playerNewDayData.videoGetMoves);
        PlayerPrefs.SetInt("Player_VideoGetSpinWheel", playerNewDayData.videoGetSpinWheel);
        PlayerPrefs.SetInt("Player_SpinWheelCount", playerNewDayData.spinWheelCount);
        PlayerPrefs.SetInt("Player_CompletedLevelCount", playerNewDayData.completedLevelCount);
        PlayerPrefs.SetInt("Player_CompletedNewLevelCount", playerNewDayData.completedNewLevelCount);
        PlayerPrefs.SetInt("Player_GetStarCount", playerNewDayData.getStarCount);
        PlayerPrefs.SetInt("Player_RechargeCount", playerNewDayData.rechargeCount);
        PlayerPrefs.SetInt("BuyDailyDiamondGoods", playerNewDayData.buyDailyDiamondGoods);
    }


    void Update()
    {
        // Regenerates only below the cap; energy pushed above maxEnergy by direct additions stays
        // there.
        if (inter.energy < maxEnergy)
        {
            if (TimeManager.inter.getLastEnergyTimeSpace > getEnergyTime)
            {
                // Whole intervals only: 4000 s elapsed adds 4000 / 1800 = 2 points, and restarting
                // the clock below discards the remaining 400 s.
                _energy += TimeManager.inter.getLastEnergyTimeSpace / getEnergyTime;
                _energy = _energy > maxEnergy ? maxEnergy : _energy;

                TimeManager.SaveGetEnergyTime();
                Save();
            }
        }


    }

}
