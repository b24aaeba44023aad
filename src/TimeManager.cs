/*
 * Tracks wall-clock times across app launches through PlayerPrefs. Init, via Load, decides whether
 * at least 24 hours passed since the previous launch and loads the time energy was last granted.
 * PlayerDataManager reads isNewDay and getLastEnergyTimeSpace here and calls SaveGetEnergyTime
 * when energy changes. Update also counts run seconds and the last frame's duration.
 */
using UnityEngine;
using System;

/// <summary>
/// 时间管理，以每次打开app的时间为标准，保存当前运行时间
/// </summary>
public class TimeManager : MonoBehaviour
{
    private static TimeManager _inter = null;

    /// <summary>
    /// Loaded from LastOpenAppTime, which Load overwrites with the current time on every launch, so
    /// it holds the previous launch time.
    /// </summary>
    private static DateTime lastCloseAppTime;//上次关闭App的时间
    private static DateTime lastGetEnergyTime;

    private static int curRunAppTime;//本次运行app到目前的时间

    private float time;

    public static TimeManager inter
    {
        get
        {
            // Created lazily and kept across scene loads. Unlike PlayerDataManager.inter, this
            // getter does not load anything, so Init must be called separately.
            if (_inter == null)
            {
                GameObject go = new GameObject();
                go.name = "TimeManger";
                _inter = go.AddComponent<TimeManager>();
                DontDestroyOnLoad(go);
            }

            return _inter;
        }
    }

    private float fpsTimeNote;
    private float _fpsTime;

    public int getLastEnergyTimeSpace
    {
        get
        {
            // Seconds since lastGetEnergyTime, truncated to int. Until Load or SaveGetEnergyTime
            // sets that field, it holds DateTime's default value and the span is very large.
            TimeSpan span = new TimeSpan(DateTime.Now.Ticks) - new TimeSpan(lastGetEnergyTime.Ticks);
            return (int)span.TotalSeconds;
        }
    }

    public float getFpsTime
    {
        get
        {
            return _fpsTime;
        }
    }

    private static bool _isNewDay;

    public static bool isNewDay
    {
        get
        {
            return _isNewDay;
        }
    }

    public void Init()
    {
        time = 0;
        curRunAppTime = 0;

        Load();
    }

    private void Load()
    {
        string closeTimeStr = PlayerPrefs.GetString("LastOpenAppTime");
        if (string.IsNullOrEmpty(closeTimeStr))
            closeTimeStr = DateTime.Now.ToString();
        try
        {
            // DateTime.Parse reads back the string DateTime.ToString wrote; anything unparsable
            // falls back to now.
            lastCloseAppTime = DateTime.Parse(closeTimeStr);
        }
        catch
        {
            lastCloseAppTime = DateTime.Now;
        }

        TimeSpan daySpan = new TimeSpan(DateTime.Now.Ticks) - new TimeSpan(lastCloseAppTime.Ticks);
        // Counts elapsed 24 hours, not a calendar change: launches at 9:00 and at 8:00 the next
        // morning are 23 hours apart and do not count.
        if (daySpan.TotalDays >= 1)
        {
            Debug.Log("New Day!  CurTime:" + DateTime.Now.ToString() + "  LastTime:" + lastCloseAppTime.ToString() + "   DaySpan:" + daySpan.TotalDays);
            // Once set, it stays true for the rest of the run; nothing here clears it.
            _isNewDay = true;
        }


        //上一次获取体力值的时间
        string getEnergyTimeStr = PlayerPrefs.GetString("LastGetEnergyTime");
        if (string.IsNullOrEmpty(getEnergyTimeStr))
        {
            getEnergyTimeStr = DateTime.Now.ToString();
            // A first run stores now as the energy timestamp, so regeneration counts from this
            // launch.
            SaveGetEnergyTime();
        }
        try
        {
            lastGetEnergyTime = DateTime.Parse(getEnergyTimeStr);
        }
        catch
        {
            lastGetEnergyTime = DateTime.Now;
        }





        // Written after the check above, so the next launch measures from this one.
        PlayerPrefs.SetString("LastOpenAppTime", DateTime.Now.ToString());
        long dt = DateTime.Now.ToFileTime();
        Debug.Log("Time" + dt + "   " + DateTime.FromFileTime(dt));

    }

    private void Save()
    {
    }

    void Update()
    {
        // Counts whole seconds of run time, adding at most one second per frame.
        if (Time.time - time >= 1)
        {
            time = Time.time;
            curRunAppTime += 1;
        }

        // The time between the last two Update calls in seconds, not a frames-per-second rate.
        _fpsTime = Time.time - fpsTimeNote;
        fpsTimeNote = Time.time;
    }

    void OnApplicationFocus()
    {

    }

    void OnApplicationPause()
    {
        Save();
    }


    void OnApplicationQuit()
    {
        Save();
    }

    void OnDisable()
    {
        Save();
    }

    void OnDestroy()
    {
        Save();
    }

    /// <summary>
    /// Static so PlayerDataManager can call it without the instance. It updates both the in-memory
    /// time and the PlayerPrefs string that Load parses on the next launch.
    /// </summary>
    public static void SaveGetEnergyTime()
    {
        lastGetEnergyTime = DateTime.Now;
        PlayerPrefs.SetString("LastGetEnergyTime", lastGetEnergyTime.ToString());
    }

}
