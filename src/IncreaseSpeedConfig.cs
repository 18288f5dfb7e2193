using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Speed-step table; it saves under the key "TimeRewardConfig", not under its own class name.
/// </summary>
public class IncreaseSpeedConfig : AbstractConfig
{
    private string key = "TimeRewardConfig";
    [SerializeField]
    public List<IncreaseSpeedInfo> _IncreaseSpeedInfo = null;

    private Dictionary<int, IncreaseSpeedInfo> _dict;

    public override void reset(List<List<string>> data)
    {
        if (_IncreaseSpeedInfo == null)
        {
            _IncreaseSpeedInfo = new List<IncreaseSpeedInfo>();
        }
        else
        {
            _IncreaseSpeedInfo.Clear();
        }

        foreach (var item in data)
        {
            _IncreaseSpeedInfo.Add(IncreaseSpeedInfo.Parse(item));
        }

    }

    /// <summary>
    /// Empty, so this table is never loaded from storage on enable.
    /// </summary>
    public override void OnEnable()
    {
    }

    public IncreaseSpeedInfo GetInfo(int index)
    {
        if (_dict == null)
        {
            initDict();
        }
        // Throws for a missing Index; the dictionary is built from the list on first use and again
        // by resetData.
        return _dict[index];
    }

    /// <summary>
    /// 填充直接索引数据库
    /// <para>Index列改成主键，key就是Index的值</para>
    /// </summary>
    protected override void initDict()
    {
        if (_dict == null)
        {
            _dict = new Dictionary<int, IncreaseSpeedInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _IncreaseSpeedInfo)
        {
            // A duplicate Index keeps the last row.
            _dict[item.Index] = item;
        }
    }

    public void SaveData()
    {
        // file save
        GameData._instance.SetString(key, JsonUtility.ToJson(this));
        GameData._instance.Save();
    }
    protected override void generalList() {}
}
