/*
 * Drives the level-select screen that several modes share. OnEnable loads the current level and
 * the highest unlocked level for the active mode, from UserData or, in checkpoint mode, from
 * GameData, and then refreshes every PointInfo button. Update plays the unlock effect once. The
 * GoIn methods set the mode and take its speed or jump count from ConfigList. Checkpoint mode then
 * rebuilds its road and opens its run screen; the other modes go through StartRun, which resets
 * PlayerControl and opens RunIngDlg2.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选择关卡界面：关卡模式、跳跃、收集相同球和单词模式共用。PointInfo.ChoosePoint 记下所选关卡后，
/// 调用对应模式的 GoIn 方法铺好道路、放好球并打开该模式的游戏界面。
/// </summary>
public class ChoosePointDlg : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; CheckpointRunDlg.AgainTeach uses it to restart the teaching level.
    /// </summary>
    public static ChoosePointDlg _intance;

    [Header("超出当前可玩关卡时的提示")]
    public GameObject pointTip;
    [Header("已解锁的关卡按钮")]
    public List<GameObject> points;
    [Header("关卡按钮的图片：0锁住，1未选中，2选中")]
    public List<Sprite> Sprites;
    [Header("当前选择的关卡ID")]
    public int _currentPointID = 0;
    [Header("解锁的最大关卡ID")]
    public int _maxPointID = 0;
    [Header("界面上所有的关卡按钮")]
    public List<PointInfo> pointInfos;

    private void Awake()
    {
        _intance = this;
    }

    /// <summary>
    /// 每次打开时按当前模式读取当前关卡和解锁的最大关卡，再刷新所有关卡按钮；
    /// 解锁的按钮在 PointInfo.Info 里重新登记到 points。
    /// </summary>
    private void OnEnable()
    {
        pointTip.SetActive(false);
        // Any mode without its own case, including WarMode and EndlessGame, reads the checkpoint
        // keys.
        switch (UIControl._instance.gameMode)
        {
            case GameMode.JumpGame:
                _currentPointID = UserData._instance.jumpCheckpointId;
                _maxPointID = UserData._instance.jumpMaxID;
                break;
            case GameMode.SameBallGame:
                _currentPointID = UserData._instance.sameBallCheckPointId;
                _maxPointID = UserData._instance.sameBallMaxID;
                break;
            case GameMode.WordGame:
                _currentPointID = UserData._instance.wordGameCheckPointId;
                _maxPointID = UserData._instance.wordGameMaxID;
                break;
            default:
                // 关卡模式的进度只存在 GameData 里（PlayerTrigger.CheckPass 通关后写入）
                _currentPointID = GameData._instance.GetInt("currentPointID", 0);
                _maxPointID = GameData._instance.GetInt("MaxPointID", 0);
                break;
        }

        // A fresh list on each open, so buttons registered on an earlier open do not stay in it.
        points = new List<GameObject>();
        for (int i = 0; i < pointInfos.Count; i++)
        {
            pointInfos[i].Info();
        }
    }

    /// <summary>
    /// 刚通关解锁了下一关（UserData.isJiesuo）：打开后在新解锁的关卡按钮上播放解锁特效，只播一次。
    /// 放在 Update 里，因为关卡按钮的 OnEnable 在这个界面的 OnEnable 之后才把特效隐藏。
    /// </summary>
    private void Update()
    {
        if (UserData._instance.isJiesuo)
        {
            UserData._instance.isJiesuo = false;
            // _maxPointID indexes pointInfos directly, so 3 lights the fourth button; it must stay
            // below pointInfos.Count.
            pointInfos[_maxPointID].JiesuoShow.SetActive(true);
        }
    }

    /// <summary>
    /// 进入关卡模式：和复活界面的再来一次一样重建关卡道路，打开关卡模式的游戏界面，
    /// 关卡ID已由 PointInfo 存进 GameData 的 currentPointID。
    /// </summary>
    public void GoInCheckpoint()
    {
        UIControl._instance.ResetToggles();
        UIControl._instance.gameMode = GameMode.Checkpoint;
        // 关卡模式用 Player 的球，隐藏 PlayerControl 的球
        GameInfo._instance.ShowGameTypeInfn();
        // Old road objects are removed first, and then the start, checkpoint and end pieces are
        // created in that order.
        RoadControl._instance.DesObjAll();
        UIControl._instance.Init();
        RoadControl._instance.CreateStart();
        RoadControl._instance.CreateCheckpoint();
        RoadControl._instance.CreateEnd();
        UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);

        // The timer fields are zeroed after the screen is shown, so the new run counts from 00:00.
        CheckpointRunDlg._instance.timer = 0;
        CheckpointRunDlg._instance.num0 = 0;
        CheckpointRunDlg._instance._fNum = 0f;
        CheckpointRunDlg._instance.gameTime.text = "00:00";
        UIControl._instance.HideAIPlayer();
        AudioManager._instance.RangeBg();
    }

    /// <summary>
    /// 进入跳跃模式：跳板数量取自当前关卡的配置，换一套跳跃模式的颜色。
    /// </summary>
    public void GoInJumppoint()
    {
        UIControl._instance.gameMode = GameMode.JumpGame;
        // The jump count comes from the config row for the saved jump level id.
        UserData._instance.jumpNum = ConfigList._instance.JumpConfig.GetInfo(UserData._instance.jumpCheckpointId).JumpNum;
        // 最后一块跳板生成时才置为true，新的一关要先清掉
        UserData._instance.jumpBool = false;
        GameInfo._instance.ShowGameTypeInfn();
        GameInfo._instance.ChangeBg();
        StartRun();
    }

    /// <summary>
    /// 进入收集相同球模式：球速取自当前关卡的配置。
    /// </summary>
    public void GoInSameBallpoint()
    {
        UIControl._instance.gameMode = GameMode.SameBallGame;
        // The speed is looked up by the saved same-ball level id, the same id OnEnable loaded from
        // UserData.
        UserData._instance.checkpointSpeed = ConfigList._instance.CollectRoadNameConfig.GetInfo(UserData._instance.sameBallCheckPointId).Speed;
        GameInfo._instance.ShowGameTypeInfn();
        StartRun();
    }

    /// <summary>
    /// 进入单词模式：球速取自当前关卡的配置。
    /// </summary>
    public void GoInWordgamepoint()
    {
        UIControl._instance.gameMode = GameMode.WordGame;
        UserData._instance.checkpointSpeed = ConfigList._instance.LettersRoadNameConfig.GetInfo(UserData._instance.wordGameCheckPointId).Speed;
        GameInfo._instance.ShowGameTypeInfn();
        StartRun();
    }

    /// <summary>
    /// PlayerControl 的几种模式开局：清掉上一局的路段，按当前模式用 Road.InitInfo 重新铺路，
    /// 球回到起点，再打开 RunIngDlg2 等玩家按开始。无尽模式从主界面的按钮直接开局（MainDlg）。
    /// </summary>
    public void StartRun()
    {
        // Clears the coin count of the last run before the new run starts.
        UserData._instance.getCoinNumOnce = 0;
        PlayerControl._instance.Info();
        // Revive 里的 ReviveBack 会调用 Road.desAll 和 Road.InitInfo，并把球放回 z = -16。
        // 滑球的模式保持死亡状态，直到 OnButtonPressed 的开始按钮放开；跳跃模式由 JumpBallInfo.jumpIng 控制起跳。
        PlayerControl._instance.Revive(UIControl._instance.gameMode != GameMode.JumpGame);
        UIControl._instance.ShowDlg(DlgId.RunIngDlg2);
    }
}
