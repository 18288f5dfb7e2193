/*
 * Defines three serializable level records, one per game mode, each built by a static Parse from
 * one table row given as a list of cell strings. Cells are read by fixed position. Numbers go
 * through TryParse, so a malformed number leaves its field at zero instead of throwing, and list
 * cells are split on semicolons. A row with fewer cells than its Parse reads throws from the list
 * indexer. The Header attributes label the fields in the Unity inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;

[System.Serializable]
public class JumpInfo
{
    public int Index;

    [Header("过关奖励的钻石")]
    public int Diamonds;

    [Header("跳跃关卡时候，跳板左右移动的速度")]
    public float ObjMoveSpeed;

    [Header("跳跃关卡时候，跳板随机移动的概率")]
    public int RandomNum;

    [Header("跳跃模式中跳板的大小范围")]
    public List<float> JumpObjSize = new List<float>();

    [Header("跳跃模式中跳板的大小随机概率")]
    public int JumpObjSizeRandom;

    [Header("跳跃模式中两个板子之间的随机值，不包括后面这个值")]
    public List<int> JumpObjDis = new List<int>();
        
    [Header("跳跃模式每关中，长距离板子的概率")]
    public int JumpDisRandom;

    [Header("跳跃模式中，远距离的数值")]
    public int JumpDisFar;

    [Header("跳跃多少次就过关")]
    public int JumpNum;
    

    /// <summary>
    /// Reads ten cells in this order: Index, Diamonds, ObjMoveSpeed, RandomNum, JumpObjSizeRandom,
    /// sizes, distances, JumpDisRandom, JumpDisFar and JumpNum. Cell 4 is the size probability even
    /// though JumpObjSize is declared before it.
    /// </summary>
    public static JumpInfo Parse(List<string> list)
    {

        JumpInfo nInfo = new JumpInfo();
        //读取前缀
        int.TryParse(list[0], out nInfo.Index);
        //读取钻石
        int.TryParse(list[1], out nInfo.Diamonds);
        //读取速度
        float.TryParse(list[2], out nInfo.ObjMoveSpeed);

        int.TryParse(list[3], out nInfo.RandomNum);

        int.TryParse(list[4], out nInfo.JumpObjSizeRandom);
        //读取跳板大小
        string[] _sizes = list[5].Split(';');
        foreach (var size in _sizes)
        {
            float s = 0;
            float.TryParse(size, out s);
            nInfo.JumpObjSize.Add(s);
        }

        //读取跳板间距
        string[] _heights = list[6].Split(';');
        // An unparsable piece is added as 0 rather than skipped, so the list always has one entry
        // per piece.
        foreach (var height in _heights)
        {
            int h = 0;
            int.TryParse(height, out h);
            nInfo.JumpObjDis.Add(h);
        }
        int.TryParse(list[7], out nInfo.JumpDisRandom);

        int.TryParse(list[8], out nInfo.JumpDisFar);

        int.TryParse(list[9], out nInfo.JumpNum);
        return nInfo;
    }

}

[System.Serializable]
public class CollectRoadNameInfo
{
    public int Index;

    public List<string> collectRoad = new List<string>();

    [Header("当前关卡的速度")]
    public int Speed;

    [Header("当前关卡要收集的球的数量")]
    public int Num;

    [Header("通关后奖励的钻石")]
    public int Diamonds;
    
    
    /// <summary>
    /// Expects at least five cells: index, semicolon-separated road entries, speed, ball count and
    /// diamonds.
    /// </summary>
    public static CollectRoadNameInfo Parse(List<string> list)
    {
        
        CollectRoadNameInfo nInfo = new CollectRoadNameInfo();
        //读取前缀
        int.TryParse(list[0], out nInfo.Index);
        //读取数据
        string[] _players = list[1].Split(';');
        // Pieces are kept as raw strings, so an empty cell gives one empty entry and a trailing
        // semicolon adds an empty last entry.
        foreach (var _player in _players)
        {
            nInfo.collectRoad.Add(_player);
        }

        //读取速度
        int.TryParse(list[2], out nInfo.Speed);
        //读取数量
        int.TryParse(list[3], out nInfo.Num);
        //读取钻石
        int.TryParse(list[4], out nInfo.Diamonds);

        return nInfo;
    }
}


[System.Serializable]
public class LettersRoadNameInfo
{
    public int Index;

    public List<string> lettersRoad = new List<string>();

    [Header("当前关卡的速度")]
    public int Speed;

    [Header("单词")]
    public string Word;

    [Header("通关后奖励的钻石")]
    public int Diamonds;
    
    
    /// <summary>
    /// Uses the same five-cell layout as CollectRoadNameInfo, except that cell 3 is the word,
    /// copied as is without trimming or parsing.
    /// </summary>
    public static LettersRoadNameInfo Parse(List<string> list)
    {
        
        LettersRoadNameInfo nInfo = new LettersRoadNameInfo();
        //读取前缀
        int.TryParse(list[0], out nInfo.Index);
        //读取数据
        string[] _players = list[1].Split(';');
        foreach (var _player in _players)
        {
            nInfo.lettersRoad.Add(_player);
        }

        //读取速度
        int.TryParse(list[2], out nInfo.Speed);
        //读取单词
        nInfo.Word = list[3];
        //读取钻石
        int.TryParse(list[4], out nInfo.Diamonds);

        return nInfo;
    }

}
