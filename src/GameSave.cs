/*
 * Stores player settings and progress in PlayerPrefs, reached through a lazily created singleton.
 * Each getter rereads its key with a default and caches the result in a backing field. Most
 * setters write the key and call PlayerPrefs.Save at once. Many setters first read the stored
 * value and write only on a change, and some raise GameEvent callbacks for the interface. A few
 * setters and getters touch other keys: CurrentScore updates BestScore, TaskIndex resets TaskBest,
 * and reading CheckCount rewrites both the count and LastCheckTime.
 */
using System;
using LitJson;
using UnityEngine;

/// <summary>
/// 游戏存档类
/// </summary>
public class GameSave
{
    // 存档类唯一实例
    private static GameSave _instance;

    // 界面中显示读取的Score，用事件通知
    internal GameEvent<int> CurrentScoreShow;

    // 界面中显示读取的Diamond，用事件通知
    internal GameEvent DiamondShow;

    // 界面中显示读取的BestScore，用事件通知
    internal GameEvent BestScoreShow;

    // 当前获取的汽车id
    private int id;

    // 当前汽车身体颜色序号
    private int bodyColorIndex;

    // 当前汽车屋顶颜色序号
    private int roofColorIndex;

    // 钻石数量
    private int diamonds;

    // 得分数量最好不用long的数为清楚哪里可以用
    private int score;

    // 最高得分
    private int bestScore;

    // 游戏中的声音开关，读取时如果没有键值，则返回true
    private bool gameVoice;
    /// <summary>
    /// Raised by the GameVoice setter on every assignment, changed or not, with the resulting
    /// value. OnShockChange and OnMusicChange behave the same way for their properties.
    /// </summary>
    internal GameEvent<bool> OnVoiceChange;

    // 游戏中的震动开关，读取时如果没有键值，则返回true
    private bool gameShock;
    internal GameEvent<bool> OnShockChange;

    // 游戏中的音谨开关，读取时如果没有键值，则返回true
    private bool gameMusic;
    internal GameEvent<bool> OnMusicChange;

    // 保存任务进度
    private int taskIndex;

    // 任务进度
    private float taskBest;

    //弹出评分界面的次数
    private int gameCount;

    //当天的已评分次数
    private int rateCount;

    //当前日期
    private DateTime nowDay;

    //最后一次看广告时间
    private DateTime rateShowTime;

    /// <summary>
    /// Backing caches for the properties at the end of the class. Each getter refreshes its field
    /// from PlayerPrefs, so a field only holds the last value read or written.
    /// </summary>
    private string name;
    private int save_score;
    private int save_lv;
    private float save_time;
    private float save_size;
    private bool isRemoveAD;


    #region manage Info
    // 供属性访问的静态实例
    public static GameSave Instance
    {
        get
        {
            // GameSave is a plain class, not a component, so it can be created on first access
            // with no scene object. All state lives in PlayerPrefs.
            if (_instance == null)
            {
                _instance = new GameSave();
            }

            return _instance;
        }
    }

