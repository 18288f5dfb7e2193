/*
 * Steers a computer-controlled racing ball each frame and reacts to whatever its trigger collider
 * touches. Update runs only while the game is on and AIPlayer.des is false; a falling state
 * (aliveDown or deathDown) takes over movement, otherwise Slide picks a lane change and hop and
 * the motion steps Left, Right, Jump, Down, TiaobanJump and TiaobanDown run in that order. Each
 * motion step advances a speed by a fixed per-frame amount, not scaled by deltaTime, and clears
 * its own flag when it finishes. The trigger handlers set those flags, count dianchiNum and
 * EggNum, roll a held prop into _AIprop, and kill the ball or spend its protection through
 * AIPlayer._timer. UseFeidie, LayEggs and UseProp spend those counters and the held prop, and
 * refuse while the ball is airborne, on a trampoline or jump pad, or already in the feidie state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AIPlayerTrigger : MonoBehaviour
{
    [Header("AI球上面的气泡动画")]
    public GameObject _qipao;
    [Header("AI球得到的道具")]
    public PropType _AIprop;
    [Header("AI球踩到泥巴时球上面的泥巴罩子")]
    public GameObject AINiba_qiu;
    [Header("AI球释放大招时显示飞碟")]
    public Animator AIFeidie;
    [Header("球球父节点")]
    public AIPlayer AIPlayer;
    /// <summary>
    /// Local position captured in Start; Down and TiaobanDown snap the whole local position (x, y
    /// and z) back to it on landing, so it defines the resting pose relative to the parent.
    /// </summary>
    Vector3 startV3;

    [Header("AI是否完赛")]
    public bool isFnish = false;
    [Header("获得的电池个数")]
    public int dianchiNum = 0;
    [Header("AI球捡到的同颜色的蛋的个数")]
    public int EggNum = 0;

    [Header("炸裂特效")]
    public GameObject ballBoom;
    [Header("拖尾")]
    public GameObject tailObj;
    [Header("加速拖尾特效")]
    public GameObject jiasuEffect;

    [Header("AI在跳板路段触发停止加速、随机左右跳动")]
    public bool isOff = false;
    [Header("是否进入跳板路段")]
    public bool isInTiaoban = false;
    [Header("是否进入结束路段")]
    public bool isInEndpos = false;
    [Header("跳板实时跳跃速度")]
    public float tiaobanSpeed = 0.375f;
    [Header("设置跳板跳跃速度")]
    public float shezhiTiaobanSpeed = 0.375f;
    [Header("是否经过跳板起跳")]
    public bool isTiaobanJump = false;
    [Header("是否经过跳板下降")]
    public bool isTiaobanDown = false;
    [Header("跳板跳跃步长")]
    public float tiaobanStep = 0.0125f;

    [Header("是否上升")]
    public bool jump = false;
    [Header("是否下降")]
    public bool down = false;
    [Header("在终点冲刺阶段只能左右移动无法跳跃")]
    public bool isEndPos = false;
    [Header("设置跳跃速度")]
    public float ShezhiJumpSpeed = 0.75f;
    /// <summary>
    /// Live speed of the ordinary hop, reset from ShezhiJumpSpeed on landing. With 0.75 and a step
    /// of 0.05 the rise lasts 15 frames and climbs 0.05 × (1 + … + 14) = 5.25 units before Down
    /// takes over.
    /// </summary>
    [Header("跳跃的速度")]
    public float jumpSpeed = 0.75f;
    [Header("跳跃的步长")]
    public float jumpStep = 0.05f;
    [Header("碰到下降路段球掉落到下降路段上")]
    public bool aliveDown = false;
    [Header("碰到下降路段球掉落到下降路段上下降的速度")]
    public float aliveDownSpeed = 0;
    [Header("碰到空路段下降死亡")]
    public bool deathDown = false;
    [Header("碰到空的路段下降的速度")]
    public float deathDownSpeed = 0;
    [Header("控制左右移动的父物体")]
    public Transform _slideControlObj;
    [Header("控制旋转的子物体")]
    public Transform _rotateControlBall;
    /// <summary>
    /// Set to the jump pad's transform when an autojump trigger is entered.
    /// </summary>
    public Transform tiaodianTransf;

    [Header("设置左右滑动速度")]
    public float ShezhiSlideSpeed = 0.46f;
    [Header("左右滑动的实时速度")]
    public float slideSpeed = 0.46f;
    [Header("左右滑动的步长")]
    public float slideStep = 0.25f;
    [Header("是否左滑")]
    public bool slideLeft = false;
    [Header("是否右滑")]
    public bool slideRight = false;
    [Header("向正前方检测障碍物的距离")]
    public float distance = 15f;
    [Header("在前方没有障碍物时加速计时器")]
    public float addTimer = 0f;

    /// <summary>
    /// Restores the live speeds from their configured values and hides the effects. Because startV3
    /// is read here, wherever this transform sits at Start becomes the landing pose for every later
    /// hop.
    /// </summary>
    private void Start()
    {
        isFnish = false;
        isOff = false;
        isEndPos = false;
        tiaobanSpeed = shezhiTiaobanSpeed;
        slideSpeed = ShezhiSlideSpeed;
        jumpSpeed = ShezhiJumpSpeed;
        startV3 = transform.localPosition;
        ballBoom.SetActive(false);
        jiasuEffect.SetActive(false);
        AINiba_qiu.SetActive(false);
        _qipao.SetActive(false);
    }

    void OnEnable()
    {
        
    }
    /// <summary>
    /// Stops the animation listeners and the ReliveAI coroutine started from this component, so
    /// none keep running while it is disabled.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Scratch value shared by the random rolls in Slide and the prop roll in OnTriggerEnter.
    /// </summary>
    int num = 0;
    /// <summary>
    /// Chooses at most one lateral move per call from AIPlayer.TriggerList and the ball's world x.
    /// Positions fall into three bands: x ≤ -3.8, x ≤ 0.2, and the rest. A slide starts only when
    /// neither slide flag is set, and a hop starts with it only when the ball is neither rising nor
    /// falling and, in the non-empty cases, is not on a jump pad. The ball then moves toward a band
    /// the listed transforms do not occupy.
    /// </summary>
    void Slide()
    {
        // While AIPlayer.isGetQipao is set, no slide or hop decisions are made, and neither is the
        // addTimer boost.
        if (AIPlayer.isGetQipao)
            return;

        List<Transform>list = AIPlayer.TriggerList;
        // With no listed transforms the ball drifts randomly, but only outside isOff road
        // sections.
        if (list.Count==0)
        {
            if (isOff)
                return;
            addTimer += Time.deltaTime;
            if (addTimer >= 3f)
            {
                num= Random.Range(0, 2);
                if (num==0)
                {
                    addTimer = 0f;
                    AIPlayer.isClickOnce = true;
                }
            }
            if (!isTiaobanJump&&!isTiaobanDown)
            {
                // Random.Range(0, 100) yields 0–99, so 0–1 (2%) slides left and 2–3 (2%) slides
                // right on a given frame. Unlike the non-empty cases, this path is blocked while
                // isEndPos is set.
                num = Random.Range(0, 100);
                if (num <=1)
                {
                    if (!slideLeft&&!slideRight)
                    {
                        if (!isEndPos)
                        {
                            slideLeft = true;
                            if (!down)
                            {
                                if (!jump)
                                {
                                    jump = true;
                                }
                            }
                        }
                    }
                }
                else if (num <= 3)
                {
                    if (!slideLeft && !slideRight)
                    {
                        if (!isEndPos)
                        {
                            slideRight = true;
                            if (!down)
                            {
                                if (!jump)
                                {
                                    jump = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (list.Count == 1)
        {
            // Single entry with the ball in the left band: only when the entry is also in the left
            // band does the ball move right; every other pairing leaves it alone.
            if (transform.position.x <= -3.8f)
            {
                if (list[0].position.x <= -3.8f)
                {
                    if (!slideLeft&&!slideRight)
                    {
                        slideRight = true;
                        if (!down)
                        {
                            if (!jump)
                            {
                                if (!isTiaobanJump&&!isTiaobanDown)
                                {
                                    jump = true;
                                }
                            }
                        }
                    }
                }
                else if (list[0].position.x <= 0.2f)
                {
                    return;
                }
                else
                {
                    return;
                }
            }
            else if (transform.position.x <= 0.2f)
            {
                if (list[0].position.x <= -3.8f)
                {
                    return;
                }
                else if (list[0].position.x <= 0.2f)
                {
                    num = Random.Range(0, 2);
                    if (num == 0)
                    {
                        if (!slideLeft && !slideRight)
                        {
                            slideLeft = true;
                            if (!down)
                            {
                                if (!jump)
                                {
                                    if (!isTiaobanJump && !isTiaobanDown)
                                    {
                                        jump = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!slideLeft && !slideRight)
                        {
                            slideRight = true;
                            if (!down)
                            {
                                if (!jump)
                                {
                                    if (!isTiaobanJump && !isTiaobanDown)
                                    {
                                        jump = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Right band: only an entry beyond 0.2 sends the ball left.
                if (list[0].position.x <= -3.8f)
                {
                    return;
                }
                else if (list[0].position.x <= 0.2f)
                {
                    return;
                }
                else
                {
                    if (!slideLeft && !slideRight)
                    {
                        slideLeft = true;
                        if (!down)
                        {
                            if (!jump)
                            {
                                if (!isTiaobanJump && !isTiaobanDown)
                                {
                                    jump = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // With two or more entries only the last two in the list are considered; earlier ones
            // are ignored.
            Transform transformA = list[list.Count - 1];
            Transform transformB = list[list.Count - 2];
            if (transform.position.x <= -3.8f)
            {
                // In the left band, an entry in that band from either of the two sends the ball
                // right.
                if (transformA.position.x <= -3.8f||transformB.position.x<=-3.8f)
                {
                    if (!slideLeft && !slideRight)
                    {
                        slideRight = true;
                        if (!down)
                        {
                            if (!jump)
                            {
                                if (!isTiaobanJump && !isTiaobanDown)
                                {
                                    jump = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            else if (transform.position.x <= 0.2f)
            {
                // Middle band: A left with B middle, or A middle with B left, moves right; both
                // middle flips a coin; A middle with B right, or A right with B middle, moves
                // left. Any other pairing, such as both left or one left and one right, keeps the
                // lane.
                if (transformA.position.x <= -3.8f)
                {
                    if (transformB.position.x <= -3.8f)
                    {
                        return;
                    }
                    else if (transformB.position.x <= 0.2f)
                    {
                        if (!slideLeft && !slideRight)
                        {
                            slideRight = true;
                            if (!down)
                            {
                                if (!jump)
                                {
                                    if (!isTiaobanJump && !isTiaobanDown)
                                    {
                                        jump = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else if (transformA.position.x <= 0.2f)
                {
                    if (transformB.position.x <= -3.8f)
                    {
                        if (!slideLeft && !slideRight)
                        {
                            slideRight = true;
                            if (!down)
                            {
                                if (!jump)
                                {
                                    if (!isTiaobanJump && !isTiaobanDown)
                                    {
                                        jump = true;
                                    }
                                }
                            }
                        }
                    }
                    else if (transformB.position.x <= 0.2f)
                    {
                        num = Random.Range(0, 2);
                        if (num == 0)
                        {
                            if (!slideLeft && !slideRight)
                            {
                                slideLeft = true;
                                if (!down)
                                {
                                    if (!jump)
                                    {
                                        if (!isTiaobanJump && !isTiaobanDown)
                                        {
                                            jump = true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!slideLeft && !slideRight)
                            {
                                slideRight = true;
                                if (!down)
                                {
                                    if (!jump)
                                    {
                                        if (!isTiaobanJump && !isTiaobanDown)
                                        {
                                            jump = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!slideLeft && !slideRight)
                        {
                            slideLeft = true;
                            if (!down)
                            {
                                if (!jump)
                                {
                                    if (!isTiaobanJump && !isTiaobanDown)
                                    {
                                        jump = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (transformB.position.x <= -3.8f)
                    {
                        return;
                    }
                    else if (transformB.position.x <= 0.2f)
                    {
                        if (!slideLeft && !slideRight)
                        {
                            slideLeft = true;
                            if (!down)
                            {
                                if (!jump)
                                {
                                    if (!isTiaobanJump && !isTiaobanDown)
                                    {
                                        jump = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else
            {
                // In the right band the test is x ≥ 3.8 rather than x > 0.2, so entries between
                // 0.2 and 3.8 do not make the ball move.
                if (transformA.position.x>=3.8f||transformB.position.x>=3.8f)
                {
                    if (!slideLeft && !slideRight)
                    {
                        slideLeft = true;
                        if (!down)
                        {
                            if (!jump)
                            {
                                if (!isTiaobanJump && !isTiaobanDown)
                                {
                                    jump = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Falls take priority: aliveDown, then deathDown, and only otherwise the steering and motion
    /// steps. Inside the else branch, Jump can hand over to Down and TiaobanJump to TiaobanDown on
    /// the same frame, because each flag check runs after the previous step.
    /// </summary>
    void Update()
    {
        if (!UIControl._instance.isGame)
            return;
        if (AIPlayer.des)//死亡
            return;

        // Spins the visual child 10 degrees about x every frame while alive, independent of frame
        // time.
        _rotateControlBall.Rotate(new Vector3(1,0,0)*10);

        if (aliveDown)
        {
            aliveDownSpeed += 0.05f;
            // Translate in local space along (0, -1, 1), so each frame the ball moves forward as
            // far as it drops, with speed rising 0.05, 0.10, 0.15 …
            transform.Translate(new Vector3(0, -1, 1) * aliveDownSpeed);
            // The drop ends 10 units below AIPlayer.jumpV3.y; the position is clamped to that
            // height so it does not overshoot.
            if (transform.localPosition.y <= (AIPlayer.jumpV3.y - 10))
            {
                transform.localPosition = new Vector3(
                    transform.localPosition.x,
                    AIPlayer.jumpV3.y - 10,
                    transform.localPosition.z);
                aliveDownSpeed = 0;
                aliveDown = false;
            }
        }
        else if (deathDown)
        {
            deathDownSpeed += 0.1f;
            transform.Translate(new Vector3(0, -1, 1) * deathDownSpeed);
            // Reaching local y -10 counts as a death: the tail and visual are hidden, des is set
            // so Update stops, and AIPlayer.ReliveAI is started.
            if (transform.localPosition.y <= -10)
            {
                tailObj.SetActive(false);
                AIPlayer.des = true;
                deathDownSpeed = 0;
                deathDown = false;
                StartCoroutine(AIPlayer.ReliveAI());
                _rotateControlBall.gameObject.SetActive(false);
                AIPlayer.zhaozi.SetActive(false);
            }
        }
        else
        {
            // Slide only sets flags; the motion steps below act on them in the same frame.
            Slide();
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
    /// <summary>
    /// Starts the feidie state once the energy count has reached its cap of 15. It also needs the
    /// ball grounded, off trampolines and jump pads, outside isOff sections and not yet past the
    /// endPos trigger. On success the count returns to 0 and AIPlayer.currentV3 stores the ball's
    /// local position when the feidie begins.
    /// </summary>
    public void UseFeidie()
    {
        if (AIPlayer.des)
            return;
        if (jump||down)//空中
            return;
        if (AIPlayer.isDaJumpDown || AIPlayer.isDaJumpUp || AIPlayer.isDown1 || AIPlayer.isDown0)//大蹦床
            return;
        if (isTiaobanJump || isTiaobanDown)//跳板
            return;
        if (AIPlayer.isUse)//飞碟
            return;
        if (dianchiNum < 15)//能量条
            return;
        if (isOff)//跳板路段
            return;
        if (isInEndpos)
            return;
        dianchiNum = 0;
        AIPlayer.isUse = true;
        AIPlayer.currentV3 = AIPlayer.transform.localPosition;
        AIFeidie.gameObject.SetActive(true);
        tailObj.SetActive(false);
    }
    /// <summary>
    /// Drops one egg behind the ball. It has the same grounded and feidie guards as UseFeidie but
    /// ignores the energy count and isInEndpos.
    /// </summary>
    public void LayEggs()
    {
        if (AIPlayer.des)
            return;
        if (jump || down)//空中
            return;
        if (AIPlayer.isDaJumpDown || AIPlayer.isDaJumpUp || AIPlayer.isDown1 || AIPlayer.isDown0)//大蹦床
            return;
        if (isTiaobanJump || isTiaobanDown)//跳板
            return;
        if (AIPlayer.isUse)//飞碟
            return;
        if (isOff)//跳板路段
            return;
        if (EggNum < 1)
            return;
        EggNum --;
        // The ball type number is cast straight to ObstacleType, so the egg's kind follows
        // AIPlayer.ballType.
        Obstem o = ObstacleControl._instance.CreateObs(transform, (ObstacleType)AIPlayer.ballType, 0, 0, 0, 0);
        o._prop = _propType.AI;
        // With the parent removed, localPosition equals world position, so the offset below is 0.8
        // down and 2 back in world space.
        o.transform.parent = null;
        o.transform.localPosition = new Vector3(
            o.transform.localPosition.x,
            o.transform.localPosition.y - 0.8f,
            o.transform.localPosition.z - 2);
        UserData._instance.obsList.Add(o);
    }
    //吞道具
    public void UseProp()
    {
        if (!UIControl._instance.isGame)
            return;
        if (AIPlayer.des)
            return;
        switch (_AIprop)
        {
            case PropType.NO: break;
            case PropType.Niba:
                if (AIPlayer.des||jump||down)//空中
                    break;
                if (AIPlayer.isDaJumpDown || AIPlayer.isDaJumpUp || AIPlayer.isDown1 || AIPlayer.isDown0)//大蹦床
                    break;
                if (isTiaobanJump || isTiaobanDown)//跳板
                    break;
                if (AIPlayer.isUse)//飞碟
                    break;
                // A slide in progress also blocks this prop, unlike LayEggs and UseFeidie.
                if (slideLeft || slideRight)//左右滑动
                    break;
                if (isOff)//跳板路段
                    break;
                Obstem m = ObstacleControl._instance.CreateObs(transform, ObstacleType.niba, 0, 0, 0, 0);
                m._prop = _propType.AI;
                m.transform.parent = null;
                Vector3 v3 = new Vector3(0, 0, 0);
                // When the AI is ahead of the player in local z, the mud lands 5 units in front of
                // the player in the player's lane: x -4, 0 or 4 by the sign of the player's
                // lateral offset. Otherwise it is dropped 2 units behind the AI.
                if (AIPlayer.transform.localPosition.z > Player._instance.transform.localPosition.z)
                {
                    if (Player._instance.player._slideControlObj.transform.localPosition.x < 0)
                    {
                        v3 = new Vector3(
                        -4,
                        m.transform.localPosition.y - 0.8f,
                        Player._instance.transform.localPosition.z + 5);
                    }
                    else if (Player._instance.player._slideControlObj.transform.localPosition.x == 0)
                    {
                        v3 = new Vector3(
                        0,
                        m.transform.localPosition.y - 0.8f,
                        Player._instance.transform.localPosition.z + 5);
                    }
                    else
                    {
                        v3 = new Vector3(
                        4,
                        m.transform.localPosition.y - 0.8f,
                        Player._instance.transform.localPosition.z + 5);
                    }
                }
                else
                {
                    v3 = new Vector3(
                    m.transform.localPosition.x,
                    m.transform.localPosition.y - 0.8f,
                    m.transform.localPosition.z - 2);
                }
                m.transform.localPosition = v3;
                UserData._instance.obsList.Add(m);
                _AIprop = PropType.NO;
                break;
            case PropType.Moshui:
                // Only takes effect on the player when the AI is behind; an AI ahead still uses
                // the prop up with no effect.
                if (AIPlayer.transform.localPosition.z < Player._instance.transform.localPosition.z)
                {
                    Player._instance.isGetMoshui = true;
                }
                _AIprop = PropType.NO;
                break;
            case PropType.Qipao:
                if (AIPlayer.des)
                    break;
                if (jump||down)//空中
                    break;
                if (AIPlayer.isDaJumpDown || AIPlayer.isDaJumpUp || AIPlayer.isDown1 || AIPlayer.isDown0)//大蹦床
                    break;
                if (isTiaobanJump || isTiaobanDown)//跳板
                    break;
                if (AIPlayer.isUse)//飞碟
                    break;
                if (slideLeft || slideRight)//左右滑动
                    break;
                if (isOff)//跳板路段
                    break;
                // Behind the player the bubble is placed 20 units ahead of the player at world x
                // 0, y 0; ahead of the player it goes 220 units ahead of the AI. Position is set
                // in world space, so detaching afterwards does not move it.
                if (AIPlayer.transform.localPosition.z < Player._instance.transform.localPosition.z)
                {
                    Obstem q = ObstacleControl._instance.CreateObs(transform, ObstacleType.qipao, 0, 0, 0, 0);
                    q.transform.position = new Vector3(0,0,Player._instance.transform.position.z + 20);
                    q._prop = _propType.AI;

                    q.transform.parent = null;
                    UserData._instance.obsList.Add(q);
                }
                else
                {
                    Obstem q = ObstacleControl._instance.CreateObs(transform, ObstacleType.qipao, 0, 0, 0, 0);
                    q.transform.position = new Vector3(0, 0, transform.position.z + 220);
                    q._prop = _propType.AI;
                    q.transform.parent = null;
                    UserData._instance.obsList.Add(q);
                }
                _AIprop = PropType.NO;
                break;
            case PropType.Huzhao:
                // Zeroing _timer grants protection: the trigger handlers treat _timer ≤ 5 as
                // protected and set it to 6 when a hit uses it up.
                AIPlayer._timer = 0;
                _AIprop = PropType.NO;
                break;
            case PropType.Dangong:
                if (AIPlayer.des)
                    break;
                if (jump||down)//空中
                    break;
                if (AIPlayer.isDaJumpDown || AIPlayer.isDaJumpUp || AIPlayer.isDown1 || AIPlayer.isDown0)//大蹦床
                    break;
                if (isTiaobanJump || isTiaobanDown)//跳板
                    break;
                if (AIPlayer.isUse)//飞碟
                    break;
                if (slideLeft || slideRight)//左右滑动
                    break;
                if (isOff)//跳板路段
                    break;

                Obstem w = ObstacleControl._instance.CreateObs(transform, ObstacleType.dangong, 0, 0, 0, 0);
                w._prop = _propType.AI;
                w.transform.parent = null;
                // Detached like the egg, so this places the item 0.8 down and 4 back in world
                // space.
                w.transform.localPosition = new Vector3(
                    w.transform.localPosition.x,
                    w.transform.localPosition.y - 0.8f,
                    w.transform.localPosition.z - 4);
                UserData._instance.obsList.Add(w);
                _AIprop = PropType.NO;
                break;
        }
    }

    //当其他物体与该物体触发有碰撞时
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == Layer.prop&&other.gameObject.tag== "playAnima")
        {
            // The collider's parent carries the Animation, and that object's parent carries the
            // Obstem that is hidden and later restored.
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack1");
            StartCoroutine(UserData._instance.AnimListener(anima, "attack1", () =>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
            }));
        }
        if (other.gameObject.layer == Layer.prop&&other.gameObject.tag== "dangong")
        {
            // An item whose Obstem _prop is My sets AIPlayer.isGetProp. Here the Obstem is looked
            // up two levels above the collider.
            if (other.transform.parent.parent.GetComponent<Obstem>()._prop == _propType.My)
            {
                AIPlayer.isGetProp = true;
            }
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack2");
            StartCoroutine(UserData._instance.AnimListener(anima, "attack2", () =>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
            }));
            // A protected hit only uses up the protection by moving _timer to 6; an unprotected
            // one puts the AI into the dangong state and clears its speed-up and slow-down flags.
            if (AIPlayer._timer <= 5)
            {
                AIPlayer._timer = 6;
            }
            else
            {
                AIPlayer.isDangong = true;
                AIPlayer.isClickOnce = false;
                AIPlayer.isSpeedUp = false;
                AIPlayer.isSpeedDown = false;
                AIPlayer.isSpeedDownOver = false;
            }
        }
    }
    //当其他物体与该物体触发离开时
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == Layer.obstacle)
        {
            if (AIPlayer._timer <= 5)
            {
                AIPlayer._timer = 6;
            }
        }
    }
    //当其他物体与该物体触发开始时
    void OnTriggerEnter(Collider other)
    {
        if (AIPlayer.des)
            return;

        // Jump-pad and endPos bookkeeping on AIPlayer.bigTimer happens only in WarMode.
        if (UIControl._instance.gameMode==GameMode.WarMode)
        {
            if (other.gameObject.layer == Layer.prop&&other.tag== "inTiaoban")//进入跳板
            {
                isInTiaoban = true;
                if (AIPlayer.isUse)
                {
                    // Entering a jump pad in the feidie state sets bigTimer to 0 if it was below
                    // 4, otherwise to 5.
                    if (AIPlayer.bigTimer < 4)
                    {
                        AIPlayer.bigTimer = 0;
                    }
                    else if(AIPlayer.bigTimer>= 4)
                    {
                        AIPlayer.bigTimer = 5;
                    }
                }
            }
            if (other.gameObject.layer == Layer.prop && other.tag== "outTiaoban")//离开跳板
            {
                if (AIPlayer.isUse)
                {
                    // bigTimer is set to 5 here only if the matching inTiaoban entry was seen
                    // first; the flag is cleared either way.
                    if (isInTiaoban)//说明是跳板人跳跃结束后飞回赛道
                    {
                        AIPlayer.bigTimer = 5;
                    }
                }
                isInTiaoban = false;
            }
            if (other.gameObject.layer == Layer.prop && other.tag == "endPos")
            {
                isInEndpos = true;
                if (AIPlayer.isUse)
                {
                    AIPlayer.bigTimer = 5;
                }
            }
        }

        if (other.gameObject.layer == Layer.prop&&other.tag=="qipao")
        {
            _qipao.SetActive(true);
            AIPlayer.isGetQipao = true;
            other.transform.parent.GetComponent<Obstem>().restore();
        }
        if (other.gameObject.layer == Layer.prop&&other.tag== "dianchi")
        {
            // Capped at 15, so extra pickups after the cap are lost.
            if(dianchiNum>=15)
            {
                dianchiNum = 15;
            }
            else
            {
                dianchiNum++;
            }
        }

        if (other.gameObject.layer == Layer.prop && other.tag == "off")
        {
            isOff = true;
        }
        if (other.gameObject.layer == Layer.prop && other.tag == "open")
        {
            isOff = false;
        }

        // Mud slows the AI: it shows the mud cover, sets isSpeedDown, cancels speed-up, restarts
        // _timer1 and returns the mud object.
        if (other.gameObject.layer == Layer.niba)
        {
            if (other.transform.parent.GetComponent<Obstem>()._prop == _propType.My)
            {
                AIPlayer.isGetProp = true;
            }
            AINiba_qiu.SetActive(true);
            AIPlayer.isSpeedDown = true;
            AIPlayer.isClickOnce = false;
            AIPlayer.isSpeedUp = false;
            AIPlayer._timer1 = 0;
            other.transform.parent.GetComponent<Obstem>().restore();
        }
        if (other.gameObject.layer == Layer.jiasudai)
        {
            // Returning here also skips every later check for this collider.
            if (isOff)
                return;
            AIPlayer.isClickOnce = true;
            AIPlayer.isSpeedDown = false;
            AIPlayer.isSpeedDownOver = false;
            AIPlayer._timer2 = 0;
        }
        if (other.gameObject.layer == Layer.prop&&other.gameObject.tag== "playAnima")
        {
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack1");
            StartCoroutine(UserData._instance.AnimListener(anima, "attack1", () =>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
            }));
        }
        if (other.gameObject.layer == Layer.prop && other.gameObject.tag == "dangong")
        {
            if (other.transform.parent.parent.GetComponent<Obstem>()._prop == _propType.My)
            {
                AIPlayer.isGetProp = true;
            }
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack2");
            StartCoroutine(UserData._instance.AnimListener(anima, "attack2", () =>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
            }));
            // Returns after using up protection, so the later prop, ball and obstacle checks do
            // not run for this collider.
            if (AIPlayer._timer <= 5)
            {
                AIPlayer._timer = 6;
                return;
            }
            else
            {
                AIPlayer.isDangong = true;
                AIPlayer.isClickOnce = false;
                AIPlayer.isSpeedUp = false;
                AIPlayer.isSpeedDown = false;
                AIPlayer.isSpeedDownOver = false;
            }
        }
        if (other.gameObject.layer == Layer.prop && other.gameObject.tag == "prop")//抽中道具
        {
            // Roll of 0–99: 0–20 gives Qipao (21 values), 21–40 Moshui, 41–60 Niba, 61–80 Huzhao
            // (20 each), 81–99 Dangong (19). Any prop already held is overwritten.
            AIPlayer.randomNum = Random.Range(0,2);
            num = Random.Range(0,100);
            if (num<=20)
            {
                _AIprop = PropType.Qipao;
            }
            else if (num<=40)
            {
                _AIprop = PropType.Moshui;
            }
            else if (num <= 60)
            {
                _AIprop = PropType.Niba;
            }
            else if (num <= 80)
            {
                _AIprop = PropType.Huzhao;
            }
            else
            {
                _AIprop = PropType.Dangong;
            }
        }
        // Final sprint: triple the start speed, show the speed effect and set isEndPos, which also
        // stops the random drift in Slide.
        if (other.gameObject.layer == Layer.endJump)//进入终点跳跃冲刺
        {
            isEndPos = true;
            AIPlayer.moveSpeed = AIPlayer.startSpeed*3;
            jiasuEffect.SetActive(true);
        }
        // Starts the pad arc from local y 0 and sets AIPlayer.tTimer to 0.1; TiaobanDown resets
        // tTimer to 0 on landing.
        if (other.gameObject.layer==Layer.autojump)//开始跳板跳跃
        {
            transform.localPosition = new Vector3(
                    transform.localPosition.x,
                    0,
                    transform.localPosition.z);
            isTiaobanDown = false;
            isTiaobanJump = true;
            tiaodianTransf = other.gameObject.transform;
            AIPlayer.tTimer = 0.1f;
        }
        // Same layer as the block above, so both run: this one spawns effect 0 at the pad and
        // fires its "tiaoban" animation.
        if (other.gameObject.layer == Layer.autojump)//开始跳板跳跃动画
        {
            isTiaobanDown = false;
            transform.localPosition = new Vector3(
                    transform.localPosition.x,
                    0,
                    transform.localPosition.z);
            Effecttem e = EffectControl._instance.CreateOne(other.gameObject.transform, 0);
            tiaodianTransf = other.gameObject.transform;
            other.gameObject.GetComponent<Animator>().SetTrigger("tiaoban");
        }

        if (other.gameObject.layer==Layer.diamond)
        {
            other.gameObject.GetComponent<Animator>().SetTrigger("move");
        }
        // Coins spawn effect 1 at the ball and return the coin object.
        if (other.gameObject.layer == Layer.coin)
        {
            Effecttem e = EffectControl._instance.CreateOne(transform,1);
            other.gameObject.GetComponent<Obstem>().restore();
        }
        // The same-colour test compares the collider's layer with AIPlayer.ballType. A ball of the
        // AI's own colour is collected as an egg; any other colour kills it unless protection is
        // spent.
        if (other.gameObject.layer == Layer.yellowBall)
        {
            if (other.gameObject.layer==AIPlayer.ballType)
            {
                EggNum++;//用于决定AI放不放蛋需要用到
                Effecttem e = EffectControl._instance.CreateOne(transform, 1);
                other.gameObject.GetComponent<Obstem>().restore();
            }
            else
            {
                if (other.gameObject.GetComponent<Obstem>()._prop == _propType.My)
                {
                    AIPlayer.isGetProp = true;
                }
                if (AIPlayer._timer <= 5)
                {
                    AIPlayer._timer = 6;
                    return;
                }
                else
                {
                    AIPlayer.des = true;
                    tailObj.SetActive(false);
                    jiasuEffect.SetActive(false);
                    ballBoom.SetActive(true);
                    StartCoroutine(AIPlayer.ReliveAI());
                    _rotateControlBall.gameObject.SetActive(false);
                    AIPlayer.zhaozi.SetActive(false);
                }
            }
        }
        // Same handling as the yellow branch, except that the hit ball is also restored on death.
        if (other.gameObject.layer == Layer.redBall)
        {
            if (other.gameObject.layer == AIPlayer.ballType)
            {
                EggNum++;//用于决定AI放不放蛋需要用到
                Effecttem e = EffectControl._instance.CreateOne(transform, 1);
                other.gameObject.GetComponent<Obstem>().restore();
            }
            else
            {
                if (other.gameObject.GetComponent<Obstem>()._prop == _propType.My)
                {
                    AIPlayer.isGetProp = true;
                }
                if (AIPlayer._timer <= 5)
                {
                    AIPlayer._timer = 6;
                    return;
                }
                else
                {
                    AIPlayer.des = true;
                    tailObj.SetActive(false);
                    jiasuEffect.SetActive(false);
                    ballBoom.SetActive(true);
                    other.gameObject.GetComponent<Obstem>().restore();
                    StartCoroutine(AIPlayer.ReliveAI());
                    _rotateControlBall.gameObject.SetActive(false);
                    AIPlayer.zhaozi.SetActive(false);
                }
            }
        }
        if (other.gameObject.layer == Layer.greenBall)
        {
            if (other.gameObject.layer == AIPlayer.ballType)
            {
                EggNum++;//用于决定AI放不放蛋需要用到
                Effecttem e = EffectControl._instance.CreateOne(transform, 1);
                other.gameObject.GetComponent<Obstem>().restore();
            }
            else
            {
                if (other.gameObject.GetComponent<Obstem>()._prop == _propType.My)
                {
                    AIPlayer.isGetProp = true;
                }
                if (AIPlayer._timer <= 5)
                {
                    AIPlayer._timer = 6;
                    return;
                }
                else
                {
                    AIPlayer.des = true;
                    tailObj.SetActive(false);
                    jiasuEffect.SetActive(false);
                    ballBoom.SetActive(true);
                    other.gameObject.GetComponent<Obstem>().restore();
                    StartCoroutine(AIPlayer.ReliveAI());
                    _rotateControlBall.gameObject.SetActive(false);
                    AIPlayer.zhaozi.SetActive(false);
                }
            }
        }
        // Finishing sets des, so Update stops driving the ball. Only the first finisher, while
        // UIControl.isEnd is still false, starts Player.LoadEnd.
        if (other.gameObject.layer == Layer.end)//完赛
        {
            isFnish = true;
            AIPlayer.des = true;
            AIPlayer.isAIEnd = true;
            AIPlayer.zhaozi.SetActive(false);
            jiasuEffect.SetActive(false);
            if (!UIControl._instance.isEnd)
            {
                UIControl._instance.isEnd = true;
                StartCoroutine(Player._instance.player.LoadEnd());
            }
        }
        // Protected contact returns without changing _timer; OnTriggerExit spends the protection
        // later. An unprotected contact also hides the feidie and starts ReliveAI.
        if (other.gameObject.layer == Layer.obstacle)
        {
            if (AIPlayer._timer <= 5)
            {
                return;
            }
            AIPlayer.des = true;
            tailObj.SetActive(false);
            jiasuEffect.SetActive(false);
            ballBoom.SetActive(true);
            AIFeidie.gameObject.SetActive(false);
            StartCoroutine(AIPlayer.ReliveAI());
            _rotateControlBall.gameObject.SetActive(false);
            AIPlayer.zhaozi.SetActive(false);
        }
        // Only raises the flag; the falling itself happens in Update.
        if (other.gameObject.layer == Layer.alivedown)
        {
            aliveDown = true;
        }
        if (other.gameObject.layer == Layer.deathdown)
        {
            deathDown = true;
        }
        // Chooses the long or short hit animation by whether the AI is moving faster than its
        // start speed.
        if (other.gameObject.layer == Layer.basketball)
        {
            AIPlayer.isCollidBall = true;
            if (AIPlayer.moveSpeed>AIPlayer.startSpeed)
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("basketball");
            }
            else
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("basketballShort");
            }
        }
        if (other.gameObject.layer == Layer.football)
        {
            AIPlayer.isCollidBall = true;
            if (AIPlayer.moveSpeed > AIPlayer.startSpeed)
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("football");
            }
            else
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("footballShort");
            }
        }
        if (other.gameObject.layer == Layer.jiguangdeng)//激光灯动画
        {
            other.gameObject.GetComponent<Animator>().SetTrigger("jiguang");
        }
        // Both trampoline layers also call MaterialControl.RandomColor, then leave the bounce to
        // AIPlayer through its flags.
        if (other.gameObject.layer == Layer.dajumpUp)//大蹦床上弹
        {
            MaterialControl._instance.RandomColor();
            AIPlayer.isDaJumpUp = true;//执行AI大蹦床函数
        }
        if (other.gameObject.layer == Layer.dajumpDown)//大蹦床下弹
        {
            MaterialControl._instance.RandomColor();
            AIPlayer.isDaJumpDown = true;//执行AI大蹦床函数
        }
        if (other.gameObject.layer==Layer.speedUp)
        {
            AIPlayer.isClickOnce = true;
        }
    }

    /// <summary>
    /// Moves the lane object left by the current speed, then decays the speed. The slide ends when
    /// the speed runs out, when x reaches -4 (clamped there), or when x is within ±0.5, where it
    /// snaps to exactly 0. The clamps reset slideSpeed so the next slide starts at full speed.
    /// </summary>
    void Left()
    {
        if (AIPlayer.des)
            return;

        _slideControlObj.transform.Translate(Vector3.left * slideSpeed);
        slideSpeed -= slideStep;
        if (slideSpeed <= 0)
        {
            slideSpeed = ShezhiSlideSpeed;
            slideLeft = false;
        }
        //如果滑动的距离超过轨道-扳回来，并且关闭滑动bool
        if (_slideControlObj.transform.localPosition.x <= -4)
        {
            _slideControlObj.transform.localPosition = new Vector3(-4, 0, 0);
            slideSpeed = ShezhiSlideSpeed;
            slideLeft = false;
        }
        else if (_slideControlObj.transform.localPosition.x >= -0.5)
        {
            if (_slideControlObj.transform.localPosition.x <= 0.5)
            {
                _slideControlObj.transform.localPosition = new Vector3(0, 0, 0);
                slideSpeed = ShezhiSlideSpeed;
                slideLeft = false;
            }
        }
    }
    /// <summary>
    /// Mirror of Left: it clamps at x = 4 and uses the same ±0.5 snap to 0.
    /// </summary>
    void Right()
    {
        if (AIPlayer.des)
            return;
        _slideControlObj.transform.Translate(Vector3.right * slideSpeed);
        slideSpeed -= slideStep;
        if (slideSpeed <= 0)
        {
            slideSpeed = ShezhiSlideSpeed;
            slideRight = false;
        }
        //如果滑动的距离超过轨道-扳回来，并且关闭滑动bool
        if (_slideControlObj.transform.localPosition.x >= 4)
        {
            _slideControlObj.transform.localPosition = new Vector3(4, 0, 0);
            slideSpeed = ShezhiSlideSpeed;
            slideRight = false;
        }
        else if (_slideControlObj.transform.localPosition.x >= -0.5)
        {
            if (_slideControlObj.transform.localPosition.x <= 0.5)
            {
                _slideControlObj.transform.localPosition = new Vector3(0, 0, 0);
                slideSpeed = ShezhiSlideSpeed;
                slideRight = false;
            }
        }
    }
    /// <summary>
    /// The speed is reduced before the move, so the frame that reaches 0 moves nothing and switches
    /// to TiaobanDown, which Update runs on that same frame.
    /// </summary>
    void TiaobanJump()
    {
        if (AIPlayer.des)
            return;
        tiaobanSpeed -= tiaobanStep;
        if (tiaobanSpeed<=0)
        {
            tiaobanSpeed = 0;
            isTiaobanJump = false;
            isTiaobanDown = true;
        }
        transform.Translate(Vector3.up * tiaobanSpeed);
    }
    /// <summary>
    /// Accelerates downward by the same step until local y reaches 0. Landing restores startV3 (x
    /// and z too), tTimer, and the pad speed.
    /// </summary>
    void TiaobanDown()
    {
        if (AIPlayer.des)
            return;
        tiaobanSpeed += tiaobanStep;
        transform.Translate(Vector3.down * tiaobanSpeed);
        if (transform.localPosition.y <= 0)
        {
            transform.localPosition = startV3;
            AIPlayer.tTimer = 0;
            tiaobanSpeed = shezhiTiaobanSpeed;
            isTiaobanJump = false;
            isTiaobanDown = false;
        }
    }
    /// <summary>
    /// Same shape as TiaobanJump: decelerate, then move, and hand over to Down when the speed hits
    /// 0.
    /// </summary>
    void Jump()
    {
        if (AIPlayer.des)
            return;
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
    /// Landing is detected at y ≤ 0.1 rather than 0, then the pose snaps to startV3 and both hop
    /// flags clear, so Slide may start a new hop.
    /// </summary>
    void Down()
    {
        if (AIPlayer.des)
            return;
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
