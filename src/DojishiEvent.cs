/*
 * Plays the countdown voice clips and ends a countdown through Go, which resumes the current mode
 * and restores normal time.
 */
using UnityEngine;

public class DojishiEvent : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    public void PlayThreeSound()
    {
        AudioManager._instance.PlayAudioEffect("VO_3", false);
    }
    public void PlayTwoSound()
    {
        AudioManager._instance.PlayAudioEffect("VO_2", false);
    }
    public void PlayGoSound()
    {
        AudioManager._instance.PlayAudioEffect("VO_Go", false);
    }


    public void Go()
    {
        // JumpGame resets the jump ball's state flags if one exists; every other mode revives the
        // player in place and hides the relive tip.
        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
            if(JumpBallInfo._instance!=null)
            {
                JumpBallInfo._instance.die = false;
                JumpBallInfo._instance.moveUpDown = false;
                JumpBallInfo._instance.up = false;
                JumpBallInfo._instance.down = false;
                JumpBallInfo._instance.jumpIng = true;
            }
        }
        else
        {
            PlayerControl._instance.InSituRevive();

            RunIngDlg2._instance.noXinReliveTip.SetActive(false);
        }
       

        // EndlessGame also zeroes the invincibility time and shows the shield.
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            PlayerControl._instance.InvincibleTime = 0.0f;
            PlayerControl._instance.huzhao.SetActive(true);
        }

        
        // Time scale returns to 1 whichever mode ran.
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
    }
}
