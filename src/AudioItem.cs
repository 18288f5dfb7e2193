/*
 * Plays one clip on its AudioSource and returns itself to the pool after 300 OnUpdate calls, which
 * is five seconds at 60 frames per second, whatever the clip's length or loop flag.
 */
using JalveTia.Pool;
using UnityEngine;

public class AudioItem : Pooled_BehaviorUnit
{
    public AudioSource audioSource;
    private int time = 0;

    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
        time++;
        if (time / 60 >= 5)
        {
            time = 0;
            restore();
        }
    }

    public override void restore()
    {
        base.restore();
    }

    public void Info(AudioClip clipName, bool isLoop = false)
    {
        audioSource.clip = clipName;
        audioSource.Play();
        audioSource.loop = isLoop;
    }

}
