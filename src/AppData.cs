/*
 * Holds the player's save values in one instance that is created the first time Instance is read,
 * and it loads everything from GameData at that point. The single values live in private fields.
 * Each property setter writes the new value straight back under its own key: doubles as text, ints
 * and floats through SetInt and SetFloat. The three collections are parsed from comma-joined
 * strings in the constructor. Callers change them in place, so they only reach GameData when
 * SaveData is called.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家的存档数据：金币、钻石、爱心、大招道具，合成小游戏的等级、球坪和收益，拖尾，任务计数。
/// 第一次用到 Instance 时从 GameData 读回。单个数值一赋值就写进 GameData；球坪、拖尾和价格表这些
/// 列表改的是里面的元素，赋值不经过这里，由 SaveData 写回。
/// </summary>
public class AppData
{
    /// <summary>
    /// Stays null until the first read of Instance, and after that every caller shares this one
    /// object.
    /// </summary>
    static AppData s_Instance = null;

    public static AppData Instance
    {
        get
        {
            // The constructor reads GameData._instance, so GameData must already be set up before
            // anything touches Instance.
            if (s_Instance == null)
                s_Instance = new AppData();

            return s_Instance;
        }
    }

    //球坪数量
    private const int _parkCount = 12;
    //球球的最高等级
    private const int _maxLevel = 30;
    //拖尾数量（0默认 1星空 2火焰）
    private const int _tailCount = 3;
    private const char _delimiter = ',';

    private double _coinNum;
    private double _diamondNum;
    private double _getSpeed;
    private double _xin;
    private double _currentExp;
    private int _myLevel;
    private int _maxBallLv;
    private int _curTank;
    private int _r_propNum;
    private int _tail;
    private int _getADTimes;
    private int _mergeTimes;
    private int _rteachTimes;
    private int _getADTimes_5;
    private int _getDiamondNum;
    private int _getGoldeggNum_100;
    private int _mergeTimes_20;
    private float _endTime;
    private float _f_cointime;

    /// <summary>
    /// 每个球坪上球的等级，下标是 Park.index，0 表示空球坪
    /// </summary>
    public List<int> ballLv;
    /// <summary>
    /// 每个拖尾是否已经拥有，1 为拥有，下标是拖尾下标
    /// </summary>
    public List<int> _gotTailIndex;
    /// <summary>
    /// 每个等级的球卖出价格的涨价次数，键是球的等级
    /// </summary>
    public Dictionary<int, int> coinRatesDic;

    public AppData()
    {
        // Each value falls back to its default when the key is missing. A value that is present
        // but malformed makes its Parse call throw, so the save must hold exactly what the setters
        // and SaveData write.
        GameData data = GameData._instance;
        // Doubles are read as text because the setters store them with SetString; the default "0"
        // parses to 0.
        _coinNum = double.Parse(data.GetString("CoinNum", "0"));
        _diamondNum = double.Parse(data.GetString("DiamondNum", "0"));
        // 第一次进入球坪是空的，没有收益（和 MergeDlg.RefreshGetSpeed 算出来的一样）
        _getSpeed = double.Parse(data.GetString("getSpeed", "0"));
        _xin = double.Parse(data.GetString("_xinNum", "0"));
        _currentExp = double.Parse(data.GetString("currentExp", "0"));
        // Level and highest ball level start at 1, while the counters below start at 0.
        _myLevel = data.GetInt("MyLevel", 1);
        _maxBallLv = data.GetInt("MaxBallLv", 1);
        // 皮肤下标从 1 开始
        _curTank = data.GetInt("curTank", 1);
        _r_propNum = data.GetInt("R_propNum", 0);
        _tail = data.GetInt("_tailIndex", 0);
        _getADTimes = data.GetInt("_GetADTimes", 0);
        _mergeTimes = data.GetInt("_MergeTimes", 0);
        _rteachTimes = data.GetInt("_RteachTimes", 0);
        _getADTimes_5 = data.GetInt("getADTimes_5", 0);
        _getDiamondNum = data.GetInt("getDiamondNum", 0);
        _getGoldeggNum_100 = data.GetInt("getGoldeggNum_100", 0);
        _mergeTimes_20 = data.GetInt("mergeTimes_20", 0);
        _endTime = data.GetFloat("_endTimer", 0);
        _f_cointime = data.GetFloat("F_cointimer", 0);

        ballLv = new List<int>();
        string ballStr = data.GetString("ballLv", "");
        // An empty string means there is no save yet. A saved list keeps however many entries were
        // written, which is not necessarily _parkCount.
        if (ballStr == "")
        {
            //第一次进入，所有球坪都是空的
            for (int i = 0; i < _parkCount; i++)
            {
                ballLv.Add(0);
            }
        }
        else
        {
            // For example, a saved "3,0,5" gives ballLv [3, 0, 5], where the park at index 1 is
            // empty.
            foreach (var item in ballStr.Split(_delimiter))
            {
                ballLv.Add(int.Parse(item));
            }
        }

        _gotTailIndex = new List<int>();
        string tailStr = data.GetString("_gotTailIndex", "");
        if (tailStr == "")
        {
            //默认拖尾一开始就拥有
            for (int i = 0; i < _tailCount; i++)
            {
                // Gives [1, 0, 0], so only the tail at index 0 is owned.
                _gotTailIndex.Add(i == 0 ? 1 : 0);
            }
        }
        else
        {
            foreach (var item in tailStr.Split(_delimiter))
            {
                _gotTailIndex.Add(int.Parse(item));
            }
        }

        coinRatesDic = new Dictionary<int, int>();
        string rateStr = data.GetString("coinRatesDic", "");
        // Fills levels 1 to 30 with zero raises, so any level in that range can be looked up
        // without checking for a missing key.
        if (rateStr == "")
        {
            //还没有涨过价
            for (int i = 1; i <= _maxLevel; i++)
            {
                coinRatesDic.Add(i, 0);
            }
        }
        else
        {
            // 每项是 "等级:涨价次数"
            foreach (var item in rateStr.Split(_delimiter))
            {
                string[] kv = item.Split(':');
                // For example, "1:0,2:3" gives {1: 0, 2: 3}. A level written twice makes
                // Dictionary.Add throw.
                coinRatesDic.Add(int.Parse(kv[0]), int.Parse(kv[1]));
            }
        }
    }

    /// <summary>
    /// 把球坪、拖尾和价格表写进 GameData；单个数值在赋值时已经写好了
    /// </summary>
    public void SaveData()
    {
        // Writes the lists back in the same comma-joined form the constructor reads, so ballLv [3,
        // 0, 5] becomes "3,0,5". Callers that change these collections must call this, or the
        // change is lost on the next load.
        GameData._instance.SetString("ballLv", string.Join(_delimiter.ToString(), ballLv));
        GameData._instance.SetString("_gotTailIndex", string.Join(_delimiter.ToString(), _gotTailIndex));
        List<string> rates = new List<string>();
        foreach (var item in coinRatesDic)
        {
            // Each entry becomes "level:count", which matches the split on ':' in the constructor.
            rates.Add(item.Key + ":" + item.Value);
        }
        GameData._instance.SetString("coinRatesDic", string.Join(_delimiter.ToString(), rates));
    }

    #region 货币
    //金币数量
    public double CoinNum
    {
        get { return _coinNum; }
        // Every assignment, including a += from a caller, saves at once. value.ToString() is the
        // text the constructor later parses with double.Parse.
        set
        {
            _coinNum = value;
            GameData._instance.SetString("CoinNum", value.ToString());
        }
    }

    //钻石数量
    public double DiamondNum
    {
        get { return _diamondNum; }
        set
        {
            _diamondNum = value;
            GameData._instance.SetString("DiamondNum", value.ToString());
        }
    }

    //收益速度
    public double getSpeed
    {
        get { return _getSpeed; }
        set
        {
            _getSpeed = value;
            GameData._instance.SetString("getSpeed", value.ToString());
        }
    }

    //复活爱心数量
    public double _xinNum
    {
        get { return _xin; }
        set
        {
            _xin = value;
            GameData._instance.SetString("_xinNum", value.ToString());
        }
    }

    //大招道具数量
    public int R_propNum
    {
        get { return _r_propNum; }
        set
        {
            // Ints go through SetInt and come back through GetInt, so they need no parsing on
            // load.
            _r_propNum = value;
            GameData._instance.SetInt("R_propNum", value);
        }
    }
    #endregion

    #region 等级和球球
    //玩家当前等级经验值
    public double currentExp
    {
        get { return _currentExp; }
        set
        {
            _currentExp = value;
            GameData._instance.SetString("currentExp", value.ToString());
        }
    }

    //玩家当前等级
    public int MyLevel
    {
        get { return _myLevel; }
        set
        {
            _myLevel = value;
            GameData._instance.SetInt("MyLevel", value);
        }
    }

    //合成出来的最高等级的球
    public int MaxBallLv
    {
        get { return _maxBallLv; }
        set
        {
            _maxBallLv = value;
            GameData._instance.SetInt("MaxBallLv", value);
        }
    }

    //当前使用的球（从1开始）
    public int curTank
    {
        get { return _curTank; }
        set
        {
            _curTank = value;
            GameData._instance.SetInt("curTank", value);
        }
    }

    //当前使用的拖尾
    public int _tailIndex
    {
        get { return _tail; }
        set
        {
            _tail = value;
            GameData._instance.SetInt("_tailIndex", value);
        }
    }
    #endregion

    #region 任务计数
    //成就：观看广告次数
    public int _GetADTimes
    {
        get { return _getADTimes; }
        set
        {
            _getADTimes = value;
            GameData._instance.SetInt("_GetADTimes", value);
        }
    }

    //成就：合成次数
    public int _MergeTimes
    {
        get { return _mergeTimes; }
        set
        {
            _mergeTimes = value;
            GameData._instance.SetInt("_MergeTimes", value);
        }
    }

    //大招教学次数
    public int _RteachTimes
    {
        get { return _rteachTimes; }
        set
        {
            _rteachTimes = value;
            GameData._instance.SetInt("_RteachTimes", value);
        }
    }

    //每日：观看5次广告
    public int getADTimes_5
    {
        get { return _getADTimes_5; }
        set
        {
            _getADTimes_5 = value;
            GameData._instance.SetInt("getADTimes_5", value);
        }
    }

    //看广告领取钻石的次数
    public int getDiamondNum
    {
        get { return _getDiamondNum; }
        set
        {
            _getDiamondNum = value;
            GameData._instance.SetInt("getDiamondNum", value);
        }
    }

    //每日：收集100个金蛋
    public int getGoldeggNum_100
    {
        get { return _getGoldeggNum_100; }
        set
        {
            _getGoldeggNum_100 = value;
            GameData._instance.SetInt("getGoldeggNum_100", value);
        }
    }

    //每日：合成20次
    public int mergeTimes_20
    {
        get { return _mergeTimes_20; }
        set
        {
            _mergeTimes_20 = value;
            GameData._instance.SetInt("mergeTimes_20", value);
        }
    }
    #endregion

    #region 加速计时
    //双倍获取速度剩余时间
    public float _endTimer
    {
        get { return _endTime; }
        // Floats use SetFloat and are read back with GetFloat; the default 0 means no boost time
        // is left.
        set
        {
            _endTime = value;
            GameData._instance.SetFloat("_endTimer", value);
        }
    }

    //5倍获取剩余时间
    public float F_cointimer
    {
        get { return _f_cointime; }
        set
        {
            _f_cointime = value;
            GameData._instance.SetFloat("F_cointimer", value);
        }
    }
    #endregion
}
