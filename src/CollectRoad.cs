/*
 * Serializable level data for this road: a list with one CheckpointInfo entry per level, each
 * holding strings.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CheckpointInfo
{
    public List<string> Checkpoint;
}


[System.Serializable]
public class CollectRoad
{
    [Header("关卡")]
    public List<CheckpointInfo> CheckpointInfo;
}
