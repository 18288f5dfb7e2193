/*
 * Keeps game values as typed key-value pairs in memory and persists them as one encrypted
 * PlayerPrefs string. A single instance, created on first access through _instance, decrypts that
 * string in its constructor and splits it into int, string and float dictionaries; booleans live
 * in the string dictionary as text. Every setter updates its dictionary and then calls Save, which
 * rebuilds the whole string, encrypts it with the same device-derived key and flushes PlayerPrefs.
 * A separate time string bypasses the dictionaries and the encryption.
 */
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;

public class GameData
{
    /// <summary>
    /// Stays null until _instance is first read.
    /// </summary>
    static GameData s_Instance = null;

    /// <summary>
    /// Each setter and getter touches only its own dictionary, so one key can hold separate int,
    /// string and float values.
    /// </summary>
    private Dictionary<string, int> _dictIntData;
    private Dictionary<string, float> _dictFloatData;
    private Dictionary<string, string> _dictStrData;

    private string _encryptKey;
    /// <summary>
    /// Save does nothing until a setter sets this, and nothing in this class sets it back, so after
    /// the first set every Save call writes.
    /// </summary>
    private bool _needSave;

    /// <summary>
    /// The first read runs the constructor, which loads the stored data; later reads return that
    /// same object.
    /// </summary>
    public static GameData _instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new GameData();

