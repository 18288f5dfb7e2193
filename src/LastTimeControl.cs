/*
 * Runs a five-second on-screen countdown from 5 to 1, with a beep on each new number, and then
 * ends the round. Update advances the timer only while Player._instance.des is false, so the
 * countdown pauses whenever that flag is set. At 5 seconds it shows the time-up text, marks the
 * player done, shows the ball explosion and starts LoadResult. After 1.5 s, LoadResult shows the
 * result dialog and deactivates this object; OnEnable resets all state for the next run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LastTimeControl : MonoBehaviour
{
    public Text lastTime;

    /// <summary>
    /// Guards the end sequence so it starts only once per enable.
    /// </summary>
    private bool isEnd = false;
    private float timer = 0;
    /// <summary>
    /// isPlay and isChange together mark that the current second has already beeped. Each second's
    /// branch clears one of them in turn, so the first frame of a new second finds both false and
    /// plays the sound. Later frames in the same second find the other flag still set and stay
    /// silent.
    /// </summary>
    private bool isPlay = false;
    private bool isChange = false;

    private void OnEnable()
    {
        isEnd = false;
        isPlay = false;
        isChange = false;
        timer = 0;
        lastTime.text = "5";
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Player._instance.des) 
        {
        }
        else 
        {
           // Uses scaled deltaTime, so the countdown also follows Time.timeScale.
           timer += Time.deltaTime;
            if (timer <= 1)
            {
                isPlay = false;
                lastTime.text = "5";
                if (!isPlay && !isChange)
                {
                    AudioManager._instance.PlayAudioEffect("daojishi", false);
                    isChange = true;
                    isPlay = true;
                }
            }
            else if (timer <= 2)
            {
                isChange = false;
                lastTime.text = "4";
                if (!isPlay && !isChange)
                {
                    AudioManager._instance.PlayAudioEffect("daojishi", false);
                    isChange = true;
                    isPlay = true;
                }
            }
            else if (timer <= 3)
            {
                isPlay = false;
                lastTime.text = "3";
                if (!isPlay && !isChange)
                {
                    AudioManager._instance.PlayAudioEffect("daojishi", false);
                    isChange = true;
                    isPlay = true;
                }
            }
            else if (timer <= 4)
            {
                isChange = false;
                lastTime.text = "2";
                if (!isPlay && !isChange)
                {
                    AudioManager._instance.PlayAudioEffect("daojishi", false);
                    isChange = true;
                    isPlay = true;
                }
            }
            else if (timer <= 5)
            {
                isPlay = false;
                lastTime.text = "1";
                if (!isPlay && !isChange)
                {
                    AudioManager._instance.PlayAudioEffect("daojishi", false);
                    isChange = true;
                    isPlay = true;
                }
            }
            else if (timer <= 5.5f)
            {
                lastTime.text = "时间到";
                if (!isEnd)
                {
                    isEnd = true;
                    if (Player._instance.des)
                    {
                        Player._instance.player.CheckPass();
                        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
                        Player._instance.player.Refresh();
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        // Setting des stops the timer at once, so Update does nothing while
                        // LoadResult waits.
                        Player._instance.des = true;
                        if (UIControl._instance.gameMode == GameMode.NormalGame)
                        {
                            CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                        }
                        Player._instance.player._rotateControlBall.gameObject.SetActive(false);
                        Player._instance.player.ballBoom.SetActive(true);
                        StartCoroutine(LoadResult());
                    }
                }
            }
        }
        
    }

    IEnumerator LoadResult() 
    {
        // The 1.5 s wait lets the explosion play before it is hidden and the result dialog opens.
        // The control ball is shown again before this object switches itself off.
        yield return new WaitForSeconds(1.5f);
        Player._instance.player.ballBoom.SetActive(false);
        Player._instance.player.CheckPass();
        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
        Player._instance.player.Refresh();
        Player._instance.player._rotateControlBall.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
