/*
 * Runs once on Start: if UserData reports this is today's first launch, sets firstDay and stores
 * today's date under the key held in UserData.lastLogIn, so later launches the same day read as
 * not first.
 */
using System;
using UnityEngine;

/// <summary>
/// 每日奖励弹窗。firstDay 表示这是今天第一次进游戏，Net 收到要展示公告时会看它。
/// </summary>
public class RewardTip : MonoBehaviour
{
    [Header("是否是今天第一次登录")]
    public bool firstDay = false;

    void Start()
    {
        // 没有登录记录或者上次登录在前一天以前，就是今天第一次登录；记下今天的日期（yyyyMMdd，
        // UserData.CheckLastLogIn 按这个格式读）
        firstDay = UserData._instance.CheckLastLogIn() == 1;
        if (firstDay)
        {
            GameData._instance.SetString(UserData._instance.lastLogIn, DateTime.Now.ToString("yyyyMMdd"));
        }
    }
}
