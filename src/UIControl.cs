/*
 * A central singleton whose mode and match flags are read and written by the other panels. Start
 * restores the wheel countdown from the saved OnlineTime and shows the main panel. Each frame,
 * Update runs that countdown down and keeps t2 as whole seconds since the last interstitial,
 * restarting the count when isAD is raised. Panels switch by DlgId index; Init and StartGame
 * reset, then launch, the player and AIs; and CollectCoin grants a currency, saves and animates
 * icons flying to its counter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 界面总控：当前游戏模式和这一局的状态，界面（dlgList）和弹窗的切换，AI球的显示，
/// 金币钻石爱心大招的发放和飞行动画，转盘免费抽奖倒计时和插屏广告间隔。进游戏先显示主界面。
/// </summary>
public class UIControl : MonoBehaviour
{
    public static UIControl _instance;

    #region 游戏状态
    [Header("当前游戏模式")]
    public GameMode gameMode = GameMode.Checkpoint;
    [Header("是否在游戏中（球和AI球在跑）")]
    public bool isGame = false;
    [Header("是否在开局倒计时中")]
    public bool isStart = false;
    [Header("对战是否已经有人到达终点")]
    public bool isEnd = false;
    [Header("插屏广告是否刚弹过")]
    public bool isAD = false;
    [Header("试用皮肤是否都已拥有")]
    public bool isAll = false;
    [Header("点击次数")]
    public int clickTimes = 0;
    [Header("试用皮肤下标")]
    public int tryIndex = 0;
    [Header("升级界面当前球的等级")]
    public int nowId = 1;
    [Header("距离上次插屏广告的秒数")]
    public int t2 = 0;
    [Header("转盘免费抽奖倒计时")]
    public float _time = 0;
    [Header("没有拥有的试用皮肤ID")]
    public List<int> noHaveID = new List<int>();
    [Header("没有拥有的试用皮肤对应提示语下标")]
    public List<int> noHaveWords = new List<int>();
    #endregion

    #region 界面
    [Header("界面列表，下标对应 DlgId")]
    public List<GameObject> dlgList;
    [Header("主界面底部的切换按钮")]
    public List<Toggle> Toggles;
    [Header("对战模式的AI球")]
    public List<AIPlayer> AIPlayers;
    [Header("玩家名字")]
    public Text MyName;
    [Header("玩家头像")]
    public Image MyTouxiang;
    [Header("关卡模式最后几秒提示")]
    public GameObject lastTime;
    [Header("处理中提示框")]
    public GameObject buyTip;
    #endregion

    #region 弹窗
    [Header("奖励弹窗")]
    public OpenBoxTip openBoxTip;
    [Header("积分说明弹窗")]
    public ScoreTip scoreTip;
    [Header("设置弹窗")]
    public SetTip setTip;
    [Header("金币不足弹窗")]
    public Tips2 coinTip;
    [Header("规则说明弹窗")]
    public Tips2 ruleTip;
    [Header("退出游戏弹窗")]
    public Tips2 exitTip;
    #endregion

    #region 动画
    [Header("飞碟大招背景动画")]
    public Animation feidieBgAnima;
    [Header("飞碟大招星星动画")]
    public Animation starsAnima;
    [Header("计时动画")]
    public Animation timerAnim;
    [Header("扣金币动画")]
    public Animation reduceCoinAnima;
    #endregion

    #region 收集飞行
    [Header("飞行的图标：0金币 1钻石 2爱心 3大招")]
    public List<GameObject> collectIcons;
    [Header("金币飞到的位置")]
    public Transform coinEnd;
    [Header("钻石飞到的位置")]
    public Transform diamondEnd;
    [Header("爱心飞到的位置")]
    public Transform xinEnd;
    [Header("大招飞到的位置")]
    public Transform r_propEnd;
    #endregion

    //当前显示的界面
    private DlgId currentDlgId = DlgId.MainDlg;
    //插屏广告计时
    private float adTimer = 0;

    private void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // 转盘关闭时存下了剩余的倒计时
        _time = GameData._instance.GetFloat("OnlineTime", 0);
        ShowDlg(DlgId.MainDlg);
    }

    void Update()
    {
        // 两个计时都用不受 timeScale 影响的时间，暂停时也在走
        if (_time > 0)
        {
            _time -= Time.unscaledDeltaTime;
            if (_time < 0)
            {
                // Clamped so it never goes negative: 0.01 left and a 0.02 s frame give 0.
                _time = 0;
            }
        }

        // 结算界面弹过插屏后（isAD）重新计时，满100秒下一次结算才再弹
        if (isAD)
        {
            // The flag is consumed in one frame by resetting it and restarting the timer, so
            // raising it again restarts the count again.
            isAD = false;
            adTimer = 0;
        }
        adTimer += Time.unscaledDeltaTime;
        // Truncated to whole seconds: 99.9 s gives t2 = 99.
        t2 = (int)adTimer;
    }

    /// <summary>
    /// 显示这个界面并隐藏其它界面，已经显示的界面不会被重新打开
    /// </summary>
    public void ShowDlg(DlgId id)
    {
        // Depends on dlgList order matching DlgId values; an id at or beyond Count throws.
        for (int i = 0; i < dlgList.Count; i++)
        {
            if (i != (int)id)
            {
                dlgList[i].SetActive(false);
            }
        }
        // The target is activated only after all other panels are hidden.
        dlgList[(int)id].SetActive(true);
        currentDlgId = id;
    }

    /// <summary>
    /// 最后一次 ShowDlg 显示的界面
    /// </summary>
    public DlgId GetDlgId()
    {
        return currentDlgId;
    }

    public void ShowTips(TipsId id)
    {
        // An id outside these six cases opens nothing.
        switch (id)
        {
            case TipsId.OpenBoxTip:
                openBoxTip.gameObject.SetActive(true);
                break;
            case TipsId.CoinTip:
                coinTip.gameObject.SetActive(true);
                break;
            case TipsId.ScoreTip:
                scoreTip.gameObject.SetActive(true);
                break;
            case TipsId.RuleTip:
                ruleTip.gameObject.SetActive(true);
                break;
            case TipsId.SetTip:
                setTip.gameObject.SetActive(true);
                break;
            case TipsId.ExitTip:
                exitTip.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 新的一局开始前清掉上一局的状态：停止游戏，AI球回到起点
    /// </summary>
    public void Init()
    {
        isGame = false;
        // Clearing isStart also keeps RunDlg.Update from starting a new match.
        isStart = false;
        isEnd = false;
        for (int i = 0; i < AIPlayers.Count; i++)
        {
            AIPlayers[i].Init();
        }
    }

    /// <summary>
    /// 倒计时结束，玩家的球开跑，对战模式下AI球一起开跑
    /// </summary>
    public void StartGame()
    {
        isGame = true;
        // The player always starts, but AIs start only in WarMode; in other modes they stay as
        // Init left them.
        Player._instance.StartPlayerGame();
        if (gameMode == GameMode.WarMode)
        {
            for (int i = 0; i < AIPlayers.Count; i++)
            {
                AIPlayers[i].StartPlayerGame();
            }
        }
    }

    public void ShowAIPlayer()
    {
        for (int i = 0; i < AIPlayers.Count; i++)
        {
            AIPlayers[i].gameObject.SetActive(true);
        }
    }

    public void HideAIPlayer()
    {
        for (int i = 0; i < AIPlayers.Count; i++)
        {
            AIPlayers[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 主界面底部的切换按钮全部取消选中
    /// </summary>
    public void ResetToggles()
    {
        for (int i = 0; i < Toggles.Count; i++)
        {
            Toggles[i].isOn = false;
        }
    }

    /// <summary>
    /// SDK 回报没有广告可以播放：恢复暂停的时间（和 SDKTool.CallbackAd 失败时一样），提示玩家
    /// </summary>
    public void CallBackNoGame()
    {
        // timeScale is reset whatever it was before, so a game paused for the ad resumes.
        Time.timeScale = 1;
        buyTip.SetActive(true);
        buyTip.GetComponent<BuyTip>().ShowInfo("暂无广告,请稍后再试...", true);
    }

    /// <summary>
    /// 发放 amount：kind 0金币 1钻石 2爱心 3大招，存档；再从 start 飞 count 个图标到 end
    /// </summary>
    public void CollectCoin(Transform start, Transform end, int count, double amount, int kind = 0)
    {
        switch (kind)
        {
            case 0:
                // Kinds 0 to 2 add the double amount to UserData and copy the total into AppData.
                // Kind 3 adds to AppData after truncating to int, so 2.7 adds 2. Any other kind
                // grants nothing.
                UserData._instance.CoinNum += amount;
                AppData.Instance.CoinNum = UserData._instance.CoinNum;
                break;
            case 1:
                UserData._instance.DiamondNum += amount;
                AppData.Instance.DiamondNum = UserData._instance.DiamondNum;
                break;
            case 2:
                UserData._instance._xinNum += amount;
                AppData.Instance._xinNum = UserData._instance._xinNum;
                break;
            case 3:
                AppData.Instance.R_propNum += (int)amount;
                break;
        }
        // Saved before any animation, so the grant stands even when count is 0 and no icon flies.
        AppData.Instance.SaveData();

        for (int i = 0; i < count; i++)
        {
            // The icon prefab is chosen by kind and parented under this object, so kind must also
            // index collectIcons.
            GameObject icon = Instantiate(collectIcons[kind], transform);
            icon.SetActive(true);
            icon.transform.position = start.position;
            // 先在起点附近散开，再一个接一个飞到终点，飞到就销毁
            Vector3 scatter = start.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
            Sequence sequence = DOTween.Sequence();
            sequence.Append(icon.transform.DOMove(scatter, 0.3f, false));
            // After a 0.3 s scatter, each icon flies 0.05 s longer than the one before: count 3
            // gives 0.4, 0.45 and 0.5 s, so the icons arrive one after another.
            sequence.Append(icon.transform.DOMove(end.position, 0.4f + i * 0.05f, false));
            sequence.AppendCallback(() =>
            {
                // icon is declared inside the loop, so each closure destroys its own icon.
                Destroy(icon);
            });
        }
    }
}
