/*
 * Runs the in-place revive dialog. On enable it fills the heart and coin counts, records a show
 * event for the current game mode, prints the remaining progress for modes that track it, and
 * starts a frame-counted countdown. Update drains the ring and ticks the number down; when it runs
 * out, Close hides the dialog and opens the result dialog. The revive button spends a heart, or
 * marks a heartless revive and sets hearts to 1, and then mVideoAdBack restores the ball or the
 * jump ball and resumes play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InSituReviveDlg : MonoBehaviour
{
    public PlayerCollision playerCollision;

    [Header("复活界面复活爱心数量显示")]
    public Text xinNumT;
    [Header("复活界面当前获得金币数量显示")]
    public Text coinNumT;


    [Header("倒数圆环")]
    public Image slider;

    [Header("复活显示与终点距离")]
    public Text toEnd;
    public Text numText;
    public Animation CountDownAnim;

    [Header("跳过按钮")]
    public GameObject CloseBtn;

    /// <summary>
    /// Frames left on the ring. 540 equals the full countdown: the number drops every 60 frames
    /// from 8 and closes on the ninth drop, and 9 × 60 = 540, so the ring is empty as Close runs.
    /// </summary>
    private int s_num = 540;

    private void OnEnable()
    {
        coinNumT.text = UserData._instance.SetNumGUI(UserData._instance.getCoinNumOnce);
        xinNumT.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
        UserData._instance.isClickRelive = false;

        // Normal time scale is forced here because Update counts only while timeScale is exactly
        // 1.
        Time.timeScale = 1;
        s_num = 540;
        slider.fillAmount = 1;
        switch (UIControl._instance.gameMode)
        {
            case GameMode.EndlessGame:
                {
                    SDKTool._instan.UMStatistics((int)UMEvent.UnlimitedShowRelivePage, "疯狂左右滑球复活界面展示次数");
                    break;
                }
            case GameMode.JumpGame:
                { 
                    SDKTool._instan.UMStatistics((int)UMEvent.HighAltitudeShowRelivePage, "高空弹球复活界面展示次数");
                    {
                        // The float division gives a fraction instead of integer zero. For
                        // example, 3 of 10 jumps gives num 30, and the text shows 70.
                        num = (int)(((float)RunIngDlg2._instance.RunIngCheckpointInfo.jumpNum / (float)RunIngDlg2._instance.RunIngCheckpointInfo.jumpAllNum) * 100.0f);
                        toEnd.text = "还差" + (100 - num) + "%到达终点";
                    }
                    break;
                }
            case GameMode.SameBallGame:
                {
                    SDKTool._instan.UMStatistics((int)UMEvent.BowlingShowRelivePage, "撞击保龄球复活界面展示次数");
                    {
                        // Same percentage, using the collected count against the Num of the config
                        // row indexed by the current checkpoint id.
                        num = (int)(((float)RunIngDlg2._instance.collectHaveNum / (float)ConfigList._instance.CollectRoadNameConfig._collectRoadNameInfo[UserData._instance.sameBallCheckPointId].Num) * 100.0f);
                        toEnd.text = "还差" + (100 - num) + "%到达终点";
                    }
                    break;
                }
            case GameMode.WordGame:
                {
                    SDKTool._instan.UMStatistics((int)UMEvent.Wordshowrelivepagenumber, "滑球记单词复活界面展示次数");
                    {
                        // In this mode num is allWord length over the words count, and it is shown
                        // as is rather than subtracted from 100.
                        num = (int)(((float)RunIngDlg2._instance.allWord.Length / (float)RunIngDlg2._instance.words.Count) * 100.0f);
                        Debug.LogError(num);
                        toEnd.text = "还差" + (num) + "%到达终点";
                    }
                    break;
                }
        }


        CloseBtn.SetActive(false);
        // time1 counts frames within one step, time2 is the number on screen, and time3 counts
        // frames toward the skip button; all three restart on every enable.
        time1 = 0;
        time2 = 8;
        time3 = 0;
        numText.text = time2.ToString();
        startCountDown = true;
        CountDownAnim.Play("CountDown2");
    }


    bool startCountDown = true;
    int time1 = 0;
    int time2 = 8;

    int time3 = 0;
    int num = 0;

    IEnumerator LoadCloseBtn()
    {
        yield return new WaitForSeconds(3f);
        CloseBtn.SetActive(true);
    }

    private void Update()
    {
        // Counting is per frame and happens only at time scale exactly 1, so at 60 fps each number
        // lasts one second, and any other scale halts the countdown.
        if (Time.timeScale == 1)
        {
            if (startCountDown == true)
            {

                time3++;
                // time3 is not reset here, so the skip button is activated again on every 120th
                // frame, the first time at frame 120.
                if (time3 % 120 == 0)
                {
                    CloseBtn.SetActive(true);
                }

                time1++;

                s_num -= 1;
                slider.fillAmount = (float)s_num / 540.0f;

                // Every 60th frame the number drops. While it is still 0 or more, the animation
                // and tick sound replay; at -1 it is clamped to 0 and the dialog closes.
                if (time1 % 60 == 0)
                {
                    time2 -= 1;
                    time1 = 0;
                    if (time2 >= 0)
                    {
                        CountDownAnim.Play("CountDown2");
                        numText.text = time2.ToString();
                        AudioManager._instance.PlayAudioEffect("daojishi", false);
                    }

                    if (time2 < 0)
                    {
                        time1 = 0;
                        time2 = 0;
                        Close();
                    }
                }
            }
        }

    }

    /// <summary>
    /// Branches on the clicked button's GameObject name, so renaming either button in the scene
    /// stops its branch from running.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        switch (btn.name)
        {
            case "AdRebornBtn":
                {
                    switch (UIControl._instance.gameMode)
                    {
                        case GameMode.EndlessGame:
                            {
                                SDKTool._instan.UMStatistics((int)UMEvent.Unlimitedrevive, "疯狂左右滑球复活");
                                SDKTool._instan.UMStatistics((int)UMEvent.Unlimitedrevivedisplay, "疯狂左右滑球复活界面复活次数");
                                RunIngDlg2._instance.R_propNum.text = AppData.Instance.R_propNum.ToString();
                                break;
                            }
                        case GameMode.JumpGame:
                            {
                                SDKTool._instan.UMStatistics((int)UMEvent.Highaltituderevive, "高空弹球复活");
                                SDKTool._instan.UMStatistics((int)UMEvent.Highaltituderevivedisplay, "高空弹球复活界面复活次数");
                                break;
                            }
                        case GameMode.SameBallGame:
                            {
                                SDKTool._instan.UMStatistics((int)UMEvent.Bowlingrevive, "撞击保龄球复活");
                                SDKTool._instan.UMStatistics((int)UMEvent.Bowlingreviveshow, "撞击保龄球复活界面复活次数");
                                break;
                            }
                        case GameMode.WordGame:
                            {
                                SDKTool._instan.UMStatistics((int)UMEvent.WordRevive, "滑球记单词复活");
                                SDKTool._instan.UMStatistics((int)UMEvent.WordReviveShowNumber, "滑球记单词复活界面复活次数");
                                break;
                            }
                    }


                    // Time is held at 0 during the heart bookkeeping, and mVideoAdBack sets it
                    // back to 1 before this handler returns.
                    Time.timeScale = 0;

                    // With hearts, one is spent. Without any, the revive still goes ahead: it sets
                    // isClickRelive, shows the no-heart tip and sets the count to 1.
                    if (UserData._instance._xinNum > 0)
                    {
                        UserData._instance._xinNum -= 1;
                        Debug.LogError("爱心足够。。。");
                    }
                    else
                    {
                        // 不够就观看下一次广告
                        SDKTool._instan.UMStatistics((int)UMEvent.AllmodetodoNoheartReviveTimes, "所有玩法游戏中无爱心复活次数");
                        Debug.LogError("爱心不够，结算观看视频...");

                        UserData._instance.isClickRelive = true;
                        RunIngDlg2._instance.noXinReliveTip.SetActive(true);
                        UserData._instance._xinNum = 1;
                    }

                    xinNumT.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
                    AppData.Instance._xinNum = UserData._instance._xinNum;
                    mVideoAdBack();

                    // Runs after mVideoAdBack, which has already hidden this dialog.
                    RunIngDlg2._instance.PauseBtn.SetActive(true);



                    break;
                }
            case "CloseBtn":
                {
                    Close();

                    break;
                }
        }
    }

    /// <summary>
    /// Restores play. It sets the playing and in-place revive flags, re-activates the ball in the
    /// three sliding modes or resets the jump ball, and lowers ReviveTime but not below zero. It
    /// then hides this dialog and the collision object, restarts the music, shows the countdown
    /// object and restores time scale.
    /// </summary>
    void mVideoAdBack()
    {
        UserData._instance.isPlaying = true;
        UserData._instance.inSituRevive = true;
        if (UIControl._instance.gameMode == GameMode.EndlessGame || UIControl._instance.gameMode == GameMode.WordGame || UIControl._instance.gameMode == GameMode.SameBallGame)
        {
            PlayerControl._instance.Ball.SetActive(true);
        }
        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
            JumpBallInfo._instance.Revive();
        }

        if (UserData._instance.ReviveTime > 0)
        {
            UserData._instance.ReviveTime -= 1;
        }
        this.gameObject.SetActive(false);

        playerCollision.Hide();
        AudioManager._instance.PlayBg();

        RunIngDlg2._instance.daojishi.gameObject.SetActive(true);


        Time.timeScale = 1;
    }

    /// <summary>
    /// Shared by the skip button and the expired countdown. Time is restored before the result
    /// dialog opens.
    /// </summary>
    void Close()
    {
        Time.timeScale = 1;
        this.gameObject.SetActive(false);

        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
    }
}
