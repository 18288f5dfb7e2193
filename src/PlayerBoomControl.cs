/*
 * Handles the player ball's explosion 1.5 s after the PlayBoom coroutine starts. In WarMode it
 * puts the player back at Player.nearPos with the countdown shown. In other modes it offers the
 * revive dialog twice and then shows the results, and the object then hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBoomControl : MonoBehaviour
{
    private void OnEnable()
    {
    }

    IEnumerator PlayBoom()
    {
        yield return new WaitForSeconds(1.5f);
        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            Vector3 lastPos = Player._instance.nearPos;
            // The parent gets y plus 0.85 and z from the respawn point, with x set to 0. The
            // respawn x is moved onto the slide control instead.
            Player._instance.transform.localPosition = new Vector3(0f, lastPos.y + .85f, lastPos.z);
            Player._instance.player._slideControlObj.localPosition = new Vector3(lastPos.x, 0, 0);
            Player._instance.player.transform.localPosition = Vector3.zero;

            Player._instance.player.gameObject.SetActive(true);
            Player._instance.daojishi.SetActive(true);

        }
        else
        {
            // reliveTimes 0 and 1 open the revive dialog. The third explosion runs CheckPass and
            // shows ResultDlg2.
            if (Player._instance.player.reliveTimes < 2)
            {
                UIControl._instance.ShowDlg(DlgId.reliveDlg);
                Player._instance.player.reliveTimes++;
            }
            else
            {
                Player._instance.player.CheckPass();
                UIControl._instance.ShowDlg(DlgId.ResultDlg2);
                Player._instance.player.Refresh();
            }
        }

        
        this.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        // Disabling this object during the 1.5 s wait cancels the pending respawn or result step.
        StopAllCoroutines();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
