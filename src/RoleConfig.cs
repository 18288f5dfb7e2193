/*
 * Holds role rows, filled by reset from parsed string rows and fetched by Index through a lazily
 * built dictionary. OnEnable either restores the list from JSON saved under the key, when
 * GameData's "first" value is not 1, or saves the current list when that value is 1 or unset.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleConfig : AbstractConfig
{
    private string key = "RoleConfig";
    [SerializeField]
    public List<RoleInfo> _RoleInfo = null;

    private Dictionary<int, RoleInfo> _dict;

    public override void reset(List<List<string>> data)
    {
        // Clears and refills the same list. A dictionary built earlier keeps stale rows until
        // initDict runs again.
        if (_RoleInfo == null)
        {
            _RoleInfo = new List<RoleInfo>();
        }
        else
        {
            _RoleInfo.Clear();
        }

        foreach (var item in data)
        {
            _RoleInfo.Add(RoleInfo.Parse(item));
        }

    }

    public override void OnEnable()
    {
        int A = GameData._instance.GetInt("first", 1);
        if (A != 1)
        {
            if (_RoleInfo != null)
            {
                _RoleInfo.Clear();
            }
            string jsonStr = GameData._instance.GetString(key, "");
            // Swaps in the stored list and rebuilds the dictionary to match.
            _RoleInfo = JsonUtility.FromJson<RoleConfig>(jsonStr)._RoleInfo;
            initDict();
        }
        else
        {
            SaveData();
        }
    }

    public RoleInfo GetInfo(int index)
    {
        if (_dict == null)
        {
            initDict();
        }
        // Throws KeyNotFoundException for an unknown Index.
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
            _dict = new Dictionary<int, RoleInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _RoleInfo)
        {
            // Indexer assignment, so a duplicate Index keeps the later row.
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
