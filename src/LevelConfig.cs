/*
 * Holds level rows: reset fills them from parsed string rows, and GetInfo finds them by Index
 * through a dictionary. OnEnable reads GameData's "first" value, which defaults to 1. If it is
 * anything else, the list is reloaded from JSON stored under the key; otherwise the current list
 * is saved there.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelConfig : AbstractConfig
{
    private string key = "LevelConfig";
    [SerializeField]
    public List<LevelInfo> _LevelInfo = null;

    private Dictionary<int, LevelInfo> _dict;

    public override void reset(List<List<string>> data)
    {
        // Reuses the list and parses one row per entry of data; _dict is left as it was.
        if (_LevelInfo == null)
        {
            _LevelInfo = new List<LevelInfo>();
        }
        else
        {
            _LevelInfo.Clear();
        }

        foreach (var item in data)
        {
            _LevelInfo.Add(LevelInfo.Parse(item));
        }

    }

    public override void OnEnable()
    {
        int A = GameData._instance.GetInt("first", 1);
        if (A != 1)
        {
            if (_LevelInfo != null)
            {
                _LevelInfo.Clear();
            }
            string jsonStr = GameData._instance.GetString(key, "");
            // Replaces the list with the deserialized one, then rebuilds the dictionary to match.
            _LevelInfo = JsonUtility.FromJson<LevelConfig>(jsonStr)._LevelInfo;
            initDict();
        }
        else
        {
            SaveData();
        }
    }

    public LevelInfo GetInfo(int index)
    {
        if (_dict == null)
        {
            initDict();
        }
        // Throws KeyNotFoundException when no row has that Index.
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
            _dict = new Dictionary<int, LevelInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _LevelInfo)
        {
            // A duplicate Index overwrites the earlier row.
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
