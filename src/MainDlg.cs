/*
 * Main menu panel that routes each mode button by its GameObject name. Every case first stores the
 * chosen GameMode on UIControl. Level, jump, word and same-ball modes then open the level select,
 * war mode opens the ready panel, and endless mode starts a run straight away through the level
 * select's StartRun.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面：选球的滑动列表（ScrollHelper）打开时取走 skinInfoList，滑到哪个球就在 skinName 显示它的名字。
/// 各个模式的按钮从这里进入对应的模式。
/// </summary>
public class MainDlg : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is only valid once this panel has awakened; if several instances awaken,
    /// the last one wins.
    /// </summary>
    public static MainDlg _instance;

    [Header("当前选择的球的名字")]
    public Text skinName;
    [Header("选球列表中的球，首尾两个是占位")]
    public List<GameObject> skinInfoList;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 模式按钮：设好游戏模式，关卡、跳跃、单词和收集相同球模式进选关界面，竞技模式进准备界面，
    /// 无尽模式直接开局等玩家按开始
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        // Cases match the button's GameObject name, so a button whose name matches no case only
        // plays the click sound.
        switch (btn.name)
        {
            case "CheckpointBtn":
                UIControl._instance.gameMode = GameMode.Checkpoint;
                UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);
                break;
            case "JumpGameBtn":
                UIControl._instance.gameMode = GameMode.JumpGame;
                UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);
                break;
            case "WordGameBtn":
                UIControl._instance.gameMode = GameMode.WordGame;
                UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);
                break;
            case "SameBallGameBtn":
                UIControl._instance.gameMode = GameMode.SameBallGame;
                UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);
                break;
            case "WarModeBtn":
                UIControl._instance.gameMode = GameMode.WarMode;
                UIControl._instance.ShowDlg(DlgId.readyDlg);
                break;
            case "EndlessGameBtn":
                UIControl._instance.gameMode = GameMode.EndlessGame;
                GameInfo._instance.ShowGameTypeInfn();
                // 和选关界面的几种模式一样开局，选关界面可能还没有打开过
                UIControl._instance.dlgList[(int)DlgId.ChoosePointDlg].GetComponent<ChoosePointDlg>().StartRun();
                break;
        }
    }
}
