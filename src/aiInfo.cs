using UnityEngine;

[System.Serializable]
public class AIInfo
{
    /// <summary>
    /// 出生地点
    /// </summary>
    public int _LevelIndex;
    /// <summary>
    /// iD
    /// </summary>
    public int _IDIndex;
    /// <summary>
    /// 头像下标
    /// </summary>
    public int _TouxiangIndex;
    /// <summary>
    /// 体积1-7 对应车类型1-7
    /// </summary>
    public int _BallID;

}
