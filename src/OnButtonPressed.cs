/*
 * Starts a round when the player presses down on this object. It plays XinBtn's exit animation and
 * hides the button when the animation ends, then sets up the running UI for the current game mode.
 * Jump, endless, word and same-ball modes each swap the back button for the pause button and hide
 * the teaching info, while other modes only get the button animation.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class OnButtonPressed : MonoBehaviour,IPointerDownHandler
{
    static Action jb;
    static Action jd;
    static Action je;
    static Action jf;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        //开始按钮缩放效果
        RunIngDlg2._instance.XinBtn.Play("XinOutAnima");
        // The hide runs from a coroutine on this component, so it is skipped if this object is
        // deactivated before the animation ends.
        StartCoroutine(UserData._instance.AnimListener(RunIngDlg2._instance.XinBtn, "XinOutAnima", () =>
        {
            RunIngDlg2._instance.XinBtn.gameObject.SetActive(false);
        }));

        switch (UIControl._instance.gameMode)
        {
            case GameMode.JumpGame:
                RunIngDlg2._instance.BackMainBtn.gameObject.SetActive(false);
                RunIngDlg2._instance.PauseBtn.gameObject.SetActive(true);
                // Only jump mode calls RangeBg on the audio manager.
                AudioManager._instance.RangeBg();
                // Jump mode starts its jump count at 1 and sets jumpIng, instead of playing the
                // Passtips exit.
                RunIngDlg2._instance.RunIngCheckpointInfo.jumpNum = 1;
                RunIngDlg2._instance.RunIngCheckpointInfo.teachInfo.SetActive(false);
                JumpBallInfo._instance.jumpIng = true;
                break;
            case GameMode.EndlessGame:
                // Only endless mode sets UserData's isPlaying here.
                UserData._instance.isPlaying = true;
                RunIngDlg2._instance.BackMainBtn.gameObject.SetActive(false);
                RunIngDlg2._instance.PauseBtn.gameObject.SetActive(true);
                // isGetR is true only when the R prop count is 0 or below.
                if (AppData.Instance.R_propNum <= 0)
                {
                    RunIngDlg2._instance.isGetR = true;
                }
                else
                {
                    RunIngDlg2._instance.isGetR = false;
                }
                RunIngDlg2._instance.R_propNum.text = AppData.Instance.R_propNum.ToString();
                // Each of the other three modes plays Passtips' outAnima and hides its own task
                // panel (renwu_endless, renwu_word or renwu_ball) once the animation ends.
                RunIngDlg2._instance.Passtips.Play("outAnima");
                AudioManager._instance.PlayAudioEffect("UiOut", false);
                StartCoroutine(UserData._instance.AnimListener(RunIngDlg2._instance.Passtips, "outAnima", () =>
                {
                    RunIngDlg2._instance.renwu_endless.SetActive(false);
                }));
                RunIngDlg2._instance.RunIngCheckpointInfo.teachInfo.SetActive(false);
                // Clears PlayerControl's death flag before play begins in this mode.
                PlayerControl._instance.death = false;
                break;
            case GameMode.WordGame:
                RunIngDlg2._instance.BackMainBtn.gameObject.SetActive(false);
                RunIngDlg2._instance.PauseBtn.gameObject.SetActive(true);
                RunIngDlg2._instance.Passtips.Play("outAnima");
                AudioManager._instance.PlayAudioEffect("UiOut", false);
                StartCoroutine(UserData._instance.AnimListener(RunIngDlg2._instance.Passtips, "outAnima", () =>
                {
                    RunIngDlg2._instance.renwu_word.SetActive(false);
                }));
                RunIngDlg2._instance.RunIngCheckpointInfo.teachInfo.SetActive(false);
                PlayerControl._instance.death = false;
                break;
            case GameMode.SameBallGame:
                RunIngDlg2._instance.BackMainBtn.gameObject.SetActive(false);
                RunIngDlg2._instance.PauseBtn.gameObject.SetActive(true);
                RunIngDlg2._instance.Passtips.Play("outAnima");
                AudioManager._instance.PlayAudioEffect("UiOut", false);
                StartCoroutine(UserData._instance.AnimListener(RunIngDlg2._instance.Passtips, "outAnima", () =>
                {
                    RunIngDlg2._instance.renwu_ball.SetActive(false);
                }));
                RunIngDlg2._instance.RunIngCheckpointInfo.teachInfo.SetActive(false);
                PlayerControl._instance.death = false;
                break; 
        }
    }
}
