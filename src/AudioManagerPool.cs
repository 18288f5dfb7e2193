/*
 * Spawns a pooled AudioItem for each sound effect request unless UserData's soundBool is set. Each
 * call fetches the pool named Pool_Shooting from Singletons, sets its template, parents it here
 * and takes a unit to play the clip.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;

public class AudioManagerPool : BaseBehavior
{
    [Header("音乐的预置")]
    public GameObject audioItem;
    [Header("AudioSource的Pitch值")]
    public float pitchValue = 1f;

    [Tooltip("组件对象池")]
    private Pool_Comp audioManagerPool;
    public static AudioManagerPool _instance;
    void OnEnable()
    {
       
        pitchValue = 1;
    }

    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
    }

    public void Create(AudioClip clipName,bool isLoop=false)
    {
        if (UserData._instance.soundBool)
        {
            return;
        }
        string name = "Pool_Shooting";
        audioManagerPool = Singletons.Get<Pool_Comp>(name);
        

        audioManagerPool.getList<AudioItem>().setTemplate(audioItem);
        audioManagerPool.transform.parent = transform;

        AudioItem audioItem1 = audioManagerPool.takeUnit<AudioItem>();

        audioItem1.GetComponent<AudioItem>().Info(clipName, isLoop);

        audioItem1.gameObject.SetActive(true);

        // pitchValue climbs with each spawn and OnEnable resets it to 1. It rises in steps of 0.06
        // up to 1.8, then in steps of 0.02 until 2.6; for example, 14 calls take it from 1 to
        // about 1.84.
        if (pitchValue < 2.6f)
        {
            if (pitchValue <= 1.8f)
            {
                pitchValue += 0.06f;
            }
            else
            {

                pitchValue += 0.02f;
            }
        }
    }

}
