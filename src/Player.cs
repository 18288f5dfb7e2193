/*
 * Moves the player forward along local z every frame, with timed states layered over the base
 * speed: tap boost, boost strip, mud, slingshot push-back, bubble stop, big jumps up or down, ball
 * bounce-back, springboard travel and the flying-saucer item. Start captures the starting speed
 * and positions, and StartPlayerGame resets this object and its PlayerTrigger ball for a new run
 * and spends any chosen items. `_timer` is the shared shield clock: values up to 5 show the
 * shield, and LoadMoshui and the saucer both read or write it. The static `_instance` lets other
 * scripts, such as PlayerBoomControl, reach the player and its respawn point `nearPos`.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    [Header("玩家的ID")]
    public string PlayerID = "";
    [Header("玩家的头像下标")]
    public int TouxiangID = 0;
    [Header("球球皮肤组")]  //根据皮肤信息选择生成的球球类型
    public List<GameObject> _players;
    [Header("输入球的类型")]
    public int ballType = Layer.yellowBall;
    [Header("关卡模式是否选择了飞碟道具")]
    public bool isChooseFeidie = false;
    [Header("关卡模式是否选择了护罩道具")]
    public bool isChooseHuzhao = false;
    [Header("终点结算此次得分综合")]
    public int myScore = 0;
    [Header("结算显示得分")]
    public int lastScore = 0;
    [Header("玩家当前关卡获得金币的数量")]
    public double GetCoinNum = 0;
    [Header("玩家邀请或者回复的显示")]
    [HideInInspector]
    public GameObject My_reply;
    [Header("玩家的邀请或者回复内容")]
    [HideInInspector]
    public Text My_replyText;
    [Header("玩家是否到达终点并停止计时")]
    public bool isMyEnd = false;
    [Header("玩家自己到达终点锁消耗的时间")]
    public float myUseTimes = 0;
    [Header("玩家自己的速度")]
    public float MySpeed = 0;
    [Header("是否使用了大招")]
    public bool isUse = false;
    [Header("大招飞跃时间计时器")]
    public float bigTimer = 0f;
    [Header("玩家球的材质")]
    public Material ballMaterial;
    [Header("是否接受到AI发射的气泡")]
    public bool isGetQipao = false;
    [Header("接收到AI气泡攻击时停止前进计时器")]
    public float stopTimer = 0;
    [Header("接受墨水攻击的表现动画")]
    public Animation _MoshuiAnima;
    [Header("墨水攻击警告动画")]
    public Animation _JinggaoAnima;
    [Header("是否接受到AI球发射的墨水")]
    public bool isGetMoshui = false;
    [Header("是否正在游戏中")]
    public bool isPlay = true;
    [Header("对战模式下击中靶心彩带特效")]
    public GameObject caidaiEffect;
    [Header("关卡模式下击中靶心彩带特效")]
    public GameObject caidaiEffect1;
    [Header("前进距离显示")]
    public Text RangeText;
    [Header("是否碰到了弹弓")]
    public bool isDangong = false;
    [Header("触发弹弓后退计时器")]
    public float backTimer = 0;
    public bool isPlayAudio = false;

    /// <summary>
    /// Assigned in Awake, so the Player that awoke last is the one other scripts reach.
    /// </summary>
    public static Player _instance;

    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {
        // Shows only the selected skin when the object is enabled. Start and StartPlayerGame
        // repeat this loop.
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == AppData.Instance.curTank - 1)
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == AppData.Instance.curTank - 1)
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }

        GetCoinNum = 0;
        // GameTimes 0 marks a first launch. A new ID of "User_" plus the first six hex characters
        // of a new GUID, in upper case, is saved, and GameTimes becomes 1. This file only moves
        // GameTimes from 0 to 1, so later launches read the saved ID.
        int gamePlayTimes = GameData._instance.GetInt("GameTimes", 0);
        if (gamePlayTimes == 0)
        {
            PlayerID = GameData._instance.GetString("PlayerID", "");
            string guid = System.Guid.NewGuid().ToString("N").Substring(0, 6);
            guid = guid.ToUpper();
            PlayerID = "User_" + guid;
            GameData._instance.SetString("PlayerID", PlayerID);
            gamePlayTimes++;
            GameData._instance.SetInt("GameTimes", gamePlayTimes);
        }
        else
        {
            PlayerID = GameData._instance.GetString("PlayerID", "");
        }
        TouxiangID = GameData._instance.GetInt("TouxiangID", 0);
        isChooseFeidie = false;
        isChooseHuzhao = false;
        _MoshuiAnima.gameObject.SetActive(false);
        _JinggaoAnima.gameObject.SetActive(false);
        isMyEnd = false;
        myUseTimes = 0;
        MySpeed = 0;
        isUse = false;
        UIControl._instance.starsAnima.gameObject.SetActive(false);
        UIControl._instance.feidieBgAnima.gameObject.SetActive(false);
        isDangong = false;
        backTimer = 0;
        isGetMoshui = false;
        isGetQipao = false;
        stopTimer = 0;
        bigTimer = 0;
        isPlay = true;
        RangeText.text = "0";
        // All speed multipliers below are relative to this captured value. With the default
        // moveSpeed of 24, the tap boost caps at 48, the boost strip at 72, and the slingshot
        // pushes at -48.
        startSpeed = moveSpeed;
        // nearPos starts at the ball's start position, so a respawn before any relivePos point has
        // been passed returns the ball to the start.
        startV3 = player.transform.localPosition;
        // Baseline height for big jumps. Each landing moves it up or down by `differ`.
        jumpV3 = transform.localPosition;
        nearPos = startV3;
        daojishi.SetActive(false);
        zhaozi.SetActive(false);
        jiasu_Xian.SetActive(false);
        FeidieJiasu_Xian.SetActive(false);
        caidaiEffect.SetActive(false);
        caidaiEffect1.SetActive(false);
        // With isClickOnce true and isSpeedUp false, Update starts ramping toward double speed on
        // the first frame that des is false.
        isClickOnce = true;
        isJiasudaiSpeedUp = false;
        isSpeedDown = false;
        isSpeedDownOver = false;
    }

    public void LoadMoshui()
    {
        // Plays the warning clip first. In the callback handed to AnimListener, the shield is
        // checked. If `_timer` is at most 5, the shield blocks the ink: a sound plays and `_timer`
        // jumps to 6, which hides the shield on the next Update. Otherwise the ink clip plays and
        // is hidden in its own callback.
        _JinggaoAnima.gameObject.SetActive(true);
        _JinggaoAnima.Play("jinggao");
        StartCoroutine(UserData._instance.AnimListener(_JinggaoAnima, "jinggao", () =>
        {
            _JinggaoAnima.gameObject.SetActive(false);
            if (_timer <= 5f)
            {
                AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi", false);
                _timer = 6;
            }
            else
            {
                _MoshuiAnima.gameObject.SetActive(true);
                _MoshuiAnima.Play("moshui");
                StartCoroutine(UserData._instance.AnimListener(_MoshuiAnima, "moshui", () =>
                {
                    _MoshuiAnima.gameObject.SetActive(false);
                }));
            }
        }));
    }

    private void Update()
    {
        if (!UIControl._instance.isGame) return;

        // Colour changes in three z windows: 600–650, 1200–1250 and 1800–1850. Setting
        // toChangeColor also blocks the later checks in the same frame. This file never sets the
        // flag back to false, so a window fires again only if something else clears it.
        if (!MaterialControl._instance.toChangeColor)
        {
            if (transform.localPosition.z >= 600 && transform.localPosition.z <= 650)
            {
                MaterialControl._instance.toChangeColor = true;
                MaterialControl._instance.RandomColor();
            }
        }
        if (!MaterialControl._instance.toChangeColor)
        {
            if (transform.localPosition.z >= 1200 && transform.localPosition.z <= 1250)
            {
                MaterialControl._instance.toChangeColor = true;
                MaterialControl._instance.RandomColor();
            }
        }
        if (!MaterialControl._instance.toChangeColor)
        {
            if (transform.localPosition.z >= 1800 && transform.localPosition.z <= 1850)
            {
                MaterialControl._instance.toChangeColor = true;
                MaterialControl._instance.RandomColor();
            }
        }

        if (UIControl._instance.gameMode == GameMode.CheckMode)
        {
            if (!isMyEnd && !UIControl._instance.isStart)
            {
                // Time runs only before the finish. In CheckMode the dialog's counter is the
                // source, so both clocks show the same value.
                myUseTimes = CheckpointRunDlg._instance._fNum;
            }
        }
        else
        {
            if (!isMyEnd && !UIControl._instance.isStart)
            {
                myUseTimes += Time.deltaTime;
            }
        }

        // Speed is distance over time, cut to one decimal place. For example z = 250 and time = 10
        // give 250, which splits into 25 + 0 * 0.1 = 25.0. While myUseTimes is still 0 the speed
        // is 0.
        int MySpeedInt = myUseTimes > 0 ? (int)(transform.localPosition.z / myUseTimes * 10f) : 0;
        MySpeed = MySpeedInt / 10 + (MySpeedInt % 10) * 0.1f;

        //玩家在死亡状态下无法操作
        if (des)
            return;

        if (isGetMoshui)
        {
            // The flag is cleared at once, so each ink hit starts exactly one warning and ink
            // sequence.
            isGetMoshui = false;
            LoadMoshui();
        }

        if (isGetQipao)
        {
            // Zeroes moveSpeed here on every frame for 2 s. After that, startSpeed returns and the
            // bubble is popped with a sound.
            moveSpeed = 0;
            stopTimer += Time.deltaTime;
            if (stopTimer >= 2f)
            {
                moveSpeed = startSpeed;
                stopTimer = 0;
                isGetQipao = false;
                player._qipao.SetActive(false);
                AudioManager._instance.PlayAudioEffect("qipao_posui", false);
            }
        }

        // Shows the world-space z as a whole number, while MySpeed above uses local z.
        RangeText.text = ((int)transform.position.z).ToString();
        //护罩持续计时
        _timer += Time.deltaTime;
        // The shield shows while `_timer` is at most 5. A fresh run at 0 gives about 5 s. The
        // shield item sets -1000, giving about 1005 s. The saucer pins the value at 4 during
        // flight.
        if (_timer <= 5f)
        {
            zhaozi.SetActive(true);
        }
        else
        {
            zhaozi.SetActive(false);
        }

        //确定复活位置
        for (int i = 0; i < relivePos.Count; i++)
        {
            // nearPos ends as the last listed point whose z the ball has reached, so the list
            // order decides which checkpoint is used for respawn.
            if (player.transform.position.z >= relivePos[i].position.z)
            {
                nearPos = relivePos[i].position;
            }
        }

        if (!des)
        {
            //速度持续计时
            //玩家在加速状态下，显示加速线，1.5s后关闭
            if (isSpeedUp && !isSpeedDown)
            {
                // While boosted and not slowed by mud, the boost lines and effect replace the
                // tail.
                jiasu_Xian.SetActive(true);
                player.tailObj.SetActive(false);
                player.jiasuEffect.SetActive(true);
                if (isJiasudaiSpeedUp)
                {
                    // Only a boost-strip boost times out here, after 1.5 s. Clearing isClickOnce
                    // stops the tap ramp below from starting again, and the normal speed and tail
                    // come back. The tail stays hidden if the saucer is active.
                    _timer1 += Time.deltaTime;
                    if (_timer1 >= 1.5f)
                    {
                        if (!isUse)
                            player.tailObj.SetActive(true);
                        jiasu_Xian.SetActive(false);
                        player.jiasuEffect.SetActive(false);
                        isClickOnce = false;
                        isSpeedUp = false;
                        moveSpeed = startSpeed;
                        _timer1 = 0;
                        isJiasudaiSpeedUp = false;
                    }
                }           
            }

            if (isJiasudaiSpeedUp)
            {
                // The boost-strip ramp adds 5 per frame rather than per second, up to three times
                // startSpeed. For example, 24 reaches 72 in 10 frames, and then isSpeedUp is set.
                moveSpeed += 5f;
                if (moveSpeed >= startSpeed * 3)
                {
                    moveSpeed = startSpeed * 3;
                    isSpeedUp = true;
                }
            }

            //玩家点击加速，开始加速
            if (!isSpeedUp && isClickOnce)
            {
                // The tap boost also adds 5 per frame, up to double speed. For example, 24 reaches
                // 48 in 5 frames. isSpeedUp stops the ramp once the cap is hit.
                moveSpeed += 5f;
                if (moveSpeed >= startSpeed * 2)
                {
                    moveSpeed = startSpeed * 2;
                    isSpeedUp = true;
                }
            }

            //杆子加速之后开始减速
            if (isSpeedUp && !isClickOnce && !isJiasudaiSpeedUp)
            {
                // Once isClickOnce is cleared, the boosted speed falls by 5 per frame back to
                // startSpeed, and the boost visuals are turned off at that point.
                moveSpeed -= 5f;
                if (moveSpeed <= startSpeed)
                {
                    moveSpeed = startSpeed;
                    player.tailObj.SetActive(true);
                    isSpeedUp = false;
                    jiasu_Xian.SetActive(false);
                    player.jiasuEffect.SetActive(false);
                    _timer1 = 0;
                }
            }

            //玩家发生减速，显示减速动画，持续1s后结束
            if (isSpeedDown)
            {
                // Mud cancels the boost visuals. isSpeedDownOver makes the halving happen only
                // once per mud hit. For example, 48 becomes 24. After 1 s the speed returns to
                // startSpeed and the mud ball is hidden.
                _timer1 = 0;
                player.jiasuEffect.SetActive(false);
                player.tailObj.SetActive(true);
                jiasu_Xian.SetActive(false);

                if (!isSpeedDownOver)
                {
                    isSpeedDownOver = true;
                    moveSpeed = moveSpeed / 2;
                }
                _timer2 += Time.deltaTime;
                if (_timer2 >= 1f)
                {
                    isSpeedDown = false;
                    isSpeedDownOver = false;
                    moveSpeed = startSpeed;
                    _timer2 = 0;
                    player.Niba_qiu.SetActive(false);
                }
            }

            //发生持续计时，0.5s后结束
            if (isDangong)
            {
                _timer1 = 0;
                player.jiasuEffect.SetActive(false);
                player.tailObj.SetActive(true);
                jiasu_Xian.SetActive(false);
                // The slingshot drives the player backward at twice the normal speed for 0.5 s.
                // With startSpeed 24, that is -48 for 0.5 s, about 24 units back at steady frame
                // times.
                moveSpeed = -2 * startSpeed;
                backTimer += Time.deltaTime;
                if (backTimer >= 0.5f)
                {
                    isDangong = false;
                    moveSpeed = startSpeed;
                    backTimer = 0;
                }
            }
            // The forward distance for this frame, shared by the jump, saucer, straight-move and
            // bounce translations below.
            step = moveSpeed * Time.deltaTime;

            if (isDaJumpUp)
            {
                jiasu_Xian.SetActive(false);
                // The upward speed drops by DaJumpStep each frame. From 0.72 in steps of 0.02, the
                // rise lasts about 36 frames before falling starts.
                DaJumpSpeed -= DaJumpStep;
                if (DaJumpSpeed <= 0)
                {
                    DaJumpSpeed = 0;
                    isDaJumpUp = false;
                    isDown0 = true;
                }

                transform.Translate(0f, DaJumpSpeed, step);
            }

            if (isDown0)
            {
                // The fall speeds up by DaJumpStep each frame until y reaches jumpV3.y + differ.
                // The player then snaps to that height, and it becomes the new baseline for the
                // next jump. DaJumpSpeed is reset to 0.72 regardless of its inspector value.
                DaJumpSpeed += DaJumpStep;
                transform.Translate(0f, -DaJumpSpeed, step);
                if (transform.localPosition.y <= jumpV3.y + differ)
                {
                    isDown0 = false;
                    isDaJumpUp = false;
                    DaJumpSpeed = 0.72f;
                    transform.localPosition = new Vector3(transform.localPosition.x, jumpV3.y + differ, transform.localPosition.z);
                    jumpV3 = transform.localPosition;
                    player.xianEffect.SetActive(false);
                }
            }

            if (isDaJumpDown)
            {
                jiasu_Xian.SetActive(false);
                // The downward big jump uses the same rising arc as the upward one. The fall then
                // lands at jumpV3.y - differ, 5 units lower by default.
                DaJumpSpeed -= DaJumpStep;
                if (DaJumpSpeed <= 0)
                {
                    DaJumpSpeed = 0;
                    isDaJumpDown = false;
                    isDown1 = true;
                }

                transform.Translate(0f, DaJumpSpeed, step);
            }

            if (isDown1)
            {
                DaJumpSpeed += DaJumpStep;
                transform.Translate(0f, -DaJumpSpeed, step);
                if (transform.localPosition.y <= jumpV3.y - differ)
                {
                    isDown1 = false;
                    isDaJumpDown = false;
                    DaJumpSpeed = 0.72f;
                    transform.localPosition = new Vector3(transform.localPosition.x, jumpV3.y - differ, transform.localPosition.z);
                    jumpV3 = transform.localPosition;
                    player.xianEffect.SetActive(false);
                }
            }

            if (isUse)
            {
                player.Feidie.gameObject.SetActive(true);
                FeidieJiasu_Xian.SetActive(true);
                player.tailObj.SetActive(false);
                // `_timer` is held at 4 during the whole flight and descent, so the shield stays
                // up and the ink is blocked. After landing it counts on from 4, leaving about 1
                // more second of shield.
                _timer = 4;
                bigTimer += Time.deltaTime;
                if (bigTimer < 5f)
                {
                    // The shake trigger is set on every frame from 4 s until 5 s.
                    if (bigTimer >= 4f)
                    {
                        player.Feidie.SetTrigger("doudong");
                    }
                    if (UIControl._instance.gameMode == GameMode.WarMode)
                    {
                        // The countdown shows (int)(6 - bigTimer). At 0 s it reads 6, at 0.5 s it
                        // reads 5, and it reaches 1 just before the 5 s cut-off.
                        RunDlg._instance.daojishiText.text = ((int)(6f - bigTimer)).ToString();
                        RunDlg._instance.daojishiText.gameObject.SetActive(true);
                    }
                    else
                    {
                        CheckpointRunDlg._instance.daojishiText.text = ((int)(6f - bigTimer)).ToString();
                        CheckpointRunDlg._instance.daojishiText.gameObject.SetActive(true);
                    }
                    moveSpeed = startSpeed * 3;
                    // Climbs 1 unit per frame and is capped at 10 above currentV3.y.
                    if (transform.localPosition.y >= currentV3.y + 10f)
                        transform.localPosition = new Vector3(transform.localPosition.x, currentV3.y + 10f, transform.localPosition.z);
                    else
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 1f, transform.localPosition.z);
                }
                else
                {
                    if (UIControl._instance.gameMode == GameMode.WarMode)
                    {
                        RunDlg._instance.daojishiText.gameObject.SetActive(false);
                    }
                    else
                    {
                        CheckpointRunDlg._instance.daojishiText.gameObject.SetActive(false);
                    }
                    moveSpeed = startSpeed;
                    UIControl._instance.starsAnima.gameObject.SetActive(false);
                    UIControl._instance.feidieBgAnima.gameObject.SetActive(false);
                    // Descends 0.5 per frame. From the 10-unit cap it takes about 20 frames to
                    // reach currentV3.y, where it snaps, hides the saucer and clears the flight
                    // state.
                    if (transform.localPosition.y <= currentV3.y)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, currentV3.y, transform.localPosition.z);
                        player.Feidie.gameObject.SetActive(false);
                        player.tailObj.SetActive(true);
                        isUse = false;
                        bigTimer = 0;
                        FeidieJiasu_Xian.SetActive(false);
                    }
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - .5f, transform.localPosition.z);
                        _timer = 4;
                        zhaozi.SetActive(false);
                        zhaozi.SetActive(true);
                        if(UIControl._instance.gameMode == GameMode.WarMode)
                        {
                            RunDlg._instance.CheckDianchiNum();
                        }
                        
                    }
                }

            }

            // Normal forward motion happens only when no jump, bounce or springboard state is
            // moving the player.
            if (!isDaJumpUp && !isDaJumpDown && !isDown0 && !isDown1 && !isCollidBall && !player.isTiaobanDown && !player.isTiaobanJump)
            {
                transform.Translate(Vector3.forward * step); //这里是往z方向移动的
            }

            if (player.isTiaobanJump ||player.isTiaobanDown)
            {
                float t = tTimer += Time.deltaTime * 5 / 3;
                Vector3 adg = new Vector3(player.tiaodianTransf.position.x, player.tiaodianTransf.position.y, player.tiaodianTransf.position.z + 24f);
                // Moves local z toward the landing point's z plus 24, by at most 0.71 units per
                // frame, leaving x and y unchanged.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y, adg.z), 0.71f);
            }

            if (isCollidBall)
            {
                // A ball hit moves the player backward by `step` each frame for about 0.1 s.
                if (cTimer >= 0.1f)
                {
                    isCollidBall = false;
                    cTimer = 0;
                }
                else
                {
                    cTimer += Time.deltaTime;
                }
                transform.Translate(-Vector3.forward * step); //这里是往z方向移动的
            }
        }
    }

    //游戏开始时对玩家进行一些初始化的操作
    public void StartPlayerGame()
    {
        // The game may start without the object being re-enabled, so the skin choice is applied
        // again here.
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == AppData.Instance.curTank - 1)
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
        UIControl._instance.starsAnima.gameObject.SetActive(false);
        UIControl._instance.feidieBgAnima.gameObject.SetActive(false);
        // Chosen items are spent on every start: the count drops by one and is saved at once under
        // "Feidie" or "Huzhao".
        if (isChooseFeidie)
        {
            UserData._instance.FeidieNum--;
            GameData._instance.SetInt("Feidie", UserData._instance.FeidieNum);
        }
        if (isChooseHuzhao)
        {
            UserData._instance.HuzhaoNum--;
            GameData._instance.SetInt("Huzhao", UserData._instance.HuzhaoNum);
        }


        GetCoinNum = 0;
        myUseTimes = 0;
        nearPos = startV3;
        player._prop = PropType.NO;
        isGetQipao = false;
        stopTimer = 0;
        isGetMoshui = false;
        _MoshuiAnima.gameObject.SetActive(false);
        _JinggaoAnima.gameObject.SetActive(false);
        isDangong = false;
        backTimer = 0;
        // The saucer item only starts a flight in CheckMode. In other modes isUse is always false
        // at the start.
        if (UIControl._instance.gameMode == GameMode.CheckMode)
        {
            if (isChooseFeidie)
            {
                isUse = true;
            }
            else
            {
                isUse = false;
            }
        }
        else
        {
            isUse = false;
        }

        bigTimer = 0;
        tTimer = 0;
        player.Niba_qiu.SetActive(false);
        player._qipao.SetActive(false);
        player.Feidie.gameObject.SetActive(false);
        player.EggNum = 0;
        player.dianchiNum = 0;
        // This object, the slide control and the ball are all placed back at their local origins
        // before the run begins.
        transform.localPosition = new Vector3(0, 0, 0);
        player._slideControlObj.transform.localPosition = new Vector3(0, 0, 0);
        player.transform.localPosition = new Vector3(0, 0, 0);
        player.aliveDownSpeed = 0;
        player.deathDownSpeed = 0;
        player.deathDown = false;
        player.aliveDown = false;
        player.jump = false;
        player.down = false;
        player.isPlaying = false;
        player.isEndPos = false;
        player.isEndShow = false;
        player.isTiaobanDown = false;
        player.isTiaobanJump = false;
        player.rotateSpeed = 20;
        player.obsV = new Vector3(0, 0, 0);
        player.praiseDis = 0;
        player.isInPraise = false;
        player.isPassInTeach = false;
        player.isFnish = false;
        player.isOpenNext = false;
        player.isOff = false;
        player.isInTiaoban = false;
        player.isInEndpos = false;
        player.isLeftTeach = false;
        player.isRightTeach = false;
        player.isPushTeach = false;
        player.isTrrigerTeach = false;
        player.isJiasudaiTeach = false;
        player.isFnishJiasudai = false;
        // Springboard, jump and slide speeds are restored from their set values, undoing any
        // change made during the last run.
        player.tiaobanSpeed = player.shezhiTiaobanSpeed; //把跳板速度还原
        player.slideLeft = false;
        player.slideRight = false;
        player.isStop = false;
        player.sTimer = 0;
        player.jumpSpeed = player.ShezhiJumpSpeed;
        player.slideSpeed = player.ShezhiSlideSpeed;//还原原来的速度
        player._time = 0;
        player.reliveTimes = 0;
        player._rotateControlBall.gameObject.SetActive(true);
        player.jiasuEffect.SetActive(false);
        player.tailObj.SetActive(true);
        player.ballBoom.SetActive(false);
        player.End.SetActive(false);
        player.gameObject.SetActive(true);

        

        // Clearing des lets Update run the movement code.
        des = false;

        if (UIControl._instance.gameMode == GameMode.CheckMode)
        {
            // The shield item gives `_timer` -1000, which Update shows as a shield for about 1005
            // s. The choice is then cleared.
            if (isChooseHuzhao)
            {
                _timer = -1000;
                isChooseHuzhao = false;
            }
            else
            {
                _timer = 0;
            }
        }
        else
        {
            _timer = 0;
        }
        

        _timer1 = 0;
        _timer2 = 0;
        isSpeedUp = false;
        isSpeedDown = false;
        isSpeedDownOver = false;
        // Back at the base speed with isClickOnce set, so the opening double-speed ramp runs
        // again.
        moveSpeed = startSpeed;
        isClickOnce = true;
        isJiasudaiSpeedUp = false;
        AudioManager._instance.PlayAudioEffect("jiasu", false);


    }

    [Header("存储开始的位置")]
    public Vector3 startV3;
    //复活之后重新开始向前移动
    [Header("通过的最远目标点(可在距离已通过的最近距离点位置复活)")]
    public List<Transform> relivePos;
    [Header("记录已通过的最近复活点")]
    public Vector3 nearPos;
    [Header("保存每次大跳之后的位置")]
    public Vector3 jumpV3;
    /// <summary>
    /// Flight floor for the saucer. The climb is capped 10 above its y, and the landing snaps back
    /// to its y.
    /// </summary>
    public Vector3 currentV3;
    [Header("无敌时间计时器")]
    public float _timer = 0;
    [Header("向前移动的实时速度")]
    public float moveSpeed = 24;
    [Header("倒计时")]
    public GameObject daojishi;
    [Header("无敌护罩")]
    public GameObject zhaozi;
    [Header("保存最初的速度")]
    public float startSpeed = 0f;
    [Header("步长")]
    float step = 0f;
    [Header("是否已经死亡")]
    public bool des = true;
    [Header("球")]
    public PlayerTrigger player;
    [Header("开始生成下一段道路时球与终点的距离")]
    public float distance = 100; //开始生成下一段道路时球与终点的距离
    [Header("不在飞碟上时加速线")]
    public GameObject jiasu_Xian;
    [Header("飞碟加速线")]
    public GameObject FeidieJiasu_Xian;
    [Header("是否已经加速")]
    public bool isSpeedUp = false;
    [Header("加速时长计时器")]
    public float _timer1 = 0f;
    [Header("是否踩到泥巴而减速")]
    public bool isSpeedDown = false;  //踩到泥巴之后减速
    [Header("是否已经减速")]
    public bool isSpeedDownOver = false;
    [Header("减速时长计时器")]
    public float _timer2 = 0f;
    /// <summary>
    /// Drives the tap-boost ramp. It is cleared when a boost strip times out, which starts the
    /// slow-down ramp.
    /// </summary>
    [Header("是否加速")]
    public bool isClickOnce = false;
    [Header("是否通过加速带加速<普通加速为2倍，加速带为3倍>")]
    public bool isJiasudaiSpeedUp = false;
    [Header("大跳速度")]
    public float DaJumpSpeed = 0.72f;
    [Header("大跳步长")]
    public float DaJumpStep = 0.02f;
    [Header("是否往上大跳")]
    public bool isDaJumpUp = false;  //往上大跳
    [Header("是否向上大跳之后开始下落")]
    public bool isDown0 = false;  //大跳之后开始下落
    [Header("是否往下大跳")]
    public bool isDaJumpDown = false; //往下大跳
    [Header("是否向下大跳之后开始下落")]
    public bool isDown1 = false;
    [Header("大跳之间高度差")]
    public float differ = 5f;
    [Header("是否碰撞到篮球或足球，碰到要反弹一下")]
    public bool isCollidBall = false; //是否碰撞到篮球或足球，碰到要反弹一下
    [Header("碰撞反弹计时器")]
    public float cTimer = 0; //碰撞反弹计时器
    [Header("跳板跳跃计时")]
    public float tTimer = 0; //跳板跳跃计时
}
