/*
 * Moves the player's ball and reacts to everything it touches. Each frame, Update either runs a
 * pending fall or reads keyboard and touch input in SlideInputUpdate. It then steps the slide, hop
 * and jump-pad motions; their speeds shrink or grow by fixed steps per frame before snapping back
 * to fixed positions. The trigger callbacks set flags on the Player singleton, count dianchi and
 * EggNum pickups, store a random prop for UseProp, freeze time at teach markers, and start the
 * death or finish sequences. Those sequences run as coroutines that respawn the ball or open
 * relive and result dialogs, with CheckPass saving level progress before Refresh reads it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
/// <summary>
/// Several members share the motion state: slideLeft/slideRight, jump/down and
/// isTiaobanJump/isTiaobanDown. Input or triggers set each pair, and the method that finishes that
/// motion clears it. Most input, prop and Feidie checks refuse to act while any of these is set.
/// </summary>
public class PlayerTrigger : MonoBehaviour
{
    /// <summary>
    /// Set by a praise trigger in PointMode while the praise image is hidden. The next slide
    /// measures praiseDis, and the slide's stop at x -4, 0 or 4 clears this flag and shows a grade
    /// sprite.
    /// </summary>
    [Header("是否进入赞叹语触发")]
    public bool isInPraise = false;
    [Header("触发赞叹语的障碍物的位置")]
    public Vector3 obsV = new Vector3(0,0,0);
    /// <summary>
    /// Stays 0 until a slide starts while isInPraise is set, so only the first slide is measured:
    /// the z gap between obsV and the Player. On landing, 4 or less picks praiseSprites[0], and up
    /// to 5, 6 or 7 picks 1, 2 or 3. Example: obsV.z 106 with the Player at 100 gives 6 and sprite
    /// 2. A gap over 7 keeps whatever sprite was shown before.
    /// </summary>
    [Header("触发赞叹语距离")]
    public float praiseDis = 0;
    [Header("通过终点是否处于教学模式")]
    public bool isPassInTeach = false;
    /// <summary>
    /// The teach flags are set only on level 0 by their markers, which also set Time.timeScale to
    /// 0. isLeftTeach blocks right slides, isRightTeach blocks left slides, and isPushTeach and
    /// isTrrigerTeach block both. Nothing in this class clears them.
    /// </summary>
    [Header("在教学阶段是否触发左滑教学")]
    public bool isLeftTeach = false;
    [Header("在教学阶段是否触发右滑教学")]
    public bool isRightTeach = false;
    [Header("在教学阶段是否触发加速教学")]
    public bool isPushTeach = false;
    [Header("在教学阶段是否触发长按加速进球教学")]
    public bool isTrrigerTeach = false;
    [Header("在教学阶段是否触发加速带教学")]
    public bool isJiasudaiTeach = false;
    /// <summary>
    /// Set by any W, A or D press, or by a touch start, while isJiasudaiTeach is on.
    /// </summary>
    [Header("在教学阶段触发加速带教学时只需触摸屏幕即可完成加速带教学")]
    public bool isFnishJiasudai = false;
    /// <summary>
    /// Set by an off marker. It is cleared by an open marker or by any teach marker. While it is
    /// true, a W hold or a long touch ends SlideInputUpdate for that frame without touching the
    /// speed-up flags.
    /// </summary>
    [Header("在跳板路段触发停止加速")]
    public bool isOff = false;
    [Header("是否进入跳板路段")]
    public bool isInTiaoban = false;
    /// <summary>
    /// Set by the endPos marker. UseFeidie refuses to run while it is set.
    /// </summary>
    [Header("是否进入结束路段")]
    public bool isInEndpos = false;
    /// <summary>
    /// Set on reaching the end layer. CheckPass and Refresh act only when it is true, so after a
    /// death they save and report nothing.
    /// </summary>
    [Header("玩家是否完赛")]
    public bool isFnish = false;
    [Header("是否解锁下一关")]
    public bool isOpenNext = false;
    [Header("获得的电池个数")]
    public int dianchiNum = 0;
    /// <summary>
    /// Kept between 0 and 3: a pickup caps it at 3 and LayEggs spends one. It indexes
    /// RunDlg.NumSprites directly, so that array needs at least four entries.
    /// </summary>
    [Header("捡到的同颜色的蛋的个数")]
    public int EggNum = 0;
    /// <summary>
    /// This is the per-frame rise of a jump-pad launch. TiaobanJump subtracts tiaobanStep before
    /// moving, so 0.375 gives moves of 0.207 and then 0.039. On the third frame the speed would be
    /// -0.129, so it is clamped to 0 and the fall starts; TiaobanDown then adds the step back each
    /// frame.
    /// </summary>
    [Header("跳板实时跳跃速度")]
    public float tiaobanSpeed = 0.375f;
    [Header("设置跳板跳跃速度")]
    public float shezhiTiaobanSpeed = 0.375f;
    [Header("是否经过跳板起跳")]
    public bool isTiaobanJump = false;
    [Header("是否经过跳板下降")]
    public bool isTiaobanDown = false;
    [Header("跳板跳跃步长")]
    public float tiaobanStep = 0.168f;
    [Header("是否上升")]
    public bool jump = false;
    [Header("是否下降")]
    public bool down = false;
    /// <summary>
    /// Set by the endJump layer. It blocks slides and the hops they start, props, eggs and the
    /// Feidie for the rest of the run.
    /// </summary>
    [Header("在终点冲刺阶段只能左右移动无法跳跃")]
    public bool isEndPos = false;
    [Header("设置跳跃速度")]
    public float ShezhiJumpSpeed = 0.75f;
    /// <summary>
    /// Jump subtracts jumpStep before each move. From 0.75 with a step of 0.05, the hop rises 0.70,
    /// 0.65 and so on down to 0.05, about 5.25 in all over roughly 15 frames. Down then adds the
    /// step back each frame.
    /// </summary>
    [Header("跳跃的速度")]
    public float jumpSpeed = 0.75f;
    [Header("跳跃的步长")]
    public float jumpStep = 0.05f;
    /// <summary>
    /// Set by an alivedown trigger. Update then moves the ball down and forward, faster each frame,
    /// until it sits 10 below Player.jumpV3.y.
    /// </summary>
    [Header("碰到下降路段球掉落到下降路段上")]
    public bool aliveDown = false;
    [Header("碰到下降路段球掉落到下降路段上下降的速度")]
    public float aliveDownSpeed = 0;
    /// <summary>
    /// Set by a deathdown trigger. Update drops the ball with a speed that grows by 0.1 per frame;
    /// once local y reaches -10 it runs the death handling.
    /// </summary>
    [Header("碰到空路段下降死亡")]
    public bool deathDown = false;
    [Header("碰到空的路段下降的速度")]
    public float deathDownSpeed = 0;
    [Header("设置的左右滑动速度")]
    public float ShezhiSlideSpeed = 0.46f;
    /// <summary>
    /// Left and Right move by this amount and then subtract slideStep, so from 0.46 the moves are
    /// 0.46, 0.435, 0.41 and so on. Thirteen frames add up to about 4.03, enough to pass x -4
    /// starting from 0.
    /// </summary>
    [Header("左右滑动的实时速度")]
    public float slideSpeed = 0.46f;
    [Header("左右滑动的步长")]
    public float slideStep = 0.025f;
    /// <summary>
    /// While either flag is set, no new slide can start. Left and Right clear their own flag three
    /// frames after the motion stops.
    /// </summary>
    [Header("是否左滑")]
    public bool slideLeft = false;
    [Header("是否右滑")]
    public bool slideRight = false;
    /// <summary>
    /// When a slide reaches its x target or runs out of speed, isStop makes Left/Right count sTimer
    /// for three frames. Only then is the slide flag cleared, which keeps a new slide from starting
    /// at once.
    /// </summary>
    public bool isStop = false;
    public int sTimer = 0;
    /// <summary>
    /// Reset and shaken on every contact death.
    /// </summary>
    public  CameraMove cameraMove;
    /// <summary>
    /// Unscaled time of the last touch start. From 0.2 s after it, a held touch counts as a long
    /// press.
    /// </summary>
    float _touchTime = 0f;
    //水平滑动触发最小距离，单位像素
    float _horizChangeDistance = 20f;
    //垂直滑动触发最小距离，单位像素
    float _vertChangeDistance = 15f;
    [Header("主摄像机")]
    public Camera MainCamera;
    [Header("UI摄像机")]
    public Camera UICamera;
    [Header("画布")]
    public Transform canvas;
    [Header("关卡新纪录弹窗")]
    public NewRewardTip newRewardTip;
    /// <summary>
    /// The coins from a basketball or football in PointMode fly here. It is pulsed to scale 1.2 and
    /// back as they arrive.
    /// </summary>
    [Header("关卡模式收集金币位置")]
    public Transform pointCoinPos;
    //手指按下一瞬间记录的位置
    float _touchBeganPosX = 0f;
    float _touchBeganPosY = 0f;
    //手指是否在移动
    public bool _fingerMove = false;
    [Header("球上面的气泡动画")]
    public GameObject _qipao;
    /// <summary>
    /// Holds the prop from the last prop pickup; a new pickup overwrites it. UseProp resets it to
    /// NO only when the prop is actually spent.
    /// </summary>
    [Header("得到的道具")]
    public PropType _prop;
    [Header("踩到泥巴时球上面的泥巴罩子")]
    public GameObject Niba_qiu;
    [Header("在长按时是否已经播放加速音效")]
    public bool isPlaying = false;
    /// <summary>
    /// Update adds Time.deltaTime and skips falls and input until this passes 0.5. Because
    /// deltaTime is 0 while timeScale is 0, paused time does not count.
    /// </summary>
    [Header("开始前0.5S禁止滑动")]
    public float _time = 0f;
    /// <summary>
    /// Counts relive dialogs shown in PointMode. Start resets it, and both the fall and the
    /// contact-death paths read it.
    /// </summary>
    [Header("复活次数")]
    public int reliveTimes = 0;
    [Header("球的旋转速度")]
    public float rotateSpeed = 20;
 [Header("释放大招时显示飞碟")]
    public Animator Feidie;
    /// <summary>
    /// Local position recorded in Start. Every landing from a hop or jump pad snaps the ball back
    /// here, so it fixes the resting height.
    /// </summary>
    [Header("开始的位置")]
    Vector3 startV3 ;
    [Header("炸裂特效")]
    public GameObject ballBoom;
    [Header("拖尾")]
    public GameObject tailObj;
    [Header("加速拖尾特效")]
    public GameObject jiasuEffect;
    [Header("大跳加速线特效")]
    public GameObject xianEffect;
    [Header("控制左右移动的父物体")]
    public Transform _slideControlObj;
    [Header("控制旋转的子物体")]
    public Transform _rotateControlBall;
    [Header("结束击中靶子的特效")]
    public GameObject End;

    /// <summary>
    /// Threshold for a swipe. deltaPosition.x times 0.01 must pass it, so a finger must move more
    /// than 15 pixels in a single frame.
    /// </summary>
    float _speed = 0.15f;
    public Transform tiaodianTransf;
    /// <summary>
    /// Makes the last-time warning in PointMode appear only once per run.
    /// </summary>
    public bool isEndShow = false;
    /// <summary>
    /// Holds the latest prop roll, 0 to 99.
    /// </summary>
    int num = 0;

    /// <summary>
    /// Restores run state when the component starts: it clears flags and counters, copies the set
    /// jump, slide and jump-pad speeds into their live values, hides the effects and the Feidie,
    /// and records startV3.
    /// </summary>
    void Start()
    {
        dianchiNum = 0;
        isOff = false;
        isInEndpos = false;
        isInTiaoban = false;

        rotateSpeed = 20;
        obsV = new Vector3(0, 0, 0);
        praiseDis = 0;
        isPassInTeach = false;
        isInPraise = false;
        isPlaying = false;
        _touchTime = 0;
        reliveTimes = 0;
        jumpSpeed = ShezhiJumpSpeed;
        slideSpeed = ShezhiSlideSpeed;
        Niba_qiu.SetActive(false);
        _qipao.SetActive(false);
        Feidie.gameObject.SetActive(false);
        _prop = PropType.NO;
        tiaobanSpeed = shezhiTiaobanSpeed;
        startV3 = transform.localPosition;
        ballBoom.SetActive(false);

        // The ballBoom particle color is indexed by chooseBallID, so ballBoomColors needs an entry
        // for every selectable ball ID. It is set through Player._instance.player.
        Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor =UserData._instance.ballBoomColors[UserData._instance.chooseBallID];

        jiasuEffect.SetActive(false);
        xianEffect.SetActive(false);
        End.SetActive(false);
        // Shows the visible ball again, since the death sequences hide it.
        _rotateControlBall.gameObject.SetActive(true);
    }
    void OnEnable()
    {
        _fingerMove = true;
    }
    void OnDisable()
    {
        
        
    }
    /// <summary>
    /// Turns this frame's input into flags. W held, or a touch held 0.2 s, sets the Player speed-up
    /// flags. A/D or a horizontal swipe starts a slide plus a hop, and lifting a touch sets
    /// isSpeedUp. Keyboard checks run first, so a touch hold can set isClickOnce again after the W
    /// branch cleared it in the same frame. Every return leaves the whole method for that frame.
    /// </summary>
    void SlideInputUpdate()
    {
        // While isGetQipao is set by a qipao contact, all input is ignored. Nothing in this class
        // clears it.
        if (Player._instance.isGetQipao)
        {
            return;
        }
        // Speed-up input is read only while no hop is active, so isClickOnce keeps its last value
        // through a hop.
        if (!jump && !down)
        {
            // W counts only while playing and while isSpeedDown is false. After a niba contact,
            // holding W therefore only keeps clearing isClickOnce.
            if (Input.GetKey(KeyCode.W)&& Player._instance.isPlay && !Player._instance.isSpeedDown)
            {
                if (isOff)
                {
                    return;
                }
                if(isJiasudaiTeach)
                {
                    isFnishJiasudai = true;
                }
                Player._instance.isClickOnce = true;
                Player._instance.isSpeedDown = false;
                Player._instance.isSpeedDownOver=false;
                // Plays the jiasu sound once per hold. isPlaying is reset only when a touch ends.
                if (!isPlaying)
                {
                    AudioManager._instance.PlayAudioEffect("jiasu", false);
                    isPlaying = true;
                }
        }
            else
            {
                // Any frame without a qualifying W hold clears isClickOnce, so letting go of W
                // stops the request.
                Player._instance.isClickOnce = false;
            }
        }
        // GetKeyDown fires only on the press frame, and a press counts only while no slide is
        // running.
        if (!slideLeft && !slideRight)
        {
            if (Input.GetKeyDown(KeyCode.A) && Player._instance.isPlay)
            {
                if (!isEndPos)
                {
                    if (isJiasudaiTeach)
                    {
                        isFnishJiasudai = true;
                    }
                    // This return leaves SlideInputUpdate, so a blocked left press also skips the
                    // right-key and touch checks for that frame.
                    if (isRightTeach|| isPushTeach|| isTrrigerTeach)
                    {
                        return;
                    }
                    slideLeft = true;
                    // The distance is measured only while praiseDis is still 0, so later slides
                    // before the grade do not change it.
                    if (isInPraise)
                    {
                        if(praiseDis<=0)
                        {
                            praiseDis = Mathf.Abs(obsV.z - Player._instance.transform.position.z);

                        }
                    }
                    // During the Feidie a slide still happens, but it fires a Feidie animation
                    // trigger instead of a hop.
                    if (Player._instance.isUse)
                    {
                        Feidie.SetTrigger("left");
                    }
                    if (!down)
                    {
                        if (!jump)
                        {
                            // A slide also starts a hop unless a jump-pad motion or the Feidie is
                            // running. Lane changes therefore arc upward.
                            if(!isTiaobanJump && !isTiaobanDown && !Player._instance.isUse)
                            {
                                jump = true;
                                AudioManager._instance.PlayAudioEffect("jump", false);
                            }
                          
                           
                        }
                    }
                }
            }

        }
        // Mirrors the A branch, with the direction and the blocking teach flags swapped.
        if (!slideRight && !slideLeft)
        {
            if (Input.GetKeyDown(KeyCode.D) && Player._instance.isPlay)
            {
                if (!isEndPos)
                {
                    if (isJiasudaiTeach)
                    {
                        isFnishJiasudai = true;
                    }
                    if (isLeftTeach|| isPushTeach || isTrrigerTeach)
                    {
                        return;
                    }
                    slideRight = true;
                    if (isInPraise)
                    {
                        if (praiseDis <= 0)
                        {
                            praiseDis = Mathf.Abs(obsV.z - Player._instance.transform.position.z);
                        }
                    }
                    if (Player._instance.isUse)
                    {
                        Feidie.SetTrigger("right");
                    }
                    if (!down)
                    {
                        if (!jump)
                        {
                            if (!isTiaobanJump && !isTiaobanDown && !Player._instance.isUse)
                            {

                                jump = true;
                                AudioManager._instance.PlayAudioEffect("jump", false);
                            }
                        }
                    }
                }
            }

        }
        // Only the first touch is read.
        if (Input.touchCount > 0 && Player._instance.isPlay)
        {
            Touch _currentTouch = Input.GetTouch(0);
            if (_currentTouch.phase == TouchPhase.Began)
            {
                if (isJiasudaiTeach)
                {
                    isFnishJiasudai = true;
                }
                // Unscaled time keeps counting while teach markers hold Time.timeScale at 0, so
                // the 0.2 s hold still works during a paused teach step.
                _touchTime = Time.unscaledTime;
                _touchBeganPosX = _currentTouch.position.x;
                _touchBeganPosY = _currentTouch.position.y;
            }
            else if (_currentTouch.phase == TouchPhase.Moved ||
                     _currentTouch.phase == TouchPhase.Stationary)
            {
                // deltaPosition is the pixel movement since the last frame. Example: 20 px gives
                // 0.2, which passes 0.15 and starts a right slide; -10 px gives -0.1, too small
                // for a left slide.
                Vector3 _tmpV2 = Input.GetTouch(0).deltaPosition;
                float xx = _tmpV2.x * 0.01f;
                //move是拖动，stationaty是静止触摸
                //判断横向移动的距离是否大于设定值
                if (xx<-_speed && !slideLeft && !slideRight && !isEndPos)
                {
                    if(isRightTeach || isPushTeach || isTrrigerTeach)
                    {
                        return;
                    }
                    slideLeft = true;
                    if (isInPraise)
                    {
                        if (praiseDis <= 0)
                        {
                            praiseDis = Mathf.Abs(obsV.z - Player._instance.transform.position.z);
                        }
                    }
                    if (Player._instance.isUse)
                    {
                        Feidie.SetTrigger("left");
                    }
                    if (!down)
                    {
                        if (!jump)
                        {
                            if (!isTiaobanJump && !isTiaobanDown && !Player._instance.isUse)
                            {

                                jump = true;
                                AudioManager._instance.PlayAudioEffect("jump", false);
                            }
                        }
                    }
                }
                if (xx>_speed && !slideLeft && !slideRight && !isEndPos)
                {
                    if (isLeftTeach|| isPushTeach || isTrrigerTeach)
                    {
                        return;
                    }
                    slideRight= true;
                    if (isInPraise)
                    {
                        if (praiseDis <= 0)
                        {
                            praiseDis = Mathf.Abs(obsV.z - Player._instance.transform.position.z);
                        }
                    }
                    if (Player._instance.isUse)
                    {
                        Feidie.SetTrigger("right");
                    }
                    if (!down)
                    {
                        if (!jump)
                        {
                            if (!isTiaobanJump && !isTiaobanDown && !Player._instance.isUse)
                            {

                                jump = true;
                                AudioManager._instance.PlayAudioEffect("jump", false);
                            }
                        }
                    }
                }
                // From 0.2 s after the touch start, every Moved or Stationary frame sets the
                // speed-up flags unless isSpeedDown is set. Before that, each frame clears
                // isClickOnce. A swipe that started a slide still counts toward the hold time.
                if (Time.unscaledTime - _touchTime >= 0.2f)
                {
                    if (!Player._instance.isSpeedDown)
                    {


                        if (isOff)
                        {
                            return;
                        }
                        Player._instance.isClickOnce = true;
                        Player._instance.isSpeedDown = false;

                        Player._instance.isSpeedDownOver = false;
                        if (!isPlaying)
                        {
                            AudioManager._instance.PlayAudioEffect("jiasu", false);
                            isPlaying = true;
                        }

                    }
                    
                }
                else
                {
                    Player._instance.isClickOnce = false;
                }
            }
            else if (_currentTouch.phase == TouchPhase.Ended)
            {
                
                // Lifting the finger sets isSpeedUp, clears the hold request and resets isPlaying,
                // so the next hold plays the jiasu sound again.
                Player._instance.isSpeedUp = true;
                Player._instance.isClickOnce = false;
                isPlaying = false;
            }
        }
    }
    /// <summary>
    /// Nothing moves outside a running game or once Player.des is set. At 15 dianchi, UseFeidie is
    /// retried every frame until it can fire, and the ball's spin follows moveSpeed. After the
    /// first 0.5 s, an aliveDown or deathDown fall takes the whole frame. Otherwise input is read
    /// and each active motion advances once, so a slide and a hop can move in the same frame.
    /// </summary>
    void Update()
    {
        if(!UIControl._instance.isGame)
        {
            return;
        }
        if(Player._instance.des)
        {
            return;
        }
        // UseFeidie refuses while any motion runs, so this keeps retrying each frame until the
        // ball is free.
        if(dianchiNum>=15)
        {
            UseFeidie();
        }
        if (UIControl._instance.gameMode == GameMode.PointMode)
        {
            if(!isEndShow)
            {
                // Example: a time limit of 60 shows the warning once myUseTimes reaches 55.
                if(Player._instance.myUseTimes>=UserData._instance.TimeLimits[UserData._instance.currentPointID]-5)
                {
                    isEndShow = true;
                    UIControl._instance.lastTime.SetActive(true);
                }
               
            }
        }
        // Example: moveSpeed 24 gives 20 degrees per frame about x. The spin is per frame, not per
        // second.
        rotateSpeed = Player._instance.moveSpeed*20/24;
        _rotateControlBall.Rotate(new Vector3(1,0,0)*rotateSpeed);
        _time += Time.deltaTime;
        if (_time>0.5f)
        {
            if (aliveDown)
            {
                // Translate works in local space along (0,-1,1), so the ball goes down and forward
                // by equal amounts. The speed grows 0.05 each frame: 0.05, 0.10, 0.15 drop it 0.3
                // over the first three frames.
                aliveDownSpeed+=0.05f;
                transform.Translate(new Vector3(0, -1, 1) * aliveDownSpeed);
                if (transform.localPosition.y <= Player._instance.jumpV3.y-10)
                {
                    // Clamps y exactly 10 below jumpV3 and ends the fall with its speed reset.
                    transform.localPosition = new Vector3(transform.localPosition.x, Player._instance.jumpV3.y-10, transform.localPosition.z);
                    aliveDownSpeed = 0;
                    aliveDown = false;
                }
            }
            else if (deathDown)
            {
                
                // Same fall as above but accelerating 0.1 per frame. Reaching local y -10 counts
                // as a death.
                deathDownSpeed+=0.1f;
                transform.Translate(new Vector3(0, -1, 1) * deathDownSpeed);
                if (transform.localPosition.y <= -10)
                {
                    AudioManager._instance.PlayAudioEffect("death", false);
                    SDKTool._instan.Vibrations(50, true);
                   
                    // Setting des stops Update and the enter triggers from doing anything until it
                    // is cleared.
                    Player._instance.des = true;
                    if (UIControl._instance.gameMode == GameMode.WarMode)
                    {
                        RunDlg._instance.toEndDistance.gameObject.SetActive(true);
                    }
                    else
                    {
                        CheckpointRunDlg._instance.timeGo.speed = 0;
                        CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                            
                    }
                    jiasuEffect.SetActive(false);
                    tailObj.SetActive(false);
                    deathDownSpeed = 0;
                    deathDown = false;
                    _rotateControlBall.gameObject.SetActive(false);
                    Player._instance.zhaozi.SetActive(false);
                    Player._instance.FeidieJiasu_Xian.SetActive(false);
                    Feidie.gameObject.SetActive(false);
                    // In WarMode the respawn happens right away at Player.nearPos. The Player root
                    // is put at x 0 and 0.85 above nearPos.y, the slide parent takes nearPos.x,
                    // and the ball's own offset is reset to zero.
                    if (UIControl._instance.gameMode == GameMode.WarMode)
                    {
                        Vector3 t = Player._instance.transform.position;
                        Vector3 s = Player._instance.nearPos;
                        Player._instance.transform.localPosition = new Vector3(0, s.y + 0.85f, s.z);
                        Player._instance.player._slideControlObj.localPosition = new Vector3(s.x, 0, 0);
                        Player._instance.player.transform.localPosition = Vector3.zero;
                        Player._instance.player._rotateControlBall.gameObject.SetActive(true);
                        Player._instance.daojishi.SetActive(true);

                    }
                    else
                    {
                        // On level 0 the teach run restarts through AgainTeach. Otherwise the
                        // relive dialog opens while reliveTimes is under 2, giving up to two
                        // relives from falls. After that come CheckPass, the result dialog and
                        // Refresh, which save nothing because isFnish is false.
                        if (GameData._instance.GetInt("currentPointID", 0) == 0)
                        {
                            Debug.LogError("1111111111111");
                            CheckpointRunDlg._instance.isDeathInteach = true;
                            CheckpointRunDlg._instance.AgainTeach();
                           
                        }
                        else
                        {
                            if (reliveTimes < 2)
                            {
                                UIControl._instance.ShowDlg(DlgId.reliveDlg);
                                reliveTimes++;

                            }
                            else
                            {
                                Player._instance.player.CheckPass();
                                UIControl._instance.ShowDlg(DlgId.ResultDlg2);
                                Refresh();
                            }
                           
                        }

                    
                    
                    }
                   
                }
                
            }
            else
            {
                // Input is read before the motion steps, so a slide moves on the same frame its
                // key goes down.
                SlideInputUpdate();
                if (slideLeft)
                {
                    Left();
                }
                if (slideRight)
                {
                    Right();
                }
                if (jump)
                {
                    Jump();
                }
                if (down)
                {
                    Down();
                }
                if (isTiaobanJump)
                {
                    TiaobanJump();
                }
                if (isTiaobanDown)
                {
                    TiaobanDown();
                }
            }
        }
        
    
    }
    /// <summary>
    /// Spends 15 dianchi on the Feidie. It refuses after death, outside a game, during any hop,
    /// drop, big jump, jump pad or running Feidie, and in the end sections. Player.isUse then
    /// blocks hops and props, the current Player position is kept in currentV3, and the Feidie and
    /// its line effect replace the tail.
    /// </summary>
    public void UseFeidie()
    {
        if (Player._instance.des || !UIControl._instance.isGame)
        {
            return;
        }
        
        if (jump || down || Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 || 
            Player._instance.isDown0 || isTiaobanJump || isTiaobanDown || Player._instance.isUse|| isEndPos || isInEndpos)
        {
            return;
        }
        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            // The count display is refreshed before the check and again after the reset, so the UI
            // always matches dianchiNum.
            RunDlg._instance.CheckDianchiNum();
        }
        else
        {
            CheckpointRunDlg._instance.CheckDianchiNum();

        }
        // Below 15, for example when called directly, it returns after refreshing the count.
        if (dianchiNum<15)
        {
            return;
        }
        SDKTool._instan.TrackStatistics("event_11");
        dianchiNum = 0;
        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            RunDlg._instance.CheckDianchiNum();
        }
        else
        {
            CheckpointRunDlg._instance.CheckDianchiNum();
        }
        AudioManager._instance.PlayAudioEffect("feidie", false);
        Player._instance.isUse = true;
        UIControl._instance.feidieBgAnima.gameObject.SetActive(true);
        UIControl._instance.feidieBgAnima.Play("feidieBgAnima");
        // AnimListener hides the background once that animation finishes.
        StartCoroutine( UserData._instance.AnimListener(UIControl._instance.feidieBgAnima, "feidieBgAnima",()=>
        {
            UIControl._instance.feidieBgAnima.gameObject.SetActive(false);
        }));
        UIControl._instance.starsAnima.gameObject.SetActive(true);
        Player._instance.currentV3 = Player._instance.transform.localPosition;

        
        Feidie.gameObject.SetActive(true);
        Player._instance.FeidieJiasu_Xian.SetActive(true);
        tailObj.SetActive(false);
    }
    /// <summary>
    /// Spends one EggNum to drop a yellowBall obstacle marked _propType.My and adds it to obsList.
    /// It refuses in the same busy states as UseFeidie, except that only isEndPos is checked for
    /// the end. With EggNum 0 it only shows maskImage.
    /// </summary>
    public void LayEggs()
    {
        if (Player._instance.des || !UIControl._instance.isGame)
        {
            return;
        }
        if (jump || down || Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 ||
            Player._instance.isDown0 || isTiaobanJump || isTiaobanDown || Player._instance.isUse|| isEndPos)
        {
            return;
        }
        if(EggNum<1)
        {
            RunDlg._instance.maskImage.SetActive(true);
            return;
        }
        // Example: going from 2 to 1 shows NumSprites[1]; going from 1 to 0 also shows the mask.
        EggNum--;
        if (EggNum<1)
        {
            RunDlg._instance.maskImage.SetActive(true);
        }
        RunDlg._instance.EggsNum.sprite = RunDlg._instance.NumSprites[EggNum];
        AudioManager._instance.PlayAudioEffect("xiadan", false);
        Obstem yellowBall = ObstacleControl._instance.CreateObs(transform, ObstacleType.yellowBall,0,0,0,0);

        yellowBall._prop = _propType.My;
        // After unparenting, localPosition is the world position. The next line places the egg 0.8
        // lower and 2 behind where it spawned on the ball.
        yellowBall.transform.parent = null;
        yellowBall.transform.localPosition = new Vector3(yellowBall.transform.localPosition.x, yellowBall.transform.localPosition.y -0.8f, yellowBall.transform.localPosition.z - 2);
        UserData._instance.obsList.Add(yellowBall);
    }
    /// <summary>
    /// Two seconds after a niba is placed, shows Missattack if the target AI's AICamera is
    /// inactive, and hides it otherwise.
    /// </summary>
    IEnumerator JudgeNiba(AIPlayer AI)
    {
        yield return new WaitForSeconds(2f);
        if (!AI.AICamera.activeInHierarchy)
        {
            RunDlg._instance.Missattack.SetActive(true);
        }
        else
        {
            RunDlg._instance.Missattack.SetActive(false);
        }
    }
    /// <summary>
    /// Spends _prop against the two AIs, ranked by local z. Niba, Qipao and Dangong refuse while
    /// the ball is busy or sliding; they then keep the prop and leave PropObj shown. Moshui and
    /// Huzhao have no such check. Every case that reaches the end of the switch hides PropObj,
    /// including NO.
    /// </summary>
    public void UseProp()
    {
        if(!UIControl._instance.isGame)
        {
            return;
        }
        if (Player._instance.des)
        {
            return;
        }
        // Needs at least two AIPlayers. The z comparisons are strict, so exact ties fall through
        // to each chain's last branch.
        AIPlayer AI1 = UIControl._instance.AIPlayers[0];
        AIPlayer AI2 = UIControl._instance.AIPlayers[1];
        float myZ = Player._instance.transform.localPosition.z;
        float AI1Z = AI1.transform.localPosition.z;
        float AI2Z = AI2.transform.localPosition.z;
        switch (_prop)
        {
            case PropType.NO:
                break;
            case PropType.Niba:
                if (Player._instance.des || jump || down ||
              Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 ||
               Player._instance.isDown0 || isTiaobanJump || isTiaobanDown || Player._instance.isUse || slideLeft || slideRight || isEndPos)
                {
                    return;
                }
                AudioManager._instance.PlayAudioEffect("xiadan", false);
                Obstem obj = ObstacleControl._instance.CreateObs(transform, ObstacleType.niba,0, 0, 0, 0);

                obj._prop = _propType.My;
                obj.transform.parent = null;
                Vector3 v6 = new Vector3(0, 0, 0); ;
                // The niba goes 5 ahead of the AI right behind the player. Example: me at 100, AI1
                // at 90, AI2 at 80 puts it at z 95 in AI1's lane.
                if ((myZ > AI1Z && AI1Z > AI2Z) || (AI2Z > myZ && myZ > AI1Z))
                {
                    // The lane comes from the sign of the AI's slide x. Equality with 0 works
                    // because slides snap exactly to 0 at the centre.
                    if(AI1.AIplayer._slideControlObj.transform.localPosition.x<0)
                    {
                        v6 = new Vector3(-4f, obj.transform.localPosition.y - 0.8f, AI1.transform.localPosition.z + 5);

                    }
                    else if(AI1.AIplayer._slideControlObj.transform.localPosition.x==0)
                    {
                        v6 = new Vector3(0f, obj.transform.localPosition.y - 0.8f, AI1.transform.localPosition.z + 5);
                    }
                    else
                    {
                        v6 = new Vector3(4f, obj.transform.localPosition.y - 0.8f, AI1.transform.localPosition.z + 5);
                    }
                    StartCoroutine(JudgeNiba(AI1));
                }
                else if ((myZ > AI2Z && AI2Z > AI1Z) || (AI1Z > myZ && myZ > AI2Z))
                {
                    if (AI2.AIplayer._slideControlObj.transform.localPosition.x < 0)
                    {
                        v6 = new Vector3(-4f, obj.transform.localPosition.y - 0.8f, AI2.transform.localPosition.z + 5);

                    }
                    else if (AI2.AIplayer._slideControlObj.transform.localPosition.x == 0)
                    {
                        v6 = new Vector3(0f, obj.transform.localPosition.y - 0.8f, AI2.transform.localPosition.z + 5);
                    }
                    else
                    {
                        v6 = new Vector3(4f, obj.transform.localPosition.y - 0.8f, AI2.transform.localPosition.z + 5);
                    }
                    StartCoroutine(JudgeNiba(AI2));
                }
                else
                {
                    RunDlg._instance.NopersonAfter.SetActive(true);
                    v6 = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y-0.8f,obj.transform.localPosition.z-2);
                }
                obj.transform.localPosition = v6;
                UserData._instance.obsList.Add(obj);
                _prop = PropType.NO;
                break;
            // Moshui marks an AI ahead of the player. In the lead, only NopersonBefore shows. In
            // second place, the AI in front is marked. In last place, the leading AI is marked,
            // and exact ties go to AI2.
            case PropType.Moshui:
                AudioManager._instance.PlayAudioEffect("xiadan", false);
                if ((myZ > AI1Z && AI1Z > AI2Z))
                {
                    RunDlg._instance.NopersonBefore.SetActive(true);
                }
                else if ((myZ > AI2Z && AI2Z > AI1Z))
                {
                    RunDlg._instance.NopersonBefore.SetActive(true);
                }
                else if ((AI1Z > myZ && myZ > AI2Z))
                {
                    AI1.isGetMoshui = true;
                }
                else if ((AI1Z > AI2Z && AI2Z > myZ))
                {
                    AI1.isGetMoshui = true;
                }
                else if ((AI2Z > myZ && myZ > AI1Z))
                {
                    AI2.isGetMoshui = true;
                }
                else
                {
                    AI2.isGetMoshui = true;
                }
                RunDlg._instance.useMoshui.gameObject.SetActive(true);
                RunDlg._instance.useMoshui.Play("useMoshuiProp");
                StartCoroutine( UserData._instance.AnimListener(RunDlg._instance.useMoshui, "useMoshuiProp",()=>
                {
                    RunDlg._instance.useMoshui.gameObject.SetActive(false);
                }));
                _prop = PropType.NO;
                break;
            case PropType.Qipao:
                if (Player._instance.des || jump || down ||
              Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 ||
               Player._instance.isDown0 || isTiaobanJump || isTiaobanDown || Player._instance.isUse || slideLeft || slideRight || isEndPos)
                {
                    return;
                }
                AudioManager._instance.PlayAudioEffect("xiadan", false);
                Obstem qipao = ObstacleControl._instance.CreateObs(transform, ObstacleType.qipao,0, 0, 0, 0);

                qipao._prop = _propType.My;
                qipao.transform.parent = null;
                // The bubble is placed at world x 0, y 0. In the lead it goes 220 ahead of the
                // player; otherwise it goes 20 ahead of the same AI Moshui would pick.
                if ((myZ > AI1Z && AI1Z > AI2Z))
                {
                    RunDlg._instance.NopersonBefore.SetActive(true);
                    qipao.transform.position = new Vector3(0, 0, transform.position.z + 220);
                }
                else if ((myZ > AI2Z && AI2Z > AI1Z))
                {
                    RunDlg._instance.NopersonBefore.SetActive(true);
                    qipao.transform.position = new Vector3(0, 0, transform.position.z + 220);
                }
                else if ((AI1Z > myZ && myZ > AI2Z))
                {
                    qipao.transform.position = new Vector3(0, 0, AI1.transform.position.z + 20);
                }
                else if ((AI1Z > AI2Z && AI2Z > myZ))
                {
                    qipao.transform.position = new Vector3(0, 0, AI1.transform.position.z + 20);
                }
                else if ((AI2Z > myZ && myZ > AI1Z))
                {
                    qipao.transform.position = new Vector3(0, 0, AI2.transform.position.z + 20);
                }
                else
                {
                    qipao.transform.position = new Vector3(0, 0, AI2.transform.position.z + 20);
                }
                UserData._instance.obsList.Add(qipao);
                RunDlg._instance.useQipao.gameObject.SetActive(true);
                RunDlg._instance.useQipao.Play("useQipaoProp");
                StartCoroutine( UserData._instance.AnimListener(RunDlg._instance.useQipao, "useQipaoProp",()=>
                {
                    RunDlg._instance.useQipao.gameObject.SetActive(false);
                }));
                _prop = PropType.NO;
                break;
            case PropType.Huzhao:
                // The contact handlers let a hit pass while _timer is 5 or less and then set it to
                // 6, so resetting it to 0 covers a single hit.
                Player._instance._timer = 0;
                AudioManager._instance.PlayAudioEffect("xiadan", false);
                _prop = PropType.NO;
                break;
            case PropType.Dangong:
                if (Player._instance.des || jump || down ||
             Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 ||
              Player._instance.isDown0 || isTiaobanJump || isTiaobanDown || Player._instance.isUse || slideLeft || slideRight || isEndPos)
                {
                    return;
                }
                AudioManager._instance.PlayAudioEffect("xiadan", false);
                Obstem dangong = ObstacleControl._instance.CreateObs(transform, ObstacleType.dangong,0, 0, 0, 0);

                dangong._prop = _propType.My;
                dangong.transform.parent = null;
                // Placed 0.8 lower and 4 behind the spot where it spawned on the ball, in world
                // space once unparented.
                dangong.transform.localPosition = new Vector3(dangong.transform.localPosition.x, dangong.transform.localPosition.y -0.8f, dangong.transform.localPosition.z-4);
                UserData._instance.obsList.Add(dangong);
                _prop = PropType.NO;
                break;
        }
        
        // Also reached for PropType.NO, which only hides the prop button.
        RunDlg._instance.PropObj.SetActive(false);
    }
    /// <summary>
    /// Leaving a jiguangdeng clears isPlayAudio. An obstacle entered while _timer was 5 or less is
    /// only absorbed on enter; leaving it sets _timer to 6, so one whole overlap uses up the
    /// protection.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }
        if (other.gameObject.layer == Layer.jiguangdeng)
        {
            Player._instance.isPlayAudio = false;
        }
        if (other.gameObject.layer == Layer.obstacle)
        {
            if (Player._instance._timer <= 5)
            {
                AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi", false);
                Player._instance._timer = 5 + 1;
            }
           
            
        }
        if (other.gameObject.layer == Layer.jiasudai)
        {
            
        }
    }
    /// <summary>
    /// Runs every physics step while overlapping. On a jiasudai it re-sets the speed-up flags and
    /// holds _timer2 at 0 for as long as the ball stays on it.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }
        if (other.gameObject.layer == Layer.prop &&
        other.gameObject.tag == "playAnima")
        {
            Debug.LogError("播放未击中动画1...");
            AudioManager._instance.PlayAudioEffect("quanji", false);
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack1");
           
            StartCoroutine( UserData._instance.AnimListener(anima, "attack1",()=>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
                Debug.LogError("释放弹弓...");
            }));
        }
        if (other.gameObject.layer == Layer.prop &&
          other.gameObject.tag == "dangong")
        {
            Debug.LogError("播放击中动画2...");
            AudioManager._instance.PlayAudioEffect("quanji", false);
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack2");
           
            StartCoroutine( UserData._instance.AnimListener(anima, "attack2",()=>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
                Debug.LogError("释放弹弓...");
            }));
            // An absorbed slingshot hit returns here, which skips the jiasudai check below for
            // that step.
            if (Player._instance._timer <= 5)
            {
                AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi", false);
                Player._instance._timer = 5 + 1;
                return;
            }
            else
            {
                Debug.LogError("触发弹弓后退...");
                // A slingshot hit sets isDangong and clears every speed flag.
                Player._instance.isDangong = true;
                Player._instance.isClickOnce = false;
                Player._instance.isSpeedUp = false;
                Player._instance.isSpeedDown = false;
                Player._instance.isSpeedDownOver = false;
            }
        }
        if (other.gameObject.layer == Layer.jiasudai)
        {     
            Player._instance.isClickOnce = true;
            Player._instance.isJiasudaiSpeedUp = true;
            Player._instance.isSpeedDown = false;
            Player._instance.isSpeedDownOver = false;
            Player._instance._timer2 = 0;
        }
        
    }
   
    /// <summary>
    /// Checks the collider against each layer and tag in turn, so one contact can match more than
    /// one branch. The absorbed-hit branches return early and skip every check after them. Nothing
    /// runs outside a game or after des is set.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }
        if (Player._instance.des)
        {
            return;
        }

        if (other.gameObject.layer == Layer.prop &&
            other.tag == "inTiaoban")
        {
            isInTiaoban = true;
            // While the Feidie is active, entering a jump-pad section resets bigTimer to 0 if it
            // was under 4, and otherwise sets it to 5.
            if (Player._instance.isUse && Player._instance.bigTimer < 4)
            {
                Player._instance.bigTimer = 0;

            }
            else if (Player._instance.isUse && Player._instance.bigTimer >= 4)
            {
                Player._instance.bigTimer = 5;
            }
        }
        if (other.gameObject.layer == Layer.prop &&
            other.tag == "outTiaoban")
        {
            // bigTimer is set to 5 only if the section was entered during the Feidie.
            if (Player._instance.isUse && isInTiaoban)
            {
                Player._instance.bigTimer = 5;
            }
            isInTiaoban = false;
           
        }
        if (other.gameObject.layer == Layer.prop &&
            other.tag == "endPos")
        {
            isInEndpos = true;
            if (Player._instance.isUse)
            {
                Player._instance.bigTimer = 5;
            }
        }
       
        if (other.gameObject.layer == Layer.prop &&
            other.tag == "qipao")
        {
            // A bubble sets isGetQipao, which blocks all input in SlideInputUpdate. The bubble
            // object is returned through restore.
            AudioManager._instance.PlayAudioEffect("qipao_baozhu", false);
            _qipao.SetActive(true);
            Player._instance.isGetQipao = true;
            other.transform.parent.GetComponent<Obstem>().restore();
        }
        if (other.gameObject.layer == Layer.prop &&
            other.tag == "dianchi")
        {
            // Capped at 15: 14 becomes 15, and 15 stays 15.
            if(dianchiNum>=15)
            {
                dianchiNum = 15;
            }
            else
            {
                dianchiNum++;
            }
           
            AudioManager._instance.PlayAudioEffect("dianchi", false);

            Effecttem effect = EffectControl._instance.CreateOne(transform, effectsType.dianchi);
            
            other.gameObject.GetComponent<Obstem>().restore();
            if (UIControl._instance.gameMode == GameMode.WarMode)
            {
                RunDlg._instance.CheckDianchiNum();
            }
            else
            {
                CheckpointRunDlg._instance.CheckDianchiNum();

            }
        }
        if (other.gameObject.layer == Layer.prop &&
            other.tag == "off")
        {
            isOff = true;
        }
        if (other.gameObject.layer == Layer.prop &&
        other.tag == "open")
        {
            isOff = false;
        }
        if (other.gameObject.layer == Layer.prop &&
            other.tag == "praise")
        {
            // Only in PointMode, and only while no grade is on screen, so one praise runs at a
            // time. obsV takes the trigger's parent position.
            if (UIControl._instance.gameMode == GameMode.PointMode)
            {
                if (!CheckpointRunDlg._instance.praise.gameObject.activeInHierarchy)
                {
                    isInPraise = true;
                    obsV = other.transform.parent.position;
                }
            }
        }
        // Teach markers count only on level 0. Each sets its flag, freezes Time.timeScale, opens
        // its teach UI and clears isOff on Player._instance.player.
        if (GameData._instance.GetInt("currentPointID", 0) == 0)
        {
            if (other.gameObject.layer == Layer.prop &&
                other.tag == "passTeach")
            {
                isPassInTeach = true;

            }
            if (other.gameObject.layer == Layer.prop &&
                other.tag == "leftTeach")
            {
                isLeftTeach = true;
                // With timeScale 0, Update still runs but deltaTime is 0; hold timing uses
                // unscaled time so it keeps working.
                Time.timeScale = 0;
                CheckpointRunDlg._instance.LeftTeach.SetActive(true);

                Player._instance.player.isOff = false;

            }
            if (other.gameObject.layer == Layer.prop &&
               other.tag == "rightTeach")
            {
                isRightTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.RightTeach.SetActive(true);
                Player._instance.player.isOff = false;
            }

            if (other.gameObject.layer == Layer.prop &&
               other.tag == "pushTeach")
            {
                isPushTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.PushTeach.SetActive(true);
                Player._instance.player.isOff = false;
            }
            if (other.gameObject.layer == Layer.prop &&
               other.tag == "trrigerTeach")
            {
                isTrrigerTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.TrrigerTeach.SetActive(true);
                // The trrigerTeach and jiasudaiTeach markers also set isPassInTeach.
                Player._instance.player.isPassInTeach = true;
                Player._instance.player.isOff = false;

            }
            if (other.gameObject.layer == Layer.prop &&
              other.tag == "jiasudaiTeach")
            {
                isJiasudaiTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.JiasudaiTeach.SetActive(true);
                Player._instance.player.isPassInTeach = true;
                Player._instance.player.isOff = false;


            }
        }
      
        if (other.gameObject.layer == Layer.niba)
        {
            // Niba shows the cover on the ball, sets isSpeedDown, clears the speed-up flags,
            // resets _timer1 and returns the niba object through restore.
            Niba_qiu.SetActive(true);
            Player._instance.isSpeedDown = true;
            Player._instance.isClickOnce = false;
            Player._instance.isSpeedUp = false;
            Player._instance._timer1 = 0;
            other.transform.parent.GetComponent<Obstem>().restore();
        }
        if (other.gameObject.layer == Layer.jiasudai)
        {
            // Same flags as the stay handler, plus the jiasu sound once on entry.
            Player._instance.isClickOnce = true;
            Player._instance.isJiasudaiSpeedUp = true;
            Player._instance.isSpeedDown = false;
            Player._instance.isSpeedDownOver = false;
            Player._instance._timer2 = 0;

            AudioManager._instance.PlayAudioEffect("jiasu", false);
        }


        if (other.gameObject.layer == Layer.prop &&
            other.gameObject.tag == "playAnima")
        {
            // Plays attack1 on the prop and restores it afterwards. The ball itself is not
            // affected.
            AudioManager._instance.PlayAudioEffect("quanji", false);
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack1");
           
            StartCoroutine( UserData._instance.AnimListener(anima, "attack1",()=>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
            }));
        }
        // Plays attack2. With _timer at 5 or less the hit is absorbed; otherwise isDangong is set
        // and the speed flags are cleared.
        if (other.gameObject.layer == Layer.prop&&
            other.gameObject.tag == "dangong")
        {
            AudioManager._instance.PlayAudioEffect("quanji", false);
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack2");
           
            StartCoroutine( UserData._instance.AnimListener(anima, "attack2",()=>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
            }));
            if (Player._instance._timer <= 5)
            {
                AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi", false);
                Player._instance._timer = 5+1;
                return;
            }
            else
            {
                Player._instance.isDangong = true;
                Player._instance.isClickOnce = false;
                Player._instance.isSpeedUp = false;
                Player._instance.isSpeedDown = false;
                Player._instance.isSpeedDownOver = false;
               
            }
        }

        if (other.gameObject.layer == Layer.prop &&
            other.gameObject.tag == "prop")
        {
            // Random.Range on ints gives 0 to 99. Up to 20 is Qipao (21 values), then up to 40
            // Moshui, up to 60 Niba, up to 80 Huzhao, and the remaining 19 values Dangong. The
            // sprite index is the enum value, so propSprites must follow PropType order.
            num = Random.Range(0, 100);
            if (num <=20)
            {
                _prop = PropType.Qipao;
                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
            else if (num <= 40)
            {
                _prop = PropType.Moshui;

                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
            else if (num <= 60)
            {
                _prop = PropType.Niba;

                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
            else if(num<= 80)
            {
                _prop = PropType.Huzhao;

                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
            else
            {
                _prop = PropType.Dangong;

                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
        }
        if (other.gameObject.layer == Layer.endJump)
        {
            // isEndPos blocks slides, props and the Feidie from here on, and moveSpeed is set to
            // three times startSpeed.
            isEndPos = true;
            Player._instance.moveSpeed = Player._instance.startSpeed*3;
            AudioManager._instance.PlayAudioEffect("jiasu", false);
            jiasuEffect.SetActive(true);
            tailObj.SetActive(false);
            xianEffect.SetActive(true);

        }
        if (other.gameObject.layer == Layer.autojump)
        {
            
        }
        // y is set to 0 so the launch starts from the ground. The jump pad then rises through
        // TiaobanJump from the current tiaobanSpeed. tTimer is set to 0.1 here and cleared on
        // landing.
        if (other.gameObject.layer == Layer.autojump)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            Debug.Log("触发...");

            isTiaobanDown = false;
            isTiaobanJump = true;
            tiaodianTransf = other.gameObject.transform;
            Player._instance.tTimer = 0.1f;
            Debug.LogError("自动跳.......");
            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            Effecttem effect = EffectControl._instance.CreateOne(other.gameObject.transform, effectsType.jiasuba);

            tiaodianTransf = other.gameObject.transform;
            other.gameObject.GetComponent<Animator>().SetTrigger("tiaoban");
        }
        if (other.gameObject.layer == Layer.diamond)
        {

            AudioManager._instance.PlayAudioEffect("zuanshi", false);
            // Diamonds only get a sound and an animation trigger; nothing is counted here.
            other.gameObject.GetComponent<Animator>().SetTrigger("move");
        }
        if (other.gameObject.layer == Layer.coin)
        {
            if (UIControl._instance.gameMode == GameMode.PointMode)
            {
                // The cast applies to getSpeed before the division, so getSpeed 5 adds 2.
                Player._instance.GetCoinNum += (int)AppData.Instance.getSpeed/2;
            }
            else
            {
                UserData._instance.CoinNum += AppData.Instance.getSpeed/2;
            }
            // Mirrors UserData.CoinNum into AppData. In PointMode the copied value has not
            // changed.
            AppData.Instance.CoinNum = UserData._instance.CoinNum;
          
            AudioManager._instance.PlayAudioEffect("coin", false);
           
            Effecttem effect = EffectControl._instance.CreateOne(transform, effectsType.coin);
            other.gameObject.GetComponent<Obstem>().restore();

        }
        if (other.gameObject.layer == Layer.yellowBall)
        {
            // Colored balls compare their layer with Player.ballType. A match adds EggNum up to 3;
            // any other color is absorbed while _timer is 5 or less, or otherwise kills the ball.
            if(other.gameObject.layer==Player._instance.ballType)
            {
               
                    EggNum++;
                    RunDlg._instance.maskImage.SetActive(false);
                 
                if (EggNum > 3)
                {
                    EggNum = 3;

                }
                RunDlg._instance.EggsNum.sprite = RunDlg._instance.NumSprites[EggNum];
                AudioManager._instance.PlayAudioEffect("coin", false);

                Effecttem effect = EffectControl._instance.CreateOne(transform, effectsType.coin);
                other.gameObject.GetComponent<Obstem>().restore();
            }
            else
            {
                if (Player._instance._timer <= 5)
                {
                    AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi", false);
                    Player._instance._timer = 5 + 1;
                    return;
                }
                AudioManager._instance.PlayAudioEffect("death", false);
                SDKTool._instan.Vibrations(50, true);



                Player._instance.des = true;
                RunDlg._instance.toEndDistance.gameObject.SetActive(true);

                tailObj.SetActive(false);
                jiasuEffect.SetActive(false);

                ballBoom.SetActive(true);
                // PlayBoom waits 1.5 s and then respawns the ball or opens the relive or result
                // dialog.
                StartCoroutine(PlayBoom());
                // Only the ball's look is hidden, as for an obstacle, so PlayBoom runs on and
                // shows it again at the respawn.
                _rotateControlBall.gameObject.SetActive(false);
                Player._instance.FeidieJiasu_Xian.SetActive(false);
                Feidie.gameObject.SetActive(false);
                Player._instance.zhaozi.SetActive(false);
                cameraMove.Init();
                cameraMove.SetShake();

                other.gameObject.GetComponent<Obstem>().restore();
            }
        }
        if (other.gameObject.layer == Layer.redBall)
        {
            // Same handling as the yellowBall branch, for the redBall layer.
            if (other.gameObject.layer == Player._instance.ballType)
            {
                    EggNum++;
                    RunDlg._instance.maskImage.SetActive(false);
                
                if (EggNum > 3)
                {
                    EggNum = 3;

                }
                RunDlg._instance.EggsNum.sprite = RunDlg._instance.NumSprites[EggNum];

                AudioManager._instance.PlayAudioEffect("coin", false);
                Effecttem effect = EffectControl._instance.CreateOne(transform, effectsType.coin);
                other.gameObject.GetComponent<Obstem>().restore();
            }
            else
            {
                if (Player._instance._timer <= 5)
                {
                    AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi", false);
                    Player._instance._timer = 5 + 1;
                    return;
                }
                AudioManager._instance.PlayAudioEffect("death", false);
                SDKTool._instan.Vibrations(50, true);



                Player._instance.des = true;
                RunDlg._instance.toEndDistance.gameObject.SetActive(true);
                tailObj.SetActive(false);
                jiasuEffect.SetActive(false);
                ballBoom.SetActive(true);
                StartCoroutine(PlayBoom());
                _rotateControlBall.gameObject.SetActive(false);
                Player._instance.FeidieJiasu_Xian.SetActive(false);
                Feidie.gameObject.SetActive(false);
                Player._instance.zhaozi.SetActive(false);
                cameraMove.Init();
                cameraMove.SetShake();

                other.gameObject.GetComponent<Obstem>().restore();
            }
        }
        if (other.gameObject.layer == Layer.greenBall)
        {
            // Same handling as the yellowBall branch, for the greenBall layer.
            if (other.gameObject.layer == Player._instance.ballType)
            {
              
                    EggNum++;
                    RunDlg._instance.maskImage.SetActive(false);
                
                if (EggNum > 3)
                {
                    EggNum = 3;

                }
                RunDlg._instance.EggsNum.sprite = RunDlg._instance.NumSprites[EggNum];


                AudioManager._instance.PlayAudioEffect("coin", false);

                Effecttem effect = EffectControl._instance.CreateOne(transform, effectsType.coin);
                other.gameObject.GetComponent<Obstem>().restore();
            }
            else
            {
                if (Player._instance._timer <= 5)
                {
                    AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi", false);
                    Player._instance._timer = 5 + 1;
                    return;
                }
                AudioManager._instance.PlayAudioEffect("death", false);
                SDKTool._instan.Vibrations(50, true);



                Player._instance.des = true;
                RunDlg._instance.toEndDistance.gameObject.SetActive(true);
                tailObj.SetActive(false);
                jiasuEffect.SetActive(false);
                ballBoom.SetActive(true);
                StartCoroutine(PlayBoom());
                _rotateControlBall.gameObject.SetActive(false);
                Player._instance.FeidieJiasu_Xian.SetActive(false);
                Feidie.gameObject.SetActive(false);
                Player._instance.zhaozi.SetActive(false);
                cameraMove.Init();
                cameraMove.SetShake();

                other.gameObject.GetComponent<Obstem>().restore();
            }
        }
        if (other.gameObject.layer == Layer.end)
        {
            // Finishing sets isFnish for CheckPass and sets des, which stops all motion and
            // further enter triggers.
            isFnish = true;
            jiasuEffect.SetActive(false);
            Player._instance.isMyEnd = true;
            Player._instance.des = true;
            if (UIControl._instance.gameMode == GameMode.PointMode)
            {
                CheckpointRunDlg._instance.praise.gameObject.SetActive(false);

            }
            Player._instance.zhaozi.SetActive(false);
            Player._instance.caidaiEffect.SetActive(true);
            Player._instance.caidaiEffect1.SetActive(true);

            AudioManager._instance.PlayAudioEffect("caidai", false);
            
            int currentPointID = GameData._instance.GetInt("currentPointID", 0);

            if (UIControl._instance.gameMode == GameMode.PointMode)
            {
                // Each level-0 finish raises the saved passTeachTimes count by one.
                if (currentPointID == 0)
                {
                    CheckpointRunDlg._instance.passTeachUI.SetActive(true);

                    int passTeachTimes = GameData._instance.GetInt("passTeachTimes", 0);
                    passTeachTimes++;
                    GameData._instance.SetInt("passTeachTimes", passTeachTimes);
                }
                else
                {
                    CheckpointRunDlg._instance.passTeachUI.SetActive(false);
                }
            }
            other.gameObject.GetComponent<Animator>().SetTrigger("isBack");
            Animation anima = GetComponent<Animation>();
            anima.Play("FlattenBall");
            End.SetActive(true);
            if (UIControl._instance.gameMode == GameMode.PointMode)
            {
               
                // PointMode goes to the result after 1.5 s. WarMode waits for the FlattenBall
                // animation to end and then ranks the finish.
                StartCoroutine(LoadEndinpoint());
            }
            else
            {
                StartCoroutine(UserData._instance.AnimListener(anima, "FlattenBall",()=>
                {
                    End.SetActive(true);
                    AIPlayer AI1 = UIControl._instance.AIPlayers[0];
                    AIPlayer AI2 = UIControl._instance.AIPlayers[1];
                    // Ranks by MySpeed against each AISpeed, with ties counted toward the better
                    // rank. Example: me 10, AI1 12, AI2 8 gives rankSprites[1].
                    if (Player._instance.MySpeed >= AI1.AISpeed && AI1.AISpeed >= AI2.AISpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[0];

                    }
                    else if (Player._instance.MySpeed >= AI2.AISpeed && AI2.AISpeed >= AI1.AISpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[0];

                    }
                    else if (AI1.AISpeed >= AI2.AISpeed && AI2.AISpeed >= Player._instance.MySpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[2];

                    }
                    else if (AI1.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= AI2.AISpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[1];

                    }
                    else if (AI2.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= AI1.AISpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[1];

                    }
                    else
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[2];

                    }
                    RunDlg._instance.useTime.SetActive(true);

                    // isEnd makes sure the countdown coroutine starts only once.
                    if (!UIControl._instance.isEnd)
                    {
                        UIControl._instance.isEnd = true;
                        StartCoroutine(LoadEnd());
                    }
                    anima.Stop("FlattenBall");
                }));
            }
           
        }
        if (other.gameObject.layer == Layer.obstacle)
        {
            // While _timer is 5 or less the hit is absorbed on enter; OnTriggerExit then uses up
            // the protection.
            if (Player._instance._timer <= 5)
            {
                AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi", false);
                return;
            }
            AudioManager._instance.PlayAudioEffect("death", false);
            SDKTool._instan.Vibrations(50, true);
            Debug.LogError("死亡...");
            
            // Death: des stops motion, the mode's UI is updated, effects and the ball are hidden,
            // the camera shakes, and PlayBoom handles what follows.
            Player._instance.des = true;
            if(UIControl._instance.gameMode==GameMode.WarMode)
            {
                RunDlg._instance.toEndDistance.gameObject.SetActive(true);
            }
            else
            {
                CheckpointRunDlg._instance.timeGo.speed = 0;
                CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                           
            }
            tailObj.SetActive(false);
            jiasuEffect.SetActive(false);
            ballBoom.SetActive(true);
            _rotateControlBall.gameObject.SetActive(false);
            Player._instance.FeidieJiasu_Xian.SetActive(false);
            Feidie.gameObject.SetActive(false);
            Player._instance.zhaozi.SetActive(false);
            cameraMove.Init();
            cameraMove.SetShake();
            StartCoroutine(PlayBoom());
        }
        if (other.gameObject.layer == Layer.alivedown)
        {
            aliveDown = true;

        }
        if (other.gameObject.layer == Layer.deathdown)
        {
            deathDown = true;
        }
        if (other.gameObject.layer == Layer.jiguangdeng)
        {
            Player._instance.isPlayAudio = true;
            other.gameObject.GetComponent<Animator>().SetTrigger("jiguang");
        }
        if (other.gameObject.layer == Layer.dajumpUp)
        {
            // Each big-jump contact randomizes the colors, sets the Player flag and shows the line
            // effect.
            MaterialControl._instance.RandomColor();
            Player._instance.isDaJumpUp = true;
            xianEffect.SetActive(true);
        }
        if (other.gameObject.layer == Layer.dajumpDown)
        {
            MaterialControl._instance.RandomColor();

            Player._instance.isDaJumpDown = true;
            xianEffect.SetActive(true);
        }
        if (other.gameObject.layer == Layer.basketball)
        {
            Player._instance.isCollidBall = true;
            // Scores only when moveSpeed is above startSpeed; otherwise the short animation plays.
            // WarMode adds ten times getSpeed/2 coins at once.
            if (Player._instance.moveSpeed>Player._instance.startSpeed)
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("basketball");
                if(UIControl._instance.gameMode==GameMode.WarMode)
                {
                    UserData._instance.CoinNum += AppData.Instance.getSpeed/2 * 10;
                }
                else
                {
                    bool isScaleCoin = false;

                    // isScaleCoin is shared by all ten coin closures from this contact, so only
                    // one pulse of pointCoinPos runs at a time.
                    Transform targetPos = pointCoinPos;
                    for (int i = 0; i < 10; i++)
                    {
                        Obstem coin0 = ObstacleControl._instance.CreateObs(other.transform, ObstacleType.coin,0, 0, 0, 0);

                        coin0.transform.position = other.transform.position;
                        // The coin moves to the UI layer under the canvas at scale 50. The main
                        // camera's viewport point, mapped through the UI camera, puts it on screen
                        // over the ball, and local z 0 flattens it onto the canvas plane.
                        coin0.gameObject.layer = Layer.UI;
                        coin0.transform.GetChild(0).gameObject.layer = Layer.UI;

                        coin0.transform.parent = canvas;
                        coin0.transform.localScale = new Vector3(50, 50, 50);


                        Vector3 v3 = MainCamera.WorldToViewportPoint(coin0.transform.position);

                        coin0.transform.position = UICamera.ViewportToWorldPoint(v3);
                        coin0.transform.localPosition = new Vector3(coin0.transform.localPosition.x, coin0.transform.localPosition.y, 0);



                        // The middle path point is offset by random steps of -1, -0.5, 0, 0.5 or 1
                        // on each axis. Example: indices 0 and 4 move it by +1 in x and -1 in y.
                        int num1 = Random.Range(0, 5);
                        int num2 = Random.Range(0, 5);
                        List<float> nums = new List<float>();
                        nums.Add(-1f);
                        nums.Add(-0.5f);
                        nums.Add(0);
                        nums.Add(0.5f);
                        nums.Add(1);
                        Vector3[] paths = new Vector3[]
                        {
                coin0.transform.position,
                coin0.transform.position-new Vector3(nums[num1],nums[num2],0),
                 targetPos.position
                        };
                        Sequence s = DOTween.Sequence();
                        s.Append(coin0.transform.DOScale(1, 5f));
                        s.Append(coin0.transform.DOScale(1, 5f));
                        coin0.transform.DORotate(new Vector3(0, 180, 0), 0.5f).SetLoops(-1);

                        // The coin flies a 1 s CatmullRom curve through its start, the offset
                        // point and pointCoinPos.
                        coin0.transform.DOPath(paths, 1, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.InOutSine).onComplete = () =>
                        {
                            if (!isScaleCoin)
                            {
                                isScaleCoin = true;
                                Sequence s2 = DOTween.Sequence();
                                s2.Append(targetPos.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f));
                                s2.Append(targetPos.transform.DOScale(new Vector3(1, 1, 1), 0.2f));
                                s2.AppendCallback(() =>
                                {
                                    isScaleCoin = false;
                                });
                            }
                            // On arrival the coin gets its coin layer back, is detached and scaled
                            // to 1, goes back through restore, and credits getSpeed/2 to
                            // GetCoinNum.
                            coin0.gameObject.layer = Layer.coin;
                            coin0.transform.GetChild(0).gameObject.layer = Layer.coin;
                            coin0.transform.parent = null;
                            coin0.transform.localScale = new Vector3(1, 1, 1);
                            coin0.restore();
                            AudioManager._instance.PlayAudioEffect("coin", false);
                            Player._instance.GetCoinNum += (int)AppData.Instance.getSpeed / 2;
                        };
                    }
                    // Copied right away, before any of the coins has landed.
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                }
               
            }
            else
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("basketballShort");
            }
        }
        if (other.gameObject.layer == Layer.football)
        {
            // Same as the basketball branch, with five coins in each mode.
            Player._instance.isCollidBall = true;
            if (Player._instance.moveSpeed>Player._instance.startSpeed)
            {
               
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("football");
                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    UserData._instance.CoinNum += (AppData.Instance.getSpeed/2) * 5;
                }
                else
                {
                    bool isScaleCoin = false;
                    Transform targetPos = pointCoinPos;
                    for (int i = 0; i < 5; i++)
                    {
                        Obstem coin0 = ObstacleControl._instance.CreateObs(other.transform, ObstacleType.coin,0, 0, 0, 0);
                        coin0.transform.position = other.transform.position;
                        coin0.gameObject.layer = Layer.UI;
                        coin0.transform.GetChild(0).gameObject.layer = Layer.UI;
                        coin0.transform.parent = canvas;
                        coin0.transform.localScale = new Vector3(50, 50, 50);


                        Vector3 v3 = MainCamera.WorldToViewportPoint(coin0.transform.position);

                        coin0.transform.position = UICamera.ViewportToWorldPoint(v3);
                        coin0.transform.localPosition = new Vector3(coin0.transform.localPosition.x, coin0.transform.localPosition.y, 0);



                        int num1 = Random.Range(0, 5);
                        int num2 = Random.Range(0, 5);
                        List<float> nums = new List<float>();
                        nums.Add(-1f);
                        nums.Add(-0.5f);
                        nums.Add(0);
                        nums.Add(0.5f);
                        nums.Add(1);
                        Vector3[] paths = new Vector3[]
                        {
                coin0.transform.position,
                coin0.transform.position-new Vector3(nums[num1],nums[num2],0),
                 targetPos.position
                        };
                        Sequence s = DOTween.Sequence();
                        s.Append(coin0.transform.DOScale(1, 5f));
                        s.Append(coin0.transform.DOScale(1, 5f));
                        coin0.transform.DORotate(new Vector3(0, 180, 0), 0.5f).SetLoops(-1);

                        coin0.transform.DOPath(paths, 1, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.InOutSine).onComplete = () =>
                        {
                            if (!isScaleCoin)
                            {
                                isScaleCoin = true;
                                Sequence s2 = DOTween.Sequence();
                                s2.Append(targetPos.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f));
                                s2.Append(targetPos.transform.DOScale(new Vector3(1, 1, 1), 0.2f));
                                s2.AppendCallback(() =>
                                {
                                    isScaleCoin = false;
                                });
                            }

                            coin0.gameObject.layer = Layer.coin;
                            coin0.transform.GetChild(0).gameObject.layer = Layer.coin;
                            coin0.transform.parent = null;
                            coin0.transform.localScale = new Vector3(1, 1, 1);
                            coin0.restore();

                            AudioManager._instance.PlayAudioEffect("coin", false);

                            Player._instance.GetCoinNum += (int)AppData.Instance.getSpeed/2;
                        };
                    }
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                   
                }
               
            }
            else
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("footballShort");
            }
        }
    }
    /// <summary>
    /// Runs 1.5 s after a contact death and hides the ballBoom. WarMode respawns at Player.nearPos.
    /// On PointMode level 0 the teach run restarts. On other levels, the first death shows the
    /// relive dialog and later ones show the result. It waits in scaled time, so a zero timeScale
    /// holds it.
    /// </summary>
    IEnumerator PlayBoom()
    {
        Debug.LogError("111复活...");
        yield return new WaitForSeconds(1.5f);
        Debug.LogError("复活...");
        ballBoom.SetActive(false);
        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            Vector3 t = Player._instance.transform.position;
            Vector3 s = Player._instance.nearPos;
            Player._instance.transform.localPosition = new Vector3(0, s.y + 0.85f, s.z);
            _slideControlObj.localPosition = new Vector3(s.x, 0, 0);
            transform.localPosition = Vector3.zero;
            _rotateControlBall.gameObject.SetActive(true);
            Player._instance.daojishi.SetActive(true);
        }
        else
        {
            if (GameData._instance.GetInt("currentPointID", 0) == 0)
            {
                CheckpointRunDlg._instance.isDeathInteach = true;
                CheckpointRunDlg._instance.AgainTeach();
               
            }
            else
            {
                Debug.LogError(reliveTimes);
                // Here only reliveTimes 0 gets a relive. The counter is shared with the fall path,
                // which allows it while under 2.
                if (reliveTimes < 1)
                {
                    _rotateControlBall.gameObject.SetActive(true);
                    UIControl._instance.ShowDlg(DlgId.reliveDlg);
                    reliveTimes++;
                }
                else
                {
                    _rotateControlBall.gameObject.SetActive(true);
                    Player._instance.player.CheckPass();
                    UIControl._instance.ShowDlg(DlgId.ResultDlg2);
                    Refresh();
                }
               
            }
          


        }
    }







  
    /// <summary>
    /// PointMode finish: after 1.5 s it hides the effects, saves progress with CheckPass, opens the
    /// result dialog and lets Refresh read the saved IDs.
    /// </summary>
    IEnumerator LoadEndinpoint()
    {
        yield return new WaitForSeconds(1.5f);
        End.SetActive(false);
        Player._instance.caidaiEffect1.SetActive(false);
        Player._instance.player.CheckPass();
        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
        Refresh();
    }
    /// <summary>
    /// Saves level progress after a finish and changes nothing when isFnish is false. IDs are
    /// capped at 20. Example: Max 3 and current 3 move both to 4; Max 5 and current 2 move only
    /// current to 3; finishing 20 keeps both at 20.
    /// </summary>
    public void CheckPass()
    {
        int maxIndex = GameData._instance.GetInt("MaxPointID", 0);
        int lastIndex = GameData._instance.GetInt("currentPointID", 0);
        if (isFnish)
        {
            // 用时比这一关的最佳纪录（没有纪录时是10000）短就是新纪录：存下并上传，关卡ID移到下一关后弹出新纪录。
            // 教学关没有纪录
            bool isRecord = lastIndex > 0 && CheckpointRunDlg._instance._fNum < GameData._instance.GetFloat("point_" + lastIndex, 10000);
            if (isRecord)
            {
                GameData._instance.SetFloat("point_" + lastIndex, CheckpointRunDlg._instance._fNum);
                Net._Instance.UploadTime(lastIndex);
            }
            // lastIndex at or past maxIndex means the furthest unlocked level was the one
            // finished.
            if (lastIndex >= maxIndex)
            {
                if (lastIndex < 20)
                {
                    isOpenNext = true;
                    UserData._instance.isJiesuo = true;

                    maxIndex += 1;
                    lastIndex += 1;
                    GameData._instance.SetInt("MaxPointID", maxIndex);
                    GameData._instance.SetInt("currentPointID", lastIndex);
                }
                else
                {
                    GameData._instance.SetInt("MaxPointID", 20);
                    GameData._instance.SetInt("currentPointID", 20);
                }
            }
            else
            {
                isOpenNext = true;
                UserData._instance.isJiesuo = true;
                lastIndex += 1;
                GameData._instance.SetInt("currentPointID", lastIndex);
            }
            if (isRecord)
            {
                newRewardTip.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Must run after CheckPass: it subtracts the 1 that CheckPass added to get back the finished
    /// level. When that is 0 it reports the level-0 pass statistic. Example: finishing level 0
    /// stores current 1, and Refresh reads 0 and reports.
    /// </summary>
    public void Refresh()
    {
        int maxIndex = GameData._instance.GetInt("MaxPointID", 0);
        int lastIndex = GameData._instance.GetInt("currentPointID", 0);
        if (isFnish)
        {
            maxIndex -= 1;
            lastIndex -= 1;
        }
        if (lastIndex == 0&&isFnish)
        {
            SDKTool._instan.UMStatistics(34, "球球向前冲通过教学关次数");
        }
    }
    /// <summary>
    /// WarMode countdown: shows 5 down to 0 a second apart with the daojishi sound. At 0, isGame
    /// turns false, freezing Update and the triggers. Half a second later the countdown and AI
    /// cameras are hidden, and the result animation ends in RunDlg.Refresh.
    /// </summary>
    public IEnumerator LoadEnd()
    {
        RunDlg._instance.LastTime.gameObject.SetActive(true);
        RunDlg._instance.LastTime.text = "5";
        AudioManager._instance.PlayAudioEffect("daojishi", false);
        yield return new WaitForSeconds(1f);
        // The finish hit effect stays only for the first second.
        End.SetActive(false);
        RunDlg._instance.LastTime.text = "4";
        AudioManager._instance.PlayAudioEffect("daojishi", false);
        yield return new WaitForSeconds(1f);
        RunDlg._instance.LastTime.text = "3";
        AudioManager._instance.PlayAudioEffect("daojishi", false);
        yield return new WaitForSeconds(1f);
        RunDlg._instance.LastTime.text = "2";
        AudioManager._instance.PlayAudioEffect("daojishi", false);
        yield return new WaitForSeconds(1f);
        RunDlg._instance.LastTime.text = "1";
        AudioManager._instance.PlayAudioEffect("daojishi", false);
        yield return new WaitForSeconds(1f);
        RunDlg._instance.LastTime.text = "0";
        AudioManager._instance.PlayAudioEffect("daojishi", false);
        UIControl._instance.isGame = false;
        yield return new WaitForSeconds(0.5f);
        RunDlg._instance.LastTime.gameObject.SetActive(false);
        RunDlg._instance.useTime.SetActive(false);
        Player._instance.caidaiEffect.SetActive(false);
        UIControl._instance.AIPlayers[0].AICamera.SetActive(false);
        UIControl._instance.AIPlayers[1].AICamera.SetActive(false);

        RunDlg._instance.LastInfo();
        RunDlg._instance.resultUI.gameObject.SetActive(true);
        RunDlg._instance.resultUI.Play("resultUI");

        
        StartCoroutine( UserData._instance.AnimListener(RunDlg._instance.resultUI, "resultUI",()=>
        {
            RunDlg._instance.Refresh();
        }));
       
    }


    /// <summary>
    /// Runs one frame of a left slide on the slide parent. It stops at -4, or in the [0, 0.5]
    /// window when coming from x 4, snapping exactly and resetting the speed. Example from 4: 3.54,
    /// 3.105 and so on until 0.315 on the 11th frame, which snaps to 0. From 0 it takes 13 frames
    /// to pass -4.
    /// </summary>
    void Left()
    {
        if (Player._instance.des)
        {
            return;
        }
        if (!isStop)
        {
            _slideControlObj.transform.Translate(Vector3.left * slideSpeed);
            slideSpeed -= slideStep;
        }
        else
        {
            // After a stop, three more calls pass before slideLeft clears, and only then can a new
            // slide start.
            sTimer++;
            if (sTimer >= 3)
            {
                sTimer = 0;
                isStop = false;


                slideLeft = false;
                return;
            }

        }
        // Running out of speed before reaching a target also stops the slide where it is, with the
        // speed reset.
        if (slideSpeed <= 0)
        {
            slideSpeed = ShezhiSlideSpeed;
            isStop = true;



        }
        
        // Already at -4, the first move to -4.46 is clamped back in the same frame.
        if (_slideControlObj.transform.localPosition.x <= -4)
        {
            _slideControlObj.transform.localPosition = new Vector3(-4, 0, 0);
            slideSpeed = ShezhiSlideSpeed;
            isStop = true;
            // A praise measured at the slide start is graded when the slide lands.
            if (isInPraise)
            {
                isInPraise = false;
                if (praiseDis <= 4)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[0];
                }
                else if (praiseDis <= 5)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[1];

                }
                else if (praiseDis <= 6)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[2];

                }
                else if (praiseDis <= 7)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[3];

                }
           
                CheckpointRunDlg._instance.praise.gameObject.SetActive(true);
                Animation anima = CheckpointRunDlg._instance.praise.GetComponent<Animation>();
                anima.Play("praiseAnima");
              
                StartCoroutine(UserData._instance.AnimListener(anima, "praiseAnima",()=>
                {
                    CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                }));
                praiseDis = 0;
                obsV = new Vector3(0, 0, 0);
            }
        }
        else if ((_slideControlObj.transform.localPosition.x >= 0f))
        {
            if ((_slideControlObj.transform.localPosition.x <= 0.5f))
            {
                _slideControlObj.transform.localPosition = new Vector3(0, 0, 0);
                slideSpeed = ShezhiSlideSpeed;
                isStop = true;
                if (isInPraise)
                {
                    isInPraise = false;
                    Debug.LogError("距离：" + praiseDis);
                    if (praiseDis <= 4)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[0];
                    }
                    else if (praiseDis <= 5)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[1];

                    }
                    else if (praiseDis <= 6)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[2];

                    }
                    else if (praiseDis <= 7)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[3];

                    }
                    CheckpointRunDlg._instance.praise.gameObject.SetActive(true);
                    Animation anima = CheckpointRunDlg._instance.praise.GetComponent<Animation>();
                    anima.Play("praiseAnima");
                  
                    StartCoroutine(UserData._instance.AnimListener(anima, "praiseAnima",()=>
                    {
                        CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                    }));
                    praiseDis = 0;
                    obsV = new Vector3(0, 0, 0);
                }

            }
        }
    }
    /// <summary>
    /// Mirrors Left: it stops at 4, or in the [-0.5, 0] window when coming from -4. Example from
    /// -4: the 11th move reaches -0.315 and snaps to 0.
    /// </summary>
    void Right()
    {
        if (Player._instance.des)
        {
            return;
        }
        if (!isStop)
        {
            _slideControlObj.transform.Translate(Vector3.right * slideSpeed);
            slideSpeed -= slideStep;
        }
        else
        {
            sTimer++;
            if (sTimer >= 3)
            {
                sTimer = 0;
                isStop = false;


                slideRight = false;
                return;
            }

        }
        if (slideSpeed <= 0)
        {
            slideSpeed = ShezhiSlideSpeed;
            isStop = true;

        }
        
        if (_slideControlObj.transform.localPosition.x >= 4)
        {
            _slideControlObj.transform.localPosition = new Vector3(4, 0, 0);
            slideSpeed = ShezhiSlideSpeed;
            isStop = true;
            if (isInPraise)
            {
                isInPraise = false;
                Debug.LogError("距离：" + praiseDis);
                if (praiseDis <= 4)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[0];
                }
                else if (praiseDis <= 5)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[1];

                }
                else if (praiseDis <= 6)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[2];

                }
                else if (praiseDis <= 7)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[3];

                }
                CheckpointRunDlg._instance.praise.gameObject.SetActive(true);
                Animation anima =CheckpointRunDlg._instance.praise.GetComponent<Animation>();
                 anima.Play("praiseAnima");
               
                StartCoroutine(UserData._instance.AnimListener(anima, "praiseAnima",()=>
                {
                    CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                }));
                praiseDis = 0;
                obsV = new Vector3(0, 0, 0);
            }
        }
        else if ((_slideControlObj.transform.localPosition.x >= -0.5f))
        {
            if ((_slideControlObj.transform.localPosition.x <= 0f))
            {
                _slideControlObj.transform.localPosition = new Vector3(0, 0, 0);
                slideSpeed = ShezhiSlideSpeed;
                isStop = true;
                if (isInPraise)
                {
                    isInPraise = false;
                    Debug.LogError("距离：" + praiseDis);
                    if (praiseDis <= 4)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[0];
                    }
                    else if (praiseDis <= 5)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[1];

                    }
                    else if (praiseDis <= 6)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[2];

                    }
                    else if (praiseDis <= 7)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[3];

                    }
                    CheckpointRunDlg._instance.praise.gameObject.SetActive(true);
                    Animation anima =CheckpointRunDlg._instance.praise.GetComponent<Animation>();
                    anima.Play("praiseAnima");
                  
                    StartCoroutine( UserData._instance.AnimListener(anima, "praiseAnima",()=>
                    {
                        CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                    }));
                    praiseDis = 0;
                    obsV = new Vector3(0, 0, 0);
                }

            }
        }
    }
    /// <summary>
    /// Raises the ball by tiaobanSpeed after shrinking it. When the speed reaches 0 it hands over
    /// to TiaobanDown. From 0.375 the total rise is 0.246.
    /// </summary>
    void TiaobanJump()
      {
        if (Player._instance.des)
        {
            return ;
        }
        tiaobanSpeed -= tiaobanStep;
        if (tiaobanSpeed <= 0)
        {
            tiaobanSpeed = 0;
            isTiaobanJump = false;
            isTiaobanDown = true;
        }
        transform.Translate(Vector3.up * tiaobanSpeed);
    }
    /// <summary>
    /// Falls faster each frame by tiaobanStep. At y 0 or below it snaps to startV3, clears tTimer
    /// and both flags, and restores the set speed. Example from 0.246: the moves of 0.168 and then
    /// 0.336 pass 0 on the second frame.
    /// </summary>
    void TiaobanDown()
    {
        if (Player._instance.des)
        {
            return;
        }
        tiaobanSpeed += tiaobanStep;
        transform.Translate(Vector3.down * tiaobanSpeed);
        if (transform.localPosition.y <= 0)
        {
            transform.localPosition = startV3;
            Player._instance.tTimer = 0;
            tiaobanSpeed = shezhiTiaobanSpeed;
            isTiaobanJump = false;
            isTiaobanDown = false;
        }
    }
    /// <summary>
    /// Rises by the shrinking jumpSpeed. When it reaches 0, the hop switches to Down.
    /// </summary>
    void Jump()
    {
        if (Player._instance.des)
        {
            return;
        }
        jumpSpeed -= jumpStep;
        if (jumpSpeed <= 0)
        {
            jumpSpeed = 0;
            jump = false;
            down = true;
        }
        transform.Translate(Vector3.up * jumpSpeed);
    }
    /// <summary>
    /// Falls by the growing jumpSpeed. At y 0.1 or below it snaps to startV3 and restores the set
    /// speed. Example: after a 5.25 rise, 14 frames add up to 5.25 and it lands.
    /// </summary>
    void Down()
    {
        if (Player._instance.des)
        {
            return;
        }
        jumpSpeed += jumpStep;
        transform.Translate(Vector3.down * jumpSpeed);
        if (transform.localPosition.y <= 0.1f)
        {
            transform.localPosition = startV3;
            jumpSpeed = ShezhiJumpSpeed;
            jump = false;
            down = false;
        }
    }
}
