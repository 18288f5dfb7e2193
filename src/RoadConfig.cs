/*
 * Holds road rows: reset fills them from parsed string rows, and GetInfo looks them up by Index.
 * OnEnable loads the list from the JSON saved under the key when GameData's "first" value is not
 * 1. When that value is 1 or unset, it saves the current list instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadConfig : AbstractConfig
{
    private string key = "RoadConfig";
    [SerializeField]
    public List<RoadInfo> _roadInfo = null;

    private Dictionary<int, RoadInfo> _dict;

    public override void reset(List<List<string>> data)
    {
        // Reuses the existing list when present and parses each row of data into it; the
        // dictionary is not touched.
        if (_roadInfo == null)
        {
            _roadInfo = new List<RoadInfo>();
        }
        else
        {
            _roadInfo.Clear();
        }

        foreach (var item in data)
        {
            _roadInfo.Add(RoadInfo.Parse(item));
        }

    }
    public override void OnEnable()
    {
        int A = GameData._instance.GetInt("first", 1);
        if (A != 1)
        {
            if (_roadInfo != null)
            {
                _roadInfo.Clear();
            }
            string jsonStr = GameData._instance.GetString(key, "");
            // Replaces the list with the deserialized one, then rebuilds the dictionary so lookups
            // match.
            _roadInfo = JsonUtility.FromJson<RoadConfig>(jsonStr)._roadInfo;
            initDict();
        }
        else
        {
            SaveData();
        }
    }

    public RoadInfo GetInfo(int index)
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
            _dict = new Dictionary<int, RoadInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _roadInfo)
        {
            // A repeated Index keeps the last row.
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
