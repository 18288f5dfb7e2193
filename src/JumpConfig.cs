/*
 * Holds jump rows: reset fills them from parsed string rows, and GetInfo looks them up by Index
 * through a dictionary. When GameData's "first" value is not 1, OnEnable loads the list from JSON
 * saved under the key. When it is 1 or unset, OnEnable writes the current list there instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class JumpConfig : AbstractConfig
{
    private string key = "JumpConfig";
    [SerializeField]
    public List<JumpInfo> _JumpInfo = null;

    private Dictionary<int, JumpInfo> _dict;

    public override void reset(List<List<string>> data)
    {
        // Reuses the existing list when there is one and parses each row of data into it.
        if (_JumpInfo == null)
        {
            _JumpInfo = new List<JumpInfo>();
        }
        else
        {
            _JumpInfo.Clear();
        }

        foreach (var item in data)
        {
            _JumpInfo.Add(JumpInfo.Parse(item));
        }

    }
    public override void OnEnable()
    {
        int A = GameData._instance.GetInt("first", 1);
        if (A != 1)
        {
            if (_JumpInfo != null)
            {
                _JumpInfo.Clear();
            }
            string jsonStr = GameData._instance.GetString(key, "");
            // Replaces the list with the deserialized one and rebuilds the dictionary, so that
            // lookups match it.
            _JumpInfo = JsonUtility.FromJson<JumpConfig>(jsonStr)._JumpInfo;
            initDict();
        }
        else
        {
            SaveData();
        }
    }


    public JumpInfo GetInfo(int index)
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
            _dict = new Dictionary<int, JumpInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _JumpInfo)
        {
            // Indexer assignment, so a repeated Index keeps the last row instead of throwing.
            _dict[item.Index] = item;
        }
    }

    // file save
    public void SaveData()
    {
        GameData._instance.SetString(key, JsonUtility.ToJson(this));
        GameData._instance.Save();
    }
    protected override void generalList() {}
}
