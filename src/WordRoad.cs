/*
 * Serializable level data: a list of CheckpointInfo entries, each holding strings.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]

public class WordRoad
{
    [Header("关卡")]
    public List<CheckpointInfo> CheckpointInfo;
}
