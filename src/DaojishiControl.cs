/*
 * Runs the countdown animation whenever its object is enabled and finishes one of three cases
 * through the callback handed to UserData.AnimListener: the first start of a run, resuming a
 * paused run, or reviving. UIControl.isStart and Player.isPlay at enable time decide which case
 * runs. The revive case first resets the player's flags, timers and speeds and shows the run
 * dialog. Each callback hides this object, and OnDisable then stops its coroutines.
 */
using UnityEngine;
using DG.Tweening;
public class DaojishiControl : MonoBehaviour
{
    [Header("倒计时动画")]
    public Animation daojishiAnima;



    #region 成员

    private static System.Action hb;


    #endregion

    private void OnEnable()
    {
        // Stop comes before Play so the countdown restarts from its first frame even if it was
        // still running.
        daojishiAnima.Stop();
        daojishiAnima.Play("daojishi");
        // First start: the callback clears isStart, so later enables take one of the other two
        // cases.
        if (UIControl._instance.isStart)
        {
            StartCoroutine(UserData._instance.AnimListener(daojishiAnima, "daojishi", delegate ()
            {

                if (UIControl._instance.gameMode == GameMode.PropertyGame)
                {
                    CheckpointRunDlg._instance.Tips.SetActive(false);
                    CheckpointRunDlg._instance.timeGo.speed = 1;
                }
                else
                {

                    RunDlg._instance.Tips.SetActive(false);
                }

                Player._instance.isMyEnd = false;
                UIControl._instance.isStart = false;
                UIControl._instance.StartGame();

                if (Player._instance.isUse)
                {
                    UIControl._instance.feidieBgAnima.gameObject.SetActive(true);
                    UIControl._instance.feidieBgAnima.Play("feidieBgAnima");
                    // Started on UIControl rather than here, so this coroutine keeps running after
                    // this object is disabled at the end of the callback.
                    UIControl._instance.StartCoroutine(UserData._instance.AnimListener(UIControl._instance.feidieBgAnima, "feidieBgAnima", delegate ()
                    {
                        Debug.LogError("2222222222222222");
                        UIControl._instance.feidieBgAnima.gameObject.SetActive(false);

                    }));
                    UIControl._instance.starsAnima.gameObject.SetActive(true);

                }
                if (UIControl._instance.gameMode == GameMode.PropertyGame)
                {

                    CheckpointRunDlg._instance.PauseBtn.SetActive(true);

                }
                else
                {

                    // At the first start, only PropertyGame shows the pause button; other modes
                    // hide it.
                    RunDlg._instance.PauseBtn.SetActive(false);
                }



                this.gameObject.SetActive(false);
            }));
        }
        else if (!Player._instance.isPlay)
        {
            // Resume: the player is not playing, so the countdown ends by setting isPlay and
            // clearing des without any reset.
            StartCoroutine(UserData._instance.AnimListener(daojishiAnima, "daojishi", delegate ()
            {

                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    RunDlg._instance.toEndDistance.gameObject.SetActive(false);
                }
                else
                {
                    CheckpointRunDlg._instance.PauseBtn.SetActive(true);
                    CheckpointRunDlg._instance.timeGo.speed = 1f;
                }

                Player._instance.des = false;
                Player._instance.isPlay = true;

                this.gameObject.SetActive(false);

            }));
        }
        else
        {
            // Revive: the player is already marked as playing, and every flag, timer and power-up
            // state is cleared before the countdown plays.
            Player._instance.isDangong = false;
            Player._instance.isUse = false;
            UIControl._instance.starsAnima.gameObject.SetActive(false);
            UIControl._instance.feidieBgAnima.gameObject.SetActive(false);
            Player._instance.isGetMoshui = false;
            Player._instance.isGetQipao = false;
            Player._instance.stopTimer = 0;
            Player._instance._MoshuiAnima.gameObject.SetActive(false);
            Player._instance._JinggaoAnima.gameObject.SetActive(false);
            Player._instance.bigTimer = 0;
            Player._instance.isPlay = true;
            Player._instance.backTimer = 0;

            Player._instance._timer = 0;
            Player._instance._timer1 = 0;
            Player._instance._timer2 = 0;
            Player._instance.tTimer = 0;

            Player._instance.isSpeedUp = false;
            Player._instance.isSpeedDown = false;
            Player._instance.isSpeedDownOver = false;
            Player._instance.isClickOnce = false;
            //加速袋恢复加速标识
            Player._instance.isJiasudaiSpeedUp = false;
            // Speeds return to their configured counterparts, so changing startSpeed,
            // shezhiTiaobanSpeed, ShezhiJumpSpeed or ShezhiSlideSpeed changes the speed after a
            // revive.
            Player._instance.moveSpeed = Player._instance.startSpeed;

            Player._instance.player.isPassInTeach = false;
            Player._instance.player.rotateSpeed = 20f;
            Player._instance.player.obsV = new Vector3(0, 0, 0);
            //相同颜色球
            Player._instance.player.praiseDis = 0;
            Player._instance.player.isInPraise = false;

            Player._instance.player.Niba_qiu.SetActive(false);
            Player._instance.player._qipao.SetActive(false);
            Player._instance.player.Feidie.gameObject.SetActive(false);
            Player._instance.player.jiasuEffect.SetActive(false);
            Player._instance.player.transform.localPosition = new Vector3(0, 0, 0);

            Player._instance.player.aliveDownSpeed = 0;
            Player._instance.player.deathDownSpeed = 0;
            Player._instance.player.aliveDown = false;
            Player._instance.player.deathDown = false;
            Player._instance.player.jump = false;
            Player._instance.player.down = false;
            Player._instance.player.isEndPos = false;
            Player._instance.player.isFnish = false;
            Player._instance.player.isOpenNext = false;
            Player._instance.player.isOff = false;
            Player._instance.player.isInTiaoban = false;
            Player._instance.player.isInEndpos = false;
            Player._instance.player.isTiaobanJump = false;
            Player._instance.player.isTiaobanDown = false;
            Player._instance.player.isLeftTeach = false;
            Player._instance.player.isRightTeach = false;
            Player._instance.player.isPushTeach = false;
            Player._instance.player.isTrrigerTeach = false;
            //加速袋
            Player._instance.player.isJiasudaiTeach = false;
            Player._instance.player.isFnishJiasudai = false;


            Player._instance.player.tiaobanSpeed = Player._instance.player.shezhiTiaobanSpeed;//恢复上跳板速度
            Player._instance.player.slideLeft = false;
            Player._instance.player.slideRight = false;
            Player._instance.player.isStop = false;
            Player._instance.player.sTimer = 0;
            Player._instance.player.isEndShow = false;

            //恢复跳板和墙壁的速度 
            Player._instance.player.jumpSpeed = Player._instance.player.ShezhiJumpSpeed;
            Player._instance.player.slideSpeed = Player._instance.player.ShezhiSlideSpeed;

            // The run dialog matching the mode is shown before the countdown ends.
            if (UIControl._instance.gameMode == GameMode.WarMode)
            {
                UIControl._instance.ShowDlg(DlgId.runDlg);
            }
            else
            {
                UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
            }



            StartCoroutine(UserData._instance.AnimListener(daojishiAnima, "daojishi", delegate ()
            {

                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    RunDlg._instance.toEndDistance.gameObject.SetActive(false);
                }
                else
                {
                    CheckpointRunDlg._instance.timeGo.speed = 1f;
                    CheckpointRunDlg._instance.PauseBtn.SetActive(true);
                }

                Player._instance.des = false;
                Player._instance._timer = 0;
                // The burst object is hidden and the control ball shown only once the countdown
                // callback runs.
                Player._instance.player.ballBoom.SetActive(false);
                Player._instance.player._rotateControlBall.gameObject.SetActive(true);

                // Invoke schedules LoadTailing 0.1 s later to turn the trail back on.
                Invoke("LoadTailing",0.1f);

                this.gameObject.SetActive(false);

            }));
        }
    }

    void LoadTailing()
    {
        Player._instance.player.tailObj.SetActive(true);
    }


    private void OnDisable()
    {
        // Stops any pending countdown callback, so none runs after the object is hidden; enabling
        // it again starts a fresh countdown.
        this.StopAllCoroutines();
    }

    // Update is called once per frame
    void Update()
    {

    }

    //语音问题
    public void PlayThreeSound()
    {
        // These play the countdown voice clips through AudioManager, so they are silent while the
        // Sound switch is 1.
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
}
