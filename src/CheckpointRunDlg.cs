/*
 * Drives the checkpoint-mode run screen. OnEnable starts a new run only when Player's countdown
 * object is inactive, and StartRun resets the screen and then turns that countdown on. Update
 * counts elapsed time while UIControl reports a game and the ball is not dead. It also closes each
 * teaching prompt once the ball reports the matching action. Pause, continue and return share one
 * button handler that switches on the button's name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡模式的游戏界面：用时、电池、赞叹语、飞碟倒计时和第0关的教学提示。打开时如果没有倒计时在走，
/// 就是新的一局：界面回到开局的样子，开始倒计时，倒计时结束由 DaojishiControl 开始游戏。
/// </summary>
public class CheckpointRunDlg : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read by other scripts through this static field; the last Awake to run
    /// wins.
    /// </summary>
    public static CheckpointRunDlg _instance;

    [Header("开局提示")]
    public GameObject Tips;
    [Header("暂停按钮")]
    public GameObject PauseBtn;
    [Header("暂停界面：继续和返回按钮")]
    public GameObject pauseUI;
    [Header("计时动画，死亡时停止")]
    public Animator timeGo;
    [Header("用时显示")]
    public Text gameTime;
    [Header("用时的小数部分")]
    public float timer = 0;
    [Header("用时的整秒数")]
    public int num0 = 0;
    [Header("用时（秒）")]
    public float _fNum = 0;
    [Header("电池能量条")]
    public Image dianchiSlider;
    [Header("电池数量显示")]
    public Text dianchiNumT;
    [Header("飞碟剩余时间")]
    public Text daojishiText;
    [Header("躲过障碍物的赞叹语")]
    public Image praise;
    [Header("试用皮肤的提示语")]
    public Text skinWordsT;

    [Header("教学：左滑")]
    public GameObject LeftTeach;
    [Header("教学：右滑")]
    public GameObject RightTeach;
    [Header("教学：加速")]
    public GameObject PushTeach;
    [Header("教学：长按加速进球")]
    public GameObject TrrigerTeach;
    [Header("教学：加速带")]
    public GameObject JiasudaiTeach;
    [Header("教学关通过")]
    public GameObject passTeachUI;
    [Header("是否在教学关中死亡")]
    public bool isDeathInteach = false;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 复活时倒计时先打开再显示这个界面，这时不是新的一局
    /// </summary>
    void OnEnable()
    {
        if (!Player._instance.daojishi.activeSelf)
        {
            StartRun();
        }
    }

    void Update()
    {
        // 球在跑的时候计时，死亡、复活倒计时和到达终点时停止
        if (UIControl._instance.isGame && !Player._instance.des)
        {
            // Whole seconds go into num0 and the remainder stays in timer. For example, a timer of
            // 0.98 plus a frame of 0.05 becomes 0.03, and num0 goes up by one.
            timer += Time.deltaTime;
            if (timer >= 1)
            {
                timer -= 1;
                num0++;
            }
            _fNum = num0 + timer;
            // Shows minutes and seconds from the whole seconds, so num0 = 75 gives "01:15".
            gameTime.text = (num0 / 60).ToString("00") + ":" + (num0 % 60).ToString("00");
        }

        // 第0关的教学提示暂停了游戏，玩家做出提示的操作后关掉提示继续
        PlayerTrigger player = Player._instance.player;
        // Clearing the flag first makes each block run only once per prompt; the prompt is then
        // hidden and normal speed restored.
        if (player.isLeftTeach && player.slideLeft)
        {
            player.isLeftTeach = false;
            LeftTeach.SetActive(false);
            Time.timeScale = 1;
        }
        if (player.isRightTeach && player.slideRight)
        {
            player.isRightTeach = false;
            RightTeach.SetActive(false);
            Time.timeScale = 1;
        }
        if (player.isPushTeach && Player._instance.isClickOnce)
        {
            player.isPushTeach = false;
            PushTeach.SetActive(false);
            Time.timeScale = 1;
        }
        if (player.isTrrigerTeach && Player._instance.isClickOnce)
        {
            player.isTrrigerTeach = false;
            TrrigerTeach.SetActive(false);
            Time.timeScale = 1;
        }
        // 加速带教学只要触摸屏幕就完成
        if (player.isJiasudaiTeach && player.isFnishJiasudai)
        {
            player.isJiasudaiTeach = false;
            JiasudaiTeach.SetActive(false);
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// 显示收集的电池数，15个电池放出飞碟
    /// </summary>
    public void CheckDianchiNum()
    {
        int dianchiNum = Player._instance.player.dianchiNum;
        // For example, 6 batteries fill 0.4 of the bar and show "6/15".
        dianchiSlider.fillAmount = dianchiNum / 15f;
        dianchiNumT.text = dianchiNum + "/15";
    }

    /// <summary>
    /// 暂停、暂停界面的继续和返回
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "PauseBtn":
                // Setting des also stops the timer in Update, and a speed of 0 freezes the timer
                // animation.
                Player._instance.isPlay = false;
                Player._instance.des = true;
                timeGo.speed = 0;
                PauseBtn.SetActive(false);
                pauseUI.SetActive(true);
                break;
            case "ContinueBtn":
                // DaojishiControl 的暂停后继续：倒计时结束后球和计时继续，暂停按钮重新显示
                pauseUI.SetActive(false);
                Player._instance.daojishi.SetActive(true);
                break;
            case "ReturnBtn":
                // 和结算界面的返回按钮一样离开关卡；下一局开局时 isPlay 不会再被置回，球要能操作
                pauseUI.SetActive(false);
                Player._instance.isPlay = true;
                // Passes the same button on, so ResultDlg sees the name "ReturnBtn".
                UIControl._instance.dlgList[(int)DlgId.resultDlg].GetComponent<ResultDlg>().onBtnLisenter(btn);
                break;
        }
    }

    /// <summary>
    /// 教学关中死亡不复活：和选关进入一样重新铺第0关的赛道，从头开始教学
    /// </summary>
    public void AgainTeach()
    {
        // GoInCheckpoint rebuilds the road and zeroes the timer. StartRun then resets the rest of
        // the screen and starts the countdown.
        ChoosePointDlg._intance.GoInCheckpoint();
        StartRun();
    }

    /// <summary>
    /// 新的一局：界面回到开局的样子，开始倒计时。教学关中死亡后重来时不再显示开局提示
    /// </summary>
    void StartRun()
    {
        // The flag is read once and cleared, so only the first start after a death in the teaching
        // level hides the tips.
        Tips.SetActive(!isDeathInteach);
        isDeathInteach = false;
        PauseBtn.SetActive(false);
        pauseUI.SetActive(false);
        timeGo.speed = 0;
        daojishiText.gameObject.SetActive(false);
        praise.gameObject.SetActive(false);
        LeftTeach.SetActive(false);
        RightTeach.SetActive(false);
        PushTeach.SetActive(false);
        TrrigerTeach.SetActive(false);
        JiasudaiTeach.SetActive(false);
        passTeachUI.SetActive(false);
        // The battery count is zeroed before CheckDianchiNum so the bar shows 0/15.
        Player._instance.player.dianchiNum = 0;
        CheckDianchiNum();

        UIControl._instance.isStart = true;
        // Activating the countdown last also makes any later OnEnable skip StartRun while the
        // countdown is active.
        Player._instance.daojishi.SetActive(true);
    }
}
