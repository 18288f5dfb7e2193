/*
 * Holds ranking name rows, parsed from string rows by reset and fetched by Index through a
 * dictionary built on demand. On enable, a GameData "first" value other than 1 reloads the list
 * from the JSON saved under the key. A value of 1, which is also the default, saves the current
 * list instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankingNameConfig : AbstractConfig
{
    private string key = "RankingNameConfig";
    [SerializeField]
    public List<RankingNameInfo> _RankingNameInfo = null;

    private Dictionary<int, RankingNameInfo> _dict;

    public override void reset(List<List<string>> data)
    {
        // Keeps the same list object and clears it before parsing each row of data into it.
        // Lookups already indexed are not refreshed here.
        if (_RankingNameInfo == null)
        {
            _RankingNameInfo = new List<RankingNameInfo>();
        }
        else
        {
            _RankingNameInfo.Clear();
        }

        foreach (var item in data)
        {
            _RankingNameInfo.Add(RankingNameInfo.Parse(item));
        }
        
    }
    
    public override void OnEnable()
    {
        int A = GameData._instance.GetInt("first", 1);
        if (A != 1)
        {
            if (_RankingNameInfo != null)
            {
                _RankingNameInfo.Clear();
            }
            string jsonStr = GameData._instance.GetString(key, "");
            // The stored list replaces the current one, and the dictionary is rebuilt so GetInfo
            // sees it.
            _RankingNameInfo = JsonUtility.FromJson<RankingNameConfig>(jsonStr)._RankingNameInfo;
            initDict();
        }
        else
        {
            SaveData();
        }
    }

    public RankingNameInfo GetInfo(int index)
    {
        if (_dict == null)
        {
            initDict();
        }
        // Throws KeyNotFoundException for an Index that no row has.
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
            _dict = new Dictionary<int, RankingNameInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _RankingNameInfo)
        {
            // Assigning through the indexer lets a later row with the same Index replace an
            // earlier one.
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
