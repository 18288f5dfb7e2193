/*
 * A pooled obstacle unit. Info stores the movement values that ObstacleControl.CreateObs passes
 * in. OnEnable restarts the Idle animation and turns back on the trigger colliders that
 * HideCollider can switch off. restore returns the unit to its pool at unit scale. OnUpdate
 * mirrors Player._instance.des into isCutDown when an Animator is present. PlaySound plays a clip
 * only when des is false and the player is within 30 units.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using JalveTia.Comp;
using JalveTia.Pool;
using DG.Tweening;

public class Obstem : Pooled_BehaviorUnit
{
    [HideInInspector]
    public float moveSpeed;
    [HideInInspector]
    public float moveDistance;
    [HideInInspector]
    public float Timer;
    [HideInInspector]
    public float moveDownSpeed;

    Animator animator;


    [Header("弹簧拳的Idle动画播放")]
    public Animation anima;
    //弹簧拳上的触发器（数组）
    [Header("弹簧拳上的触发器")]
    public List<Transform> triigers;

    [Header("道具归属类型")]
    public _propType _prop = _propType.def;


    bool isCutDown = false;

    private void OnEnable()
    {
        if (anima != null)
        {
            anima.Play("Idle");
        }

        foreach (Transform tran in triigers)
        {
            if (tran != null)
            {
                // Every non-null entry must carry a BoxCollider, or this line throws.
                tran.GetComponent<BoxCollider>().enabled = true;
            }
            
        }
    }

    public void HideCollider()
    {
        foreach (Transform tran in triigers)
        {
            if (tran != null)
            {
                tran.GetComponent<BoxCollider>().enabled = false;
            }

        }
    }

    //模板初始化
    protected override void OnInitFirst()
    {
        animator = GetComponent<Animator>();
        

    }

    //之后的实现
    protected override void OnInitSecond()
    {
        
        
    }

    protected override void OnUpdate()
    {
        if ((animator != null) && (Player._instance != null))
        {
            // isCutDown changes only when des changes, so it always ends equal to des.
            if ((Player._instance.des) && !isCutDown)
            {
                isCutDown = true;
            }
            else if (!(Player._instance.des) && isCutDown)
            {
                isCutDown = false;
            }



        }


    }

    public override void restore()
    {
        base.restore();
        // The unit goes back to the pool at unit scale, whatever scale it had while in use.
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void Info(float speed, float distance, float timer, float downSpeed)
    {
        moveSpeed = speed;
        moveDistance = distance;
        Timer = timer;
        moveDownSpeed = downSpeed;
    }

    public void PlaySound()
    {
        if (Player._instance.des)
        {
            return;
        }

        // The distance is measured to the Player transform, in world units.
        if (Vector3.Distance(transform.position, Player._instance.transform.position) <= 30)
        {
            AudioManager._instance.PlayAudioEffect("chuizi", false);
        }
    }
}
