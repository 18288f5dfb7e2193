/*
 * Keeps CollectRoadNameInfo rows parsed from table data in a serialized list and serves them by
 * their Index through a private dictionary. The dictionary is built by initDict, which resetData
 * calls, or on the first GetInfo call. SaveData writes the asset's serialized fields to GameData
 * as JSON.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System;

public class CollectRoadNameConfig : AbstractConfig {

    private Dictionary<int, CollectRoadNameInfo> _dict ;
    [SerializeField]
    public List<CollectRoadNameInfo> _collectRoadNameInfo = null;
    private string key = "CollectRoadNameConfig";
    /// <summary>
    /// Reuses the existing list when there is one, emptying it instead of replacing it. Rows are
    /// parsed and added in input order, and an empty data list leaves the list empty.
    /// </summary>
    public override void reset(List<List<string>> data)
    {
        if(_collectRoadNameInfo == null) {
            _collectRoadNameInfo = new List<CollectRoadNameInfo>();
        } else {
            _collectRoadNameInfo.Clear();   
        }
        foreach (var eachRow in data)
        {
            _collectRoadNameInfo.Add(CollectRoadNameInfo.Parse(eachRow));
           
        }
    }

    /// <summary>
    /// Overrides the base OnEnable with an empty body, so enabling the asset never rebuilds the
    /// dictionary. Lookups rely on resetData or on the lazy build in GetInfo.
    /// </summary>
    public override void OnEnable()
    {
        
    }

    public CollectRoadNameInfo GetInfo(int index)
    {
        // Builds the dictionary on first use if initDict has not run yet. An index with no
        // matching row throws KeyNotFoundException.
        if(_dict == null) {
            initDict();
        }
        return _dict[index];
    }

    protected override void initDict()
    {
        if(_dict == null)
        {
            _dict = new Dictionary<int, CollectRoadNameInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var each in _collectRoadNameInfo)
        {
            // Assigning through the indexer means a later row with a duplicate Index replaces the
            // earlier one instead of throwing.
            _dict[each.Index] = each;
        }
    }

    public void SaveData()
    {
        // JsonUtility writes only the fields Unity can serialize, so the saved string holds the
        // row list and not the private dictionary.
        GameData._instance.SetString(key, JsonUtility.ToJson(this));
        GameData._instance.Save();
    }

    protected override void generalList()
    {
    }
}
