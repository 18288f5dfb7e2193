/*
 * Moves the player ball through a run. In endless, same-ball and word modes, Update pushes the
 * object forward, steers the ball sideways from touch drags and runs the normal jump arc, the big
 * jump arc and the landing bounce. It also ramps speed by distance gears and raises the camera
 * with the ball; in other modes it only steers while the jump-level ball is jumping. LateUpdate
 * runs the endless shield window, the big-move tutorial pause, the timed big move (_isR) and tail
 * visibility. Death, ShowDie, ReviveBack and ReturnMenu move the run between playing, revive
 * prompt, result and menu. Several methods share increaseNum3, increaseNum4, playerSpeed,
 * ballSpeed and rotationSpeed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awoken instance; other classes reach the player through
    /// it.
    /// </summary>
    public static PlayerControl _instance;
    //公共参数

    //无尽模式下无敌时间
    [Header("无尽模式下无敌时间")]
    public float InvincibleTime = 0f;

    /// <summary>
    /// LateUpdate turns this on while InvincibleTime is at most 5 and turns it off after that.
    /// InvincibleTime only grows in endless mode while UserData.isPlaying is true. OnEnable and
    /// every other mode keep the shield hidden.
    /// </summary>
    [Header("无敌罩子")]
    public GameObject huzhao;

    //是否正在释放大招
    [Header("是否正在释放大招")]
    public bool _isR = false;
    //大招持续时间
    [Header("大招持续时间")]
    public float _rTimer = 0;

    /// <summary>
    /// Hidden on enable, when the big move ends at 7 seconds, on death and in ReviveBack.
    /// </summary>
    [Header("无尽模式下大招释放时显示的摄像机")]
    public Camera R_camera;
    /// <summary>
    /// Every LateUpdate puts this at x 0, at the effect's height and 5 units behind the effect's z,
    /// whether or not the big move is running.
    /// </summary>
    [Header("大招触发盒子")]
    public GameObject PropCollision;
    [Header("大招特效显示")]
    public GameObject R_Effect;
    [Header("大招释放速度线")]
    public GameObject R_suduxian;
    /// <summary>
    /// Forward offset for R_Effect in the last part of the big move. It grows by 1 each LateUpdate,
    /// the z it produces stops at 200, and it goes back to 0 when the move ends.
    /// </summary>
    private float _addSpeed = 0f;

    /// <summary>
    /// 球球的信息
    /// </summary>
    [Header("球球皮肤组")]
    public List<GameObject> _players;

    /// <summary>
    /// Gets Init and then SetShake on death in every mode except the jump level.
    /// </summary>
    public CameraMove _cameraMove;

    [Header("死亡粒子特效颜色")]
    public ParticleSystem boom;

    /// <summary>
    /// BallJump2 rebuilds this as "BallJump" plus the current gear's PlayerSpeed, so a speed of 30
    /// gives "BallJump30". LateUpdate hides Tail2 while that clip plays.
    /// </summary>
    public string animName = "BallJump20";
    [Header("是否开启无敌")]
    public bool invincible = false;
    /// <summary>
    /// Forward speed in units per second for Update's Translate. The endless and level ramps, the
    /// boost decay and the win slowdown overwrite it, and the end of the big move restores it from
    /// ballSpeed.
    /// </summary>
    [Header("球向前的整体速度")]
    public float playerSpeed = 40;
    //存储球的速度
    [Header("存储球的速度")]
    public float ballSpeed = 0;
    /// <summary>
    /// Rotated each Update by v3 * rotationSpeed degrees. Death snaps it to -76 degrees around x.
    /// </summary>
    [Header("旋转的球")]
    public GameObject RotateBall;
    [Header("球")]
    public GameObject Ball;
    /// <summary>
    /// ShowPlayer and Death both deactivate this.
    /// </summary>
    [Header("球，模型不同，在0到36用不同的模型")]
    public GameObject player01;
    [Header("球3")]
    public GameObject Ball3;
    [Header("球父节点")]
    public GameObject Ball2;
    [Header("球转动的速度")]
    public float rotationSpeed = 20;
    [Header("摄像机")]
    public GameObject mCamera;
    [Header("死亡特效")]
    public GameObject SiWang;
    [Header("速度线")]
    public GameObject xian_liuguang;
    /// <summary>
    /// Multiplies the horizontal touch delta in Move; ShowJumpInfo sets it to 0.008 on both
    /// branches. For example, a 50-pixel drag at 0.008 moves the ball 0.4 units.
    /// </summary>
    [Header("球转左右移动的速度")]
    public float _speed = 0.01f;
    /// <summary>
    /// Move only translates the ball toward the inside of ±border and snaps it back onto ±border
    /// when it is pushed past. Separately, it always clamps x to ±2 after a translate.
    /// </summary>
    [Header("球左右移动的边界")]
    public float border = 2;
    [Header("向前运动的开关")]
    public bool SwitchMove = false;
    [Header("摄像机左右移动的边界")]
    public float borderCamera = 0.25f;
    /// <summary>
    /// Starting upward step of a normal jump. IncreaseSpeed (jump level) and Assignment (other
    /// modes) reload it from the speed config as an invariant-culture float.
    /// </summary>
    [Header("球跳越的速度")]
    public float jumpSpeed1 = 0.4f;
    /// <summary>
    /// Subtracted from jumpSpeed2 per second of game time. With the defaults 0.4 and 1.1, the lift
    /// reaches 0, and the jump turns to a fall, after about 0.36 seconds.
    /// </summary>
    [Header("球跳越的高度，数值越小，越高")]
    public float acceleration = 1.1f;
    /// <summary>
    /// Working copy of jumpSpeed1 that Jump drains. It is reset to jumpSpeed1 at each jump start
    /// and at the apex.
    /// </summary>
    float jumpSpeed2 = 0.4f;
    /// <summary>
    /// False means the ball is rising in Jump or DaJump. Each of them sets it back to true at the
    /// apex, and in the normal jump groundedDown then makes Update call Down.
    /// </summary>
    [Header("是否在地面上，只有在地面上才可以跳越")]
    public bool grounded = true;
    /// <summary>
    /// Set at the apex of a normal jump and cleared on landing or on a new jump button press.
    /// Update only calls Down while both this and grounded are true.
    /// </summary>
    public bool groundedDown = false;
    /// <summary>
    /// Fall step that Down accumulates, growing by acceleration * deltaTime each frame; it is reset
    /// to 0 on landing.
    /// </summary>
    float downNum = 0;
    [Header("球跳下降的速度")]
    public float dowmSpeed = 0.8f;
    [Header("死亡")]
    public bool death = false;
    float mCamera_Y = 0;//记录摄像机初始化的高度
    [Header("实时跑动的分数")]
    public int score = 0;
    /// <summary>
    /// IncreaseSpeed compares this against the config Distance thresholds to pick the gear row.
    /// ReviveBack sets it to 0.
    /// </summary>
    [Header("速度档位")]
    public int gearPosition = 0;
    [Header("档位")]
    public int gearIndex = 0;
    /// <summary>
    /// True while the endless ramp is still climbing. IncreaseSpeed sets it on every call for
    /// speedId 0 to 2 and clears it once increaseNum3 passes the target.
    /// </summary>
    bool sp3 = false;
    /// <summary>
    /// Current ramped speed shared by the ramp, the boost (IncreaseSpeed2) and the decay
    /// (Deceleration). Death and ReviveBack zero it, so the ramp restarts from 0.
    /// </summary>
    public float increaseNum3 = 0;
    /// <summary>
    /// Cruise speed target: the gear row's PlayerSpeed in endless mode, or the truncated level ramp
    /// value in other modes. The bounce end, Deceleration and the BallJump2 callback restore
    /// rotationSpeed to it.
    /// </summary>
    public int increaseNum4 = 30;
    int increaseNum5 = 12;
    /// <summary>
    /// Gear row index, from 0 to 12, chosen in IncreaseSpeed. It also picks the jump config row in
    /// the jump level and the clip name in BallJump2.
    /// </summary>
    public int increaseId;
    [Header("改变触发距离")]
    public bool ChangeTriggerDistance = false;
    /// <summary>
    /// True from a boost (IncreaseSpeed2) until Deceleration brings the speed back to cruise. While
    /// it is set, Update skips IncreaseSpeed so the ramp does not overwrite the boost.
    /// </summary>
    bool sp4 = false;
    [Header("加速")]
    public int IncreaseNum = 20;
    [Header("减速每针")]
    public float DecelerationNum = 0.15f;

    [Header("关卡模式中是否加速")]
    bool CheckpointAddSpeed = false;
    /// <summary>
    /// Level-mode ramp value, raised by 0.25 per CheckpointIncrease call and reset to 0 while dead
    /// or paused.
    /// </summary>
    float increaseNum6 = 0;
    ///上升到最高点
    bool rebound1 = false;
    //从最高点落下到0.1
    bool rebound2 = false;
    //再由0.1升起
    bool rebound3 = false;
    //直接落下
    bool rebound4 = false;
    /// <summary>
    /// Targets for the bounce phases. Rebound1 rebuilds each one with the ball's current x, so the
    /// bounce only changes height.
    /// </summary>
    Vector3 reboundV1 = new Vector3(0, 0.5f, 0);
    Vector3 reboundV2 = new Vector3(0, 0, 0);
    Vector3 reboundV3 = new Vector3(0, 0.3f, 0);
    /// <summary>
    /// Largest step MoveTowards takes per Update during the bounce. At 0.15, the first rise from 0
    /// to 0.5 goes 0.15, 0.3, 0.45, 0.5 and takes 4 calls.
    /// </summary>
    [Header("反弹的速度")]
    float reboundSpeed = 0.15f;

    /// <summary>
    /// While true, onCheckpoinDelSpeed slows the player by 0.3 per Update until it stops and then
    /// shows the success panel. ReviveBack clears it.
    /// </summary>
    [Header("关卡模式过关后是否慢慢减速")]
    public bool checkpoinDelSpeed = false;

    /// <summary>
    /// Plays the BallJump clips. LateUpdate checks it to decide whether Tail2 shows and whether the
    /// tail follows the ball.
    /// </summary>
    public Animation BallAnin;

    /// <summary>
    /// Prefabs for the trail. ReviveBack destroys the current Tail2 and builds a new one from the
    /// entry at AppData._tailIndex under TailParent.
    /// </summary>
    [Header("拖尾")]
    public List<GameObject> Tail;
    [Header("用一个中间变量来解决复活的时候拖尾的BUG")]
    public GameObject Tail2;

    public GameObject TailParent;
    [Header("速度特效")]
    public List<ParticleSystem> suDuXian;
    [Header("速度线的速度")]
    public List<Animator> xianlist;

    /// <summary>
    /// Set to true by ChangeColourIng2 together with the from/to colour fields below.
    /// </summary>
    [Header("是否正在改变颜色")]
    public bool changeIng = false;
    /// <summary>
    /// Forward z of the player when the jump button is pressed (vv1) and where a normal jump lands
    /// (vv2).
    /// </summary>
    float vv1 = 0, vv2 = 0;

    /// <summary>
    /// TimeGo sets this after its count runs out; Info clears it for a new run.
    /// </summary>
    [Header("多少秒内死亡不弹插屏")]
    public bool haveAdTime = false;
    bool timeNumBool = true;//记录球开始跑的时间


    public Text testaa;
    /// <summary>
    /// Big-jump state. daTiao switches Update to DaJump/DaDown, uses a 0.35 camera factor instead
    /// of 0.3 and blocks IncreaseSpeed. DaTiaoUpOrDown chooses whether the whole player rises
    /// (PlayerUp) or sinks (PlayerDown) to downNum.
    /// </summary>
    [Header("大跳的数据")]
    public DaTiao daTiaoInfo;

    [Header("跳跃关卡的球")]
    public GameObject jumpBall;
    [Header("跳跃关卡的球2")]
    public GameObject jumpBall2;
    [Header("跳跃关卡的球2")]
    public GameObject jumpBall3;
    /// <summary>
    /// ReviveBack gives this to JumpBallInfo as StartPoint in the jump level; ShowJumpInfo shows or
    /// hides it with the jump ball.
    /// </summary>
    [Header("开始放一个起始点")]
    public GameObject jumpStartPoint;

    [Header("灯光")]
    public GameObject dengGuang;
    /// <summary>
    /// Copied to the player's position each Update while the jump-level ball is jumping.
    /// </summary>
    [Header("雪花")]
    public GameObject xueHua;

    /// <summary>
    /// Counters for TimeGo: time1 counts Update calls up to 60, and time2 counts completed groups
    /// of 60.
    /// </summary>
    int time1 = 0;
    public int time2 = 0;
    /// <summary>
    /// Handle to the pending ShowDie, kept so StopShowDieCoroutine can cancel the revive prompt.
    /// </summary>
    Coroutine showDieCoroutine = null;
    /// <summary>
    /// Axis the ball spins around. Update rotates with it and then resets it to v4 (the x axis), so
    /// a tilt that Move sets on a sideways drag applies on the next frame.
    /// </summary>
    Vector3 v3 = new Vector3(1, 0, 0);
    Vector3 v4 = new Vector3(1, 0, 0);
    float distance2 = 0f;
    float velocity = 0f;
    private void Awake()
    {
        // The camera's starting local position is recorded here before anything moves it. Update
        // adds to mCamera_Y, and ReviveBack restores y and z from mCameraStart.
        _instance = this;
        mCamera_Y = mCamera.transform.localPosition.y;
        mCameraStart = mCamera.transform.localPosition;
    }
    private Vector3 mCameraStart;
    void OnEnable()
    {
        // Each enable hides the shield and the big-move camera and shows the light, because Hide
        // turns the light off.
        huzhao.SetActive(false);
        R_camera.gameObject.SetActive(false);
        // Shows only the skin at curTank - 1, since curTank counts from 1. A curTank of 3 shows
        // _players[2]; 0 or a value above the count hides every skin. Start, ReviveBack and Info
        // repeat this loop.
        for (var i = 0; i < _players.Count; i++)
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
        dengGuang.SetActive(true);
        ShowJumpInfo(false);
        SiWang.SetActive(false);
        xian_liuguang.SetActive(false);
        // Starts the first jump with full lift.
        jumpSpeed2 = jumpSpeed1;

        // Resets the two shared materials to the first colour entries. The second material uses
        // ColorNum2 in endless mode and themeColorNum otherwise.
        changeColour.MaterialTwo[0].color = changeColour.ColorNum1[0];
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            changeColour.MaterialTwo[1].color = changeColour.ColorNum2[0];
        }
        else
        {
            changeColour.MaterialTwo[1].color = changeColour.themeColorNum[0];
        }


    }


    /// <summary>
    /// Turns off only the light; OnEnable turns it back on.
    /// </summary>
    public void Hide()
    {
        dengGuang.SetActive(false);
    }
    void Start()
    {
        for (var i = 0; i < _players.Count; i++)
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
        // Turns on forward movement in Update for the running modes.
        SwitchMove = true;
        ShowPlayer();
    }
    void Update()
    {
        // Update does nothing until UserData exists.
        if (UserData._instance != null)
        {
            // Copies the selected ball texture into the shared ball material every frame, so a
            // texture change takes effect on the next Update.
            if (UserData._instance.ballTexture != null)
            {
                Material material = UserData._instance.ball;
                material.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
            }
            // These three modes use the full running logic below; the remaining modes only get
            // steering while jumping.
            if (UIControl._instance.gameMode == GameMode.EndlessGame || UIControl._instance.gameMode == GameMode.SameBallGame
              || UIControl._instance.gameMode == GameMode.WordGame)
            {
                // Pausing and the big-move tutorial set Time.timeScale to 0, which stops all
                // movement here.
                if (!death && Time.timeScale == 1)
                {
                    TimeGo();
                    if (SwitchMove)
                    {
                        CheckTeaching();
                        // During a boost (sp4) or a big jump the gear ramp is skipped, but
                        // Deceleration still runs so a boost can wind down.
                        if (sp4 == false)
                        {
                            if (daTiaoInfo.daTiao == false)
                            {
                                IncreaseSpeed();
                            }
                        }
                        Deceleration();
                        PlayerDown();
                        PlayerUp();
                        // Endless mode sets the second colour directly; the other modes run the
                        // timed colour cycle, which also calls ChangeRandom.
                        if (UIControl._instance.gameMode == GameMode.EndlessGame)
                        {
                            ChangeRandom();
                        }
                        else
                        {
                            ChangeColourIng();
                        }
                        Rebound1();
                        ScoreIng();
                        onCheckpoinDelSpeed();

                        // Keeps the death effect hidden and the ball's own mesh renderers off on
                        // every running frame.
                        SiWang.SetActive(false);
                        ShowPlayer();
                        //向前移动
                        transform.Translate(Vector3.forward * playerSpeed * Time.deltaTime);

                        //球旋转
                        RotateBall.transform.Rotate(v3 * rotationSpeed);
                        // Puts the spin axis back to x after it has been used; Move below may tilt
                        // it again for the next frame.
                        v3 = v4;
                        //球左右移动
                        Move();
                    }
                    //摄像机跟随
                    float _camera_Y = 0;
                    // The camera rises with a share of the ball's height. With the ball 1.0 above
                    // its base, the camera sits 0.3 above mCamera_Y, or 0.35 above it during a big
                    // jump.
                    if (daTiaoInfo.daTiao == false)
                    {
                        _camera_Y = Ball.transform.localPosition.y * 0.3f + mCamera_Y;

                    }
                    else
                    {
                        _camera_Y = Ball.transform.localPosition.y * 0.35f + mCamera_Y;

                    }

                    mCamera.transform.localPosition = new Vector3(mCamera.transform.localPosition.x, _camera_Y, mCamera.transform.localPosition.z);

                    // Keyboard jump. It only starts when the ball is exactly at height 0, and it
                    // cancels any big jump so that the normal arc runs.
                    if (UnityEngine.Input.GetKeyDown(KeyCode.W))
                    {
                        if (Ball.transform.localPosition.y == 0)
                        {
                            AudioManager._instance.PlayAudioEffect("Jump", false);
                            
                            daTiaoInfo.daTiao = false;
                            jumpSpeed2 = jumpSpeed1;
                            grounded = false;

                        }
                    }
                    // Normal jump: rise while grounded is false, then fall while grounded and
                    // groundedDown are both true. Big jump: DaJump rises until it sets grounded,
                    // then DaDown runs every frame, and landing clears daTiao.
                    if (daTiaoInfo.daTiao == false)
                    {
                        if (grounded == false)
                        {
                            Jump();
                        }
                        if (groundedDown && grounded)
                        {
                            Down();
                        }
                    }
                    else
                    {
                        if (grounded == false)
                        {
                            DaJump();
                        }
                        else
                        {
                            DaDown();
                        }
                    }
                }
                else
                {
                    // While dead or paused, the level ramp is rearmed from 0, so level modes
                    // accelerate again from rest when play resumes.
                    increaseNum6 = 0;
                    CheckpointAddSpeed = true;
                }
            }
            else
            {
                	// Jump-level path: the ball steers only while JumpBallInfo reports a live,
                	// jumping ball and time runs at scale 1.
                	if(JumpBallInfo._instance != null)
                    {
                    	if(!JumpBallInfo._instance.die)
                        {
                           if(JumpBallInfo._instance.jumpIng)
                           {
                           	if(Time.timeScale == 1)
                            {
                                Move();
                                xueHua.transform.position = transform.position;  
                            }                                                      
                           }
                        }
                    }
            }
        }
    }
    void LateUpdate()
    {
        // All of LateUpdate is skipped while dead or while time is paused or scaled.
        if (!death && Time.timeScale == 1)
        {
            if (UIControl._instance.gameMode == GameMode.EndlessGame && UserData._instance.isPlaying)
            {
                InvincibleTime += Time.deltaTime;
                if (InvincibleTime <= 5f)
                {
                    huzhao.SetActive(true);
                }
                else
                {
                    huzhao.SetActive(false);
                }
            }else
            {
                 huzhao.SetActive(false);
            }
            if (UIControl._instance.gameMode == GameMode.EndlessGame)
            {
                // First-time big-move tutorial. Once the player reaches z 100 in endless mode with
                // no big move running, and the tutorial count is 0, time freezes and the teach
                // objects appear. The frozen time scale stops this block from firing again.
                if(transform.position.z >= 100f && !_isR && AppData.Instance._RteachTimes == 0)
                {
                    Debug.Log("教学");
                    Time.timeScale = 0;
                    foreach (GameObject go in RunIngDlg2._instance.R_teachObjs)
                    {
                        go.SetActive(true);
                    }
                    UserData._instance.isR_teach = true;
                }
            }
            // Keeps the big-move trigger box 5 units behind the effect on every frame.
            PropCollision.transform.position = new Vector3(0, R_Effect.transform.position.y, R_Effect.transform.position.z - 5f);
            // Big-move timeline. The overlay alpha climbs by 0.01 per frame while it is below 0.4.
            // From 5 seconds it fades by 0.02 per frame and the effect is pushed forward and
            // recentred. At 7 seconds speed comes back from ballSpeed and all big-move state
            // resets.
            if (_isR)
            {
                if (RunIngDlg2._instance.Mengban.color.a < 0.4f)
                {
                    RunIngDlg2._instance.Mengban.color += new Color(0, 0, 0, 0.01f);
                }
                _rTimer += Time.deltaTime;
                if (_rTimer >= 5)
                {
                    if (RunIngDlg2._instance.Mengban.color.a > 0f)
                    {
                        RunIngDlg2._instance.Mengban.color -= new Color(0, 0, 0, 0.02f);
                    }
                    // _addSpeed keeps counting up by 1, but the z placed on the effect stops at
                    // 200. For example, after 250 frames it is still 200.
                    R_Effect.transform.localPosition = new Vector3(0, 0, (_addSpeed += 1f) >= 200f ? 200f : _addSpeed);
                    // Steps the effect's world x toward 0 by 1 per frame, snapping to 0 on
                    // overshoot. For example, x 2.5 goes to 1.5, then 0.5, then -0.5, which is
                    // snapped to 0.
                    if (R_Effect.transform.position.x > 0)
                    {
                        R_Effect.transform.position = new Vector3(R_Effect.transform.position.x - 1f, R_Effect.transform.position.y, R_Effect.transform.position.z);
                        if (R_Effect.transform.position.x <= 0)
                        {
                            R_Effect.transform.position = new Vector3(0, R_Effect.transform.position.y, R_Effect.transform.position.z);
                        }
                    }
                    if (R_Effect.transform.position.x < 0)
                    {
                        R_Effect.transform.position = new Vector3(R_Effect.transform.position.x + 1f, R_Effect.transform.position.y, R_Effect.transform.position.z);
                        if (R_Effect.transform.position.x >= 0)
                        {
                            R_Effect.transform.position = new Vector3(0, R_Effect.transform.position.y, R_Effect.transform.position.z);
                        }
                    }
                }
                if (_rTimer >= 7)
                {
                    RunIngDlg2._instance.Mengban.gameObject.SetActive(false);
                    RunIngDlg2._instance.Mengban.color = new Color(0, 0, 0, 0f);
                    playerSpeed = ballSpeed;
                    R_Effect.SetActive(false);
                    PropCollision.SetActive(false);
                    R_suduxian.SetActive(false);
                    _isR = false;
                    _rTimer = 0;
                    _addSpeed = 0f;
                    R_camera.gameObject.SetActive(false);

                }
            }

            // The tail is always hidden in the jump level and during a big jump, and it is also
            // hidden while the clip in animName is playing.
            if (Tail2 != null)
            {
                if (UIControl._instance.gameMode == GameMode.JumpGame)
                {
                    Tail2.SetActive(false);
                }
                else
                {
                    if (daTiaoInfo.daTiao == false)
                    {
                        if (BallAnin.IsPlaying(animName))
                        {
                            Tail2.SetActive(false);
                        }
                        else
                        {
                            Tail2.SetActive(true);
                        }
                    }
                    else
                    {
                        Tail2.SetActive(false);
                    }
                }

                // The tail's x follows the ball only while the ball is near the ground (y up to
                // 0.2) and the plain "BallJump" clip is not playing.
                if (Ball.transform.localPosition.y <= 0.2f)
                {
                    if (!BallAnin.IsPlaying("BallJump"))
                    {
                        Tail2.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, 0);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 拖拽屏幕
    /// </summary>
    private void Move()
    {
        // The height is saved before any clamping, so snapping to the border keeps the ball's
        // current jump height.
        float _effPointY = Ball.transform.localPosition.y;
        // Steering only reacts to exactly one touch that moved this frame; anything else resets
        // the spin axis to x.
        if (UnityEngine.Input.touchCount == 1)
        {
            if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 dPosition = UnityEngine.Input.GetTouch(0).deltaPosition;
                float moveSpeed = dPosition.x * _speed;
                // Only the sign of this value is used below.
                float cameraSpeed = moveSpeed * 0.00125f;

                // Tilts the spin axis toward the drag direction. A small drag, with moveSpeed
                // within ±0.03, keeps the x axis; for example, 3 px × 0.008 = 0.024 does.
                if (moveSpeed < 0)
                {
                    v3 = new Vector3(0.5f, 0.5f, 0.5f);
                }
                if (moveSpeed > 0)
                {
                    v3 = new Vector3(0.5f, 0.5f, -0.5f);
                }

                if (moveSpeed <= 0.03f && moveSpeed >= -0.03f)
                {
                    v3 = new Vector3(1, 0, 0);
                }
                //球左右移动
                if ((moveSpeed < 0 && Ball.transform.localPosition.x > -border) || (moveSpeed > 0 && Ball.transform.localPosition.x < border))
                {
                    Ball.transform.Translate(moveSpeed, 0f, 0f, Space.Self);
                    if (Ball.transform.localPosition.x > 2)
                    {
                        Ball.transform.localPosition = new Vector3(2, Ball.transform.localPosition.y, Ball.transform.localPosition.z);
                    }
                    if (Ball.transform.localPosition.x < -2)
                    {
                        Ball.transform.localPosition = new Vector3(-2, Ball.transform.localPosition.y, Ball.transform.localPosition.z);
                    }
                    if (UIControl._instance.gameMode == GameMode.JumpGame)
                    {
                        mCamera.transform.localPosition = new Vector3(Ball.transform.localPosition.x*0.75f, mCamera.transform.localPosition.y, mCamera.transform.localPosition.z);
                    }
                    else
                    {
                        mCamera.transform.localPosition = new Vector3(Ball.transform.localPosition.x*0.5f, mCamera.transform.localPosition.y, mCamera.transform.localPosition.z);
                    }
                        
                }
                else
                {
                    // When pushing outward at or past the border, the ball is snapped onto ±border
                    // at z 0.
                    if (Ball.transform.localPosition.x >= border)
                    {
                        Ball.transform.localPosition = new Vector3(border, _effPointY,  0);
                    }
                    if (Ball.transform.localPosition.x <= -border)
                    {
                        Ball.transform.localPosition = new Vector3(-border, _effPointY,  0);
                    }
                }
                //摄像机左右移动
                if (cameraSpeed < 0 && mCamera.transform.localPosition.x > -borderCamera)
                {
                    cameraMove("left");
                }
                else if (cameraSpeed > 0 && mCamera.transform.localPosition.x < borderCamera)
                {
                    cameraMove("right");
                }
            }
            else
            {
                v3 = new Vector3(1, 0, 0);
            }
        }
        else
        {
            v3 = new Vector3(1, 0, 0);
        }
        // The jump-level player copies the ball's x, at height 0.
        if (JumpBallInfo._instance != null)
        {
            JumpBallInfo._instance.player.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, 0);
        }
    }
    void cameraMove(string str)
    {
    }
    /// <summary>
    /// 向上跳
    /// </summary>
    void Jump()
    {
        // The spin slows to 10 during a normal jump; Down restores it on landing.
        rotationSpeed = 10;
        // The lift shrinks by acceleration * deltaTime, and the new lift is added twice, so the
        // ball rises 2 × jumpSpeed2 per frame. For example, with 0.4, 1.1 and a 0.016 s frame, it
        // rises about 0.765.
        jumpSpeed2 -= acceleration * Time.deltaTime;
        float Localy = Ball.transform.localPosition.y + jumpSpeed2;
        Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, Localy + jumpSpeed2, 0f);

        // At the apex, setting both flags hands the ball to Down on the next Update.
        if (jumpSpeed2 <= 0)
        {
            jumpSpeed2 = jumpSpeed1;
            groundedDown = true;
            grounded = true;
        }

    }
    /// <summary>
    /// 向下跳
    /// </summary>
    void Down()
    {
        // The fall speeds up every frame. Once the ball is at 0.1 or lower, it snaps to 0 and
        // every jump flag and counter is reset.
        if (Ball.transform.localPosition.y > 0.1f)
        {
            downNum += acceleration * Time.deltaTime;
            float Localy = Ball.transform.localPosition.y - downNum;
            Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, Localy, 0f);
        }
        else
        {
            //大跳落下时的位置
            vv2 = transform.localPosition.z;
            daTiaoInfo.daTiao = false;
            // Spin returns to the current ramp value after landing.
            rotationSpeed = increaseNum3;
            downNum = 0;
            grounded = true;
            jumpSpeed2 = jumpSpeed1;
            Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, 0);
            groundedDown = false;
        }

    }

    /// <summary>
    /// Big-jump lift and fall step. Each is reset after its phase: the lift to 0.13 and the fall
    /// step to 0.
    /// </summary>
    float jumpSpeed33 = 0.13f;
    float downNum33 = 0;

    /// <summary>
    /// 大跳向上跳起
    /// </summary>

    void DaJump()
    {
        // Stops any bounce still running from the last landing, because the bounce would also move
        // the ball's height on the same frames.
        rebound1 = false;
        rebound2 = false;
        rebound3 = false;
        rebound4 = false;


        // When the big jump goes up, PlayerUp lifts the whole player to the new level while the
        // ball arcs.
        if (daTiaoInfo.DaTiaoUpOrDown)
        {
            upPlayer = true;
        }

        rotationSpeed = 10;
        // Like Jump, the lift is added twice per frame. Reaching 0 sets grounded, so Update
        // switches to DaDown.
        jumpSpeed33 -= acceleration * Time.deltaTime;
        float Localy = Ball.transform.localPosition.y + jumpSpeed33;
        Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, Localy + jumpSpeed33, 0f);
        if (jumpSpeed33 <= 0)
        {
            grounded = true;
            jumpSpeed33 = 0.13f;
        }

    }
    /// <summary>
    /// 大跳往下跳
    /// </summary>

    void DaDown()
    {
        // When the big jump goes down, PlayerDown lowers the whole player to daTiaoInfo.downNum
        // during the fall.
        if (daTiaoInfo.DaTiaoUpOrDown == false)
        {
            downPlayer = true;
        }
        rotationSpeed = 10;
        // The fall step is subtracted twice per frame until the ball is at 0.1 or below.
        if (Ball.transform.localPosition.y > 0.1f)
        {
            downNum33 += acceleration * Time.deltaTime;
            float Localy = Ball.transform.localPosition.y - downNum33;
            Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, Localy - downNum33, 0f);
        }
        else
        {
            // Big-jump landing: vibrate, spawn pool entry 2 at the player, play the landing sound
            // and start the four-phase bounce.
            SDKTool._instan.Vibrations(200, true);
            OtherPool._instance.Create(2, transform, false);
            AudioManager._instance.PlayAudioEffect("GroundDown", false);
            rebound1 = true;
            daTiaoInfo.daTiao = false;

            downNum33 = 0;
            grounded = true;
            jumpSpeed33 = 0.13f;

            Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, 0);
        }
    }

    //大跳第二段落地
    private bool upPlayer;
    private bool downPlayer;
    float downNum44 = 0;
    float downNum55 = 0.1f;
    /// <summary>
    /// Lifts the whole player by twice downNum55 per frame. downNum55 starts at 0.1 and loses 0.15
    /// per second, so the rise lasts about 0.67 seconds before y snaps to daTiaoInfo.downNum.
    /// </summary>
    void PlayerUp()
    {
        if (upPlayer)
        {
            downNum55 -= 0.15f * Time.deltaTime;
            float Localy = transform.localPosition.y + downNum55;
            transform.localPosition = new Vector3(transform.localPosition.x, Localy + downNum55, transform.localPosition.z);
            if (downNum55 <= 0)
            {
                upPlayer = false;
                downNum55 = 0.1f;
                transform.localPosition = new Vector3(transform.localPosition.x, daTiaoInfo.downNum, transform.localPosition.z);

            }
        }
    }
    /// <summary>
    /// Lowers the whole player by twice a step that grows 1 per second, until y is at or below
    /// daTiaoInfo.downNum. It then snaps to that level and resets the step.
    /// </summary>
    public void PlayerDown()
    {
        if (downPlayer)
        {
            if (transform.localPosition.y > daTiaoInfo.downNum)
            {
                downNum44 += 1 * Time.deltaTime;
                float Localy = transform.localPosition.y - downNum44;
                transform.localPosition = new Vector3(transform.localPosition.x, Localy - downNum44, transform.localPosition.z);
            }
            else
            {
                downPlayer = false;
                downNum44 = 0;
                transform.localPosition = new Vector3(transform.localPosition.x, daTiaoInfo.downNum, transform.localPosition.z);

            }
        }
    }


    /// <summary>
    /// 落地球反弹
    /// </summary>
    private void Rebound1()
    {
        // Bounce after a big-jump landing: up to 0.5, down to 0, up to 0.3, down to 0. Each check
        // is a separate if, so when a phase finishes, the next phase takes its first step in the
        // same call.
        if (rebound1)
        {
            reboundV1 = new Vector3(Ball.transform.localPosition.x, 0.5f, 0);
            Ball.transform.localPosition = Vector3.MoveTowards(Ball.transform.localPosition, reboundV1, reboundSpeed);
            if ((Ball.transform.localPosition - reboundV1).magnitude <= 0)
            {
                rebound1 = false;
                rebound2 = true;
            }
        }
        if (rebound2)
        {
            reboundV2 = new Vector3(Ball.transform.localPosition.x, 0f, 0f);
            Ball.transform.localPosition = Vector3.MoveTowards(Ball.transform.localPosition, reboundV2, reboundSpeed);
            if ((Ball.transform.localPosition - reboundV2).magnitude <= 0)
            {
                rebound1 = false;
                rebound2 = false;
                rebound3 = true;
                rebound4 = false;
            }
        }
        if (rebound3)
        {
            reboundV3 = new Vector3(Ball.transform.localPosition.x, 0.3f, 0);
            Ball.transform.localPosition = Vector3.MoveTowards(Ball.transform.localPosition, reboundV3, reboundSpeed);
            if ((Ball.transform.localPosition - reboundV3).magnitude <= 0)
            {
                rebound1 = false;
                rebound2 = false;
                rebound3 = false;
                rebound4 = true;
            }
        }
        if (rebound4)
        {
            reboundV2 = new Vector3(Ball.transform.localPosition.x, 0f, 0f);
            Ball.transform.localPosition = Vector3.MoveTowards(Ball.transform.localPosition, reboundV2, reboundSpeed);
            if ((Ball.transform.localPosition - reboundV2).magnitude <= 0)
            {
                rebound1 = false;
                rebound2 = false;
                rebound3 = false;
                rebound4 = false;
                Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, Ball.transform.localPosition.z);
                // After the last bounce phase, spin returns to the cruise speed.
                rotationSpeed = increaseNum4;
            }

        }
    }

    /// <summary>
    /// 点击跳跃按钮
    /// </summary>
    public void btnJum()
    {
        // Lift and the z mark are reset on every press, even in the air. A new jump only starts at
        // height 0.2 or below, which is looser than the W key's exact 0.
        jumpSpeed2 = jumpSpeed1;

        vv1 = transform.localPosition.z;

        if (Ball.transform.localPosition.y <= 0.2f)
        {
            AudioManager._instance.PlayAudioEffect("Jump", false);
            // Clearing groundedDown stops a fall in progress, so Update runs Jump again instead of
            // Down.
            groundedDown = false;
            grounded = false;
        }
    }
    #region 死亡
    /// <summary>
    /// 死亡
    /// </summary>
    public void Death()
    {
        //修改游戏状态为结束
        UserData._instance.isPlaying = false;
        // Cancels any big move exactly as ReviveBack does, so its timers cannot finish while the
        // player is dead.
        R_Effect.SetActive(false);
        PropCollision.SetActive(false);
        R_suduxian.SetActive(false);
        _isR = false;
        _rTimer = 0;
        R_camera.gameObject.SetActive(false);
        RunIngDlg2._instance.PauseBtn.SetActive(false);
        // Zeroes the ramp so speed builds up from 0 after a revive.
        increaseNum3 = 0;
        SDKTool._instan.Vibrations(200, true);
        RotateBall.transform.localRotation = Quaternion.Euler(-76, 0, 0);
        player01.transform.localRotation = Quaternion.Euler(0, 0, 0);

        AudioManager._instance.SoptBGAudio();
        AudioManager._instance.PlayAudioEffect("death", false);
        death = true;
        player01.SetActive(false);
        Ball.SetActive(false);
        // The death effect is placed under the ball's x at a fixed height.
        SiWang.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 1.34f, 0);
        xian_liuguang.SetActive(false);
        if ((UIControl._instance.gameMode == GameMode.JumpGame))
        {

        }
        else
        {
            // Turning the effect off and then on gives its components OnDisable and OnEnable again
            // even if it was already active.
            SiWang.SetActive(false);
            SiWang.SetActive(true);
            _cameraMove.Init();
            _cameraMove.SetShake();
        }

        // RunIngDlg2.isReturn decides between waiting for the revive prompt and leaving the run at
        // once.
        if (RunIngDlg2._instance.isReturn == false)
        {
            showDieCoroutine = StartCoroutine(ShowDie());
        }
        else
        {
            ReturnMenu();
        }
    }

    /// <summary>
    /// 离开这一局：无尽模式回主界面，其它模式回选关界面，清掉路段。死亡时 RunIngDlg2.isReturn 为 true，
    /// 或者开局前按返回按钮（RunIngDlg2.BackMainBtn）
    /// </summary>
    public void ReturnMenu()
    {
        if (UIControl._instance.gameMode == GameMode.EndlessGame||UIControl._instance.gameMode == GameMode.WarMode)
        {
            UIControl._instance.ShowDlg(DlgId.mainDlg);
        }
        else
        {
            UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);
        }
        Road.Instance.desAll();
    }
    /// <summary>
    /// 就地复活
    /// </summary>
    public void InSituRevive()
    {
        // Revives where the player stands: the ball shows again, death is cleared and time runs at
        // scale 1, with position and speed left unchanged.
        Ball.SetActive(true);
        ShowPlayer();
        SiWang.SetActive(false);
        death = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void Revive(bool change = false)
    {
        // With change set to true, death stays true after the reset, so Update keeps the player
        // frozen and the level ramp armed until something clears it.
        score = 0;
        ReviveBack();
        if (change)
        {
            death = true;
        }
        else
        {
            death = false;
        }

        // In the jump level the normal ball stays hidden, because the jump ball is used there.
        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
            Ball.SetActive(false);
        }
        else
        {
            Ball.SetActive(true);

        }

    }

    /// <summary>
    /// 关卡复活
    /// </summary>
    public void CheckpointRevive()
    {
        // Same reset as Revive, but it leaves death and the ball's visibility unchanged.
        score = 0;
        ReviveBack();
    }

    /// <summary>
    /// 复活回去
    /// </summary>
    public void ReviveBack()
    {
        // Full run reset: big move, tutorial flag, pass flag, ramp, gears, invincibility, win
        // slowdown and big-jump level are cleared, and the road is rebuilt.
        UserData._instance.isR_teach = false;

        R_Effect.SetActive(false);
        PropCollision.SetActive(false);
        R_suduxian.SetActive(false);
        _rTimer = 0;
        _isR = false;

        UserData._instance.isPass = false;
        increaseNum3 = 0;
        gearIndex = 0;
        gearPosition = 0;
        Road.Instance.ShowMaxScore();
        invincible = false;
        checkpoinDelSpeed = false;
        daTiaoInfo.downNum = 0;
        Road.Instance.downNum = 0;
        score = 0;
        Road.Instance.desAll();
        Road.Instance.InitInfo();

        // Player and ball go back to the start at z -16.
        transform.position = new Vector3(0, 0, -16);

        SiWang.SetActive(false);
        Ball.transform.localPosition = new Vector3(0, 0, 0);
        Ball.transform.position = new Vector3(0, 0, -16);

        //刷新拖尾
        if (Tail2 != null)
        {
            Destroy(Tail2);
        }
        GameObject go2;
        go2 = Instantiate(Tail[AppData.Instance._tailIndex]);
        go2.transform.parent = TailParent.transform;
        go2.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, 0);
        Tail2 = go2;

        ShowPlayer();
        Ball.transform.localPosition = new Vector3(0, 0, 0);
        BallAnin.transform.localPosition = new Vector3(0, -0.09f, 0);
        // The jump level turns on the jump ball, hands it the start point, reinitialises
        // JumpBallInfo and sets its own camera pose and fog. The other modes restore the starting
        // camera with x 0 and fog 0.01.
        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
            ShowJumpInfo(true);
            jumpBall.transform.position = new Vector3(0, 0, -16);
            JumpBallInfo._instance.player.transform.localPosition = new Vector3(0, 0, 0);
            JumpBallInfo._instance.StartPoint = jumpStartPoint.transform;
            JumpBallInfo._instance.Info();
            JumpBallInfo._instance.Info1();
			JumpBallInfo._instance.die = false;
            mCamera.transform.localPosition = new Vector3(0,3.5f,-6.5f);
            mCamera.transform.localRotation = Quaternion.Euler(17, 0, 0);
            RenderSettings.fogDensity = 0.023f;
        }
        else
        {
            if (UIControl._instance.gameMode == GameMode.EndlessGame)
            {
                RenderSettings.fogDensity = 0.01f;
            }
            else
            {
                RenderSettings.fogDensity = 0.01f;
            }
            mCamera.transform.localPosition = new Vector3(0, mCameraStart.y, mCameraStart.z);
            mCamera.transform.localRotation = Quaternion.Euler(10, 0, 0);
            ShowJumpInfo(false);
        }

        for (var i = 0; i < _players.Count; i++)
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
    /// <summary>
    /// 死亡后等1.5秒显示复活界面
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowDie()
    {
        // WaitForSeconds uses scaled time, so the 1.5 seconds stretch if time is slowed. Revives
        // left open dialog 12; otherwise the result dialog opens and the road is cleared.
        yield return new WaitForSeconds(1.5f);
        if (UserData._instance.ReviveTime > 0)
        {
            if (UIControl._instance.gameMode == GameMode.JumpGame)
            {
                UIControl._instance.dlgList[12].SetActive(true);
            }
            else
            {
                UIControl._instance.dlgList[12].SetActive(true);
            }
        }
        else
        {
            UserData._instance.isPass = false;
            UIControl._instance.ShowDlg(DlgId.ResultDlg2);
            Road.Instance.desAll();
        }
        
    }
    #endregion


    void ScoreIng()
    {
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            // Endless score is the truncated forward z, so z 123.9 scores 123; negative z leaves
            // the score as it was.
            if (transform.position.z >= 0)
            {
                score = (int)transform.position.z;
            }
        }
    }
    [Header("改变颜色的参数")]
    public ChangeColour changeColour;
    /// <summary>
    /// From/to colours that ChangeColourIng2 captures for a colour change.
    /// </summary>
    private Color wallColor1;
    private Color wallColor2;
    private Color wallColor2_1;
    private Color wallColor2_2;
    private Color waterColor1;
    private Color waterColor2;
    private Color jumpObjColor1;
    private Color jumpObjColor2;
    private Color shuibowenColor1;
    private Color shuibowenColor2;
    int index = 0;
    float changeValue = 0.005f;
    int mNowMaterialID = 0;
    //改变颜色
    public void ChangeColourIng()
    {
        // Counts calls. Every 60 calls ChangeTime2 goes up, and when it divides evenly by
        // ChangeTime3 a new colour change starts; with ChangeTime3 at 12 that is every 720 calls.
        // ChangeTime3 must be non-zero, because the int modulo throws on 0.
        changeColour.ChangeTime1++;
        if (changeColour.ChangeTime1 % 60 == 0)
        {
            changeColour.ChangeTime1 = 0;
            changeColour.ChangeTime2++;
            if (changeColour.ChangeTime2 % changeColour.ChangeTime3 == 0)
            {
                ChangeColourIng2();
            }
        }
        ChangeRandom();
    }
    //随机时间改变颜色
    //大概10秒钟
    public void ChangeColourIng2()
    {
        // Random.Range with ints excludes the top, so the next wait is 10 to 15 groups and the
        // colour index is 0 to 3. Each colour array therefore needs at least 4 entries.
        int _ChangeTime3 = UnityEngine.Random.Range(10, 16);
        changeColour.ChangeTime3 = _ChangeTime3;
        changeColour.ChangeTime1 = 0;
        changeColour.ChangeTime2 = 0;
        int v1 = UnityEngine.Random.Range(0, 4);
        wallColor1 = changeColour.MaterialTwo[0].color;
        wallColor2 = changeColour.ColorNum1[v1];
        wallColor2_1 = changeColour.MaterialTwo[1].color;
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            wallColor2_2 = changeColour.ColorNum2[v1];
        }
        else
        {
            wallColor2_2 = changeColour.themeColorNum[v1];
        }
        changeIng = true;
        index = 0;
    }
    //时间改变颜色
    public void ChangeRandom()
    {
        // In endless mode the second material is set to color3 on every call.
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            changeColour.MaterialTwo[1].color = changeColour.color3;
        }
    }
    public void UploadScore()
    {
    }
    #region 回调
    public void UploadReciver(string str)
    {
    }

    #endregion
    #region 加速
    //加速
    public void IncreaseSpeed()
    {
        // Picks the gear row from gearPosition. speedId 0 starts at row 0 using Distance, 1 starts
        // at row 3 using Distance1, and 2 starts at row 5 using Distance2; past the last threshold
        // the row is 12. For example, with row 0 at 100 and row 1 at 200, position 150 gives row
        // 1.
        var config = ConfigList._instance.IncreaseSpeedConfig;
        //初级
        if (UserData._instance.speedId == 0)
        {
            if (gearPosition >= 0 && gearPosition < config.GetInfo(0).Distance)
            {
                increaseId = 0;
            }
            if (gearPosition >= config.GetInfo(0).Distance && gearPosition < config.GetInfo(1).Distance)
            {
                increaseId = 1;
            }
            if (gearPosition >= config.GetInfo(1).Distance && gearPosition < config.GetInfo(2).Distance)
            {
                increaseId = 2;
            }
            if (gearPosition >= config.GetInfo(2).Distance && gearPosition < config.GetInfo(3).Distance)
            {
                increaseId = 3;
            }
            if (gearPosition >= config.GetInfo(3).Distance && gearPosition < config.GetInfo(4).Distance)
            {
                increaseId = 4;
            }
            if (gearPosition >= config.GetInfo(4).Distance && gearPosition < config.GetInfo(5).Distance)
            {
                increaseId = 5;
            }
            if (gearPosition >= config.GetInfo(5).Distance && gearPosition < config.GetInfo(6).Distance)
            {
                increaseId = 6;
            }
            if (gearPosition >= config.GetInfo(6).Distance && gearPosition < config.GetInfo(7).Distance)
            {
                increaseId = 7;
            }
            if (gearPosition >= config.GetInfo(7).Distance && gearPosition < config.GetInfo(8).Distance)
            {
                increaseId = 8;
            }
            if (gearPosition >= config.GetInfo(8).Distance && gearPosition < config.GetInfo(9).Distance)
            {
                increaseId = 9;
            }
            if (gearPosition >= config.GetInfo(9).Distance && gearPosition < config.GetInfo(10).Distance)
            {
                increaseId = 10;
            }
            if (gearPosition >= config.GetInfo(10).Distance && gearPosition < config.GetInfo(11).Distance)
            {
                increaseId = 11;
            }
            if (gearPosition >= config.GetInfo(11).Distance)
            {
                increaseId = 12;
            }
            sp3 = true;
            increaseNum5 = config.GetInfo(increaseId).PlayerSpeed;
        }
        //中级
        if (UserData._instance.speedId == 1)
        {
            if (gearPosition >= 0 && gearPosition < config.GetInfo(3).Distance1)
            {
                increaseId = 3;
            }
            if (gearPosition >= config.GetInfo(3).Distance1 && gearPosition < config.GetInfo(4).Distance1)
            {
                increaseId = 4;
            }
            if (gearPosition >= config.GetInfo(4).Distance1 && gearPosition < config.GetInfo(5).Distance1)
            {
                increaseId = 5;
            }
            if (gearPosition >= config.GetInfo(5).Distance1 && gearPosition < config.GetInfo(6).Distance1)
            {
                increaseId = 6;
            }
            if (gearPosition >= config.GetInfo(6).Distance1 && gearPosition < config.GetInfo(7).Distance1)
            {
                increaseId = 7;
            }
            if (gearPosition >= config.GetInfo(7).Distance1 && gearPosition < config.GetInfo(8).Distance1)
            {
                increaseId = 8;
            }
            if (gearPosition >= config.GetInfo(8).Distance1 && gearPosition < config.GetInfo(9).Distance1)
            {
                increaseId = 9;
            }
            if (gearPosition >= config.GetInfo(9).Distance1 && gearPosition < config.GetInfo(10).Distance1)
            {
                increaseId = 10;
            }
            if (gearPosition >= config.GetInfo(10).Distance1 && gearPosition < config.GetInfo(11).Distance1)
            {
                increaseId = 11;
            }
            if (gearPosition >= config.GetInfo(11).Distance1)
            {
                increaseId = 12;
            }
            sp3 = true;
            increaseNum5 = config.GetInfo(increaseId).PlayerSpeed;
        }
        //高级
        if (UserData._instance.speedId == 2)
        {
            if (gearPosition >= 0 && gearPosition < config.GetInfo(5).Distance2)
            {
                increaseId = 5;
            }
            if (gearPosition >= config.GetInfo(5).Distance2 && gearPosition < config.GetInfo(6).Distance2)
            {
                increaseId = 6;
            }
            if (gearPosition >= config.GetInfo(6).Distance2 && gearPosition < config.GetInfo(7).Distance2)
            {
                increaseId = 7;
            }
            if (gearPosition >= config.GetInfo(7).Distance2 && gearPosition < config.GetInfo(8).Distance2)
            {
                increaseId = 8;
            }
            if (gearPosition >= config.GetInfo(8).Distance2 && gearPosition < config.GetInfo(9).Distance2)
            {
                increaseId = 9;
            }
            if (gearPosition >= config.GetInfo(9).Distance2 && gearPosition < config.GetInfo(10).Distance2)
            {
                increaseId = 10;
            }
            if (gearPosition >= config.GetInfo(10).Distance2 && gearPosition < config.GetInfo(11).Distance2)
            {
                increaseId = 11;
            }
            if (gearPosition >= config.GetInfo(11).Distance2)
            {
                increaseId = 12;
            }
            sp3 = true;
            increaseNum5 = config.GetInfo(increaseId).PlayerSpeed;
        }

        // Endless mode ramps by 0.25 per call toward the row's PlayerSpeed. From 0 with a target
        // of 30 it applies values up to 30 for 120 calls, and the 121st call clamps to 30. Other
        // modes use the level ramp.
        if (UIControl._instance.gameMode != GameMode.EndlessGame)
        {
            CheckpointIncrease();
        }
        else
        {
            increaseNum4 = config.GetInfo(increaseId).PlayerSpeed;
            if (sp3 == true)
            {
                increaseNum3 += 0.25f;
                if (increaseNum3 <= increaseNum4)
                {
                    playerSpeed = increaseNum3;
                    ballSpeed = playerSpeed;
                    rotationSpeed = increaseNum3;
                }
                else
                {
                    increaseNum3 = increaseNum4;
                    sp3 = false;
                }
            }
        }
        // The jump level takes jump parameters from the gear row; the other modes derive the row
        // from the current speed.
        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
            // The config writes a '.' decimal point whatever the device's locale.
            jumpSpeed1 = float.Parse(config.GetInfo(increaseId).JumpSpeed, System.Globalization.CultureInfo.InvariantCulture);
            acceleration = float.Parse(config.GetInfo(increaseId).Acceleration, System.Globalization.CultureInfo.InvariantCulture);
        }
        else
        {
            Assignment();
        }
    }
    //加速减速
    public void IncreaseSpeed2()
    {
        // Toggling the speed lines off and on restarts them on each boost.
        xian_liuguang.SetActive(false);
        xian_liuguang.SetActive(true);
        sp4 = true;
        increaseNum3 = playerSpeed + IncreaseNum;
        if (increaseNum3 > 50)
        {
            increaseNum3 = 50;
        }
    }
    public void Deceleration()
    {
        if (sp4)
        {
            increaseNum3 -= DecelerationNum;
            // During the decay, spin stays at cruise rather than following the boosted speed.
            if (increaseNum3 > increaseNum4)
            {
                playerSpeed = increaseNum3;
                ballSpeed = playerSpeed;
                if (daTiaoInfo.daTiao == false)
                {
                    rotationSpeed = increaseNum4;
                }

            }
            else
            {
                xian_liuguang.SetActive(false);
                xian_liuguang.SetActive(false);
                // The decay ends at the gear cruise speed in endless mode or at
                // UserData.checkpointSpeed in the other modes.
                if (UIControl._instance.gameMode == GameMode.EndlessGame)
                {
                    increaseNum3 = increaseNum4;
                }
                else
                {
                    increaseNum3 = UserData._instance.checkpointSpeed;
                }

                playerSpeed = increaseNum3;
                ballSpeed = playerSpeed;
                if (daTiaoInfo.daTiao == false)
                {
                    rotationSpeed = increaseNum3;
                }
                sp4 = false;

            }
        }

    }
    public void CheckTeaching()
    {
    }
    /// <summary>
    /// 关卡模式下加速
    /// </summary>
    void CheckpointIncrease()
    {
        // Each call adds 0.25 until the value would pass checkpointSpeed; a target of 30 takes 120
        // calls. The target copy in increaseNum4 is truncated to an int.
        if (CheckpointAddSpeed)
        {
            increaseNum6 += 0.25f;
            if (increaseNum6 <= UserData._instance.checkpointSpeed)
            {
                increaseNum4 = (int)increaseNum6;
                increaseNum3 = increaseNum6;
                playerSpeed = increaseNum6;
                ballSpeed = playerSpeed;
                rotationSpeed = playerSpeed;
            }
            else
            {
                CheckpointAddSpeed = false;
            }

        }
    }
    /// <summary>
    /// 关卡模式下胜利后会减速
    /// </summary>
    public void onCheckpoinDelSpeed()
    {
        // The player is invincible while slowing by 0.3 per Update; from 30 it stops after 100
        // calls. It then marks the pass, freezes with death = true and shows the result after 2.5
        // seconds.
        if (checkpoinDelSpeed)
        {
            invincible = true;
            playerSpeed -= 0.3f;
            rotationSpeed = playerSpeed;
            if (playerSpeed <= 0)
            {
                UserData._instance.isPass = true;
                death = true;
                playerSpeed = 0;
                checkpoinDelSpeed = false;
                RunIngDlg2._instance.RunIngCheckpointInfo.successObj.SetActive(true);
                StartCoroutine(End());
            }
        }
    }
    IEnumerator End()
    {
        yield return new WaitForSeconds(2.5f);
        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
    }
    void Assignment()
    {
        int curLevelId = 0;
        // Speed is truncated to an int. Only even speeds from 20 to 44 map to rows 0 to 12, and
        // any other value falls back to row 0; for example, 31.75 becomes 31, which uses row 0.
        int curPlayerSpeed = (int)playerSpeed;
        switch (curPlayerSpeed)
        {
            case 20:
                curLevelId = 0;
                break;
            case 22:
                curLevelId = 1;
                break;
            case 24:
                curLevelId = 2;
                break;
            case 26:
                curLevelId = 3;
                break;
            case 28:
                curLevelId = 4;
                break;
            case 30:
                curLevelId = 5;
                break;
            case 32:
                curLevelId = 6;
                break;
            case 34:
                curLevelId = 7;
                break;
            case 36:
                curLevelId = 8;
                break;
            case 38:
                curLevelId = 9;
                break;
            case 40:
                curLevelId = 10;
                break;
            case 42:
                curLevelId = 11;
                break;
            case 44:
                curLevelId = 12;
                break;

        }
        var config = ConfigList._instance.IncreaseSpeedConfig;
        // Parsed with the invariant culture, so the config's '.' decimals read the same on every
        // device locale.
        jumpSpeed1 = float.Parse(config.GetInfo(curLevelId).JumpSpeed, System.Globalization.CultureInfo.InvariantCulture);
        acceleration = float.Parse(config.GetInfo(curLevelId).Acceleration, System.Globalization.CultureInfo.InvariantCulture);
    }

    #endregion
    #region
    public void BallJump()
    {
    }
    #endregion



    //----------------球跳
    public void BallJump2()
    {
        // The clip name comes from the current gear row's PlayerSpeed. The callback handed to
        // UserData.AnimListener shows Tail2 again and restores cruise spin.
        IncreaseSpeedConfig _config = ConfigList._instance.IncreaseSpeedConfig;
        string _key = _config.GetInfo(increaseId).PlayerSpeed.ToString();
        animName = "BallJump" + _key;
        rotationSpeed = 10;
        BallAnin.Play(animName);
        StartCoroutine(UserData._instance.AnimListener(BallAnin, animName, () =>
        {
            Tail2.SetActive(true);
            rotationSpeed = increaseNum4;
        }));
    }

    public void ShowJumpInfo(bool str)
    {
        // true switches to the jump-level ball and start point and hides the normal ball. false
        // hides them again, but only once UserData exists.
        if (str)
        {
            _speed = 0.008f;
            jumpBall.SetActive(true);
            player01.SetActive(false);
            Ball.SetActive(false);
            jumpStartPoint.SetActive(true);
        }
        else if (UserData._instance != null)
        {
            ShowPlayer();
            _speed = 0.008f;
            if (UIControl._instance.gameMode == GameMode.EndlessGame)
            {
            }
            else if (UIControl._instance.gameMode == GameMode.WordGame)
            {
            }
            else
            {
            }

            jumpBall.SetActive(false);
            jumpStartPoint.SetActive(false);
        }

    }


    /// <summary>
    /// 多少秒死亡不弹插屏
    /// </summary>
    void TimeGo()
    {
        // Counts Update calls in groups of 60. After 18 groups, or 1080 calls, it sets haveAdTime
        // and stops counting until Info rearms it.
        if (timeNumBool)
        {
            time1++;
            if (time1 % 60 == 0)
            {
                time1 = 0;
                time2++;

                if (time2 % 18 == 0)
                {
                    timeNumBool = false;
                    haveAdTime = true;
                    time1 = 0;
                    time2 = 0;
                }
            }
        }
    }

    public void Info()
    {
        for (var i = 0; i < _players.Count; i++)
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
        // Resets the level ramp and the TimeGo counters before a new run.
        increaseNum6 = 0;
        CheckpointAddSpeed = true;
        time1 = 0;
        time2 = 0;
        haveAdTime = false;
        timeNumBool = true;
        Ball.SetActive(true);
    }
    public void StopShowDieCoroutine()
    {
        // Cancels the pending revive prompt; the stored handle is kept after stopping.
        if (showDieCoroutine != null)
        {
            StopCoroutine(showDieCoroutine);
        }
    }
    public void ShowPlayer()
    {
        // Turns off only the MeshRenderer on Ball and jumpBall2, leaving those objects active, and
        // deactivates jumpBall3 and player01.
        Ball.GetComponent<MeshRenderer>().enabled = false;

        jumpBall2.GetComponent<MeshRenderer>().enabled = false;
        jumpBall3.SetActive(false);
        player01.SetActive(false);
    }

}
