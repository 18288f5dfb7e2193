/*
 * Holds the skin shop's buttons and tips and drives two flows. Lottery refuses while a spin is
 * running or coins fall short, and otherwise starts the marquee on a random goods index. For the
 * preview, PlayAnim shows the current ball through PlayAnim2, which switches between the
 * random-ball object and a textured ball and can restart the show animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 皮肤商店界面：各页的球按钮（TypeBallBtn）、购买和看视频解锁的按钮、碎片不足的提示，
/// 以及展示当前预览球的动画。
/// </summary>
public class TypeDlg : MonoBehaviour
{
    public static TypeDlg _instance;

    [Header("金币购买解锁按钮")]
    public Button PayJiesuoBtn;
    [Header("看视频解锁按钮")]
    public Button PayWatchBtn;
    [Header("金币购买飞碟按钮")]
    public Button PayFeidieBtn;
    [Header("金币购买护罩按钮")]
    public Button PayHuzhaoBtn;
    [Header("看视频获得飞碟按钮")]
    public Button WatchFeidieBtn;
    [Header("看视频获得护罩按钮")]
    public Button WatchHuzhaoBtn;

    [Header("碎片不足提示")]
    public GameObject NoSkinTip;
    [Header("碎片不足提示中的获得碎片按钮")]
    public GameObject GetSuipianBtn;
    [Header("碎片不足提示中的直接解锁按钮")]
    public GameObject GetSkinBtn;
    [Header("碎片不足提示中的关闭按钮")]
    public GameObject CloseTipBtn;

    [Header("已拥有时的显示")]
    public GameObject HaveShow;
    [Header("随机小球的展示")]
    public GameObject randomBall;

    [Header("每一页球按钮的父节点")]
    public List<Transform> LeveList;
    [Header("当前页")]
    public int pageIndex = 0;

    [Header("展示球的动画")]
    public Animation showAnim;
    [Header("展示的球")]
    public Renderer showBall;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 抽奖按钮：跑马灯在当前页的球上转，停在哪个球就花金币得到并穿上它（RotaryTable.AddPlayer）。
    /// </summary>
    public void Lottery()
    {
        // 转动中不能再抽
        if (RotaryTable.Instance.operation)
        {
            return;
        }
        //金币不够
        if (UserData._instance.CoinNum < 1800 * AppData.Instance.getSpeed / 2)
        {
            // The threshold is 1800 * getSpeed / 2, so a getSpeed of 2 needs 1800 coins; no coins
            // are deducted here.
            UIControl._instance.ShowTips(TipsId.CoinTip);
            return;
        }
        ScrollRectHelper._instance.AddPos();
        // Integer Random.Range excludes its upper bound, so the index runs from 0 to Count-1, and
        // the goods list must be non-empty.
        RotaryTable.Instance.Move_Marquee(Random.Range(0, RotaryTable.Instance.GoodsTransform.Count));
    }

    /// <summary>
    /// 展示当前预览的球（UserData.currentBallID）。
    /// </summary>
    /// <param name="b">是否播放展示动画，false 只换展示的球</param>
    public void PlayAnim(bool b)
    {
        PlayAnim2(UserData._instance.currentBallID, b);
    }

    /// <summary>
    /// 展示指定ID的球，47 是随机小球，用 randomBall 展示，其余用该球的贴图。
    /// </summary>
    /// <param name="n">球的ID</param>
    /// <param name="b">是否播放展示动画，false 只换展示的球</param>
    public void PlayAnim2(int n, bool b)
    {
        // ID 47 is handled before the ballTexture lookup, so it never indexes that list.
        if (n == 47)
        {
            randomBall.SetActive(true);
            showBall.gameObject.SetActive(false);
        }
        else
        {
            randomBall.SetActive(false);
            showBall.gameObject.SetActive(true);
            // In Unity, reading Renderer.material gives this renderer its own material instance,
            // so the texture change does not touch a shared material.
            showBall.material.mainTexture = UserData._instance.ballTexture[n];
        }

        if (b)
        {
            // 先停再播，连续点不同的球时每次都从头播放
            showAnim.Stop();
            showAnim.Play("showBallAnima");
        }
    }
}
