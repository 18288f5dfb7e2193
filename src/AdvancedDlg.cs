/*
 * Shows a dialog comparing the highest ball level reached with the current ball, refilling both
 * images and names from UserData arrays each time it is enabled. Buttons send themselves to
 * BtnClickList, which branches on the object's name: the hide button spawns a ball through
 * CreateBall2, while the ad button plays a video and then credits and spawns through AdBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvancedDlg : MonoBehaviour
{
    [Header("最大等会的球的皮肤")]
    public Image maxBall;
    [Header("最大等会的球的名字")]
    public Text maxBallName;
    [Header("当前球的皮肤")]
    public Image nowBall;
    [Header("当前球的名字")]
    public Text nowBallName;

    private void OnEnable()
    {
        SDKTool._instan.UMStatistics(126, "升级获得高级球界面展示次数");
        Info();
    }
    private void Update()
    {

    }

    public void Info()
    {
        // Ball levels are 1-based while the arrays are 0-based, so level 3 reads element 2.
        maxBall.sprite = UserData._instance.ballInfoSprites[AppData.Instance.MaxBallLv-1];
        maxBallName.text = UserData._instance.ballInfoNames[AppData.Instance.MaxBallLv-1];
        nowBall.sprite = UserData._instance.ballInfoSprites[UIControl._instance.nowId-1];
        nowBallName.text= UserData._instance.ballInfoNames[UIControl._instance.nowId-1];
    }

    public void BtnClickList(GameObject obj)
    {
        if (obj.name == "HideBtn")//展示最大的球
        {
            MergeDlg._instance.CreateBall2();
            gameObject.SetActive(false);
        }
        if (obj.name == "AdReceiveBtn")//奖励
        {
            SDKTool._instan.UMStatistics(127, "升级获得高级球界面广告获取次数");
            // Counters, MergeDlg refreshes and CreateBall3 only run inside the callback, once the
            // video ad reports completion.
            SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () => {
                AppData.Instance.getADTimes_5++;
                MergeDlg._instance.RefreshDailyMaskNum();
                MergeDlg._instance.RefreshAchieveNum();
                AppData.Instance._GetADTimes++;
                AdBack();
            });
        }
    }
    //展示当前的球
    private void AdBack()
    {
        MergeDlg._instance.CreateBall3();
        gameObject.SetActive(false);
    }
}
