/*
 * Counts scaled time as a pooled effect unit and returns itself to the pool once 2 seconds have
 * built up, resetting the counter for reuse.
 */
using JalveTia.Pool;
using UnityEngine;

public class Effecttem : Pooled_BehaviorUnit
{
    float t = 0;


 

    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
        t += Time.deltaTime;
        if (t >= 2f)
        {
            restore();
            t = 0;
        }
        
    }

    public override void restore()
    {
        base.restore();
    }

    public void Info()
    {
       

    }
}
