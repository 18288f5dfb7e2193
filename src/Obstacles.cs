/*
 * Drives the motion of a placed obstacle. The motions are a sine sway of obj on x, an up/down
 * ping-pong, two halves sliding to fixed points, one-sided scaling, and one object moving to an
 * end point. Start records the starting positions, the scale and the trigger distances. OnEnable
 * puts them back and clears every latch flag, so a reused object starts over. Update runs all
 * motion only while Time.timeScale is exactly 1. It does the inline motions first, then
 * UnilateralIng and OneMoveIng. Each trigger compares a z position with the z of
 * PlayerControl._instance.Ball.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

#region 参数
/// <summary>
/// Settings for scaling one object from its starting scale. With the loop flags it oscillates on x
/// or y; with notLoopBool its x grows or shrinks once, depending on the sign of speed.
/// </summary>
[System.Serializable]
public class Unilateral
{
    [Header("如果要往右边单边缩进的时候要把Rotation的Y改成180")]
    [Header("如果要往下边单边缩进的时候要把Rotation的X改成180")]
    [Header("要单边缩进的物体")]
    public Transform obj;

    [Header("是否要水平缩进")]
    public bool HorizontalBool = false;

    [Header("是否要竖直缩进")]
    public bool VerticalBool = false;

    [Header("是否单边不循环伸长")]
    public bool notLoopBool = false;
    [Header("速度，单边不循环的时候有正负数之分")]
    public float speed = 1;
    [Header("移动距离，确保是正数")]
    public float distance = 1;
    [Header("触发距离")]
    public float triggerDistance = 20;
}
/// <summary>
/// Settings for a one-way move of obj to endV3 in local space. The move starts once the ball is
/// within distance on z.
/// </summary>
[System.Serializable]
public class OneMove
{
    [Header("单个移动的物体")]
    public Transform obj;
    [Header("是否移动")]
    public bool oneMoveBool = false;
    [Header("触发的距离")]
    public float distance = 30;
    [Header("速度")]
    public float speed = 1;
    [Header("终点的坐标")]
    public Vector3 endV3 = Vector3.zero;
}
[System.Serializable]
public class UnilateralOne
{
    
}
#endregion
public class Obstacles : MonoBehaviour
{
    /// <summary>
    /// Awake overwrites this, so when several instances exist it points to the one that woke last.
    /// </summary>
    public static Obstacles _Instance;

    [Header("要移动的物体")]
    public GameObject obj;

    [Header("往两边移动的物体")]
    public List<Transform> openObjList;

    //单边缩进的参数
    [Header("要单边缩进的参数")]
    public Unilateral unilateral;
    [Header("保存单边缩进物体的tran")]
    Vector3 unilateralV3;

    [Header("单个移动到指定位置的参数")]
    public OneMove OneMove;
    [Header("保存开始的位置")]
    Vector3 oneMoveV3;


    [Header("移动的速度(都是用同一个速度)")]
    public int speed = 3;

    [Header("是否左右移动")]
    public bool moveLeftOrRight = false;
    [Header("左右移动的距离")]
    public float disLeftOrRight = 1.1f;
    [Header("是否上下移动")]
    public bool moveUpOrDown = false;
    [Header("上下移动的距离")]
    public float disUpOrDown = 1.1f;
    [Header("保存移动物体的坐标数据")]
    Vector3 objV3 = Vector3.zero;
    /// <summary>
    /// Latches true once the ball comes within distance. After that, vertical movement goes on
    /// until OnEnable clears it.
    /// </summary>
    private bool UpOrDownUse = false;
    private float UpOrDown_Y = 0;
    /// <summary>
    /// Holds +1 or -1 and is multiplied by speed to give the vertical step direction.
    /// </summary>
    private int UpOrDownUseFlag = 1; // Y++

    [Header("是否往两边缩")]
    public bool moveOpen = false;
    bool _moveOpen = false;
    [Header("触发的距离")]
    public float distance = 20;


    //单边缩进
    [Header("触发单边缩进")]
    private bool unilateralBool = false;
    /// <summary>
    /// Set when the one-way scaling completes. It blocks that path until OnEnable clears it.
    /// </summary>
    private bool unilateralBool2 = false;
    float move_d = 0;


    //移动到其他地方
    [Header("触发Move")]
    private bool oneMoveOpen = false;

    /// <summary>
    /// The total scale change added so far in the one-way scaling.
    /// </summary>
    float unilateral_d2 = 0;
    int TriggerDistance = 0;
    public int _increaseNum4 = 30;
    /// <summary>
    /// Copies of the three trigger distances taken in Start, and written back on each later enable.
    /// </summary>
    float distance2 = 0;
    float distance3 = 0;
    float distance4 = 0;
    Vector3 open0 = Vector3.zero;
    Vector3 open1 = Vector3.zero;
    /// <summary>
    /// The world x and y of obj at Start. X is the centre of the sideways sway.
    /// </summary>
    float X = 0;
    float Y = 0;

    private void Awake()
    {
        _Instance = this;
    }
    /// <summary>
    /// Zero means "not yet captured", so on the first enable, which comes before Start, nothing is
    /// restored. A captured distance of exactly 0, or a position or scale of Vector3.zero, is never
    /// restored.
    /// </summary>
    private void OnEnable()
    {
        if (distance2 != 0)
        {
            distance = distance2;
        }
        if (distance3 != 0)
        {
            unilateral.triggerDistance = distance3;
        }
        if (distance4 != 0)
        {
            OneMove.distance = distance4;
        }

        gameObject.SetActive(true);

        unilateral_d2 = 0;
        unilateralBool2 = false;
        unilateralBool = false;
        move_d = 0;
        _moveOpen = false;
        oneMoveOpen = false;
        UpOrDownUse = false;
        UpOrDown_Y = 0;

        if (obj != null && objV3 != Vector3.zero)
        {
            obj.transform.localPosition = objV3;
        }

        // A non-empty openObjList must hold at least two entries.
        if (openObjList.Count != 0 && open0 != Vector3.zero)
        {
            openObjList[0].localPosition = open0;
            openObjList[1].localPosition = open1;
        }
        if (unilateral.obj != null && unilateralV3 != Vector3.zero)
        {
            unilateral.obj.localScale= unilateralV3;
        }
        if (OneMove.obj != null && oneMoveV3 != Vector3.zero)
        {
            OneMove.obj.localPosition = oneMoveV3;
        }
    }
    /// <summary>
    /// Runs once, after the first OnEnable, so later enables restore the values taken here.
    /// </summary>
    private void Start()
    {
        distance2 = distance;
        distance3 = unilateral.triggerDistance;
        distance4 = OneMove.distance;
        _increaseNum4 = 0;
        if (obj != null)
        {
            objV3 = obj.transform.localPosition;
            X = obj.transform.position.x;
            Y = obj.transform.position.y;
        }
        if (openObjList.Count != 0)
        {
            open0 = openObjList[0].localPosition;
            open1 = openObjList[1].localPosition;
        }
        if (unilateral.obj != null)
        {
            unilateralV3 = unilateral.obj.localScale;
        }
        if (OneMove.obj != null)
        {
            oneMoveV3 = OneMove.obj.localPosition;
        }
    }

    private void Update()
    {
        // Any pause or slowed timeScale freezes all motion here.
        if (Time.timeScale == 1)
        {
            if (obj != null)
            {


                float x = obj.transform.position.x;
                float y = obj.transform.position.y;
                float z = obj.transform.position.z;

                if (moveLeftOrRight)//左右移动
                {
                    // With disLeftOrRight 1.1 and speed 3, x swings between X - 1.1 and X + 1.1
                    // about every 2.09 s. The phase follows Time.time, not the moment the object
                    // was enabled.
                    x = disLeftOrRight * Mathf.Sin(Time.time * speed);
                    obj.transform.position = new Vector3(x + X, y, z);
                }

                if (moveUpOrDown)//上下移动
                {
                    float a = this.transform.position.z;
                    float b = 0;
                    if (PlayerControl._instance != null)
                    {
                        b = PlayerControl._instance.Ball.transform.position.z;
                    }

                    // When PlayerControl._instance is null, b stays 0, so the obstacle's own z is
                    // the gap.
                    float c = a - b;
                    if (Mathf.Abs(c) <= distance || distance == 0)
                    {
                        UpOrDownUse = true;
                    }
                    if (UpOrDownUse)
                    {
                        // With objV3.y = 0 and disUpOrDown 1.1, the direction flips once local y
                        // passes 1.1 or -1.1, so it can overshoot by one frame's step. With a
                        // negative speed the flag values are swapped, so flag × speed still
                        // reverses at each bound.
                        float a2 = objV3.y + disUpOrDown;
                        float b2 = objV3.y - disUpOrDown;
                        if (speed >= 0)
                        {
                            if (obj.transform.localPosition.y > a2)
                            {
                                UpOrDownUseFlag = -1;
                            }
                            if (obj.transform.localPosition.y < b2)
                            {
                                UpOrDownUseFlag = 1;
                            }
                        }
                        else
                        {
                            if (obj.transform.localPosition.y > a2)
                            {
                                UpOrDownUseFlag = 1;
                            }
                            if (obj.transform.localPosition.y < b2)
                            {
                                UpOrDownUseFlag = -1;
                            }
                        }
                        // Translate moves along obj's own up axis by UpOrDownUseFlag × speed ×
                        // deltaTime.
                        obj.transform.Translate(new Vector3(0, UpOrDownUseFlag, 0) * Time.deltaTime * speed);
                    }

                }
            }

            if (moveOpen && openObjList.Count != 0)
            {
                // The halves start to open once the ball is within distance on z, and go on until
                // OnEnable resets the flag.
                if (Mathf.Abs(this.transform.position.z - PlayerControl._instance.Ball.transform.position.z) <= distance)
                {
                    _moveOpen = true;
                }
                if (_moveOpen)
                {
                    Vector3 A = openObjList[0].localPosition;
                    Vector3 C = openObjList[1].localPosition;

                    // The targets are fixed at x = ±3, y = 0.3 in local space, whatever the
                    // recorded start positions are. At speed 3 and 60 fps, each half moves 0.05
                    // units per frame.
                    Vector3 B = new Vector3(3f, 0.3f, 0);
                    Vector3 D = new Vector3(-3f, 0.3f, 0);

                    float t = speed * Time.deltaTime;

                    openObjList[0].localPosition = Vector3.MoveTowards(A, B, t);
                    openObjList[1].localPosition = Vector3.MoveTowards(C, D, t);
                }
            }

            UnilateralIng();

            OneMoveIng();

          
        }
    }


    //单边移动
    private void UnilateralIng()
    {
        if (unilateral.obj != null)
        {
            float x = unilateral.obj.localScale.x;
            float y = unilateral.obj.localScale.y;
            float z = unilateral.obj.localScale.z;
            float own_z = unilateral.obj.position.z;
            float y2 = Mathf.Abs(unilateral.distance * Mathf.Sin(Time.time * unilateral.speed));
            if (unilateral.HorizontalBool)
            {
                unilateral.obj.localScale = new Vector3(unilateralV3.x + y2, y, z);
            }
            if (unilateral.VerticalBool)
            {
                unilateral.obj.localScale = new Vector3(x, unilateralV3.y + y2, z);
            }
            if (unilateral.notLoopBool)//单边
            {
                if (!unilateralBool2)
                {
                   
                    //先获取触发距离数据
                    float tri_z = PlayerControl._instance.Ball.transform.position.z;
                    float DistanceX_z = Mathf.Abs(own_z - tri_z);
                    if (DistanceX_z <=unilateral.triggerDistance)//根据触发距离来裁剪
                    {
                        unilateralBool = true;
                    }

                    if (unilateralBool)
                    {
                        // For small steps this adds about distance × |speed| × deltaTime. With
                        // distance 1, speed 1 and 60 fps, that is about 0.0167 per frame, so the
                        // 0.8 target is reached after about 48 frames.
                        unilateral_d2 += Mathf.Abs(unilateral.distance * Mathf.Sin(Time.deltaTime * unilateral.speed));

                        if (unilateral.speed >= 0)
                        {
                            unilateral.obj.localScale = new Vector3(unilateralV3.x + unilateral_d2, y, z);
                            // The 0.2 margin ends the growth 0.2 short of the full distance.
                            if (unilateral.obj.localScale.x >= unilateralV3.x + unilateral.distance - 0.2f)
                            {
                                unilateralBool2 = true;
                                unilateralBool = false;

                                if (this.gameObject.GetComponent<BoxCollider>() != null)
                                {
                                    // Once the growth completes, the collider centre ends at
                                    // (-0.5, 0.5, 0).
                                    this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
                                    this.gameObject.GetComponent<BoxCollider>().center = new Vector3(-0.5f, 0.5f, 0);
                                }
                            }
                        }
                        else
                        {
                            // A negative speed shrinks x by the same accumulated amount, because
                            // the added term is an absolute value.
                            unilateral.obj.localScale = new Vector3(unilateralV3.x - unilateral_d2, y, z);
                            if (unilateral.obj.localScale.x <= unilateralV3.x - unilateral.distance + 0.2f)
                            {
                                unilateralBool2 = true;
                                unilateralBool = false;

                                if (this.gameObject.GetComponent<BoxCollider>() != null)
                                {
                                    this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
                                    this.gameObject.GetComponent<BoxCollider>().center = new Vector3(-0.5f, 0.5f, 0);
                                }
                            }
                        }

                    }



                }

            }

        }
    }

    /// <summary>
    /// Unlike UnilateralIng, this triggers on this object's z rather than on the moved object's z.
    /// </summary>
    private void OneMoveIng()
    {
        if (OneMove.obj != null)
        {

            if (OneMove.oneMoveBool)
            {
                float x = OneMove.obj.localScale.x;
                float y = OneMove.obj.localScale.y;
                float z = OneMove.obj.localScale.z;
                float own_z = this.transform.position.z;
                float tri_z = PlayerControl._instance.Ball.transform.position.z;
                float DistanceX_z = Mathf.Abs(own_z - tri_z);
                if (DistanceX_z <= OneMove.distance)//根据触发距离来裁剪
                {
                    oneMoveOpen = true;
                }
                if (oneMoveOpen)
                {
                    float t = OneMove.speed * Time.deltaTime;

                    OneMove.obj.localPosition = Vector3.MoveTowards(OneMove.obj.localPosition, OneMove.endV3, t);
                    // MoveTowards returns the target exactly once the remaining gap is within one
                    // step, so this equality check does end the move. If the ball is still in
                    // range, the next frame latches the flag again, but the object stays put.
                    if (OneMove.obj.localPosition == OneMove.endV3)
                    {
                        oneMoveOpen = false;

                    }


                }
            }
        }
    }
}
