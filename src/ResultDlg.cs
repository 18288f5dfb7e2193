/*
 * Drives the end-of-run result screen: when enabled it resets every panel, picks the pass or fail
 * buttons, applies the chosen ball skin and decides whether the level just played is the tutorial
 * (id 0) or a normal level. It then pays out coins normally, tripled after a video ad (or directly
 * when ads are removed), or multiplied by a rolled `beishu` whose reel `Update` animates frame by
 * frame. Button clicks arrive through `onBtnLisenter`, which rebuilds the road and switches to the
 * main, ready or run dialog. For normal levels a coroutine requests the top three of that level's
 * leaderboard, and `GetrankInfo` fills the podium and the player's own row from the JSON reply.
 * `currentPointID` is computed in `OnEnable` and read by nearly every later step, so it must be
 * set before any of them run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Scene singleton reached through `_instance`; most of its public fields are Inspector-wired UI
/// references that the methods below toggle or fill.
/// </summary>
public class ResultDlg : MonoBehaviour
{

    /// <summary>
    /// Origin point passed to `CollectCoin` for every coin fly-out animation on this screen.
    /// </summary>
    [Header("金币收集位置")]
    public Transform startCoinPos;
    /// <summary>
    /// Reward offered by the GetRandomBtn branch: equals the run's coins until a roll succeeds,
    /// then coins times `beishu`.
    /// </summary>
    [Header("拉霸翻倍奖励时的金币奖励数量")]
    public double BeishuCoinNum = 0;

    [Header("非教学结算第二阶段界面")]
    public GameObject _resultUI2;
    [Header("点击领取按钮后隐藏金币闪光，播放特效")]
    public GameObject coin_lighting;
    public GameObject openEffect;
    [Header("过关显示的按钮组")]
    public List<GameObject> passButtons;
    [Header("未过关显示的按钮组")]
    public List<GameObject> noPassButtons;
    [Header("延迟5秒显示领取按钮")]
    public Button GetBtn;
    [Header("显示金币")]
    public GameObject Coin;
    [Header("玩家本局金币获得数量显示")]
    public Text GetCoinNumT;
    [Header("第一次翻倍按钮显示与后续显示切换")]
    public Text RandomBtnText;
    [Header("拉霸界面动画")]
    public Animator LabaAnima;

    [Header("拉霸界面金币显示")]
    public Text CoinNumT;
    [Header("拉霸翻倍奖励UI")]
    public GameObject LabaUI;
    [Header("视频随机按钮")]
    public Button RandomBtn;
    [Header("进入拉霸奖励界面未看视频前隐藏领取按钮")]
    public Button GetRandomBtn;
    [Header("结算时观看视频获得的奖励倍数")]
    public int beishu = 0;
    [Header("是否开始摇杆")]
    public bool isPut = false;
    [Header("滚动的父节点")]
    public Transform _put;
    [Header("滚动的时间")]
    public int time11 = 90;
    [Header("滚动计时器")]
    public int putTimer = 0;

    public static ResultDlg _instance;

    [Header("教学关卡结算时不显示的对象")]
    public List<GameObject> toHideInteach;
    [Header("教学关卡结算时要显示的对象")]
    public List<GameObject> toShowInteach;
    [Header("教学关卡结算旋转的球")]
    public Transform ball;
    

    [Header("当没有记录时不显示最佳纪录")]
    public GameObject bestRecord;
    [Header("当前关卡")]
    public Text currentPointText;
    [Header("当前时间")]
    public Text currentUseTimes;
    [Header("最佳纪录")]
    public Text currentPointTimes;
    [Header("是否突破记录")]
    public GameObject breakRecord;

    [Header("排行榜第一的数据信息")]
    public Image FirstT;
    public Text FirstName;
    public Text FirstScore;
    [Header("排行榜第二的数据信息")]
    public Image SecondT;
    public Text SecondName;
    public Text SecondScore;
    [Header("排行榜第三的数据信息")]
    public Image ThirdT;
    public Text ThirdName;
    public Text ThirdScore;
    [Header("玩家的排行数据信息")]
    public Text MyRank;
    public Image MyT;
    public Text MyName;
    public Text MyScore;




    /// <summary>
    /// Assigning the singleton in `Awake` makes it available before any `OnEnable` or `Start` on
    /// other objects reads `_instance`.
    /// </summary>
    private void Awake() {
        _instance = this;
    }

    void Start() {

    }

    /// <summary>
    /// Keeps the claim button hidden for two seconds after the screen opens; `OnEnable` hides the
    /// button and starts this coroutine each time.
    /// </summary>
    IEnumerator ShowGetBtn() {
        yield return new WaitForSeconds(2);
        GetBtn.gameObject.SetActive(true); 
    }

    
    /// <summary>
    /// Runs each time the result panel is shown, so every piece of per-run state (reel, multiplier,
    /// buttons, texts, timers) is reset here rather than in `Start`.
    /// </summary>
    private void OnEnable() {
        // `isAD` is set before the interstitial call, so while it stays true this screen requests
        // at most one interstitial, and only once `t2` has reached 100.
        if (UIControl._instance.t2 >= 100 && !UIControl._instance.isAD) {
            UIControl._instance.isAD = true;
            SDKTool._instan.ShowAd(AdType.Interstitial.ToString(), "1", () => {
            });
        }

        // Restores the coin glow and hides the open effect, undoing what GetBtn and DoubleGetBtn
        // switched on during the previous result.
        coin_lighting.SetActive(true);
        openEffect.SetActive(false);

        AudioManager._instance.PlayBGAudio("Main");
        _resultUI2.SetActive(false);

        // The pass and fail button groups are always set opposite to each other, driven by whether
        // the next level was opened.
        if (Player._instance.player.isOpenNext) {
            foreach (var item in passButtons) {
                item.SetActive(true);
            }

            foreach (var item in noPassButtons) {
                item.SetActive(false);
            }
        } else {
            foreach (var item in passButtons) {
                item.SetActive(false);
            }

            foreach (var item in noPassButtons) {
                item.SetActive(true);
            }
        }

        // Commits the chosen ball as the one in use and applies its texture and burst particle
        // colour; both lookups index by the same id, so the texture and colour arrays must have at
        // least that many entries.
        UserData._instance.reallyBallID = UserData._instance.chooseBallID;
        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
        Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor =
            UserData._instance.ballBoomColors[UserData._instance.reallyBallID];

        // Hidden here and re-shown by `ShowGetBtn` after its delay.
        GetBtn.gameObject.SetActive(false);
        StartCoroutine(ShowGetBtn());

        //翻倍滚动初始化
        _put.localPosition = new Vector3(100, 0, 0);
        // Stops any reel roll left over from a previous result and re-enables both reel buttons so
        // a new roll can start.
        isPut = false;
        RandomBtn.enabled = true;
        GetRandomBtn.enabled = true;
        GetRandomBtn.gameObject.SetActive(true);

        LabaUI.SetActive(false);

        Coin.SetActive(true);
        GetCoinNumT.text = "本局金币获得：" + UserData._instance.SetNumGUI(Player._instance.GetCoinNum);
        RandomBtnText.text = "我要翻倍";
        CoinNumT.text = UserData._instance.SetNumGUI(Player._instance.GetCoinNum);
        // Starts the offered multiplier reward at the plain coin count, so GetRandomBtn pays this
        // amount if no roll has happened.
        BeishuCoinNum = Player._instance.GetCoinNum;
        
        beishu = 0;

        // Clears the run dialog's timer values so the next run does not inherit this run's
        // counters.
        CheckpointRunDlg._instance.timer = 0;
        CheckpointRunDlg._instance.num0 = 0;
        CheckpointRunDlg._instance._fNum = 0;

        ball.gameObject.SetActive(false);
        UIControl._instance.timerAnim.gameObject.SetActive(false);

        // Empties the leaderboard cache for this showing; `GetrankInfo` refills it when a reply
        // arrives.
        _rankList = new List<RankData>();
        if (Player._instance.player.isFnish && Player._instance.player.isOpenNext) {
            // After a finished run that opened the next level, the stored id is one ahead of the
            // level just played. Subtracting 1 keeps this screen, the leaderboard and the restart
            // on that level; the last level stays stored as it is.
            currentPointID = GameData._instance.GetInt("currentPointID", 0) - 1;
        } else {
            currentPointID = GameData._instance.GetInt("currentPointID", 0);
        }


        // Id 0 is treated as the tutorial level: it swaps the two object lists, leaves out the
        // leaderboard request in `Wait`, and changes how GetBtn and DoubleGetBtn pay out.
        if (currentPointID == 0) {
            foreach (var item in toHideInteach) {
                item.SetActive(false);
            }


            foreach (var item in toShowInteach) {
                item.SetActive(true);
            }
        }else {
            foreach (var item in toHideInteach) {
                item.SetActive(true);
            }


            foreach (var item in toShowInteach) {
                item.SetActive(false);
            }
        }

        // Marks the game as no longer running; the result screen owns the UI from here on.
        UIControl._instance.lastTime.SetActive(false);
        UIControl._instance.isGame = false;

        // Defers the tip and the leaderboard request by a short delay instead of running them
        // inside `OnEnable`.
        StartCoroutine(Wait());
    }

    /// <summary>
    /// Waits 0.1 s, shows a tip only when the stored play count `GameTimes` is exactly 2, then
    /// requests ranks 0 to 3 for the current level when it is not the tutorial.
    /// </summary>
    IEnumerator Wait() {
        yield return new WaitForSeconds(0.1f);
        if (GameData._instance.GetInt("GameTimes",0) == 2) {
            UIControl._instance.ShowTips(TipsId.SetTip);
        }

        if (currentPointID > 0)
        {
            GetloadRank(0, 3, currentPointID);
        }
        
    }

    /// <summary>
    /// Re-shows the rotating ball when the tutorial result closes, since `OnEnable` hid it.
    /// </summary>
    private void OnDisable() {
        if (currentPointID == 0) {
            ball.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The ball spins every frame at 300 degrees per second around the negative Y axis, whether or
    /// not it is visible.
    /// </summary>
    void Update() {
        ball.Rotate(new Vector3(0, -1, 0) * 300 * Time.deltaTime);
        //随机翻倍奖励滚动
        if (isPut) {
            // Wraps the reel: once it has moved down to -1050 it jumps back to its start at y = 0
            // so scrolling can continue.
            if (_put.localPosition.y <= -1050f) {
                _put.localPosition = new Vector3(100, 0, 0);
            }

            // Moves 0.2 units per frame, so a 90-frame roll covers 18 units before the final snap.
            _put.Translate(Vector3.down * 0.2f);


            // When the frame count reaches `time11` the roll ends and the reel snaps to a fixed
            // slot; each multiplier sits 150 units lower than the previous one, e.g. `beishu` 4
            // gives y = -450.
            putTimer++;
            if (putTimer >= time11) {
                isPut = false;
                putTimer = 0;
                // A `beishu` of 0 or any value outside 2 to 6 matches no case, so the reel stays
                // where the scrolling left it.
                switch (beishu) {
                    case 2:
                        _put.localPosition = new Vector3(100, -150, 0);
                        break;
                    case 3:
                        _put.localPosition = new Vector3(100, -300, 0);
                        break;
                    case 4:
                        _put.localPosition = new Vector3(100, -450, 0);
                        break;
                    case 5:
                        _put.localPosition = new Vector3(100, -600, 0);
                        break;
                    case 6:
                        _put.localPosition = new Vector3(100, -750, 0);
                        break;
                }

                // Re-enables both reel buttons only after the reel has stopped, so the reward
                // cannot be claimed or re-rolled mid-spin.
                RandomBtn.enabled = true;
                GetRandomBtn.enabled = true;
            }
        }
    }


    /// <summary>
    /// Single click handler for every button on this screen; it dispatches on the GameObject name,
    /// so renaming a button in the scene silently disconnects its branch.
    /// </summary>
    public void onBtnLisenter(Button button)
    {
        // Plays the click sound before dispatch, so every button plays it, including names that
        // match no case.
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (button.name) {
            // Returns to the main menu: marks every AI player with `des`, rebuilds the road as
            // start, checkpoints and end, and switches back to checkpoint mode.
            case "ReturnBtn":
                ball.gameObject.SetActive(false);
                UIControl._instance.ResetToggles();
                UIControl._instance.clickTimes = 1;
                for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++) {
                    UIControl._instance.AIPlayers[i].des = true;
                }
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.Checkpoint;
                UserData._instance.RandomType();
                break;

            // Goes to the match mode: same AI cleanup and road clearing as the return path, but
            // shows the AI players and the ready dialog in war mode instead of rebuilding the
            // road.
            case "MatchBtn":
                ball.gameObject.SetActive(false);
                UIControl._instance.ResetToggles();
                UIControl._instance.clickTimes = 1;
                for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++) {
                    UIControl._instance.AIPlayers[i].des = true;
                }

                SDKTool._instan.TrackStatistics("event_9");
                UIControl._instance.ShowAIPlayer();
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.WarMode;
                UserData._instance.RandomType();
                UIControl._instance.ShowDlg(DlgId.readyDlg);

                break;

            // Replays the level just shown; `currentPointID` already points at it because
            // `OnEnable` subtracted one after a pass.
            case "RestartBtn":
                ball.gameObject.SetActive(false);
                // Writes the level id back to storage before anything reads it, so the run dialog
                // starts this level rather than the next one.
                GameData._instance.SetInt("currentPointID", currentPointID);
                SDKTool._instan.UMStatistics(13 + currentPointID, "球球向前冲第" + currentPointID + "关开始次数");

                
                
                UIControl._instance.ResetToggles();
                UIControl._instance.clickTimes = 1;
                for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++) {
                    UIControl._instance.AIPlayers[i].des = true;
                }
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.Checkpoint;
                UserData._instance.RandomType();


                UIControl._instance.ResetToggles();
                SDKTool._instan.TrackStatistics("event_8");
                UIControl._instance.gameMode = GameMode.Checkpoint;
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                // `isAll` starts true and is cleared if any trial skin is not owned; `noHaveID`
                // collects those skin ids and `noHaveWords` their positions in `trySkinList`, so
                // the two lists stay index-aligned.
                UIControl._instance.isAll = true;

                UserData._instance.isTrySkin = false;
                UIControl._instance.noHaveID = new List<int>();
                UIControl._instance.noHaveWords = new List<int>();
                UIControl._instance.tryIndex = 0;
                // A skin counts as owned when the saved bool `"Player" + id` is true; e.g. a trial
                // list of {3, 7} with only skin 3 owned gives `noHaveID` {7} and `noHaveWords`
                // {1}.
                for (int i = 0; i < UserData._instance.trySkinList.Count; i++) {
                    if (GameData._instance.GetBool("Player" + UserData._instance.trySkinList[i].ToString(), false) == false) {
                        UIControl._instance.isAll = false;
                        UIControl._instance.noHaveID.Add(UserData._instance.trySkinList[i]);
                        UIControl._instance.noHaveWords.Add(i);
                    }
                }


                // `j` picks both the trial skin and its caption; it stays 0 when no trial is
                // drawn, so the caption shown is then the first unowned skin's.
                var j = 0;
                if (UIControl._instance.isAll == false) {
                    // Range(0, 10) returns 0 to 9, so values 0, 1 and 2 give a 30 percent chance
                    // to offer a trial skin.
                    if (UnityEngine.Random.Range(0, 10) < 3) {
                        UserData._instance.isTrySkin = true;
                        j = UnityEngine.Random.Range(0, UIControl._instance.noHaveID.Count);
                        UserData._instance.tryId = UIControl._instance.noHaveID[j];
                        Debug.LogError(UIControl._instance.noHaveID[j] + "--------------试用皮肤");
                    }
                    else {
                        UserData._instance.isTrySkin = false;
                    }

                }


                // The run dialog must be shown before its caption text and timer fields are
                // written below.
                UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
                if (UIControl._instance.noHaveWords.Count > 0) {
                    CheckpointRunDlg._instance.skinWordsT.text = UserData._instance.trySkinWordsList[UIControl._instance.noHaveWords[j]];
                    Debug.LogError(UserData._instance.trySkinWordsList[UIControl._instance.noHaveWords[j]]);
                }
                CheckpointRunDlg._instance.timer = 0;
                CheckpointRunDlg._instance.num0 = 0;
                CheckpointRunDlg._instance._fNum = 0;
                CheckpointRunDlg._instance.gameTime.text = "00:00";
                UIControl._instance.HideAIPlayer();



                AudioManager._instance.RangeBg();
                break;

            // Starts the next level; unlike RestartBtn it does not rewrite `currentPointID`, so
            // the stored id that a pass moved forward is used.
            case "NextBtn":
                ball.gameObject.SetActive(false);


                // Reads the stored level id directly rather than `currentPointID`, since after a
                // pass the two differ by one.
                Debug.LogError(GameData._instance.GetInt("currentPointID", 0));
                SDKTool._instan.UMStatistics(13 + GameData._instance.GetInt("currentPointID", 0), "球球向前冲第" + GameData._instance.GetInt("currentPointID", 0) + "关开始次数");

               
                
                UIControl._instance.ResetToggles();
                UIControl._instance.clickTimes = 1;
                for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++) {
                    UIControl._instance.AIPlayers[i].des = true;
                }
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.Checkpoint;
                UserData._instance.RandomType();




                UIControl._instance.ResetToggles();
                SDKTool._instan.TrackStatistics("event_8");
                UIControl._instance.gameMode = GameMode.Checkpoint;
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.isAll = true;

                UserData._instance.isTrySkin = false;
                UIControl._instance.noHaveID = new List<int>();
                UIControl._instance.noHaveWords = new List<int>();
                UIControl._instance.tryIndex = 0;
                for (int i = 0; i < UserData._instance.trySkinList.Count; i++) {
                    if (GameData._instance.GetBool("Player" + UserData._instance.trySkinList[i].ToString(), false) == false) {
                        UIControl._instance.isAll = false;
                        UIControl._instance.noHaveID.Add(UserData._instance.trySkinList[i]);
                        UIControl._instance.noHaveWords.Add(i);
                    }
                }

                // Same trial-skin draw as in RestartBtn, with `index` selecting both the skin and
                // its caption.
                var index = 0;
                if (UIControl._instance.isAll == false) {
                    if (UnityEngine.Random.Range(0, 10) < 3) {
                        UserData._instance.isTrySkin = true;
                        index = UnityEngine.Random.Range(0, UIControl._instance.noHaveID.Count);
                        UserData._instance.tryId = UIControl._instance.noHaveID[index];
                        Debug.LogError(UIControl._instance.noHaveID[index] + "--------------试用皮肤");
                    }
                    else {
                        UserData._instance.isTrySkin = false;
                    }
                }


                UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
                if (UIControl._instance.noHaveWords.Count > 0) {
                    CheckpointRunDlg._instance.skinWordsT.text = UserData._instance.trySkinWordsList[UIControl._instance.noHaveWords[index]];
                    Debug.LogError(UserData._instance.trySkinWordsList[UIControl._instance.noHaveWords[index]]);
                }
                CheckpointRunDlg._instance.timer = 0;
                CheckpointRunDlg._instance.num0 = 0;
                CheckpointRunDlg._instance._fNum = 0;
                CheckpointRunDlg._instance.gameTime.text = "00:00";
                UIControl._instance.HideAIPlayer();
                break;

            // Opens the reward popup with a fixed 200 coins, showing only the coin icon among its
            // reward items.
            case "CoinBtn":
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.isChangeDlg = false;

                // `isChangeDlg` is false here, while the tripled and multiplied rewards below set
                // it to true.
                OpenBoxTip._instance.addNum = 200;
                OpenBoxTip._instance.RewardT.text = "金币" + 200;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
				ball.gameObject.SetActive(false);
				AudioManager._instance.RangeBg();
				break;

            // Plain claim: swaps the coin glow for the open effect and flies the run's coins to
            // the coin counter.
            case "GetBtn":
                coin_lighting.SetActive(false);
                openEffect.SetActive(true);

                // On the tutorial level the coin animation ends by returning to the main menu with
                // a freshly built road; on other levels it opens the second result stage.
                if (currentPointID == 0) {
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, Player._instance.GetCoinNum, 0);
                    StartCoroutine(UserData._instance.WaitCoinOver(() => {
                        UIControl._instance.ResetToggles();
                        UIControl._instance.clickTimes = 1;
                        for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++) {
                            UIControl._instance.AIPlayers[i].des = true;
                        }
                        UIControl._instance.ShowDlg(DlgId.mainDlg);
                        UIControl._instance.HideAIPlayer();
                        RoadControl._instance.DesObjAll();
                        RoadControl._instance.CreateStart();
                        RoadControl._instance.CreateCheckpoint();
                        RoadControl._instance.CreateEnd();
                        UIControl._instance.Init();
                        UIControl._instance.gameMode = GameMode.Checkpoint;
                        UserData._instance.RandomType();
                        ball.gameObject.SetActive(false);
                    }));
                } else {
                    // Both branches run the same coin fly-out; only the callback passed to
                    // `WaitCoinOver` differs.
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, Player._instance.GetCoinNum, 0);

                    StartCoroutine(UserData._instance.WaitCoinOver(() => {

                        _resultUI2.SetActive(true);
                    }));
                }
                
                break;

            // Triple claim: the reward is the run's coins times 3; with ads removed it is granted
            // at once, otherwise only inside the video ad's completion callback.
            case "DoubleGetBtn":

                // The ball is hidden and both tracking events are sent before the ad, so they are
                // sent whether or not the ad is finished.
                ball.gameObject.SetActive(false);
                //玩家通关后观看广告奖励金币三倍事件
                SDKTool._instan.TrackStatistics("event_4");

               // 金币三倍获取广告的点击量，在友盟上进行相应事件的埋点
                SDKTool._instan.UMStatistics(65, "金币三倍获取广告点击次数");

                // The tutorial level grants the tripled amount through the reward popup, while
                // other levels fly the coins directly and then open the second stage.
                if (currentPointID == 0) {
                    if (UserData._instance.isRemoveAD) {
                        coin_lighting.SetActive(false);
                        openEffect.SetActive(true);
                        UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                        OpenBoxTip._instance.getButtonShow.text = "不差钱";
                        OpenBoxTip._instance.isChangeDlg = true;
                        UserData._instance.isThreeGet = true;

                        OpenBoxTip._instance.addNum = Player._instance.GetCoinNum * 3;
                        OpenBoxTip._instance.RewardT.text = "金币X" + UserData._instance.SetNumGUI(Player._instance.GetCoinNum * 3);

                        OpenBoxTip._instance.Skin.SetActive(false);
                        OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                        OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                        OpenBoxTip._instance.Ball.SetActive(false);
                        OpenBoxTip._instance.Coin.SetActive(true);
                        OpenBoxTip._instance.Xin.SetActive(false);
                        OpenBoxTip._instance.R_prop.SetActive(false);
                        // Leaves the switch early; the outer break is reached only on the ad path.
                        break;
                    } else {
                        // Everything in this lambda runs only when the SDK calls back, so the
                        // popup and counters wait for the video.
                        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () => {
                            // Each finished video bumps the ad counters and refreshes the daily
                            // and achievement badge numbers before the reward is shown.
                            AppData.Instance.getADTimes_5++;
                            MergeDlg._instance.RefreshDailyMaskNum();
                            MergeDlg._instance.RefreshAchieveNum();
                            
                            AppData.Instance._GetADTimes += 1;

                            coin_lighting.SetActive(false);
                            openEffect.SetActive(true);
                            UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                            OpenBoxTip._instance.getButtonShow.text = "不差钱";
                            OpenBoxTip._instance.isChangeDlg = true;
                            UserData._instance.isThreeGet = true;

                            OpenBoxTip._instance.addNum = Player._instance.GetCoinNum * 3;
                            OpenBoxTip._instance.RewardT.text = "金币X" + (Player._instance.GetCoinNum * 3);

                            OpenBoxTip._instance.Skin.SetActive(false);
                            OpenBoxTip._instance.Ball.SetActive(false);
                            OpenBoxTip._instance.Coin.SetActive(true);
                            OpenBoxTip._instance.Xin.SetActive(false);
                            OpenBoxTip._instance.R_prop.SetActive(false);
                        });
                    }
                } else {
                    // Non-tutorial triple claim: e.g. 120 coins from the run fly out as 360, and
                    // the second stage opens only after the coin animation finishes.
                    if (UserData._instance.isRemoveAD) {
                        coin_lighting.SetActive(false);
                        openEffect.SetActive(true);
                        UserData._instance.isThreeGet = true;
                        UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, Player._instance.GetCoinNum * 3, 0);
                        StartCoroutine(UserData._instance.WaitCoinOver(() => {
                            _resultUI2.SetActive(true);
                        }));
                        break;
                    } else {
                        // Same tripled payout as the ads-removed path, run from the ad completion
                        // callback.
                        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () => {

                            AppData.Instance.getADTimes_5++;
                            MergeDlg._instance.RefreshDailyMaskNum();
                            MergeDlg._instance.RefreshAchieveNum();
                            
                            AppData.Instance._GetADTimes += 1;

                            coin_lighting.SetActive(false);
                            openEffect.SetActive(true);
                            UserData._instance.isThreeGet = true;
                            UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, Player._instance.GetCoinNum * 3, 0);
                            StartCoroutine(UserData._instance.WaitCoinOver(() => {
                                _resultUI2.SetActive(true);
                            }));
                        });
                    }
                }

                break;

            // Opens the multiplier reel panel and resets the roll button's caption; the reel
            // itself stays still until a roll.
            case "LabaBtn":
                LabaUI.SetActive(true);
                RandomBtnText.text = "我要翻倍";
                break;

            // Claims `BeishuCoinNum`: the plain coin count when no roll happened, otherwise the
            // last rolled result.
            case "GetRandomBtn":

                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.isChangeDlg = true;
                // The popup receives the already-multiplied amount, so it does not apply `beishu`
                // again.
                OpenBoxTip._instance.addNum = BeishuCoinNum;
                OpenBoxTip._instance.RewardT.text = "金币X" + BeishuCoinNum;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
				ball.gameObject.SetActive(false);
				break;

            // Rolls the multiplier after a video ad; the event is tracked at click time, and the
            // roll happens only in the ad callback.
            case "RandomBtn":
                SDKTool._instan.TrackStatistics("event_5");
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () => {

                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    
                    AppData.Instance._GetADTimes += 1;

                    //点击翻倍随机奖励第二阶段结算
                    LabaAnima.SetTrigger("isLaba");
                    // Changes the caption after the first roll and disables both reel buttons;
                    // `Update` re-enables them when the reel stops.
                    RandomBtnText.text = "再来一次";
                    RandomBtn.enabled = false;
                    GetRandomBtn.enabled = false;
                    GetRandomBtn.gameObject.SetActive(true);
                    Debug.LogError("点击观看视频随机翻倍奖励...");
                    // Range(1, 101) yields 1 to 100, giving `beishu` 2 for 1-25 (25%), 3 for 26-65
                    // (40%), 4 for 66-85 (20%), 5 for 86-95 (10%) and 6 for 96-100 (5%).
                    var t = UnityEngine.Random.Range(1, 101);
                    if (t <= 25) {
                        beishu = 2;
                    }
                    else if (t <= 65) {
                        beishu = 3;
                    }
                    else if (t <= 85) {
                        beishu = 4;
                    }
                    else if (t <= 95) {
                        beishu = 5;
                    }
                    else {
                        beishu = 6;
                    }
                    Debug.LogError(beishu);

                    // Recomputed from the base coins each time, so rolling again replaces the
                    // previous result rather than stacking: 100 coins rolled 3 then 5 gives 500,
                    // not 1500.
                    BeishuCoinNum = Player._instance.GetCoinNum;
                    BeishuCoinNum *= beishu;

                    // Starts the reel animation; `Update` stops it on the slot that matches the
                    // rolled `beishu`.
                    isPut = true;
                });
                break;
        }
    }

    /// <summary>
    /// 请求排行榜数据：
    /// 起始位置：rankStart，获取的排行个数：rankCount，关卡参数：type
    /// 例：GetloadRank(1, 10, 2) 请求关卡2排行榜的前十名
    /// </summary>
    public void GetloadRank(int rankStart, int rankCount, int type) {
        // The request body is a `WorldRankings` wrapped under the key "data" and serialised by
        // LitJson; `rpc` is set to 105 for this request.
        WorldRankings worldData = new WorldRankings();
        worldData.rpc = 105;
        worldData.rankStart = rankStart;
        worldData.rankCount = rankCount;
        worldData.type = type;
        
        Dictionary<string, WorldRankings> data = new Dictionary<string, WorldRankings>();
        data.Add("data", worldData);
        string str = JsonMapper.ToJson(data);
        // Sends the request as a coroutine on this component; `GetrankInfo` receives the reply
        // string.
        StartCoroutine(Net._Instance.Send(str, GetrankInfo));
    }

    /// <summary>
    /// Handles the leaderboard reply: the literal string "error" means the request failed, and the
    /// panel keeps whatever it showed before.
    /// </summary>
    public void GetrankInfo(string str) {
        Debug.LogError("获取排行后返回来的数据.." + str);
        if (str == "error") {
            Debug.Log("连接网络出错,读取本地数据...");
        } else {
            // Expects a `msgs` object holding `myRank` and `rankLists`; the player's row and the
            // podium are filled independently.
            JsonData o = JsonMapper.ToObject(str);
            //解析玩家排名
            JsonData n = o["msgs"]["myRank"];
            // Fills the player's own row only when `myRank` is present.
            if (n != null) {
                string rankIndex = "pointrankIndex_" + currentPointID.ToString();
                string result = "point_" + currentPointID.ToString();
                // The returned rank is zero-based, so one is added before storing and displaying;
                // a reply of -1 becomes 0 and shows the no-rank text.
                int rankIndex1 = int.Parse(n.ToString()) + 1;
                Debug.LogError(rankIndex1);
                GameData._instance.SetInt(rankIndex, rankIndex1);

                // Ranks 1 to 99 show the exact number; larger ranks are bucketed, e.g. 150 shows
                // "100~200" and 650 shows "500+".
                if (rankIndex1 <= 0) {
                    MyRank.text = "无";
                }else if (rankIndex1 < 100) {
                    MyRank.text = rankIndex1.ToString();
                }else if (rankIndex1 < 200) {
                    MyRank.text = "100~200";
                }else if (rankIndex1 < 500) {
                    MyRank.text = "200~500";
                }else {
                    MyRank.text = "500+";
                }



                // 10000 is the default for a missing stored result, so any value at or above it
                // shows the no-record text instead of a score.
                if (GameData._instance.GetFloat(result, 10000) >= 10000) {
                    MyScore.text = "未通关暂无纪录";
                } else {
                    MyScore.text = GameData._instance.GetFloat(result, 10000).ToString() + "`S";
                }

                // Name and avatar come from local storage, not from the reply; the saved avatar id
                // must be a valid index into `_touxiangSprites`.
                MyName.text = GameData._instance.GetString("PlayerID", "");
                MyT.sprite = UserData._instance._touxiangSprites[GameData._instance.GetInt("TouxiangID", 0)];
            }

            //解析
            JsonData r = o["msgs"]["rankLists"];
            // An empty list returns early, leaving the podium texts from the previous showing.
            if (r != null) {
                if (r.Count == 0)
                    return;
                // Rebuilds the cache from scratch on each reply, so entries from an older reply
                // are not mixed in.
                _rankList = new List<RankData>();
                for (int i = 0; i < r.Count; i++) {
                    RankData data = new RankData();
                    if (r[i]["nickName"] != null) {
                        data.nickName = r[i]["nickName"].ToString();
                    } else {
                        data.nickName = "";
                    }

                    // Each field is checked for presence and range and falls back to 0 when
                    // missing or out of range; an avatar id at or above the sprite count becomes 0
                    // so the sprite lookup below stays in bounds.
                    if (r[i]["avatarID"] != null && int.Parse(r[i]["avatarID"].ToString()) < UserData._instance._touxiangSprites.Count) {
                        data.avatarID = int.Parse(r[i]["avatarID"].ToString());
                    } else {
                        data.avatarID = 0;
                    }


                    // Negative scores are replaced with 0.
                    if (r[i]["score"] != null && float.Parse(r[i]["score"].ToString()) >= 0) {
                        data.score = float.Parse(r[i]["score"].ToString());
                    } else {
                        data.score = 0;
                    }


                    // A level is accepted only below `_LevelInfoList.Count - 1`; e.g. with 10
                    // entries, levels up to 8 are kept and 9 becomes 0.
                    if (r[i]["level"] != null && int.Parse(r[i]["level"].ToString()) < UserData._instance._LevelInfoList.Count - 1) {
                        data.level = int.Parse(r[i]["level"].ToString());
                    } else {
                        data.level = 0;
                    }


                    // Star counts of 4 or more fall back to 0.
                    if (r[i]["starsNum"] != null && int.Parse(r[i]["starsNum"].ToString()) < 4) {
                        data.starsNum = int.Parse(r[i]["starsNum"].ToString());
                    } else {
                        data.starsNum = 0;
                    }


                    // Negative rank indexes fall back to 0.
                    if (r[i]["rankIndex"] != null && int.Parse(r[i]["rankIndex"].ToString()) >= 0) {
                        data.rankIndex = int.Parse(r[i]["rankIndex"].ToString());
                    } else {
                        data.rankIndex = 0;
                    }

                    _rankList.Add(data);
                }

                // The first entry always exists here because of the empty check; second and third
                // are filled only when the reply has that many entries.
                FirstT.sprite = UserData._instance._touxiangSprites[_rankList[0].avatarID];
                FirstName.text = _rankList[0].nickName;
                FirstScore.text = _rankList[0].score.ToString() + "M";

                // With fewer entries the second and third podium slots keep their previous
                // contents.
                if (_rankList.Count > 1) {
                    SecondT.sprite = UserData._instance._touxiangSprites[_rankList[1].avatarID];
                    SecondName.text = _rankList[1].nickName;
                    SecondScore.text = _rankList[1].score.ToString() + "M";
                }

                if (_rankList.Count > 2) {
                    ThirdT.sprite = UserData._instance._touxiangSprites[_rankList[2].avatarID];
                    ThirdName.text = _rankList[2].nickName;
                    ThirdScore.text = _rankList[2].score.ToString() + "M";
                }
            }
        }
    }

    /// <summary>
    /// Parsed leaderboard entries from the latest reply, in server order; emptied on every
    /// `OnEnable`.
    /// </summary>
    [Header("排行数据列表")]
    public List<RankData> _rankList = new List<RankData>();
    /// <summary>
    /// Level id of the run being shown, set in `OnEnable`; 0 marks the tutorial level throughout
    /// this class.
    /// </summary>
    private int currentPointID = 0;
}
