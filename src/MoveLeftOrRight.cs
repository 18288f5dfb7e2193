/*
 * Moves scene objects once the player's ball comes within a set Z distance. moveInfo.obj sways
 * sideways on a sine wave around its starting X, and OneMove.obj slides to a fixed local position
 * and stops there. Start records the starting positions, OnEnable puts the objects back and
 * re-arms both triggers, and Update runs both checks every frame.
 */
using UnityEngine;

//左右移动信息
[System.Serializable]
public class MoveInfo
{
    [Header("左右运动的物体")]
    public GameObject obj;
    [Header("是否左右运动")]
    public bool move = false;//是否左右运动
    /// <summary>
    /// Compared with the absolute Z gap to the ball; a value of 0 starts the sway at once.
    /// </summary>
    [Header("触发距离")]
    public float distance = 50;//触发运动的距离
    [Header("左右运动的速度")]
    public float speed = 1;//左右运动速度
    [Header("左右运动的距离")]
    public float disLeftOrRight = 1.1f;//左右移动的距离
}

public class MoveLeftOrRight : MonoBehaviour
{
    [Header("左右运动的信息")]
    public MoveInfo moveInfo;
    [Header("单个物体移动到指定坐标")]
    public OneMove OneMove;

    /// <summary>
    /// leftOrRightUse stays set until the next OnEnable. oneMoveOpen is also cleared when the
    /// object arrives.
    /// </summary>
    private bool leftOrRightUse = false;
    private bool oneMoveOpen = false;
    [Header("物体起始坐标")]
    private Vector3 startPosition = Vector3.zero;
    private Vector3 oneMoveStartPosition = Vector3.zero;

    private int leftOrRightUseFlag = 1;
    private float radian = 0f;


    void OnEnable()
    {
        radian = 0f;
        leftOrRightUse = false;
        oneMoveOpen = false;
        // A zero vector means Start has not recorded a position yet. On the first enable OnEnable
        // runs before Start, so nothing is restored then. A starting position exactly at the local
        // origin is never restored.
        if (moveInfo.obj != null && startPosition != Vector3.zero)
        {
            moveInfo.obj.transform.localPosition = startPosition;
        }
        if(OneMove.obj!=null && oneMoveStartPosition != Vector3.zero)
        {
            OneMove.obj.transform.localPosition = oneMoveStartPosition;
        }
    }

    void Start()
    {
        if(moveInfo.obj!=null || OneMove.obj != null)
        {
            // When only OneMove.obj is set, startPosition takes its position too; moveLeftOrRight
            // does nothing in that case because it needs moveInfo.obj.
            startPosition = moveInfo.obj != null ? moveInfo.obj.transform.localPosition : OneMove.obj.transform.localPosition;
        }
        if (OneMove.obj != null)
        {
            oneMoveStartPosition = OneMove.obj.transform.localPosition;
        }
    }

    void Update()
    {
        moveLeftOrRight();
        OneMoveIng();
    }

    /// <summary>
    /// 检测左右移动
    /// </summary>
    void moveLeftOrRight()
    {
        if(moveInfo.obj != null)
        {
            if (moveInfo.move)//是否左右运动
            {
                float self_positionX = moveInfo.obj.transform.position.x;
                float self_positionY = moveInfo.obj.transform.position.y;
                float self_positionZ = moveInfo.obj.transform.position.z;

                float posz = moveInfo.obj.transform.position.z;//自身位置的Z坐标
                float ball_posz = PlayerControl._instance.Ball.transform.position.z;//小球Z坐标

                float dis = posz - ball_posz;//自身与小球的Z轴距离

                // Uses the world Z of both objects, while the sway itself is applied in local X
                // from startPosition.
                if (Mathf.Abs(dis) <= moveInfo.distance || moveInfo.distance == 0)//是否到达指定距离
                {
                    leftOrRightUse = true;
                }

                if (leftOrRightUse)//运动条件满足
                {
                    float right = startPosition.x + moveInfo.disLeftOrRight;
                    float left = startPosition.x - moveInfo.disLeftOrRight;

                    // Advances a fixed angle per frame, not per second: speed 1 adds 0.01 rad, so
                    // one full swing takes about 628 frames.
                    radian += moveInfo.speed / 100f; // 采用弧度制表示角度
                    float change = Mathf.Sin(radian) * moveInfo.disLeftOrRight; // 根据弧度求取正弦值

                    if (moveInfo.speed <= 0)
                    {
                        // moveInfo.obj's x swings between startPosition.x ± disLeftOrRight.
                        moveInfo.obj.transform.localPosition = new Vector3(startPosition.x-change, moveInfo.obj.transform.localPosition.y, moveInfo.obj.transform.localPosition.z);
                    }
                    else
                    {
                        moveInfo.obj.transform.localPosition = new Vector3(startPosition.x+change, moveInfo.obj.transform.localPosition.y, moveInfo.obj.transform.localPosition.z);
                    }
                }
            }
        }
    }


    /// <summary>
    /// 检测是否开启单个物体向指定目标
    /// </summary>
    void OneMoveIng()
    {
        if(OneMove.obj!=null && OneMove.oneMoveBool)
        {
            float self_positionX = OneMove.obj.localScale.x;
            float self_positionY = OneMove.obj.localScale.y;
            float self_positionZ = OneMove.obj.localScale.z;

            // Measured from this component's own Z rather than from OneMove.obj, so the sliding
            // object's movement does not change when the slide triggers.
            float posz = transform.position.z;//自身位置的Z坐标
            float ball_posz = PlayerControl._instance.Ball.transform.position.z;//小球Z坐标

            float dis = Mathf.Abs(posz - ball_posz);//自身与小球的Z轴距离
            if(dis <= OneMove.distance)
            {
                oneMoveOpen = true;
            }
            
            if (oneMoveOpen)
            {
                // speed is in local units per second. MoveTowards lands exactly on endV3, so the
                // equality check ends the move. While the ball stays in range the trigger is set
                // again each frame, but MoveTowards leaves an object already at endV3 where it is.
                float moveSpeed = OneMove.speed * Time.deltaTime;
                OneMove.obj.localPosition = Vector3.MoveTowards(OneMove.obj.localPosition, OneMove.endV3, moveSpeed);
                if (OneMove.obj.localPosition == OneMove.endV3)
                {
                    oneMoveOpen = false;
                }
            }
        }
    }
}
