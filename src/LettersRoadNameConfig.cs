/*
 * Keeps letter-road name rows. reset refills them from parsed string rows, and GetInfo looks them
 * up by Index through a dictionary built on the first lookup. SaveData writes the object as JSON
 * to GameData under its key.
 */
using System.Collections.Generic;
using UnityEngine;

public class LettersRoadNameConfig : AbstractConfig
{
    private string key = "LettersRoadNameConfig";
    [SerializeField]
    public List<LettersRoadNameInfo> _LettersRoadNameInfo = null;

    private Dictionary<int, LettersRoadNameInfo> _dict;

    public override void reset(List<List<string>> data)
    {
        // The list is emptied and refilled in place. A dictionary that was already built keeps the
        // old rows until initDict runs again.
        if (_LettersRoadNameInfo == null)
        {
            _LettersRoadNameInfo = new List<LettersRoadNameInfo>();
        }
        else
        {
            _LettersRoadNameInfo.Clear();
        }
        
        foreach (var item in data)
        {
            _LettersRoadNameInfo.Add(LettersRoadNameInfo.Parse(item));
        }
        
    }
    
    public override void OnEnable()
    {
    }

    public LettersRoadNameInfo GetInfo(int index) 
    {
        if (_dict == null)
        {
            initDict();
        }
        // Throws for an unknown Index; the index is built from the list on first lookup and again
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
            _dict = new Dictionary<int, LettersRoadNameInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _LettersRoadNameInfo)
        {
            // Indexer assignment, so a repeated Index keeps the last row.
            _dict[item.Index] = item;
        }
    }

    /// <summary>
    /// JsonUtility writes the public list; the private key and dictionary are not serialized.
    /// </summary>
    public void SaveData()
    {
        // file save
        GameData._instance.SetString(key, JsonUtility.ToJson(this));
        GameData._instance.Save();
    }
    protected override void generalList() {}
}
