/*
 * Merge screen controller. AppData.ballLv holds one level per unlocked slot (0 means empty), and
 * ShowballParks turns that list into active Park objects, ball instances, and the showParks and
 * drags caches that the other methods read. Buying a ball, placing an upgrade ball and spawning a
 * gift all search showParks for a slot that IsFree; the ball paths then write ballLv, rebuild the
 * slots, recompute income and save. Daily tasks and achievements compare AppData counters with
 * UserData targets, and their claimed flags are kept in GameData.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 合成界面：车位和车位上的球（AppData.ballLv 一个车位一个等级，0 是空车位），空投宝箱，
/// 收益速度，等级经验，每日任务和成就。
/// </summary>
public class MergeDlg : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; other scripts reach this screen through it.
    /// </summary>
    public static MergeDlg _instance;

    #region 车位和球
    [Header("球球预制")]
    public GameObject ball;
    [Header("空投宝箱预制")]
    public GiftBox giftBox;
    [Header("当前显示的车位")]
    public List<Park> showParks = new List<Park>();
    [Header("车位上所有的球")]
    public List<DragOnPic> drags = new List<DragOnPic>();
    [Header("回收区域")]
    public Transform desObj;
    [Header("购买按钮")]
    public Button PayBtn;
    [Header("左边按钮")]
    public Image left;
    [Header("右边按钮")]
    public Image right;
    [Header("合成教学")]
    public GameObject TeachMerge;
    [Header("解锁新玩法提示")]
    public GameObject Tip;
    #endregion

    #region 收益
    [Header("每秒收益显示")]
    public Text getSpeedT;
    [Header("双倍速度特效")]
    public GameObject SpeedEffect;
    [Header("5倍金币特效")]
    public GameObject AddEffect;
    #endregion

    #region 合成动画
    [Header("原地合成的两个球")]
    public Image image1;
    public Image image2;
    [Header("合成新球的两个球")]
    public Image image3;
    public Image image4;
    [Header("合成新球的位置")]
    public Transform mergePos;
    [Header("合成中特效")]
    public GameObject mergingEffect;
    [Header("合成完成特效")]
    public List<GameObject> overMergeEffects;
    [Header("经验飞行特效")]
    public GameObject expEffect;
    [Header("经验飞到的位置")]
    public Transform endPos;
    #endregion

    #region 新球界面
    [Header("获得新球界面")]
    public GameObject MergeUI;
    [Header("新球名字")]
    public Text mergeName;
    [Header("新球简介")]
    public Text mergeWord;
    [Header("新球速度")]
    public Slider mergeSpeedSlider;
    [Header("新球收益")]
    public Slider mergeGetSlider;
    [Header("关闭新球界面按钮")]
    public Button CloseMergeBtn;
    #endregion

    #region 等级
    [Header("玩家等级")]
    public Text myLevel;
    [Header("玩家经验条")]
    public Image exp;
    [Header("扭蛋等级")]
    public Text GashaponLv;
    [Header("扭蛋经验条")]
    public Image GashaponSlider;
    [Header("升级界面")]
    public GameObject LvUpUI;
    [Header("升级后的等级")]
    public Text upLv;
    [Header("升级奖励车位")]
    public Text upPark;
    [Header("升级奖励金币")]
    public Text upCoin;
    [Header("升级奖励钻石")]
    public Text upDiamond;
    [Header("升级奖励的金币数量")]
    public int getCoin = 0;
    [Header("升级奖励的钻石数量")]
    public int getDiamond = 0;
    [Header("合成新球时是否升级")]
    public bool isUp = false;
    #endregion

    #region 选球
    [Header("选球列表")]
    public List<GameObject> skinInfoList;
    [Header("球的名字")]
    public Text _ballName;
    [Header("球的简介")]
    public Text _ballWord;
    [Header("选择按钮")]
    public Button ChooseBtn;
    [Header("已选择")]
    public GameObject YixuanObj;
    #endregion

    #region 灯光
    [Header("合成界面灯光")]
    public GameObject mergeLighting;
    [Header("游戏灯光")]
    public GameObject gameLighting;
    #endregion

    #region 任务
    [Header("每日任务列表")]
    public List<MaskInfo> dailyMaskInfos = new List<MaskInfo>();
    [Header("每日任务可领取数量")]
    public Text dailyNum;
    [Header("成就列表")]
    public List<MaskInfo> achieveMaskInfos = new List<MaskInfo>();
    [Header("成就可领取数量")]
    public Text achieveNum;
    #endregion

    private void Awake()
    {
        _instance = this;
        // Each claim button is bound to its own MaskInfo. RemoveAllListeners first drops whatever
        // listener the button already had, so one click runs one claim.
        foreach (MaskInfo item in dailyMaskInfos)
        {
            MaskInfo info = item;
            info.GetBtn.onClick.RemoveAllListeners();
            info.GetBtn.onClick.AddListener(() => GetDailyReward(info));
        }
        foreach (MaskInfo item in achieveMaskInfos)
        {
            MaskInfo info = item;
            info.GetBtn.onClick.RemoveAllListeners();
            info.GetBtn.onClick.AddListener(() => GetAchieveReward(info));
        }
    }

    void Start()
    {
        // Order matters here: CreateOrRefresh fills showParks before CreateGift searches it for a
        // free slot, and RefreshGetSpeed reads the ballLv that the slots were built from.
        CreateOrRefresh();
        CreateGift();
        RefreshGetSpeed();
        RefreshDailyMaskNum();
        RefreshAchieveNum();
    }

    /// <summary>
    /// 显示 ballLv 这么多个车位并排好，车位上没有球的按等级用 ball 创建，
    /// 收集 showParks 和 drags
    /// </summary>
    public void ShowballParks()
    {
        // parks is the full set of slot objects, and ballLv.Count decides how many of them are in
        // use. Example: with 12 parks and 5 levels, slots 0 to 4 are shown and 5 to 11 are hidden.
        List<Park> parks = LayoutPark._instance.parks;
        List<int> ballLv = AppData.Instance.ballLv;
        showParks.Clear();
        drags.Clear();
        for (int i = 0; i < parks.Count; i++)
        {
            if (i >= ballLv.Count)
            {
                parks[i].gameObject.SetActive(false);
                continue;
            }
            parks[i].gameObject.SetActive(true);
            // index ties the slot back to its ballLv entry, which IsFree and CreateBall read.
            parks[i].index = i;
            showParks.Add(parks[i]);

            // 打开过的宝箱只隐藏自己并去掉脚本，留下的空壳会让车位一直不为空，这里清掉
            Transform ballParent = parks[i].ballParent;
            for (int j = 0; j < ballParent.childCount; j++)
            {
                GameObject child = ballParent.GetChild(j).gameObject;
                if (!child.activeSelf && child.GetComponent<GiftBox>() == null && child.GetComponent<DragOnPic>() == null)
                {
                    // Unity defers Destroy to the end of the frame, so childCount and the child
                    // indices in this loop don't shift.
                    Destroy(child);
                }
            }

            // A ball already showing on the slot is kept. A new one is built only when none is
            // showing and the slot's level is above 0.
            DragOnPic drag = GetBall(parks[i]);
            if (drag == null && ballLv[i] > 0)
            {
                drag = Instantiate(ball, ballParent).GetComponent<DragOnPic>();
                drag.transform.localPosition = Vector3.zero;
                // The new instance takes its level from ballLv before Refresh draws it.
                drag.id = ballLv[i];
                drag.Refresh();
            }
            // Slots holding only a gift, or nothing, add no entry here.
            if (drag != null && drag.id > 0)
            {
                drags.Add(drag);
            }
        }
        // The layout is redone after the set of active slots may have changed.
        LayoutPark._instance.RefreshLayout();
    }

    /// <summary>
    /// 没有显示过车位就创建，否则刷新每个球的产出和玩家的等级经验
    /// </summary>
    public void CreateOrRefresh()
    {
        // Slots are built only once here and later calls only refresh. Code that changes ballLv
        // therefore calls ShowballParks itself, as CreateBall and CreatePark do.
        if (showParks.Count == 0)
        {
            ShowballParks();
        }
        foreach (DragOnPic item in drags)
        {
            item.Refresh();
        }
        myLevel.text = UserData._instance.MyLevel.ToString();
        GashaponLv.text = UserData._instance.MyLevel.ToString();
        // currentExp is a double, so this is floating-point division. Example: 3 of 6 experience
        // fills half the bar.
        exp.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
        GashaponSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
    }

    /// <summary>
    /// 升级奖励一个车位
    /// </summary>
    public void CreatePark()
    {
        // This path adds a slot only while an unused Park object remains, so it never grows ballLv
        // past the number of parks. The new entry is 0, an empty slot.
        if (AppData.Instance.ballLv.Count < LayoutPark._instance.parks.Count)
        {
            AppData.Instance.ballLv.Add(0);
            ShowballParks();
        }
    }

    /// <summary>
    /// 空车位上放一个空投宝箱，已经有宝箱等着打开就不再放
    /// </summary>
    public void CreateGift()
    {
        Park freePark = null;
        // Walks every shown slot. Any active GiftBox stops the method; otherwise the first free
        // slot is remembered.
        for (int i = 0; i < showParks.Count; i++)
        {
            Transform ballParent = showParks[i].ballParent;
            for (int j = 0; j < ballParent.childCount; j++)
            {
                GameObject child = ballParent.GetChild(j).gameObject;
                if (child.activeSelf && child.GetComponent<GiftBox>() != null)
                {
                    // Only one unopened gift exists at a time.
                    return;
                }
            }
            if (freePark == null && IsFree(showParks[i]))
            {
                freePark = showParks[i];
            }
        }
        // If the board is full, no gift is placed.
        if (freePark == null)
        {
            return;
        }
        GiftBox gift = Instantiate(giftBox, freePark.ballParent);
        gift.transform.localPosition = Vector3.zero;
        // _index records which slot the gift sits on.
        gift._index = freePark.index;
    }

    /// <summary>
    /// 升级获得高级球界面不看广告：空车位上放一个最高等级的球
    /// </summary>
    public void CreateBall2()
    {
        // Places nothing when no slot is free, because CreateBall then returns false.
        CreateBall(AppData.Instance.MaxBallLv);
    }

    /// <summary>
    /// 升级获得高级球界面看完广告：空车位上放一个界面展示的当前球
    /// </summary>
    public void CreateBall3()
    {
        CreateBall(UIControl._instance.nowId);
    }

    /// <summary>
    /// 经验满了升一级，显示升级界面和它的奖励（getCoin、getDiamond 由 LvUpGetBtn 领取）。
    /// 原地合成时直接升级（DragOnPic），合成新球时关掉新球界面才升级（isUp）
    /// </summary>
    public void LvUp()
    {
        UserData._instance.MyLevel += 1;
        // Extra experience carries over: the old threshold is subtracted before the new one is
        // computed. Example: 8 experience against a threshold of 6 leaves 2.
        double currentExp2 = UserData._instance.currentExp - UserData._instance.upExp;
        // The next threshold is 6 * 2.2^(level-1), truncated. Example: reaching level 3 gives 6 *
        // 4.84 = 29.04, so 29.
        UserData._instance.upExp = (int)(6 * Mathf.Pow(2.2f, UserData._instance.MyLevel - 1));
        UserData._instance.currentExp = currentExp2;
        myLevel.text = UserData._instance.MyLevel.ToString();
        GashaponLv.text = UserData._instance.MyLevel.ToString();
        exp.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
        GashaponSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);

        // Below 12 slots a level up rewards a slot and no coins; from 12 slots on it rewards coins
        // and no slot.
        if (AppData.Instance.ballLv.Count < 12)
        {
            CreatePark();
            upPark.text = "球坪+1";
            getCoin = 0;
            upCoin.text = "金币+0";
            upCoin.gameObject.SetActive(false);
            upPark.gameObject.SetActive(true);
        }
        else
        {
            upPark.text = "球坪+0";
            // The coin reward starts at 400000 at level 10 and grows 3.3 times per level. Example:
            // level 11 gives 400000 * 3.3 = 1320000.
            getCoin = (int)(400000 * Mathf.Pow(3.3f, UserData._instance.MyLevel - 10));
            upCoin.text = "金币+" + UserData._instance.SetNumGUI(getCoin);
            upCoin.gameObject.SetActive(true);
            upPark.gameObject.SetActive(false);
        }
        upLv.text = UserData._instance.MyLevel.ToString();
        upDiamond.gameObject.SetActive(true);
        // The diamond reward is a base of 1 plus the rounded-up quarter of the level, and it is
        // shown in both branches.
        getDiamond = (int)Mathf.Ceil(UserData._instance.MyLevel / 4) + 1;
        upDiamond.text = "钻石+" + UserData._instance.SetNumGUI(getDiamond);
        // The panel stays open until LvUpGetBtn pays out getCoin and getDiamond.
        LvUpUI.SetActive(true);
        AudioManager._instance.PlayAudioEffect("upLv", false);
    }

    /// <summary>
    /// 合成界面的按钮：买球，关闭新球界面，领取升级奖励
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        // Cases match the clicked button's GameObject name.
        switch (btn.name)
        {
            case "PayBtn":
                PayBall();
                break;
            case "CloseMergeBtn":
                MergeUI.SetActive(false);
                // A level up held back during a merge into a new ball is applied only here, so the
                // level-up panel follows the new-ball panel.
                if (isUp)
                {
                    isUp = false;
                    LvUp();
                }
                break;
            case "LvUpGetBtn":
                // The last argument picks coin (0) or diamond (1), the same way the daily and
                // achievement claims pass 1 for diamonds.
                UIControl._instance.CollectCoin(upCoin.transform, UIControl._instance.coinEnd, 10, getCoin, 0);
                UIControl._instance.CollectCoin(upDiamond.transform, UIControl._instance.diamondEnd, 10, getDiamond, 1);
                LvUpUI.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 用金币买一个球放到第一个空车位：等级和空投宝箱开出的一样，价格是卖掉这个等级的球得到的金币，
    /// 每买一次这个等级涨一次价。金币不够弹金币不足，没有空车位什么也不买
    /// </summary>
    void PayBall()
    {
        // The purchase level is half the highest level owned, but at least 1. Example: a MaxBallLv
        // of 7 gives 3, and a MaxBallLv of 1 gives 0, which becomes 1.
        int lv = AppData.Instance.MaxBallLv / 2 == 0 ? 1 : AppData.Instance.MaxBallLv / 2;
        double price = DragOnPic.SellPrice(lv);
        // Funds are checked before CreateBall, so no ball is placed without enough coins.
        if (UserData._instance.CoinNum < price)
        {
            UIControl._instance.ShowTips(TipsId.CoinTip);
            return;
        }
        // Coins are taken only after a slot was found, so a full board costs nothing.
        if (CreateBall(lv))
        {
            UserData._instance.CoinNum -= price;
            AppData.Instance.CoinNum = UserData._instance.CoinNum;
            // This counts purchases of this level and needs coinRatesDic to already hold the key
            // lv.
            AppData.Instance.coinRatesDic[lv]++;
            // CreateBall has already saved the new ball; this save stores the lower coin total and
            // the purchase count.
            AppData.Instance.SaveData();
        }
    }

    /// <summary>
    /// 开始拖球，回收区域放大
    /// </summary>
    public void onScaleDes()
    {
        // DOTween scales the drop area up over 0.2 seconds; offScaleDes scales it back.
        desObj.DOScale(1.2f, 0.2f);
    }

    /// <summary>
    /// 拖球结束，回收区域还原
    /// </summary>
    public void offScaleDes()
    {
        desObj.DOScale(1f, 0.2f);
    }

    /// <summary>
    /// 所有车位上的球每秒产出的金币：每个球每次产出 2^(等级-1)*25，间隔 50.4/(等级+8.6)+1 秒
    /// </summary>
    public void RefreshGetSpeed()
    {
        // The total is recomputed from ballLv each time, so it always matches the current board.
        double speed = 0;
        foreach (int lv in AppData.Instance.ballLv)
        {
            if (lv > 0)
            {
                // Level 1 example: 1 * 25 / (50.4 / 9.6 + 1) = 25 / 6.25 = 4 coins per second.
                // Empty slots (level 0) add nothing.
                speed += Mathf.Pow(2, lv - 1) * 25 / (50.4f / (lv + 8.6f) + 1);
            }
        }
        // The rate is written to both AppData and UserData so the two copies stay equal.
        AppData.Instance.getSpeed = speed;
        UserData._instance.getSpeed = speed;
        getSpeedT.text = UserData._instance.SetNumGUI(speed) + "/秒";
    }

    /// <summary>
    /// 刷新每日任务的进度和可以领取的数量
    /// </summary>
    public void RefreshDailyMaskNum()
    {
        int num = 0;
        foreach (MaskInfo info in dailyMaskInfos)
        {
            // maskIndex picks the row in UserData's daily arrays, so those arrays need an entry
            // for every index the list uses.
            int i = info.maskIndex;
            info.maskTarget.sprite = UserData._instance.dailySprites[i];
            info.maskInfo.text = UserData._instance.dailyInfo[i];
            if (ShowMask(info, GetDailyValue(i), UserData._instance.dailyMask[i], UserData._instance.dailyReward[i], IsDailyGot(i)))
            {
                num++;
            }
        }
        dailyNum.text = num.ToString();
        // The badge hides when nothing can be claimed.
        dailyNum.gameObject.SetActive(num > 0);
    }

    /// <summary>
    /// 刷新成就的进度和可以领取的数量
    /// </summary>
    public void RefreshAchieveNum()
    {
        int num = 0;
        foreach (MaskInfo info in achieveMaskInfos)
        {
            int i = info.maskIndex;
            info.maskInfo.text = UserData._instance.achieveInfo[i];
            // An achievement counts as claimed when the GameData flag AchieveGot plus its index is
            // set; GetAchieveReward sets that flag once.
            if (ShowMask(info, GetAchieveValue(i), UserData._instance.achieveMask[i], UserData._instance.achieveReward[i], GameData._instance.GetBool("AchieveGot" + i)))
            {
                num++;
            }
        }
        achieveNum.text = num.ToString();
        achieveNum.gameObject.SetActive(num > 0);
    }

    /// <summary>
    /// 车位上显示着的球，没有返回 null
    /// </summary>
    DragOnPic GetBall(Park park)
    {
        for (int j = 0; j < park.ballParent.childCount; j++)
        {
            GameObject child = park.ballParent.GetChild(j).gameObject;
            // Only active DragOnPic children count, so a hidden ball reads as no ball, and the
            // first one found is returned.
            if (child.activeSelf && child.GetComponent<DragOnPic>() != null)
            {
                return child.GetComponent<DragOnPic>();
            }
        }
        return null;
    }

    /// <summary>
    /// 车位没有等级，上面也没有显示着的球或宝箱
    /// </summary>
    bool IsFree(Park park)
    {
        // A slot is free only when its level is 0 and none of its children is active. A shown ball
        // or an unopened gift both block it, while hidden leftovers do not.
        if (AppData.Instance.ballLv[park.index] != 0)
        {
            return false;
        }
        for (int j = 0; j < park.ballParent.childCount; j++)
        {
            if (park.ballParent.GetChild(j).gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 第一个空车位上放一个该等级的球，没有空车位返回 false
    /// </summary>
    bool CreateBall(int lv)
    {
        for (int i = 0; i < showParks.Count; i++)
        {
            if (IsFree(showParks[i]))
            {
                // The level is written first and the board is then rebuilt from it: ShowballParks
                // builds the ball, RefreshGetSpeed adds its income, CreateOrRefresh updates the
                // bars, and SaveData stores it all.
                AppData.Instance.ballLv[showParks[i].index] = lv;
                // MaxBallLv only ever rises here, which in turn raises the purchase level in
                // PayBall.
                if (lv > AppData.Instance.MaxBallLv)
                {
                    AppData.Instance.MaxBallLv = lv;
                }
                ShowballParks();
                RefreshGetSpeed();
                CreateOrRefresh();
                AppData.Instance.SaveData();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 每日任务的计数，下标和 UserData.dailyMask 一致
    /// </summary>
    int GetDailyValue(int maskIndex)
    {
        // Indices without a case report 0, so such a task counts as done only when its target is 0
        // or less.
        switch (maskIndex)
        {
            case 0://合成20次
                return AppData.Instance.mergeTimes_20;
            case 2://金蛋100个
                return AppData.Instance.getGoldeggNum_100;
            case 3://看广告5次
                return AppData.Instance.getADTimes_5;
        }
        //AppData 里没有这项任务的计数
        return 0;
    }

    /// <summary>
    /// 成就的计数：每5个一档，同一列是同一种任务，和每日任务的顺序一样
    /// </summary>
    int GetAchieveValue(int maskIndex)
    {
        // maskIndex % 5 picks the counter column. Example: index 8 gives 8 % 5 = 3, so it reads
        // _GetADTimes; indices 0, 5 and 10 read _MergeTimes.
        switch (maskIndex % 5)
        {
            case 0://合成次数
                return AppData.Instance._MergeTimes;
            case 3://看广告次数
                return AppData.Instance._GetADTimes;
        }
        //AppData 里没有这项成就的计数
        return 0;
    }

    /// <summary>
    /// 每日任务今天领过没有，领取时记下当天的日期
    /// </summary>
    bool IsDailyGot(int maskIndex)
    {
        // The stored date is compared with today's local date as yyyyMMdd, so a claim made on an
        // earlier day no longer matches and the task can be claimed again.
        return GameData._instance.GetString("DailyGot" + maskIndex, "") == DateTime.Now.ToString("yyyyMMdd");
    }

    /// <summary>
    /// 显示一条任务的进度，返回是否可以领取
    /// </summary>
    bool ShowMask(MaskInfo info, int value, int mask, int reward, bool isGot)
    {
        // Example: value 30 with target 20 is done, the bar is clamped to 1, and the text shows
        // 20/20 rather than 30/20.
        bool isDone = value >= mask;
        info.maskSlider.fillAmount = Mathf.Clamp((float)value / mask, 0, 1);
        info.maskPercent.text = (isDone ? mask : value) + "/" + mask;
        info.rewardNum.text = "x" + reward;
        // The claim button shows only when the task is done and unclaimed, the go button only
        // while it is unfinished, and the claimed mark once it has been claimed.
        info.GetBtn.gameObject.SetActive(isDone && !isGot);
        info.GoBtn.gameObject.SetActive(!isDone);
        info.Got.SetActive(isGot);
        return isDone && !isGot;
    }

    /// <summary>
    /// 领取每日任务的钻石，每天一次
    /// </summary>
    void GetDailyReward(MaskInfo info)
    {
        int i = info.maskIndex;
        // Completion and today's claim are checked again at click time, so a button still showing
        // cannot pay twice.
        if (GetDailyValue(i) < UserData._instance.dailyMask[i] || IsDailyGot(i))
        {
            return;
        }
        // The claim date is stored before the payout and the refresh, so the refresh already hides
        // the claim button.
        GameData._instance.SetString("DailyGot" + i, DateTime.Now.ToString("yyyyMMdd"));
        UIControl._instance.CollectCoin(info.GetBtn.transform, UIControl._instance.diamondEnd, 10, UserData._instance.dailyReward[i], 1);
        RefreshDailyMaskNum();
    }

    /// <summary>
    /// 领取成就的钻石，只能领一次
    /// </summary>
    void GetAchieveReward(MaskInfo info)
    {
        int i = info.maskIndex;
        // Same check as the daily claim, but the flag here is permanent, so each achievement pays
        // at most once.
        if (GetAchieveValue(i) < UserData._instance.achieveMask[i] || GameData._instance.GetBool("AchieveGot" + i))
        {
            return;
        }
        // The flag is set before the refresh, so RefreshAchieveNum already shows this achievement
        // as claimed.
        GameData._instance.SetBool("AchieveGot" + i, true);
        UIControl._instance.CollectCoin(info.GetBtn.transform, UIControl._instance.diamondEnd, 10, UserData._instance.achieveReward[i], 1);
        RefreshAchieveNum();
    }
}
