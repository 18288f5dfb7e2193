using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面：选球的滑动列表（ScrollHelper）打开时取走 skinInfoList，滑到哪个球就在 skinName 显示它的名字。
/// </summary>
public class MainDlg : MonoBehaviour
{
    public static MainDlg _instance;

    [Header("当前选择的球的名字")]
    public Text skinName;
    [Header("选球列表中的球，首尾两个是占位")]
    public List<GameObject> skinInfoList;

    private void Awake()
    {
        _instance = this;
    }
}
