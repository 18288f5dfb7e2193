/*
 * Handles the top-right rewarded-video buttons. Each one logs a statistic and shows a video ad
 * through SDKTool. In the ad callback it bumps AppData's ad counters and opens the OpenBoxTip
 * dialog set up for a diamond or heart reward. OutTime places the coin panel after half a second,
 * using one of two stored positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ShowCoinInfo : MonoBehaviour
{

    public Transform coinInfoObj;
    public List<Vector3> v3;
    static Action act;

    void OnEnable()
    {
    }

    IEnumerator OutTime()
    {
        yield return new WaitForSeconds(0.5f);
        // v3[1] is used when SDKTool reports IsIphoneXDevice and v3[0] otherwise, so v3 needs at
        // least two entries.
        if (SDKTool._instan.IsIphoneXDevice)
        {
            coinInfoObj.localPosition = v3[1];
        }
        else
        {
            coinInfoObj.localPosition = v3[0];
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //右上角钻石广告
    public void ShowAdforDiamond()
    {
        Debug.Log("点击...");
        SDKTool._instan.UMStatistics(117, "右上角广告获得钻石点击次数");
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", delegate
        {
            // Diamond ads also count toward getADTimes_5 and refresh MergeDlg's daily and
            // achievement counts before the reward dialog opens.
            AppData.Instance.getADTimes_5++;
            MergeDlg._instance.RefreshDailyMaskNum();
            MergeDlg._instance.RefreshAchieveNum();
            AppData.Instance._GetADTimes++;
            AdBack();
        });
    }

    //右上角钻石广告回调
    void AdBack()
    {
        // Shows the dialog first and then fills it in as a 20-diamond reward with only the Diamond
        // icon visible.
        UIControl._instance.ShowTips(TipsId.OpenBoxTip);
        OpenBoxTip._instance.getButtonShow.text = "不差钱";
        OpenBoxTip._instance.addNum = 20;
        OpenBoxTip._instance.RewardT.text = "钻石20";
        OpenBoxTip._instance.isThreeShow = true;
        OpenBoxTip._instance.Skin.SetActive(false);
        OpenBoxTip._instance.Prop_Feidie.SetActive(false);//飞碟
        OpenBoxTip._instance.Prop_Hudun.SetActive(false);
        OpenBoxTip._instance.Ball.SetActive(false);
        OpenBoxTip._instance.Coin.SetActive(false);
        OpenBoxTip._instance.Diamond.SetActive(true);
        OpenBoxTip._instance.Xin.SetActive(false);
        OpenBoxTip._instance.R_prop.SetActive(false);
    }

    //右上角爱心广告
    public void ShowAdforXin()
    {
        // Same flow as the diamond button, but the callback only increments _GetADTimes and sets
        // up a reward of 2 hearts.
        SDKTool._instan.UMStatistics(130, "合成界面右上角广告获得爱心点击次数");
        Debug.Log("点击...");
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", delegate
        {
            AppData.Instance._GetADTimes++;
            UIControl._instance.ShowTips(TipsId.OpenBoxTip);
            OpenBoxTip._instance.getButtonShow.text = "领取";
            // Like AdBack, every other reward icon is hidden, so only the heart shows.
            OpenBoxTip._instance.addNum = 2;
            OpenBoxTip._instance.isThreeShow = true;
            OpenBoxTip._instance.RewardT.text = "复活爱心2";
            OpenBoxTip._instance.Skin.SetActive(false);
            OpenBoxTip._instance.Prop_Feidie.SetActive(false);//飞碟
            OpenBoxTip._instance.Prop_Hudun.SetActive(false);
            OpenBoxTip._instance.Ball.SetActive(false);
            OpenBoxTip._instance.Coin.SetActive(false);
            OpenBoxTip._instance.Diamond.SetActive(false);
            OpenBoxTip._instance.Xin.SetActive(true);
            OpenBoxTip._instance.R_prop.SetActive(false);
        });
    }
}