            return s_Instance;
        }
    }

    /// <summary>
    /// PlayerPrefs key that holds the whole encrypted store as a single string.
    /// </summary>
    private const string _key = "GameData";

    private const string _bigDelimiter = "|*|"; //每项的分隔符
    private const string _smallDelimiter = "|#|"; //子项的分隔符


    GameData()
    {
        // The same eight-character key decrypts here and encrypts in Save, which ties the stored
        // string to this device identifier.
        _encryptKey = SystemInfo.deviceUniqueIdentifier.Substring(0, 8);

        string strData = StringEncryption.DecryptDES(PlayerPrefs.GetString(_key, null), _encryptKey);
        _dictIntData = new Dictionary<string, int>();
        _dictFloatData = new Dictionary<string, float>();
        _dictStrData = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(strData))
        {
            // RemoveEmptyEntries skips the empty pieces left by doubled or trailing record
            // delimiters.
            string[] pieceStrings = strData.Split(new string[] { _bigDelimiter},StringSplitOptions.RemoveEmptyEntries);
            foreach (var piece in pieceStrings)
            {
                string[] kvstr = piece.Split(new string[] { _smallDelimiter }, StringSplitOptions.None);
                // An empty value stays as an empty third part. A key or value that contains either
                // delimiter is dropped or misread.
                if (kvstr.Length != 3)
                    continue;
                // Tag 1 is int, 2 string and 3 float, and any other tag is ignored. A key repeated
                // under one tag makes Add throw, and a non-numeric value makes Parse throw, which
                // aborts construction.
                if (kvstr[0] == "1")
                { 
                    _dictIntData.Add(kvstr[1], int.Parse(kvstr[2]));
                }
                else if (kvstr[0] == "2")
                {
                    _dictStrData.Add(kvstr[1], kvstr[2]);
                }
                else if (kvstr[0] == "3")
                {
                    _dictFloatData.Add(kvstr[1], float.Parse(kvstr[2]));
                }
            }
        }
    }

    public void Save()
    {
        if (!_needSave)
            return;

        // Records go out in int, string, float order with the record delimiter only between them.
        // For example, ints {coins:30} and strings {name:Ann} give
        // 1|#|coins|#|30|*|2|#|name|#|Ann.
        string savestr = "";

        if (_dictIntData != null)
        {
            foreach (var item in _dictIntData)
            {
                if (!string.IsNullOrEmpty(savestr))
                {
                    savestr += _bigDelimiter;
                }
                savestr += "1" + _smallDelimiter + item.Key + _smallDelimiter + item.Value;
            }
        }

        if (_dictStrData != null)
        {
            foreach (var item in _dictStrData)
            {
                if (!string.IsNullOrEmpty(savestr))
                {
                    savestr += _bigDelimiter;
                }
                savestr += "2" + _smallDelimiter + item.Key + _smallDelimiter + item.Value;
            }
        }

        if (_dictFloatData != null)
        {
            foreach (var item in _dictFloatData)
            {
                if (!string.IsNullOrEmpty(savestr))
                {
                    savestr += _bigDelimiter;
                }
                // The float goes out through its default ToString and comes back through
                // float.Parse, and both use the current culture.
                savestr += "3" + _smallDelimiter + item.Key + _smallDelimiter + item.Value;
            }
        }

        string encStr = StringEncryption.EncryptDES(savestr, _encryptKey);

        PlayerPrefs.SetString(_key, encStr);
        // Writes PlayerPrefs to disk now instead of waiting for Unity to do it.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Inserts or overwrites, then saves at once, so each set costs a full rebuild, encryption and
    /// disk flush.
    /// </summary>
    public void SetInt(string key, int value)
    {
        if (_dictIntData.ContainsKey(key))
        {
            _dictIntData[key] = value;
        }
        else
        {
            _dictIntData.Add(key, value);
        }

        _needSave = true;
        Save();
    }

    /// <summary>
    /// Falls back to defaultValue when the int store lacks the key, even if the string or float
    /// store has it.
    /// </summary>
    public int GetInt(string key, int defaultValue)
    {
        int value = defaultValue;
        if (_dictIntData.ContainsKey(key))
        {
            value = _dictIntData[key];
        }
        return value;
    }

    public void SetString(string key, string value)
    {
        if (_dictStrData.ContainsKey(key))
        {
            _dictStrData[key] = value;
        }
        else
        {
            _dictStrData.Add(key, value);
        }
        _needSave = true;
        Save();
    }

    public string GetString(string key, string defaultValue)
    {
        string value = defaultValue;
        if (_dictStrData.ContainsKey(key))
        {
            value = _dictStrData[key];
        }
        return value;
    }

    public void SetFloat(string key, float value)
    {
        if (_dictFloatData.ContainsKey(key))
        {
            _dictFloatData[key] = value;
        }
        else
        {
            _dictFloatData.Add(key, value);
        }
        _needSave = true;
        Save();
    }

    public float GetFloat(string key, float defaultValue)
    {
        float value = defaultValue;
        if (_dictFloatData.ContainsKey(key))
        {
            value = _dictFloatData[key];
        }
        return value;
    }
    
    public void ClearData()
    {
        // Wipes every PlayerPrefs key, the time included, and the in-memory dictionaries with them.
        _dictIntData.Clear();
        _dictFloatData.Clear();
        _dictStrData.Clear();
        // DeleteAll also removes the encrypted store, so the next setter call writes only values
        // set after the clear.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    public void SetBool(string key,bool value)
    {
        // Stores True or False as text, so GetString on this key returns that text, and SetString
        // with other text on it makes GetBool throw.
        _dictStrData[key] = value.ToString();
        _needSave = true;
        Save();
    }

    public bool GetBool(string key, bool defauleValue = false)
    {
        return GetBool2(key, defauleValue);
    }

    /// <summary>
    /// PlayerPrefs key for the time string, which is kept outside the encrypted store.
    /// </summary>
    string myTime = "myTime";
    //记录时间
    public void SaveTime(string _myTime)
    {
        // Stored as plain text and not flushed here. It reaches disk with the next
        // PlayerPrefs.Save, such as the one in Save.
        PlayerPrefs.SetString(myTime, _myTime);
    }

    public string GetTime
    {
        // Returns an empty string when no time has been saved.
        get { return PlayerPrefs.GetString(myTime); }
    }

    public bool GetBool2(string key, bool defauleValue = false)
    {
        string res = null;
        // bool.Parse accepts True or False in any letter case and throws on other text.
        if (_dictStrData.TryGetValue(key,out res))
        {
            return bool.Parse(res);
        }
        return defauleValue;
    }
}