    /// <summary>
    /// 存储或读取当前汽车id
    /// </summary>
    /// <value>The current car identifier.</value>
    public int CurrentCarId
    {
        get
        {
            // Each read goes back to PlayerPrefs rather than using the cached field, and returns 0
            // when the key has never been written.
            id = PlayerPrefs.GetInt("CurrentCarId", 0);
            return id;
        }
        set
        {
            // The write and the save happen on every assignment, even when the value is unchanged.
            id = value;
            PlayerPrefs.SetInt("CurrentCarId", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 存储或读取当前汽车身体的颜色序号
    /// </summary>
    /// <value>The index of the current color.</value>
    public int CurrentBodyColorIndex
    {
        get
        {
            // The key is "CurrentColorIndex", so any other code reading this value through
            // PlayerPrefs must use that key.
            bodyColorIndex = PlayerPrefs.GetInt("CurrentColorIndex", 0);
            return bodyColorIndex;
        }
        set
        {
            bodyColorIndex = value;
            PlayerPrefs.SetInt("CurrentColorIndex", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 存储或读取当前汽车屋顶的颜色序号
    /// </summary>
    /// <value>The index of the current color.</value>
    public int CurrentRoofColorIndex
    {
        get
        {
            roofColorIndex = PlayerPrefs.GetInt("CurrentRoofColorIndex", 0);
            return roofColorIndex;
        }
        set
        {
            roofColorIndex = value;
            PlayerPrefs.SetInt("CurrentRoofColorIndex", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 存储或读取钻石数量
    /// </summary>
    /// <value>The diamond count.</value>
    public int DiamondCount
    {
        get
        {
            diamonds = PlayerPrefs.GetInt("DiamondCount", 0);
            return diamonds;
        }
        set
        {
            // The comparison uses the stored value, not the cached field. For example, with 10
            // stored, assigning 10 writes nothing and DiamondShow does not fire.
            diamonds = DiamondCount;
            if (value != diamonds)
            {
                PlayerPrefs.SetInt("DiamondCount", value);
                PlayerPrefs.Save();
                diamonds = value;
                if (DiamondShow != null)
                {
                    DiamondShow();
                }
            }
        }
    }

    /// <summary>
    /// 存储或读取当前得分数量
    /// </summary>
    /// <value>The score.</value>
    public int CurrentScore
    {
        get
        {
            score = PlayerPrefs.GetInt("CurrentScore", 0);
            return score;
        }
        set
        {
            // Like DiamondCount, only a real change is written. The display event below fires
            // either way.
            score = CurrentScore;
            if (score != value)
            {
                PlayerPrefs.SetInt("CurrentScore", value);
                PlayerPrefs.Save();
                score = value;
                // Keeps BestScore at least as high as the new score. With best 50, setting 70
                // stores 70 as best and fires BestScoreShow. Setting 30 assigns 50, which equals
                // the stored best, so nothing is written.
                BestScore = BestScore > CurrentScore ? BestScore : CurrentScore;
            }
            // CurrentScoreShow receives the score on every assignment, including repeats of the
            // same value.
            if (CurrentScoreShow != null)
            {
                Debug.Log("dierci: " + score);
                CurrentScoreShow(score);
            }
        }
    }

    /// <summary>
    /// 存储或读取游戏中最高得分数量
    /// </summary>
    /// <value>The score.</value>
    public int BestScore
    {
        get
        {
            bestScore = PlayerPrefs.GetInt("BestScore", 0);
            return bestScore;
        }
        set
        {
            // This setter does not compare against the current best. Any different value is
            // written, and BestScoreShow fires only when the stored value actually changes.
            bestScore = BestScore;
            if (bestScore != value)
            {
                PlayerPrefs.SetInt("BestScore", value);
                PlayerPrefs.Save();
                bestScore = value;
                if (BestScoreShow != null)
                {
                    BestScoreShow();
                }
            }
        }
    }

    /// <summary>
    /// 存储或读取游戏中声音开关，读取时如果没有键值，则返回true
    /// </summary>
    public bool GameVoice
    {
        get
        {
            // The value is stored as bool.ToString text and defaults to true. bool.Parse throws
            // FormatException if the key holds any other text.
            gameVoice = bool.Parse(PlayerPrefs.GetString("GameVoice", true.ToString()));
            return gameVoice;
        }
        set
        {
            gameVoice = GameVoice;
            if (gameVoice != value)
            {
                PlayerPrefs.SetString("GameVoice", value.ToString());
                PlayerPrefs.Save();
                gameVoice = value;
            }
            if (OnVoiceChange != null)
            {
                OnVoiceChange(gameVoice);
            }
        }
    }

    /// <summary>
    /// 存储或读取游戏中震动开关，读取时如果没有键值，则返回true
    /// </summary>
    public bool GameShock
    {
        get
        {
            gameShock = bool.Parse(PlayerPrefs.GetString("GameShock", true.ToString()));
            return gameShock;
        }
        set
        {
            gameShock = GameShock;
            if (gameShock != value)
            {
                PlayerPrefs.SetString("GameShock", value.ToString());
                PlayerPrefs.Save();
                gameShock = value;
            }
            if (OnShockChange != null)
            {
                OnShockChange(gameShock);
            }
        }
    }

    /// <summary>
    /// 存储或读取游戏中音谨开关，读取时如果没有键值，则返回true
    /// </summary>
    public bool GameMusic
    {
        get
        {
            gameMusic = bool.Parse(PlayerPrefs.GetString("GameMusic", true.ToString()));
            return gameMusic;
        }
        set
        {
            gameMusic = GameMusic;
            if (gameMusic != value)
            {
                PlayerPrefs.SetString("GameMusic", value.ToString());
                PlayerPrefs.Save();
                gameMusic = value;
            }
            if (OnMusicChange != null)
            {
                OnMusicChange(gameMusic);
            }
        }
    }

    /// <summary>
    /// 存储或读取当前任务进度
    /// </summary>
    public int TaskIndex
    {
        get
        {
            // Defaults to 1 and is capped at 100 on read. The stored value itself is not capped.
            taskIndex = PlayerPrefs.GetInt("TaskIndex", 1);

            return Mathf.Min(taskIndex, 100);
        }
        set
        {
            // The comparison uses the capped read. With 150 stored, assigning 100 reads back 100,
            // so nothing is written.
            taskIndex = TaskIndex;
            if (taskIndex != value)
            {
                PlayerPrefs.SetInt("TaskIndex", value);

                PlayerPrefs.Save();

                taskIndex = value;

                // Moving to a different task resets stage progress. The TaskBest setter writes 0
                // only if the current progress is nonzero.
                TaskBest = 0;
            }
        }
    }

    /// <summary>
    /// 存储或读取当前任务阶段进度
    /// </summary>
    public float TaskBest
    {
        get
        {
            taskBest = PlayerPrefs.GetFloat("TaskBest", 0);

            // Reads are capped at 1, so a stored 1.5 reads as 1.
            return Mathf.Min(taskBest, 1);
        }
        set
        {
            taskBest = TaskBest;
            if (taskBest != value)
            {
                PlayerPrefs.SetFloat("TaskBest", value);

                PlayerPrefs.Save();

                taskBest = value;
            }
        }
    }

    /// <summary>
    /// 存储或读取最后一次看广告时间
    /// </summary>
    internal DateTime LastLookTime
    {
        get
        {
            // With no stored key, the default is two hours before the current local time. The
            // value is written with DateTime.ToString and read with DateTime.Parse under the
            // current culture.
            return DateTime.Parse(PlayerPrefs.GetString("LastLookTime", (DateTime.Now - new TimeSpan(2,0,0)).ToString()));
        }
        set
        {
            PlayerPrefs.SetString("LastLookTime", value.ToString());

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 存储或读取签到时间
    /// </summary>
    internal DateTime LastCheckTime
    {
        get
        {
            // Stored as a long date, so only the day survives. Defaults to today. Read back in that
            // same format ("D"), which DateTime.Parse does not take in every culture (zh-CN).
            return DateTime.ParseExact(PlayerPrefs.GetString("LastCheckTime", DateTime.Today.ToLongDateString()), "D", null);
        }
        set
        {
            PlayerPrefs.SetString("LastCheckTime", value.ToLongDateString());
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 存储或读取签到次数
    /// </summary>
    internal int CheckCount
    {
        get
        {
            // Example: stored 3 and last check yesterday gives Days 1, so the count becomes 4.
            // Last check three days ago gives 3 - 2 = 1. A same-day read leaves the count
            // unchanged.
            int checkCount = PlayerPrefs.GetInt("CheckCount", 0);
            TimeSpan ts = (DateTime.Today - LastCheckTime);
            if (ts.Days > 0)
            {
                if (ts.Days > 1)
                {
                    checkCount = checkCount - (ts.Days - 1);
                }
                else
                {
                    checkCount++;
                }
            }
            // A count above 5 wraps to 0, and the clamp then lifts negatives from long gaps to 0.
            // For example, 5 checked yesterday becomes 6 and wraps to 0; 2 with a five-day gap
            // gives -2 and becomes 0.
            checkCount = checkCount > 5 ? 0 : checkCount;
            checkCount = Mathf.Max(0, Mathf.Min(checkCount, 6));
            // Reading has side effects: it writes the new count and stamps today's date. A second
            // read on the same day therefore sees a gap of 0 days and returns the same count.
            PlayerPrefs.SetInt("CheckCount", checkCount);
            PlayerPrefs.Save();

            LastCheckTime = DateTime.Today;
            return checkCount;
        }
    }

    /// <summary>
    /// 存储或读取最后一次领取奖励时间
    /// </summary>
    internal DateTime LastRewardTime
    {
        get
        {
            // With no key, the default is the long date of default(DateTime), which is 1 January
            // of year 1. Only the date part is kept, as the setter stores a long date string.
            return DateTime.Parse(PlayerPrefs.GetString("LastRewardTime", new DateTime().ToLongDateString()));
        }
        set
        {
            PlayerPrefs.SetString("LastRewardTime", value.ToLongDateString());
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 存储或读取指定车子的颜色
    /// </summary>
    internal void SetColorSkin(int id, int bodyindex, int roofindex)
    {
        // The key is the id followed by "CarSkin", so id 3 gives "3CarSkin". Both indexes go into
        // one JSON object, so GetBodyColor and GetRoofColor read the same entry.
        string key = id.ToString() + "CarSkin";
        JsonData jd = new JsonData();
        jd["BodyColorIndex"] = bodyindex;
        jd["RoofColorIndex"] = roofindex;

        PlayerPrefs.SetString(key, jd.ToJson());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 存储或读取指定车子的颜色
    /// </summary>
    internal int GetBodyColor(int id)
    {
         string key = id.ToString() + "CarSkin";

        // With no entry for this car, the method returns 0. The JsonData built here only carries
        // that 0 back out.
        if (!PlayerPrefs.HasKey(key))
        {
            JsonData jd = new JsonData();

            jd["BodyColorIndex"] = 0;

            return (int)jd["BodyColorIndex"];
        }
        else
        {
            // The (int) cast uses LitJson's explicit conversion, which throws if the field is
            // missing or is not an int.
            JsonData load = JsonMapper.ToObject(PlayerPrefs.GetString(key));

            return (int)load["BodyColorIndex"];
        }
    }

    /// <summary>
    /// 存储或读取指定车子的颜色
    /// </summary>
    internal int GetRoofColor(int id)
    {
        // This mirrors GetBodyColor, reading the other field of the same JSON entry, with the same
        // 0 default.
        string key = id.ToString() + "CarSkin";

        if (!PlayerPrefs.HasKey(key))
        {
            JsonData jd = new JsonData();

            jd["RoofColorIndex"] = 0;

            return (int)jd["RoofColorIndex"];
        }
        else
        {
            JsonData load = JsonMapper.ToObject(PlayerPrefs.GetString(key));

            return (int)load["RoofColorIndex"];
        }
    }

    internal int GameCount
    {
        get
        {
            // Defaults to 0. Like the other counters below, the setter writes only when the value
            // differs from what is stored.
            gameCount = PlayerPrefs.GetInt("GameCount", 0);
            return gameCount;
        }
        set
        {
            gameCount = GameCount;

            if (gameCount != value)
            {
                PlayerPrefs.SetInt("GameCount", value);

                PlayerPrefs.Save();

                gameCount = value;
            }
        }
    }

    internal int RateCountForDay
    {
        get
        {
            // Defaults to 0. This property only reads and writes the stored number, with no check
            // of the date.
            rateCount = PlayerPrefs.GetInt("RateCountForDay", 0);

            return rateCount;
        }
        set
        {
            rateCount = RateCountForDay;

            if (rateCount != value)
            {
                PlayerPrefs.SetInt("RateCountForDay", value);

                PlayerPrefs.Save();

                rateCount = value;
            }
        }
    }

    internal DateTime NowDays
    {
        get
        {
            // With no key, the default is the current time, so reads before any write return a
            // fresh value each time.
            nowDay = DateTime.Parse(PlayerPrefs.GetString("NowDays", DateTime.Now.ToString()));

            return nowDay;
        }
        set
        {
            nowDay = NowDays;

            if (nowDay != value)
            {
                PlayerPrefs.SetString("NowDays", value.ToString());

                PlayerPrefs.Save();

                nowDay = value;
            }
        }
    }

    //由于从插屏进入商店界面也弹出广告，所以单独保存最后一次插屏广告时间，用于判断插屏广告
    public DateTime RateShowTime
    {
        get
        {
            // Without the key, this returns the cached field, which is default(DateTime) unless it
            // was set earlier in this run. Access goes through Instance, so every GameSave object
            // shares the singleton's field.
            if (PlayerPrefs.HasKey("RateShowTime"))
            {
                Instance.rateShowTime = DateTime.Parse(PlayerPrefs.GetString("RateShowTime"));
            }


            return Instance.rateShowTime;
        }
        set
        {
            // The change test compares with the cached field, which a getter call may not yet have
            // loaded from PlayerPrefs.
            if (Instance.rateShowTime != value)
            {
                Instance.rateShowTime = value;

                PlayerPrefs.SetString("RateShowTime", Instance.rateShowTime.ToString());

                PlayerPrefs.Save();
            }
        }
    }

    public string SaveName
    {
        get
        {
            // When no name is stored, this returns a single space.
            name = PlayerPrefs.GetString("Name", " ");
            return name;
        }
        set
        {
            name = value;
            PlayerPrefs.SetString("Name", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 存储或读取保存的得分数量
    /// </summary>
    /// <value>The score.</value>
    public int Save_Score
    {
        get
        {
            save_score = PlayerPrefs.GetInt("Save_Score", 0);
            return save_score;
        }
        set
        {
            save_score = value;
            PlayerPrefs.SetInt("Save_Score", value);
            PlayerPrefs.Save();
        }
    }

    public int Save_LV
    {
        get
        {
            save_lv = PlayerPrefs.GetInt("Save_LV", 1);
            return save_lv;
        }
        set
        {
            save_lv = value;
            PlayerPrefs.SetInt("Save_LV", value);
            PlayerPrefs.Save();
        }
    }

    public float Save_Time
    {
        get
        {
            // When no time is stored, the default is GameDefine.PlayerTime.
            save_time = PlayerPrefs.GetFloat("Save_Time", GameDefine.PlayerTime);
            Debug.Log(GameDefine.PlayerTime);
            return save_time;

        }
        set
        {
            save_time = value;
            PlayerPrefs.SetFloat("Save_Time", value);
            PlayerPrefs.Save();
        }
    }

    public float Save_Size
    {
        get
        {
            save_size = PlayerPrefs.GetFloat("Save_Size", 0);
            return save_size;

        }
        set
        {
            save_size = value;
            PlayerPrefs.SetFloat("Save_Size", value);
            PlayerPrefs.Save();
        }
    }

    public bool IsRemoveAD
    {
        get
        {
            // Read like RateShowTime: this returns false when the key has never been written.
            if (PlayerPrefs.HasKey("IsRemoveAD"))
            {
                Instance.isRemoveAD = bool.Parse(PlayerPrefs.GetString("IsRemoveAD"));
            }


            return Instance.isRemoveAD;
        }
        set
        {
            // This setter writes and saves on every assignment, with no change test.
            Instance.isRemoveAD = value;

            PlayerPrefs.SetString("IsRemoveAD", Instance.isRemoveAD.ToString());

            PlayerPrefs.Save();
        }
    }
    #endregion
}
