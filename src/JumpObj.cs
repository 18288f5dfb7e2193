/*
 * A pooled jump platform. Move places the board 40 units below its final spot at a random x, or at
 * x 0 with the end marker shown when UserData.jumpBool is set, then OnUpdate raises it. When the
 * board reaches y 0, a roll against the level config's RandomNum can start moveInfo.obj sliding
 * side to side, but moveLeftOrRight acts only on the third pillar variant chosen in OnEnable.
 * PlayAnim makes the whole object sink and, after 100 counted frames, calls restore. OnEnable
 * resets this state because the object is reused.
 */
using System.Collections.Generic;
using UnityEngine;

public class JumpObj : JalveTia.Pool.Pooled_BehaviorUnit
{
    [Header("柱子上的金蛋")]
    public GameObject jindan;
    [Header("板子")]
    public GameObject tiaoBanObj;
    Vector3 startPoint;
    Vector3 endPoint;
    [Header("左右运动的信息")]
    public MoveInfo moveInfo;
    [Header("关卡表数据")]
    JumpConfig data;
    [Header("柱子")]
    public List<GameObject> objList;
    [Header("结束")]
    public GameObject end;
    [Header("烟花")]
    public GameObject yanhua;
    [Header("中心在实例出来时复原")]
    public GameObject xin;
    Color colorv;
    /// <summary>
    /// Set by PlayAnim; while true, OnUpdate sinks the object and counts frames toward restore.
    /// </summary>
    public bool go = false;
    /// <summary>
    /// Counts frames, not seconds.
    /// </summary>
    int time = 0;
    float x = 0.0f;
    bool moveBool = false;
    float speed = 60.0f;
    [Header("物体起始坐标")]
    Vector3 startPosition = Vector3.zero;
    float radian = 0f;
    Vector3 startPoint2 = new Vector3(2.4f, 0, 0);
    Vector3 endPoint2 = new Vector3(-2.4f, 0, 0);
    Vector3 v3 = Vector3.zero;
    [Header("刚开始赋值坐标的类型")]
    string vType = "start";
    [Header("距离")]
    float des = 10f;
    [Header("步长")]
    public float step = 0f;
    [Header("当前关卡ID")]
    int checkpointId = 0;
    [Header("随机数")]
    int num = 0;
    [Header("概率")]
    int randomNum = 0;
    int showId = 0;
    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {
    }

    // Update is called once per frame
    protected override void OnUpdate()
    {
        if (go)
        {
            // Frames are counted only when timeScale is exactly 1, so a paused or slowed game
            // freezes both the sinking and the countdown.
            if (Time.timeScale == 1f)
            {

                time += 1;
                // Moves down 0.2 per frame only while y is at least -1, so the object stops just
                // below -1.
                if (this.transform.localPosition.y >= -1f)
                {
                    this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y - 0.2f, this.transform.localPosition.z);
                }
                // After 100 counted frames the counter and flag are cleared before restore, so a
                // reused object starts idle.
                if (time % 100 == 0)
                {
                    time = 0;
                    go = false;
                    restore(); 
                }
            }
        }

        if (moveBool)
        {

            // This local step shadows the step field used by moveLeftOrRight.
            float step = speed * Time.deltaTime;
            tiaoBanObj.transform.localPosition = Vector3.MoveTowards(tiaoBanObj.transform.localPosition, endPoint, step);

            // MoveTowards never overshoots, so reaching y 0 means the board is at endPoint. At
            // speed 60 the 40-unit rise takes about 0.67 seconds.
            if (tiaoBanObj.transform.localPosition.y >= 0f)
            {

                moveBool = false;
                tiaoBanObj.transform.localPosition = endPoint;

                // The int overload excludes the maximum, giving 0 to 99. With RandomNum 30, the
                // values 0 to 29 pass, a 30 in 100 chance.
                num = (int)Random.Range(0, 100);

                randomNum = data.GetInfo(checkpointId).RandomNum;
                if (num < randomNum)
                {
                    moveInfo.speed = data.GetInfo(checkpointId).ObjMoveSpeed;
                    moveInfo.move = true;
                }
            }
        }



