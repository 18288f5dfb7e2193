/*
 * Runs the revive prompt. OnEnable resets hearts, the best-time label, the share of the course
 * done and a frame countdown. Update drains a ring while timeScale is 1 and ends the run into
 * ResultDlg2 when time runs out. Buttons revive the player at nearPos, rebuild the checkpoint
 * course, or skip to results.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ReliveDlg : MonoBehaviour
{

    [Header("复活界面复活爱心数量显示")]
    public Text xinNumT;

    [Header("倒数圆环")]
    public Image slider;

    [Header("延迟5秒显示跳过按钮")]
    public Button SkipBtn;

    [Header("复活按钮")]
    public GameObject reliveBtn;
    [Header("重来按钮")]
    public GameObject againBtn;

    [Header("当前使用时间")]
    public Text currentUseTimes;
    [Header("最佳纪录")]
    public Text currentPointTimes;
    [Header("显示与终点的距离百分比")]
    public Text disToEnd;


    [Header("复活倒计时显示")]
    public Text timeText;
    [Header("倒计时缩放动画")]
    public Animation daojishiAnima;

    public GameObject Coin;

    /// <summary>
    /// Frames left on the ring; 540 equals the 9 steps of 60 frames time2 goes through, so the ring
    /// empties when Close runs.
    /// </summary>
    private int s_num = 540;

    private int _reliveTime = 5;

    private float distance = 0;

    private bool startCountDown = true;

    /// <summary>
    /// time1 counts frames within a 60-frame step, time2 the steps left, and time3 the frames since
    /// enable for SkipBtn.
    /// </summary>
    int time1 = 0;
    int time2 = 8;

    int time3 = 0;
    int num = 0;

    void OnEnable()
    {
        SDKTool._instan.UMStatistics(152, "球球向前冲复活界面展示次数");
        UserData._instance.isClickRelive = false;
        xinNumT.text = UserData._instance._xinNum.ToString();

        slider.fillAmount = 1f;
        s_num = 540;
        currentUseTimes.gameObject.SetActive(false);
        SkipBtn.gameObject.SetActive(false);
        Coin.SetActive(false);


        // The saved point ID picks the time limit and the best-time key point_<ID>, whose value
        // defaults to 10000 when nothing is saved. ID 0 offers only a restart; any other ID offers
        // a revive.
        int currentID = GameData._instance.GetInt("currentPointID", 0);

        float standardTime = UserData._instance.TimeLimits[currentID];

        currentUseTimes.text = (standardTime - Player._instance.myUseTimes).ToString() + "秒";


        if (currentID == 0)
        {
            againBtn.SetActive(true);
            reliveBtn.SetActive(false);
        }
        else
        {
            againBtn.SetActive(false);
            reliveBtn.SetActive(true);
        }

        string tTimes = "point_" + currentID;
        float standardTime1 = GameData._instance.GetFloat(tTimes, 10000);
        currentPointTimes.text = standardTime1 + "`S";

        // 显示与终点的距离百分比
        distance = RoadControl._instance.roadEndPosfList[RoadControl._instance.roadEndPosfList.Count - 1].transform.position.z;

        // Divides local z by the last road end's world z and truncates; z 45 of 150 shows 30%.
        disToEnd.text = "本关已完成" + ((int)(Player._instance.transform.localPosition.z / distance * 100)).ToString() + "%";

        _reliveTime = 5;
        timeText.text = _reliveTime.ToString();


        time1 = 0;
        time2 = 8;
        time3 = 0;
        startCountDown = true;
    }

    void Update()
    {

        // Frames count only at timeScale exactly 1, so a paused game stops the countdown.
        if (Time.timeScale == 1)
        {
            if (startCountDown)
            {
                time3++;
                // SkipBtn becomes active at frame 120, about 2 s at 60 fps.
                if (time3 % 120 == 0)
                {
                    SkipBtn.gameObject.SetActive(true);
                }
                time1++;
                s_num--;
                slider.fillAmount = (float)s_num / 540;
                if (time1 % 60 == 0)
                {
                    time2--;
                    time1 = 0;
                    // After each 60-frame step, time2 values 7 to 0 play a tick, eight in all; the
                    // ninth step takes it below 0 and calls Close.
                    if (time2 >= 0)
                    {
                        AudioManager._instance.PlayAudioEffect("CountDown2", false);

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
    /// Ends the run without a revive: clears isGame, sets des on every AI player, shows the
    /// rotate-control ball, runs CheckPass, opens ResultDlg2 and then calls Refresh. SkipBtn
    /// repeats this order.
    /// </summary>
    void Close(){
        UIControl._instance.isGame = false;
        for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
        {
            UIControl._instance.AIPlayers[i].des = true;
        }
        Player._instance.player._rotateControlBall.gameObject.SetActive(true);

        Player._instance.player.CheckPass();


        UIControl._instance.ShowDlg(DlgId.ResultDlg2);

        Player._instance.player.Refresh();
    }

    IEnumerator ShowSkipBtn()
    {
        yield return new WaitForSeconds(3f);

        SkipBtn.gameObject.SetActive(true);
    }

   

    IEnumerator LoadReliveTime()
    {
        while (_reliveTime > 0)
        {
            yield return new WaitForSeconds(1f);
            daojishiAnima.Play("CountDown2");
            AudioManager._instance.PlayAudioEffect("relive", false);
            _reliveTime--;
            timeText.text = _reliveTime.ToString();
        }

        //复活时间到了，强制结算
        UIControl._instance.isGame = false;
        for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
        {
            UIControl._instance.AIPlayers[i].des = true;
        }
        Player._instance.player.CheckPass();
        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
        Player._instance.player.Refresh();
    }

    void OnDisable()
    {
        Coin.SetActive(true);
       
        _reliveTime = 10;
        StopAllCoroutines();
    }

    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);

        switch (btn.name)
        {
            case "AgainBtn":

                // Restart forces Checkpoint mode, destroys and recreates the road, opens the run
                // dialog and zeroes its timer fields and clock.
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.ResetToggles();
                UIControl._instance.gameMode = GameMode.Checkpoint;
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);


                CheckpointRunDlg._instance.timer = 0;
                CheckpointRunDlg._instance.num0 = 0;
                CheckpointRunDlg._instance._fNum = 0f;

                CheckpointRunDlg._instance.gameTime.text = "00:00";
                UIControl._instance.HideAIPlayer();
                break;
            case "ReliveBtn":
                SDKTool._instan.UMStatistics(153, "球球向前冲复活界面复活次数");
                // timeScale stays 0 until Relive sets it back to 1.
                Time.timeScale = 0;
                SDKTool._instan.UMStatistics(8, "球球向前冲复活");
                SDKTool._instan.TrackStatistics("event_3");
                AudioManager._instance.PlayAudioEffect("Btn", false);
                //点击复活按钮
                if (UserData._instance._xinNum > 0)
                {
                    UserData._instance._xinNum -= 1;
                    Debug.LogError("爱心足够。。。");
                }
                else
                {
                    Debug.LogError("爱心不够，结算观看视频...");
                    UserData._instance.isClickRelive = true;

                    UserData._instance._xinNum = 1;
                }
                xinNumT.text = UserData._instance._xinNum.ToString();
                AppData.Instance._xinNum = UserData._instance._xinNum;

                Relive();

                break;
            case "SkipBtn":

                UIControl._instance.isGame = false;
                for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
                {
                    UIControl._instance.AIPlayers[i].des = true;
                }
                Player._instance.player._rotateControlBall.gameObject.SetActive(true);

                Player._instance.player.CheckPass();


                UIControl._instance.ShowDlg(DlgId.ResultDlg2);
                Player._instance.player.Refresh();
                break;
        }
    }

    /// <summary>
    /// The root takes nearPos's z and y plus 0.85 with x 0, the slide control takes its x, and the
    /// inner player returns to its parent's origin. Then the timer resets, daojishi shows, the run
    /// dialog for the mode opens, and timeScale returns to 1.
    /// </summary>
    void Relive()
    {
        Vector3 dis = Player._instance.transform.position;
        Vector3 pos = Player._instance.nearPos;
        Player._instance.transform.localPosition = new Vector3(0, pos.y + 0.85f, pos.z);

        Player._instance.player._slideControlObj.localPosition = new Vector3(pos.x, 0, 0);
        Player._instance.player.transform.localPosition = Vector3.zero;

        Player._instance.player._rotateControlBall.gameObject.SetActive(true);
        Player._instance._timer = 0;
        Player._instance.daojishi.SetActive(true);

        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            UIControl._instance.ShowDlg(DlgId.runDlg);
        }
        else
        {
            UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
        }

        Time.timeScale = 1;

    }
}
