/*
 * Drives the HUD for the non-versus modes and resets it on every enable. Task panels and progress
 * texts are toggled from UIControl.gameMode, the ultimate count is read from AppData, and jump,
 * ball and word progress is cleared. Update prints progress and, in same-ball mode, calls Pass
 * once the target is reached. AddWords advances the word letter by letter. Pass starts the
 * slowdown through PlayerControl.checkpoinDelSpeed and may unlock and save the next level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 无尽、跳跃、单词和收集相同球模式的游戏界面。打开时回到开局前的样子，等玩家按开始（OnButtonPressed）；
/// 跑的时候显示这一关的进度，单词拼完或者收集够球就过关。
/// </summary>
public class RunIngDlg2 : MonoBehaviour
{
    public static RunIngDlg2 _instance;

    [Header("开始按钮")]
    public Animation XinBtn;
    [Header("返回主界面按钮")]
    public Button BackMainBtn;
    [Header("暂停按钮")]
    public GameObject PauseBtn;
    [Header("暂停界面：继续和返回按钮")]
    public GameObject pauseUI;
    [Header("开局的任务提示")]
    public Animation Passtips;
    [Header("无尽模式的任务")]
    public GameObject renwu_endless;
    [Header("单词模式的任务")]
    public GameObject renwu_word;
    [Header("收集相同球模式的任务")]
    public GameObject renwu_ball;
    [Header("关卡进度")]
    public RunIngCheckpointInfo RunIngCheckpointInfo;

    [Header("大招数量显示")]
    public Text R_propNum;
    [Header("大招数量是否为0")]
    public bool isGetR = false;
    [Header("触发大招的动画")]
    public Animation R_propAnima;
    [Header("大招时的蒙版")]
    public Image Mengban;
    [Header("大招教学")]
    public List<GameObject> R_teachObjs;

    [Header("复活倒计时")]
    public Text daojishi;
    [Header("没有爱心复活的提示")]
    public GameObject noXinReliveTip;
    [Header("是否返回主界面")]
    public bool isReturn = false;

    [Header("收集到的相同球的数量")]
    public int collectHaveNum = 0;
    [Header("这一关的单词，一个字母一项")]
    public List<string> words = new List<string>();
    [Header("已经拼出的字母")]
    public string allWord = "";

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 每一局开始前：显示开始按钮、返回按钮和这个模式的任务，隐藏游戏中才有的东西，清空这一关的进度
    /// </summary>
    void OnEnable()
    {
        XinBtn.gameObject.SetActive(true);
        BackMainBtn.gameObject.SetActive(true);
        PauseBtn.SetActive(false);
        renwu_endless.SetActive(UIControl._instance.gameMode == GameMode.EndlessGame);
        renwu_word.SetActive(UIControl._instance.gameMode == GameMode.WordGame);
        renwu_ball.SetActive(UIControl._instance.gameMode == GameMode.SameBallGame);
        RunIngCheckpointInfo.teachInfo.SetActive(true);
        RunIngCheckpointInfo.successObj.SetActive(false);
        RunIngCheckpointInfo.jumpNumT.gameObject.SetActive(UIControl._instance.gameMode == GameMode.JumpGame);
        RunIngCheckpointInfo.collectHaveNum.gameObject.SetActive(UIControl._instance.gameMode == GameMode.SameBallGame);

        R_propNum.text = AppData.Instance.R_propNum.ToString();
        // isGetR is true when no ultimates are left: a count of 0 makes the button do nothing
        // unless teaching is on.
        isGetR = AppData.Instance.R_propNum <= 0;
        R_propAnima.gameObject.SetActive(false);
        // The mask's alpha is zeroed as well as hidden, so it starts transparent when next shown.
        Mengban.color = new Color(0, 0, 0, 0);
        Mengban.gameObject.SetActive(false);
        foreach (GameObject go in R_teachObjs)
        {
            go.SetActive(false);
        }
        daojishi.gameObject.SetActive(false);
        noXinReliveTip.SetActive(false);
        pauseUI.SetActive(false);
        isReturn = false;

        // 跳跃模式：这一关的跳板数在 ChoosePointDlg.GoInJumppoint 里取自 JumpConfig
        RunIngCheckpointInfo.jumpNum = 0;
        RunIngCheckpointInfo.jumpAllNum = UserData._instance.jumpNum;
        collectHaveNum = 0;
        allWord = "";
        // A fresh list each time. The level's word is split into one-letter strings, so a
        // three-letter word gives three entries that AddWords must match in order.
        words = new List<string>();
        if (UIControl._instance.gameMode == GameMode.WordGame)
        {
            // The word is looked up by wordGameCheckPointId.
            string word = ConfigList._instance.LettersRoadNameConfig.GetInfo(UserData._instance.wordGameCheckPointId).Word;
            foreach (char letter in word)
            {
                words.Add(letter.ToString());
            }
        }
    }

    void Update()
    {
        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
            RunIngCheckpointInfo.jumpNumT.text = RunIngCheckpointInfo.jumpNum + "/" + RunIngCheckpointInfo.jumpAllNum;
        }
        if (UIControl._instance.gameMode == GameMode.SameBallGame)
        {
            // The target count is read from config every frame for the current same-ball level.
            int num = ConfigList._instance.CollectRoadNameConfig.GetInfo(UserData._instance.sameBallCheckPointId).Num;
            RunIngCheckpointInfo.collectHaveNum.text = collectHaveNum + "/" + num;
            // 收集够了就过关，球减速停下时 isPass 才置为 true，所以减速中也不再重复过关
            if (collectHaveNum >= num && !UserData._instance.isPass && !PlayerControl._instance.checkpoinDelSpeed)
            {
                Pass();
            }
        }
    }

    /// <summary>
    /// 游戏界面的按钮：大招、开局前返回、暂停，暂停界面的继续和返回
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        // The click sound plays for every button, even when the ultimate press does nothing.
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "R_propBtn":
                // 大招教学暂停了游戏：按下大招按钮继续，放一次大招，以后不再教学
                if (UserData._instance.isR_teach)
                {
                    // The teaching branch does not decrement R_propNum, so the taught use costs
                    // nothing.
                    Time.timeScale = 1;
                    foreach (GameObject go in R_teachObjs)
                    {
                        go.SetActive(false);
                    }
                    UserData._instance.isR_teach = false;
                    AppData.Instance._RteachTimes++;
                }
                else if (!isGetR)
                {
                    // Consumes one ultimate: going from 1 to 0 sets isGetR, so later presses reach
                    // the break.
                    AppData.Instance.R_propNum--;
                    R_propNum.text = AppData.Instance.R_propNum.ToString();
                    isGetR = AppData.Instance.R_propNum <= 0;
                }
                else
                {
                    // With no ultimates and no teaching active, UseR is skipped.
                    break;
                }
                // Reached from both the teaching branch and the normal branch.
                PlayerControl._instance.Ball.GetComponent<PlayerCollision>().UseR();
                break;
            case "BackMainBtn":
                PlayerControl._instance.ReturnMenu();
                break;
            case "PauseBtn":
                // PlayerControl 只在 timeScale 为1时移动
                Time.timeScale = 0;
                PauseBtn.SetActive(false);
                pauseUI.SetActive(true);
                break;
            case "ContinueBtn":
                // 和复活一样走倒计时，最后的 DojishiEvent.Go 把 timeScale 恢复为1
                pauseUI.SetActive(false);
                daojishi.gameObject.SetActive(true);
                // The pause button comes back at once, even while the countdown is still showing.
                PauseBtn.SetActive(true);
                break;
            case "ReturnBtn":
                // 主动离开：PlayerControl.Death 不弹复活，直接回菜单并清掉路段
                pauseUI.SetActive(false);
                Time.timeScale = 1;
                isReturn = true;
                PlayerControl._instance.Death();
                break;
        }
    }

    /// <summary>
    /// 收集到一个字母：是单词的下一个字母时拼上，拼完整个单词就过关
    /// </summary>
    public void AddWords(string letter)
    {
        // Only the exact next letter counts, and wrong or extra letters are ignored. For the word
        // C,A,T with allWord "C", an A extends it to "CA" and a T is ignored. The length guard
        // also stops indexing past the end once the word is complete.
        if (allWord.Length >= words.Count || words[allWord.Length] != letter)
        {
            return;
        }
        allWord += letter;
        // Equality fires Pass once; any later letter hits the length guard.
        if (allWord.Length == words.Count)
        {
            Pass();
        }
    }

    /// <summary>
    /// 过关：球减速停下后显示过关提示再打开结算（PlayerControl.onCheckpoinDelSpeed）；
    /// 通过的是解锁的最大关卡并且还有下一关时，解锁下一关
    /// </summary>
    void Pass()
    {
        // Set first, so Update's same-ball check stops calling Pass while the ball slows down.
        PlayerControl._instance.checkpoinDelSpeed = true;
        if (UIControl._instance.gameMode == GameMode.SameBallGame)
        {
            // Unlocks only when playing the highest unlocked level and a higher index exists: with
            // 10 configured levels, a max of 9 stays 9 because 9 < 9 is false.
            if (UserData._instance.sameBallCheckPointId == UserData._instance.sameBallMaxID &&
                UserData._instance.sameBallMaxID < ConfigList._instance.CollectRoadNameConfig._collectRoadNameInfo.Count - 1)
            {
                UserData._instance.sameBallMaxID++;
                GameData._instance.SetInt("SameBallMaxID", UserData._instance.sameBallMaxID);
                // isJiesuo is set only when an unlock actually happened.
                UserData._instance.isJiesuo = true;
            }
        }
        else if (UIControl._instance.gameMode == GameMode.WordGame)
        {
            // Word levels follow the same rule and save under WordGameMaxID. Jump and endless
            // modes reach neither branch.
            if (UserData._instance.wordGameCheckPointId == UserData._instance.wordGameMaxID &&
                UserData._instance.wordGameMaxID < ConfigList._instance.LettersRoadNameConfig._LettersRoadNameInfo.Count - 1)
            {
                UserData._instance.wordGameMaxID++;
                GameData._instance.SetInt("WordGameMaxID", UserData._instance.wordGameMaxID);
                UserData._instance.isJiesuo = true;
            }
        }
    }
}
