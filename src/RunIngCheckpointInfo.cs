/*
 * A serializable holder, filled in RunIngDlg2's inspector, for level-progress widgets and the jump
 * counters that RunIngDlg2 resets on enable and prints each frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RunIngDlg2 上关卡进度的显示：跳跃模式跳过的跳板数，收集相同球模式收集到的球数，过关提示和开局的玩法说明。
/// </summary>
[System.Serializable]
public class RunIngCheckpointInfo
{
    [Header("过关提示")]
    public GameObject successObj;
    [Header("开局的玩法说明")]
    public GameObject teachInfo;
    [Header("收集到的球的数量显示")]
    public Text collectHaveNum;
    [Header("跳过的跳板数量显示")]
    public Text jumpNumT;
    [Header("这一关跳板的总数")]
    public int jumpAllNum = 0;
    [Header("已经跳过的跳板数")]
    public int jumpNum = 0;
}