        moveLeftOrRight();

    }

    /// <summary>
    /// Pooled objects are re-enabled for reuse, so all motion flags and counters return to their
    /// idle values here.
    /// </summary>
    private void OnEnable()
    {
        step = 0;
        des = 10f;
        time = 0;
        moveBool = false;
        go = false;
        moveInfo.move = false;

        if (moveInfo.obj != null)
        {
            moveInfo.obj.transform.localPosition = startPosition;
        }
        radian = 0f;

        // 0 to 24 shows pillar 0 (25%), 25 to 59 shows pillar 1 (35%), and 60 to 99 shows pillar 2
        // (40%). Only showId 2 lets moveLeftOrRight move the object.
        int num = (int)Random.Range(0, 100);
        if (num < 25)
        {
            objList[0].SetActive(true);
            objList[1].SetActive(false);
            objList[2].SetActive(false);
            showId = 0;
        }
        else if (num < 60)
        {
            objList[0].SetActive(false);
            objList[1].SetActive(true);
            objList[2].SetActive(false);
            showId = 1;
        }
        else
        {
            objList[0].SetActive(false);
            objList[1].SetActive(false);
            objList[2].SetActive(true);
            showId = 2;
        }
        // These stay hidden until Move shows the end marker or JumpTrigger turns on the fireworks.
        end.SetActive(false);
        yanhua.SetActive(false);
    }

    /// <summary>
    /// 시작 애니메이션을 재생
    /// </summary>
    public void PlayAnim()
    {
        go = true;

    }

    /// <summary>
    /// 판자 상승 시작
    /// </summary>
    public void Move(float size)
    {
        // The float overload is used here, so x can be any value from -2.4 to 2.4.
        x = (float)Random.Range(-2.4f, 2.4f);
        if (UserData._instance.jumpBool)
        {
            end.SetActive(true);
            x = 0f;
        }

        endPoint = new Vector3(x, 0f, 0f);
        startPoint = new Vector3(x, -40f, 0f);
        tiaoBanObj.transform.localPosition = startPoint;
        // data and checkpointId are set here, before moveBool, because OnUpdate reads them once
        // the board arrives.
        data = ConfigList._instance.JumpConfig;
        checkpointId = UserData._instance.jumpCheckpointId;
        // The swing bounds widen by 1 - size. For example, size 0.6 gives ±2.8, and a size above 1
        // narrows them.
        startPoint2 = new Vector3(2.4f + (1 - size), 0, 0);
        endPoint2 = new Vector3(-2.4f - (1 - size), 0, 0);

        tiaoBanObj.transform.localScale = new Vector3(size, size, size);

        // Yields 0 or 1, choosing which end the moving object heads for first.
        int num = (int)Random.Range(0, 2);
        if (num == 0)
        {
            vType = "end";
            v3 = endPoint2;
        }
        else
        {
            vType = "start";
            v3 = startPoint2;
        }
        moveBool = true;
    }

    void moveLeftOrRight()
    {
        if (moveInfo.obj != null && moveInfo.move && showId == 2)
        {
            // MoveTowards lands exactly on v3, so the distance reaches 0 and the target flips. The
            // object shuttles between startPoint2 and endPoint2 at moveInfo.speed.
            des = (moveInfo.obj.transform.localPosition - v3).magnitude;
            if (des <= 0f)
            {
                if (vType == "start")
                {
                    vType = "end";
                    v3 = endPoint2;
                }
                else
                {
                    vType = "start";
                    v3 = startPoint2;
                }
            }
            step = moveInfo.speed * Time.deltaTime;
            moveInfo.obj.transform.localPosition = Vector3.MoveTowards(moveInfo.obj.transform.localPosition, v3, step);
        }
    }

    public void ShowJumpType(string str)
    {
    }
}
