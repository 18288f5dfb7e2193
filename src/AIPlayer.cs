/*
 * Drives one AI racer: while the game runs and the racer is alive, Update moves this object
 * forward along local Z by moveSpeed. Flags raised by other code (bubble, ink, mud, slingshot, big
 * jumps, flight, springboard, bounce) override its speed or height for a timed window and then
 * restore startSpeed. The child AIPlayerTrigger in AIplayer carries the ball's own motion and
 * props; this class resets its fields, fires its props, eggs and flight, and reads its position to
 * track the nearest passed respawn point. Init leaves des true so the racer stays still,
 * StartPlayerGame clears des to start the run, and ReliveAI puts it back at nearPos. Trigger enter
 * and exit keep TriggerList of touched obstacles and other-colour balls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class AIPlayer : MonoBehaviour
{
    [Header("AI皮肤组")]
    public List<GameObject> _players;

    private void Awake()
    {

    }

    /// <summary>
    /// Leaves des at its field value (true by default), so Update moves nothing until
    /// StartPlayerGame clears it.
    /// </summary>
    private void Start()
    {
        AICamera.SetActive(false);
        DaJumpSpeed = 0.72f;
        isDaJumpUp = false;
        isDaJumpDown = false;
        isDown0 = false;
        isDown1 = false;
        isAIEnd = false;
        useTimer = 0;
        _AIuseProp = false;
        isUse = false;
        bigTimer = 0;
        isDangong = false;
        backTimer = 0;
        // Start runs once, so startSpeed keeps the inspector value of moveSpeed and every later
        // restore of moveSpeed returns to it; startV3 and jumpV3 become the baselines for Init and
        // the big-jump levels.
        startSpeed = moveSpeed;
        startV3 = AIplayer.transform.localPosition;
        jumpV3 = transform.localPosition;
        nearPos = startV3;
        zhaozi.SetActive(false);
        isClickOnce = true;
        isSpeedDown = false;
        isSpeedDownOver = false;
        isGetMoshui = false;
        isGetQipao = false;
        stopTimer = 0;
        isGetProp = false;
        _MoshuiAnima.gameObject.SetActive(false);
    }

    //AI复活
    public IEnumerator ReliveAI()
    {
        // Clears every timer and effect flag and returns the ball to its local origin; isClickOnce
        // is set false here, unlike Init and StartPlayerGame, so a revived racer does not ramp to
        // double speed.
        _timer = 0;
        _timer1 = 0;
        _timer2 = 0;
        useTimer = 0;
        backTimer = 0;
        isSpeedUp = false;
        isClickOnce = false;
        isSpeedDownOver = false;
        isSpeedDown = false;
        moveSpeed = startSpeed;
        _AIuseProp = false;
        isDangong = false;
        isUse = false;
        bigTimer = 0;
        tTimer = 0f;
        DaJumpSpeed = 0.72f;
        isDaJumpUp = false;
        isDaJumpDown = false;
        isDown0 = false;
        isDown1 = false;
        isGetProp = false;
        stopTimer = 0;
        isGetQipao = false;
        isGetMoshui = false;
        _MoshuiAnima.gameObject.SetActive(false);
        AICamera.SetActive(false);
        AIplayer.AINiba_qiu.SetActive(false);
        AIplayer._qipao.SetActive(false);
        AIplayer.AIFeidie.gameObject.SetActive(false);
        AIplayer.jiasuEffect.SetActive(false);
        AIplayer.transform.localPosition = new Vector3(0, 0, 0);
        AIplayer.aliveDownSpeed = 0;
        AIplayer.deathDownSpeed = 0;
        AIplayer.aliveDown = false;
        AIplayer.deathDown = false;
        AIplayer.isEndPos = false;
        AIplayer.jump = false;
        AIplayer.down = false;
        AIplayer.isFnish = false;
        AIplayer.isTiaobanJump = false;
        AIplayer.isInTiaoban = false;
        AIplayer.isInEndpos = false;
        AIplayer.isTiaobanDown = false;
        AIplayer.tiaobanSpeed = AIplayer.shezhiTiaobanSpeed;
        AIplayer.slideLeft = false;
        AIplayer.slideRight = false;
        AIplayer.jumpSpeed = AIplayer.ShezhiJumpSpeed;
        AIplayer.slideSpeed = AIplayer.ShezhiSlideSpeed;
        // des is cleared only after both waits, so if the caller has already set des true, Update
        // keeps the racer frozen for the full 4 s.
        yield return new WaitForSeconds(1f);
        // Height and depth of nearPos go to this object (lifted 0.85) while its X goes to the
        // child's slide control, which carries the lateral position; nearPos (3, 10, 200) gives
        // this (0, 10.85, 200) and the slide control (3, 0, 0).
        Vector3 v3 = nearPos;
        this.transform.localPosition = new Vector3(0, v3.y + 0.85f, v3.z);
        AIplayer._slideControlObj.localPosition = new Vector3(v3.x, 0, 0);
        AIplayer.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(3);
        // Clearing des resumes Update; _timer was zeroed above and only advances while des is
        // false, so zhaozi shows for the first 5 s after this.
        des = false;
        AIplayer._rotateControlBall.gameObject.SetActive(true);
        AIplayer.ballBoom.SetActive(false);
        AIplayer.tailObj.SetActive(true);
    }

    /// <summary>
    /// Collects obstacles, no-pass objects and balls of the other two colours (a layer equal to
    /// ballType is skipped) into TriggerList; List.Add keeps duplicates, so a transform entering
    /// twice is listed twice and needs two exits.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Layer.obstacle || other.gameObject.layer == Layer.noPass)
        {
            TriggerList.Add(other.transform);
        }
        if (other.gameObject.layer == Layer.greenBall && other.gameObject.layer != ballType)
        {
            TriggerList.Add(other.transform);
        }
        if (other.gameObject.layer == Layer.redBall && other.gameObject.layer != ballType)
        {
            TriggerList.Add(other.transform);
        }
        if (other.gameObject.layer == Layer.yellowBall && other.gameObject.layer != ballType)
        {
            TriggerList.Add(other.transform);
        }
        // Touching a basketball or football raises isClickOnce, which Update turns into the ramp
        // to double speed.
        if (other.gameObject.layer == Layer.basketball || other.gameObject.layer == Layer.football)
        {
            isClickOnce = true;
        }
    }

    /// <summary>
    /// Mirrors OnTriggerEnter's layer tests; List.Remove drops one occurrence and ignores
    /// transforms that are not in the list.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == Layer.obstacle || other.gameObject.layer == Layer.noPass)
        {
            TriggerList.Remove(other.transform);
        }
        if (other.gameObject.layer == Layer.greenBall && other.gameObject.layer != ballType)
        {
            TriggerList.Remove(other.transform);
        }
        if (other.gameObject.layer == Layer.redBall && other.gameObject.layer != ballType)
        {
            TriggerList.Remove(other.transform);
        }
        if (other.gameObject.layer == Layer.yellowBall && other.gameObject.layer != ballType)
        {
            TriggerList.Remove(other.transform);
        }
    }

    [HideInInspector]
    [Header("AI的邀请或者回复显示")]
    public GameObject AI_reply;

    [HideInInspector]
    [Header("AI的邀请或者回复内容")]
    public Text AI_replyText;
    
    [Header("AI信息保存")]
    public AIInfo _AIInfo;

    [Header("AI球的材质")]
    public Material ballMaterial;

    [Header("分屏显示")]
    public GameObject AICamera;

    [Header("接受墨水攻击的表现动画")]
    public Animation _MoshuiAnima;

    /// <summary>
    /// Child ball component whose flags and counters this class resets in Init, StartPlayerGame and
    /// ReliveAI and polls every frame in Update.
    /// </summary>
    [Header("球")]
    public AIPlayerTrigger AIplayer;

    [Header("无敌护罩")]
    public GameObject zhaozi;

    [Header("存储开始的位置")]
    public Vector3 startV3;

    [Header("通过的最远目标点(可在距离已通过的最近距离点位置复活)")]
    public List<Transform> relivePos;

    /// <summary>
    /// Filled from relivePos[i].position, a world-space position, and read by ReliveAI.
    /// </summary>
    [Header("记录已通过的最近复活点")]
    public Vector3 nearPos;

    /// <summary>
    /// Its Y is the current floor level for big jumps: each completed up or down jump lands at
    /// jumpV3.y plus or minus differ and stores the landed position here.
    /// </summary>
    [Header("保存每次大跳之后的位置")]
    public Vector3 jumpV3;
    /// <summary>
    /// Base height for the flight in Update: the racer rises to currentV3.y + 10 and lands back at
    /// currentV3.y; nothing in this class assigns it.
    /// </summary>
    public Vector3 currentV3;

    [Header("是否接受再来一局")]
    public bool isAgain = false;

    [Header("AI球皮肤下标")]
    public int AIreallyBallID = 0;

    [Header("AI的段位下标")]
    public int _dIndex = 0;

    [Header("AI的ID下标")]
    public int AIPlayerID = 0;

    [Header("AI的头像下标")]
    public int AITouxiangID = 0;

    /// <summary>
    /// A layer number; balls on this layer share the racer's colour and are left out of
    /// TriggerList.
    /// </summary>
    [Header("输入AI球的类型")]
    public int ballType = Layer.greenBall;

    [Header("AI球最初的Z轴位置")]
    public float Z = 0;

    [Header("AI球最初的X轴位置")]
    public float X = 0;

    [Header("AI球是否到达终点")]
    public bool isAIEnd = false;

    [Header("AI到达终点锁消耗的时间")]
    public float AIUseTimes = 0;

    [Header("AI的速度")]
    public float AISpeed = 0;

    [Header("是否使用了当前道具")]
    public bool _AIuseProp = false;

    /// <summary>
    /// Compared with randomNum in Update and reset to 0 each time a prop is fired.
    /// </summary>
    [Header("AI球捡到道具在两秒内使用计时器")]
    public float useTimer = 0;

    [Header("是否接受到玩家发射的气泡")]
    public bool isGetQipao = false;

    [Header("接收到玩家气泡攻击时停止前进计时器")]
    public float stopTimer = 0;

    [Header("是否接受到玩家发射的墨水")]
    public bool isGetMoshui = false;

    [Header("是否触发玩家释放的弹弓、泥巴、蛋")]
    public bool isGetProp = false;

    [Header("是否使用了大招")]
    public bool isUse = false;

    [Header("大招飞跃时间计时器")]
    public float bigTimer = 0;

    [Header("是否碰到了弹弓")]
    public bool isDangong = false;

    [Header("触发弹弓后退计时器")]
    public float backTimer = 0;

    /// <summary>
    /// Counts alive time since the last reset; Update shows zhaozi while it is at most 5, and
    /// flight pins it at 4, so the shield stays up during flight and for about 1 s after.
    /// </summary>
    [Header("无敌时间计时器")]
    public float _timer = 0;

    /// <summary>
    /// 2400 * 0.01 is 24 units per second along local Z.
    /// </summary>
    [Header("向前移动的实时速度")]
    public float moveSpeed = 2400 * 0.01f;

    [Header("保存最初的速度")]
    public float startSpeed = 0;

    /// <summary>
    /// True means dead or not started: Update skips every timer and move below the elapsed-time
    /// count while it is set.
    /// </summary>
    [Header("是否已经死亡")]
    public bool des = true;

    /// <summary>
    /// While true and not yet boosted, Update adds 5 to moveSpeed each frame until it reaches
    /// double startSpeed.
    /// </summary>
    [Header("是否点击加速按钮")]
    public bool isClickOnce = false;

    [Header("是否已经加速")]
    public bool isSpeedUp = false;

    [Header("是否踩到泥巴而减速")]
    public bool isSpeedDown = false;

    [Header("是否已经减速")]
    public bool isSpeedDownOver = false;

    [Header("加速时长计时器")]
    public float _timer1 = 0;

    [Header("减速时长计时器")]
    public float _timer2 = 0;

    /// <summary>
    /// Per-frame forward distance, moveSpeed * Time.deltaTime, shared by the jump, run and bounce
    /// moves in Update.
    /// </summary>
    [Header("步长")]
    private float step = 0;

    /// <summary>
    /// Vertical move per frame in a big jump; each frame changes it by DaJumpStep, so from 0.72
    /// with step 0.02 it reaches 0 after about 36 frames, a rise of roughly 12.6 units.
    /// </summary>
    [Header("大跳速度")]
    public float DaJumpSpeed = 0.72f;

    [Header("大跳步长")]
    public float DaJumpStep = 0.02f;

    [Header("是否往上大跳")]
    public bool isDaJumpUp = false;

    [Header("是否向上大跳之后开始下落")]
    public bool isDown0 = false;

    [Header("是否往下大跳")]
    public bool isDaJumpDown = false;

    [Header("是否向下大跳之后开始下落")]
    public bool isDown1 = false;

    /// <summary>
    /// Height between levels: an up jump lands at jumpV3.y + differ, a down jump at jumpV3.y -
    /// differ.
    /// </summary>
    [Header("大跳之间高度差")]
    public float differ = 5;

    [Header("是否碰撞到篮球或足球，碰到要反弹一下")]
    public bool isCollidBall = false;

    [Header("碰撞反弹计时器")]
    public float cTimer = 0;

    // 显示墨水减速
    public void LoadMoshui()
    {
        // Plays the ink clip; the callback passed to UserData._instance.AnimListener hides both
        // the clip object and the split-screen AICamera.
        _MoshuiAnima.gameObject.SetActive(true);
        _MoshuiAnima.Play("moshui");
        StartCoroutine(UserData._instance.AnimListener(_MoshuiAnima, "moshui", () =>
        {
            _MoshuiAnima.gameObject.SetActive(false);
            AICamera.SetActive(false);
        }));
    }

    //接受墨水0.5秒后展示减速效果
    IEnumerator ShowMoshui()
    {
        // Update turns AICamera on at once; the clip follows 0.5 s later.
        yield return new WaitForSeconds(0.5f);
        LoadMoshui();
    }

    [Header("跳板跳跃计时")]
    public float tTimer = 0;
    /// <summary>
    /// Seconds a picked-up prop is held before Update fires it; at 0 the prop is fired on the first
    /// frame it is held.
    /// </summary>
    public float randomNum = 0;

    private void Update()
    {
        //游戏没有开始
        if (UIControl._instance.isGame == false) { return; }
        //到终点后不计时
        if (isAIEnd == false && UIControl._instance.isStart == false)
        {
            // Time runs only while the racer has not finished and UIControl._instance.isStart is
            // false.
            AIUseTimes += Time.deltaTime;
        }
        //显示计算速度
        int sp = AIUseTimes > 0 ? (int)((transform.localPosition.z / AIUseTimes) * 10) : 0;
        // sp is the speed times 10 truncated to an int, so AISpeed keeps one decimal: z 123 after
        // 10 s gives sp 123 and AISpeed 12 + 0.3 = 12.3.
        AISpeed = (float)(sp / 10) + (sp % 10 * 0.1f);
        if (des == false)
        {
            _timer += Time.deltaTime;
            // Ink is a one-shot flag, cleared the same frame; the camera and the delayed clip take
            // over from here.
            if (isGetMoshui)
            {
                isGetMoshui = false;
                AICamera.SetActive(true);
                StartCoroutine(ShowMoshui());
            }
            //一个气泡障碍2s
            if (isGetQipao)
            {
                // moveSpeed is forced to 0 each frame of the 2 s bubble, then set to startSpeed,
                // not back to any boost that was running.
                moveSpeed = 0;
                stopTimer += Time.deltaTime;
                AICamera.SetActive(true);
                if (stopTimer >= 2)
                {
                    isGetQipao = false;
                    moveSpeed = startSpeed;
                    stopTimer = 0;
                    AICamera.SetActive(false);
                    AIplayer._qipao.SetActive(false);
                }
            }
            //碰到弹弓、泥巴、蛋
            if (isGetProp)
            {
                // The camera shown for a slingshot, mud or egg hit is hidden by ShowAIscene after
                // 2 s.
                isGetProp = false;
                AICamera.SetActive(true);
                StartCoroutine(ShowAIscene());
            }
            //AI拾取了一个道具 随机时间后自动发射使用道具
            if (AIplayer._AIprop != PropType.NO)
            {
                // useTimer builds only while a prop is held; once it reaches randomNum the child
                // fires it and the count restarts.
                useTimer += Time.deltaTime;
                if (useTimer >= randomNum)
                {
                    AIplayer.UseProp();
                    useTimer = 0;
                }
            }
            //产蛋
            if (AIplayer.EggNum > 2)
            {
                // Checked every frame: LayEggs is called on each frame EggNum stays above 2, and
                // UseFeidie on each frame dianchiNum is 15 or more.
                AIplayer.LayEggs();
            }
            //蓄电满了15使用大招
            if (AIplayer.dianchiNum >= 15)
            {
                AIplayer.UseFeidie();
            }
            //无敌护盾
            if (_timer <= 5)
            {
                zhaozi.SetActive(true);
            }
            else
            {
                zhaozi.SetActive(false);
            }
            //刷新最近复活点
            for (int i = 0; i < relivePos.Count; i++)
            {
                if (AIplayer.transform.position.z >= relivePos[i].position.z)
                {
                    nearPos = relivePos[i].position;
                }
            }
            //如果AI不死
            if (des == false)
            {
                #region 这段为玩家使用减速、加速、其他障碍等道具的效果
                //玩家点击加速按钮
                if (isSpeedUp == true)
                {
                    // The boost lasts 1.5 s of _timer1 after the ramp, swapping the tail for the
                    // speed effect; on expiry isClickOnce is cleared so the ramp does not restart.
                    AIplayer.tailObj.SetActive(false);
                    AIplayer.jiasuEffect.SetActive(true);
                    _timer1 += Time.deltaTime;
                    if (_timer1 >= 1.5f)
                    {
                        AIplayer.tailObj.SetActive(true);
                        AIplayer.jiasuEffect.SetActive(false);
                        isSpeedUp = false;
                        isClickOnce = false;
                        moveSpeed = startSpeed;
                        AIplayer.addTimer = 0;
                        _timer1 = 0;
                    }
                }
                //没踩到泥巴而加速状态
                if (isSpeedUp == false && isClickOnce == true)
                {
                    // Frame-based ramp: with startSpeed 24 it goes 29, 34, 39, 44, then 49 capped
                    // to 48 on the fifth frame, which sets isSpeedUp.
                    moveSpeed += 5;
                    if (moveSpeed >= startSpeed * 2)
                    {
                        moveSpeed = startSpeed * 2;
                        isSpeedUp = true;
                    }
                }

               
                //踩到泥巴减速状态
                if (isSpeedDown == true)
                {
                    // Zeroing _timer1 on each slowed frame holds a running boost's 1.5 s count at
                    // 0, so the boost cannot expire while the mud lasts.
                    _timer1 = 0;
                    AIplayer.jiasuEffect.SetActive(false);
                    if (isSpeedDownOver == false)
                    {
                        moveSpeed = moveSpeed / 2;
                        isSpeedDownOver = true;
                    }
                    _timer2 += Time.deltaTime;
                    if (_timer2 >= 1)
                    {
                        isSpeedDown = false;
                        isSpeedDownOver = false;
                        moveSpeed = startSpeed;
                        _timer2 = 0;
                        AIplayer.AINiba_qiu.SetActive(false);
                    }
                }

                //碰到弹弓状态
                if (isDangong == true)
                {
                    _timer1 = 0;
                    AIplayer.jiasuEffect.SetActive(false);
                    // A negative speed drives the racer backward: with startSpeed 24 it moves at
                    // -48 units per second for 0.5 s, about 24 units.
                    moveSpeed = -2 * startSpeed;
                    backTimer += Time.deltaTime;
                    if (backTimer >= 0.5f)
                    {
                        isDangong = false;
                        moveSpeed = startSpeed;
                        backTimer = 0;
                    }
                }
                #endregion
                // A bubble holds the ball still for its 2 s, whatever the branches above set.
                if (isGetQipao)
                {
                    moveSpeed = 0;
                }
                //向前移动每帧运动的速度
                step = moveSpeed * Time.deltaTime;
                //向上大跳
                if (isDaJumpUp == true)
                {
                    #region 分步执行
                    //上升越来越慢
                    DaJumpSpeed -= DaJumpStep;
                    // The rise ends when the speed reaches 0; the fall phase reuses DaJumpSpeed,
                    // growing it again by DaJumpStep each frame.
                    if (DaJumpSpeed <= 0)
                    {
                        DaJumpSpeed = 0;
                        isDaJumpUp = false;
                        isDown0 = true;
                    }
                    // Translate moves in local axes, so the racer still advances step along Z
                    // while it climbs.
                    transform.Translate(0, DaJumpSpeed, step);
                    #endregion
                }
                if (isDown0 == true)
                {
                    #region 分步执行
                    //下落越来越快
                    DaJumpSpeed += DaJumpStep;
                    transform.Translate(0, -DaJumpSpeed, step);
                    // Landing snaps Y to exactly one level up and makes that the new jumpV3, so
                    // rounding in the per-frame steps does not build up across jumps.
                    if (transform.localPosition.y <= jumpV3.y + differ)
                    {
                        isDown0 = false;
                        isDaJumpUp = false;
                        DaJumpSpeed = 0.72f;
                        this.transform.localPosition = new Vector3(this.transform.localPosition.x, jumpV3.y + differ, this.transform.localPosition.z);
                        jumpV3 = this.transform.localPosition;
                    }
                    #endregion
                }
                //向下大跳
                if (isDaJumpDown == true)
                {
                    #region 分步执行
                    //梯子离地跳跃到下一层
                    DaJumpSpeed -= DaJumpStep;
                    if (DaJumpSpeed <= 0)
                    {
                        DaJumpSpeed = 0;
                        isDaJumpDown = false;
                        isDown1 = true;
                    }
                    transform.Translate(0, DaJumpSpeed, step);
                    #endregion
                }
                if (isDown1 == true)
                {
                    #region 分步执行
                    //开始往下落
                    DaJumpSpeed += DaJumpStep;
                    transform.Translate(0, -DaJumpSpeed, step);
                    // Same landing rule one level down: the fall passes the height the jump
                    // started from and stops at jumpV3.y - differ.
                    if (transform.localPosition.y <= jumpV3.y - differ)
                    {
                        isDown1 = false;
                        isDaJumpDown = false;
                        DaJumpSpeed = 0.72f;
                        this.transform.localPosition = new Vector3(this.transform.localPosition.x, jumpV3.y - differ, this.transform.localPosition.z);
                        jumpV3 = this.transform.localPosition;
                    }
                    #endregion
                }
                //使用大招飞跃
                if (isUse == true)
                {
                    // The flight runs 5 s at triple speed, climbing 1 unit per frame to at most
                    // currentV3.y + 10, then drops 0.5 per frame back to currentV3.y.
                    _timer = 4;
                    bigTimer += Time.deltaTime;
                    if (bigTimer < 5f)
                    {
                        AIplayer.tailObj.SetActive(false);
                        // step was computed above from the earlier moveSpeed, so triple speed
                        // takes effect from the next frame, through the run move below.
                        moveSpeed = startSpeed * 3;
                        //向上飞升直至最大高度
                        if (transform.localPosition.y >= currentV3.y + 10)
                        {
                            transform.localPosition = new Vector3(this.transform.localPosition.x, currentV3.y + 10, this.transform.localPosition.z);
                        }
                        else
                        {
                            transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 1, this.transform.localPosition.z);
                        }
                    }
                    else
                    {
                        moveSpeed = startSpeed;
                        //飞行结束之后逐步往下落
                        if (transform.localPosition.y <= currentV3.y)
                        {
                            transform.localPosition = new Vector3(this.transform.localPosition.x, currentV3.y, this.transform.localPosition.z);
                            AIplayer.AIFeidie.gameObject.SetActive(false);
                            AIplayer.tailObj.SetActive(true);
                            isUse = false;
                            bigTimer = 0;
                        }
                        else
                        {
                            // _timer stays at 4 while descending, so the shield lasts until
                            // landing and about 1 s beyond.
                            transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y - 0.5f, this.transform.localPosition.z);
                            _timer = 4;
                        }
                    }
                }
                //正常向前跑(前面没有大跳在执行)
                if (isDaJumpUp == false && isDaJumpDown == false && isDown0 == false && isDown1 == false && isCollidBall == false && !AIplayer.isTiaobanDown && !AIplayer.isTiaobanJump)
                {
                    // Forward running is skipped during any big-jump phase, bounce or springboard
                    // state, since those moves carry their own step or set Z directly.
                    transform.Translate(Vector3.forward * step);
                }
                // On a springboard local Z moves at most 0.71 per frame toward a target Z 24 past
                // tiaodianTransf; X and Y are left untouched here.
                if (AIplayer.isTiaobanJump || AIplayer.isTiaobanDown)
                {
                    tTimer += Time.deltaTime * 5 / 3;
                    Vector3 e = new Vector3(AIplayer.tiaodianTransf.position.x, AIplayer.tiaodianTransf.position.y, AIplayer.tiaodianTransf.position.z + 24);
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y, e.z), 0.71f);
                }
                //碰撞到篮球或足球本身也会往后反弹一段，持续0.1s
                if (isCollidBall == true)
                {
                    // The bounce moves back by step each frame until cTimer passes 0.1 s; the
                    // frame that clears it still moves back once more.
                    if (cTimer >= 0.1f)
                    {
                        isCollidBall = false;
                        cTimer = 0;
                    }
                    else
                    {
                        cTimer += Time.deltaTime;
                    }
                    transform.Translate(-Vector3.forward * step);
                }
            }
        }
    }

    /// <summary>
    /// Replaced with a new empty list in Init and StartPlayerGame, dropping any entries from an
    /// earlier run.
    /// </summary>
    [Header("进入触发的障碍物或者无法通过的对象数组")]
    public List<Transform> TriggerList;
    //接受或者AI死亡时展示摄像头暂定时长
    IEnumerator ShowAIscene()
    {
        // Only hides the camera; the flag that showed it was cleared when this started.
        yield return new WaitForSeconds(2);
        AICamera.SetActive(false);
    }

    //播放初始数据
    public void Init()
    {
        // Puts the racer in its pre-race state: des true keeps Update from moving it until
        // StartPlayerGame, and the ball goes to startV3 with the slide control at X.
        for (int i = 0; i < _players.Count; i++)
        {
            //显示的球
            if (i == AIreallyBallID)
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
        AICamera.SetActive(false);
        // Respawn points are cleared here, so they must be added again after Init or nearPos will
        // never update. Until the first is passed, a crash respawns at the start.
        relivePos = new List<Transform>();
        nearPos = startV3;
        zhaozi.SetActive(false);
        tTimer = 0;
        _timer = 0;
        _timer1 = 0;
        _timer2 = 0;
        backTimer = 0;
        bigTimer = 0;
        useTimer = 0;
        AIUseTimes = 0;
        AISpeed = 0;
        DaJumpSpeed = 0.72f;
        isDaJumpUp = false;
        isDaJumpDown = false;
        isDown0 = false;
        isDown1 = false;
        des = true;
        isAIEnd = false;
        _AIuseProp = false;
        isUse = false;
        isDangong = false;
        isSpeedUp = false;
        isSpeedDown = false;
        isSpeedDownOver = false;
        isClickOnce = true;
        // Z places this racer on its starting line; jumpV3 is rebased to that spot so big jumps
        // count levels from height 0.
        this.transform.localPosition = new Vector3(0, 0, Z);
        jumpV3 = transform.localPosition;
        isGetMoshui = false;
        isGetQipao = false;
        isGetProp = false;
        stopTimer = 0;
        _MoshuiAnima.gameObject.SetActive(false);
        AIplayer._AIprop = PropType.NO;
        AIplayer.AINiba_qiu.SetActive(false);
        AIplayer._qipao.SetActive(false);
        AIplayer.AIFeidie.gameObject.SetActive(false);
        AIplayer.ballBoom.SetActive(false);
        AIplayer.gameObject.SetActive(true);
        AIplayer.tailObj.SetActive(false);
        AIplayer.jiasuEffect.SetActive(false);
        AIplayer.EggNum = 0;
        AIplayer.dianchiNum = 0;
        AIplayer.addTimer = 0;
        AIplayer.aliveDownSpeed = 0;
        AIplayer.deathDownSpeed = 0;
        AIplayer.jumpSpeed = AIplayer.ShezhiJumpSpeed;
        AIplayer.slideSpeed = AIplayer.ShezhiSlideSpeed;
        AIplayer.deathDown = false;
        AIplayer.isEndPos = false;
        AIplayer.aliveDown = false;
        AIplayer.jump = false;
        AIplayer.down = false;
        AIplayer.isOff = false;
        AIplayer.isFnish = false;
        AIplayer.isInEndpos = false;
        AIplayer.isInTiaoban = false;
        AIplayer.isTiaobanJump = false;
        AIplayer.isTiaobanDown = false;
        AIplayer.slideLeft = false;
        AIplayer.slideRight = false;
        AIplayer.tiaobanSpeed = AIplayer.shezhiTiaobanSpeed;
        AIplayer._slideControlObj.localPosition = new Vector3(X, 0, 0);
        AIplayer.transform.localPosition = startV3;
        TriggerList = new List<Transform>();
    }

    //开始游戏
    public void StartPlayerGame()
    {
        // Resets the same state as Init but sets des false, so Update moves the racer from the
        // next frame; it keeps relivePos and nearPos and puts the ball at local zero rather than
        // startV3.
        AICamera.SetActive(false);

        isDangong = false;
        DaJumpSpeed = 0.72f;
        isDaJumpUp = false;
        isDaJumpDown = false;
        isDown0 = false;
        isDown1 = false;
        backTimer = 0;
        isUse = false;
        _AIuseProp = false;
        bigTimer = 0;
        useTimer = 0;
        tTimer = 0f;
        this.transform.localPosition = new Vector3(0, 0, Z);

        AIplayer._AIprop = PropType.NO;
        AIplayer.AINiba_qiu.SetActive(false);
        AIplayer._qipao.SetActive(false);
        AIplayer.AIFeidie.gameObject.SetActive(false);
        AIplayer.EggNum = 0;
        AIplayer.dianchiNum = 0;
        AIplayer._slideControlObj.localPosition = new Vector3(X, 0, 0);
        AIplayer.transform.localPosition = new Vector3(0, 0, 0);
        AIplayer.aliveDownSpeed = 0;
        AIplayer.deathDownSpeed = 0;
        AIplayer.deathDown = false;
        AIplayer.aliveDown = false;
        AIplayer.isEndPos = false;
        AIplayer.jump = false;
        AIplayer.down = false;
        AIplayer.isOff = false;
        AIplayer.isInEndpos = false;
        AIplayer.isFnish = false;
        AIplayer.isInTiaoban = false;
        AIplayer.isTiaobanDown = false;
        AIplayer.isTiaobanJump = false;
        AIplayer.tiaobanSpeed = AIplayer.shezhiTiaobanSpeed;
        AIplayer.slideLeft = false;
        AIplayer.slideRight = false;
        AIplayer.jumpSpeed = AIplayer.ShezhiJumpSpeed;
        AIplayer.slideSpeed = AIplayer.ShezhiSlideSpeed;

        AIplayer.jiasuEffect.SetActive(false);
        AIplayer.tailObj.SetActive(true);
        AIplayer.ballBoom.SetActive(false);
        AIplayer.gameObject.SetActive(true);
        des = false;
        TriggerList = new List<Transform>();
        _timer = 0;
        _timer1 = 0;
        _timer2 = 0;
        AISpeed = 0;
        AIUseTimes = 0;
        isAIEnd = false;
        AIplayer.addTimer = 0;
        isSpeedUp = false;
        isSpeedDown = false;
        isSpeedDownOver = false;
        isClickOnce = true;
        // moveSpeed restarts at startSpeed, and isClickOnce true above makes it ramp to double at
        // once.
        moveSpeed = startSpeed;
        isGetMoshui = false;
        isGetQipao = false;
        stopTimer = 0;
        isGetProp = false;
        _MoshuiAnima.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stopping coroutines cancels a pending ReliveAI before des is cleared and any wait that would
    /// hide AICamera, so the camera can be left on.
    /// </summary>
    private void OnDisable()
    {
        //停止和AI相关协程
        StopAllCoroutines();
    }
}
