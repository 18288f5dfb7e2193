/*
 * Ground segment component kept in a Pool_Comp and handed out by GroundPool.Create; its own hooks
 * are empty, so pooling behavior comes from Pooled_BehaviorUnit.
 */
using UnityEngine;
using JalveTia.Pool;
using DG.Tweening;

public class GroundItem : Pooled_BehaviorUnit
{
    /// <summary>
    /// unity初始化【只调用一次】【在第一帧执行Update之前】
    /// </summary>
    protected override void OnInitFirst()
    {
    }

    /// <summary>
    /// unity初始化【只调用一次】【保证在第二帧执行Update之前】
    /// </summary>
    protected override void OnInitSecond()
    {
    }

    /// <summary>
    /// unity每帧调用【由于对象池的原因，该方法会被重复调用】
    /// </summary>
    protected override void OnUpdate()
    {
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// 归还（继承接口Pooled_Interface实现）
    /// </summary>
    public override void restore()
    {
        // Only runs the base return; GroundPool.desAll calls this for each tracked segment.
        base.restore();
    }

    public void Info(GameObject obj) 
    {
    }
}
