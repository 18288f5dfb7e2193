/*
 * Keeps every clip from audioArray in a name-keyed dictionary, drives one background AudioSource
 * and hands sound effects to AudioManagerPool. Awake builds the dictionary. OnEnable then takes
 * the first AudioSource as the background source and reads the Music and Sound switches from
 * GameData, so Start can play "Main". Each frame Update re-reads Music to pause or resume the
 * background. For the numbered tracks it also starts the looping second part once the first part's
 * length has elapsed. PlayBg and RangeBg choose the first part from BgSoundID or at random, and
 * reduce fades the background out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class AudioManager : MonoBehaviour {

    #region 委托

    public delegate void AudioCallBack();

    /// <summary>
    /// Set in Awake, so _instance returns the last AudioManager to wake.
    /// </summary>
    private static AudioManager instance;

    public static AudioManager _instance
    {
        get
        {
            return instance;
        }
    }


    #endregion

    #region 成员

    //需要加载的音频
    public AudioClip[] audioArray;

    //加载后的音频资源存储在 _soundDictionary
    public Dictionary<string, AudioClip> _soundDictionary;

    //当前游戏中AudioListner 上的所有AudioSource
    private AudioSource[] audioSources;

    //BGM 音效 原AudioSource的引用
    private AudioSource bgAudioSource;

    private AudioSource _runBGAudioSource;

    [Header("音乐的开关0---开;1---关")]
    public int Music = 0;//0开 1关  是否开启背景音乐

    [Header("音效的开关0---开;1---关")]
    public int Sound = 0;//0开 1关  是否开启音效
    //背景音乐的名字

    string bgName = "";

    [Header("6组背景音乐随机播放")]
    public int BgSoundID = 1;//背景音乐序号

    AudioSource bg1;

    /// <summary>
    /// True from starting a first-part track until Update switches to its second part; SameBallBg
    /// clears it to cancel the switch.
    /// </summary>
    bool playBg2 = false;//播放另外一首


    /// <summary>
    /// Unscaled seconds since the current first-part track started; PlayBGAudio and RangeBg reset
    /// it to zero.
    /// </summary>
    float playTime = 0;

    /// <summary>
    /// While set and the track is not Main, Update lowers the background volume each frame;
    /// PlayBGAudio clears it whenever a known track starts.
    /// </summary>
    public bool reduce=false;
    #endregion


    void Awake()
    {
        instance = this;
        LoadAudio();
    }

    private void OnEnable()
    {
        audioSources = GetComponents<AudioSource>();


        // The first AudioSource on this GameObject becomes the background source, so at least one
        // must be present; PlayBGAudio sets loop per track afterwards.
        bgAudioSource = audioSources[0];

        bgAudioSource.playOnAwake=false;
        bgAudioSource.loop=false;

        Music = GameData._instance.GetInt("Music", 0);
        Sound = GameData._instance.GetInt("Sound", 0);
    }

    private void Start()
    {
        PlayBGAudio("Main");

    }

    private void Update()
    {
        // Read every frame, so the stored setting replaces any value written by Voluation; 1
        // pauses the background and any other value resumes it.
        Music = GameData._instance.GetInt("Music", 0);


        if (Music == 1)
        {
            BGAudioPause();
        }
        else
        {
            BGAudioUnPause();
        }

        // While the Main track is current, neither the part switch nor the fade runs.
        if (bgName == "Main")
        {

        }
        else {

            if (playBg2 && bg1 != null)
            {
                // Fallback name: a BgSoundID outside 1 to 7 hits the default case and still plays
                // BG001_2.
                string bgName = "BG001_2";
                // Advances by the real frame time, as the music plays on while timeScale pauses the
                // game, so the switch comes when the first part's length has played.
                playTime += Time.unscaledDeltaTime;

                // bg1 is the same source as bgAudioSource, so this compares against the clip now
                // playing; a 40 s first part switches after 40 unscaled seconds.
                if (playTime >= bg1.clip.length)
                {
                    switch (BgSoundID)
                    {
                        case 1:
                            bgName = "BG001_2";
                            break;

                        case 2:
                            bgName = "BG002_2";

                            break;
                        case 3:
                            bgName = "BG003_2";

                            break;

                        case 4:
                            bgName = "BG004_2";

                            break;
                        case 5:
                            bgName = "BG005_2";

                            break;
                        case 6:
                            bgName = "BG006_2";

                            break;

                        case 7:
                            bgName = "BG007_2";
                            break;
                        default:
                            break;
                    }


                    PlayBGAudio(bgName);
                    playBg2 = false;
                    bgAudioSource.loop = true;

                }
            }

            if(reduce)
            {
                if(bgAudioSource!=null)
                {
                    if(bgAudioSource.volume>0)
                    {
                        // From the usual 0.5 volume, steps of 0.017 reach zero after 30 frames,
                        // about half a second at 60 frames per second.
                        bgAudioSource.volume -= 0.017f;
                    }
                }
            }

        }



    }

    //加载音频资源
    void LoadAudio()
    {
        //注意加载的音频播放器最好不要超过10个到15个
        _soundDictionary = new Dictionary<string, AudioClip>();
        foreach (AudioClip clip in audioArray)
        {
            // Dictionary.Add throws on a repeated key, so clip names in audioArray must be unique.
            _soundDictionary.Add(clip.name, clip);
        }
    }

    #region 设置是否静音或者暂停音乐

    public void PlayBGAudio(string audioName)
    {
        if (_soundDictionary.ContainsKey(audioName))
        {
            reduce = false;

            // Asking again for Main while it is current leaves it playing uninterrupted; any other
            // name, even the current one, restarts from the beginning.
            if(bgName!=""&&bgName==audioName)
            {
                if(bgName=="Main")
                {
                    return;
                }
            }
            bgName = audioName;

            bgAudioSource.clip = _soundDictionary[audioName];

            bgAudioSource.Play();


            // First parts play once at half volume; marking bg1 and playBg2 and zeroing playTime
            // lets Update start the matching second part when this clip's length has passed.
            if (audioName == "BG001_1" || audioName == "BG002_1" || audioName == "BG003_1"
               || audioName == "BG004_1" || audioName == "BG005_1" || audioName == "BG006_1" || audioName == "BG007_1")
            {
                bgAudioSource.volume = 0.5f;
                playTime = 0f;
                bgAudioSource.loop = false;

                //标记第一段背景音乐
                bg1 = bgAudioSource;
                playBg2 = true;//播放第二段背景音乐
            }

            // Second parts, Main and BG_result loop at half volume; any other known name keeps the
            // loop and volume left by the previous track.
            if (audioName == "BG001_2" || audioName == "BG002_2" || audioName == "BG003_2"
              || audioName == "BG004_2" || audioName == "BG005_2" || audioName == "BG006_2" || audioName == "BG007_2")
            {
                bgAudioSource.loop = true;
                bgAudioSource.volume = 0.5f;
            }

            if(audioName=="Main")
            {
                bgAudioSource.loop = true;
                bgAudioSource.volume = 0.5f;
            }


            if (audioName == "BG_result")
            {
                bgAudioSource.loop = true;
                bgAudioSource.volume = 0.5f;
            }
        }
        else
        {
            Debug.LogError("没有该音乐..." + audioName);
        }


    }

    public void PlayBGAudio()
    {
        bgAudioSource.Play();
    }

    public void SoptBGAudio()
    {
        bgAudioSource.Stop();

    }

    public void BGAudioPause()
    {
        bgAudioSource.Pause();
    }

    public void BGAudioUnPause()
    {
        bgAudioSource.UnPause();
    }

    #endregion

    //开始运行播放背景音乐
    public void PlayBg()
    {

        // BgSoundID 1 to 7 picks that track's first part; any other value falls back to BG001_1.
        string bgName = "BG001_1";
        switch (BgSoundID)
        {
            case 1:
                bgName = "BG001_1";
                break;

            case 2:
                bgName = "BG002_1";

                break;

            case 3:
                bgName = "BG003_1";

                break;
            case 4:
                bgName = "BG004_1";

                break;
            case 5:
                bgName = "BG005_1";

                break;
            case 6:
                bgName = "BG006_1";

                break;
            case 7:
                bgName = "BG007_1";

                break;
            default:
                break;
        }

        PlayBGAudio(bgName);

    }


    //播放音效
    public void PlayAudioEffect(string audioEffectName, bool isLoop = false)
    {
        // The switch is re-read from GameData on every call, and 1 means effects are off.
        Sound = GameData._instance.GetInt("Sound", 0);
        if (Sound == 1)  //音乐关闭
        {
            return;
        }

        // Names missing from the dictionary are skipped without any message.
        if (_soundDictionary.ContainsKey(audioEffectName))
        {
            AudioManagerPool._instance.Create(_soundDictionary[audioEffectName], isLoop);
        }



    }

    /// <summary>
    /// Music set here is replaced on the next Update by the stored value, and Sound on the next
    /// PlayAudioEffect call.
    /// </summary>
    public void Voluation(string name, int num)
    {
        if (name == "Music")
        {
            Music = num;
        }
        if (name == "Sound")
        {
            Sound = num;
        }
    }


    public void RangeBg()
    {
        playTime = 0;



        // Integer Random.Range excludes the upper bound, so this yields 1 to 6 and BG007 is never
        // picked here.
        int random = UnityEngine.Random.Range(1, 7);

        if (random == 1)
        {
            PlayBGAudio("BG001_1");

        }
        else if (random == 2)
        {
            PlayBGAudio("BG002_1");

        }
        else if (random == 3)
        {
            PlayBGAudio("BG003_1");

        }
        else if (random == 4)
        {
            PlayBGAudio("BG004_1");

        }
        else if (random == 5)
        {
            PlayBGAudio("BG005_1");

        }
        else if (random == 6)
        {
            PlayBGAudio("BG006_1");
        }



        // Stored after playback starts; Update reads it only when the first part ends, so the
        // matching second part is still chosen.
        BgSoundID = random;

    }

    //切换成一首主题曲
    public void SameBallBg()
    {
        // SameBallBg is not in PlayBGAudio's name lists, so loop is set here; clearing playBg2
        // cancels a pending second-part switch.
        PlayBGAudio("SameBallBg");
        playBg2 = false;
        bgAudioSource.loop = true;


    }


}
