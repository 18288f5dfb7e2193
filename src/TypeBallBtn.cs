/*
 * Drives one ball-skin entry in the shop dialog: it shows whether the skin is owned, highlights
 * the entry when it is the selected or previewed ball, and runs the coin, video and fragment
 * unlock paths. Ownership is a GameData bool under "Player" plus ballID, and video progress is an
 * int under "Watch" plus ballID, counted toward 2. The shared UserData fields currentBallID,
 * chooseBallID and reallyBallID hold the previewed, selected and in-use ball. BtnClick previews
 * the entry and, for an unowned skin, wires the coin and video buttons to this instance. Each
 * successful unlock writes ownership, makes the ball current, selected and in use, persists the
 * three ids and saves the role config.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypeBallBtn : MonoBehaviour
{
    /// <summary>
    /// Row of RoleConfig._RoleInfo at ballID, reloaded on each enable; its Price is the coin cost.
    /// </summary>
    [Header("球的信息")]
    public RoleInfo info;

    /// <summary>
    /// GameData key for whether this skin is owned; it is built in OnEnable, so every handler here
    /// relies on OnEnable having run first.
    /// </summary>
    private string _name;
    /// <summary>
    /// GameData key for how many of the 2 required videos have been watched for this skin.
    /// </summary>
    private string _watch;

    [Header("球的ID")]
    public int ballID = 0;

    [Header("展示的球")]
    public GameObject showBall;

    /// <summary>
    /// Objects shown only while this skin is not owned.
    /// </summary>
    [Header("是否拥有显示")]
    public List<GameObject> notHave;

    [Header("选择显示")]
    public GameObject choose;

    [Header("预览显示")]
    public GameObject current;

    [Header("当前选择小球的皮肤ID")]
    public int chooseBallID = 0;

    [Header("当前点击预览的小球的皮肤ID")]
    public int currentBallID = 0;

    [Header("选中未拥有的球球时显示的购买按钮")]
    public Button payJiesuoBtn;

    [Header("金币解锁按钮蒙板")]
    public GameObject coinMengban;

    [Header("购买选中球球的价格显示")]
    public Text payPriceText;

    [Header("视频解锁进度条显示")]
    public Image slider;

    [Header("视频解锁次数显示")]
    public Text times;

    /// <summary>
    /// Display copy of the stored video count; unlock decisions read GameData directly.
    /// </summary>
    [Header("已经观看视频次数")]
    public int watchTimes = 0;

    [Header("选中为拥有的球球时显示看视频解锁的按钮")]
    public Button payWatchBtn;

    [Header("视频解锁按钮蒙版")]
    public GameObject watchMengban;

    /// <summary>
    /// Each enable resets the purchase buttons to hidden and disabled with their masks shown. It
    /// then shows the not-owned overlays and video progress, but only for an unowned skin.
    /// </summary>
    private void OnEnable()
    {
        TypeDlg._instance.HaveShow.SetActive(true);
        _name = "Player" + ballID.ToString();
        _watch = "Watch" + ballID.ToString();
        info = ConfigList._instance.RoleConfig._RoleInfo[ballID]; 

        payJiesuoBtn.gameObject.SetActive(false);
        payWatchBtn.gameObject.SetActive(false);
        payWatchBtn.enabled = false;
        watchMengban.SetActive(true);
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        if (GameData._instance.GetBool(_name, false))
        {
            foreach (GameObject obj in notHave)
            {
                obj.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject obj in notHave)
            {
                obj.SetActive(true);
            }
            watchTimes = GameData._instance.GetInt(_watch, 0);
            // Progress is the stored count over 2, so a count of 0 gives an empty bar and "0/2",
            // and a count of 1 gives half a bar and "1/2".
            slider.fillAmount = watchTimes / 2f;
            times.text = watchTimes.ToString() + "/" + 2.ToString();
        }
    }

    /// <summary>
    /// Repeats the button reset, then reads the saved ball ids and puts this entry's texture on its
    /// display ball; Unity calls Start once, after the first OnEnable.
    /// </summary>
    private void Start()
    {
        TypeDlg._instance.HaveShow.SetActive(true);
        payJiesuoBtn.gameObject.SetActive(false);
        payWatchBtn.gameObject.SetActive(false);
        payWatchBtn.enabled = false;
        watchMengban.SetActive(true);
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        choose.SetActive(false);
        current.SetActive(false);

        chooseBallID = UserData._instance.chooseBallID;
        currentBallID = UserData._instance.currentBallID;

        showBall.GetComponent<Renderer>().material.mainTexture = UserData._instance.ballTexture[ballID];
    }

    /// <summary>
    /// Polls the shared ids every frame, so the selected and previewed markers follow changes made
    /// by any entry; each marker shows only when its id equals this ballID.
    /// </summary>
    private void Update()
    {
        currentBallID = UserData._instance.currentBallID;
        chooseBallID = UserData._instance.chooseBallID;

        if (chooseBallID == ballID)
        {
            choose.SetActive(true);
        }
        else
        {
            choose.SetActive(false);
        }

        if (currentBallID == ballID)
        {
            current.SetActive(true);
        }
        else
        {
            current.SetActive(false);
        }
    }

    public void BtnClick()
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);

        TypeDlg._instance.randomBall.SetActive(false);
        // A click always makes this ball the previewed one, even when it is not owned.
        UserData._instance.currentBallID = ballID;
        TypeDlg._instance.PlayAnim(true);

        if (GameData._instance.GetBool(_name, false))
        {
            // An owned skin becomes the selected and in-use ball at once, hides the purchase
            // controls and switches random selection off.
            UserData._instance.isRandom = false;
            foreach (GameObject obj in notHave)
            {
                obj.SetActive(false);
            }
            UserData._instance.chooseBallID = ballID;
            UserData._instance.reallyBallID = ballID;

            payWatchBtn.enabled = false;
            watchMengban.SetActive(true);
            payJiesuoBtn.enabled = false;
            coinMengban.SetActive(true);
            TypeDlg._instance.HaveShow.SetActive(true);

            payJiesuoBtn.gameObject.SetActive(false);
            payWatchBtn.gameObject.SetActive(false);
        }
        else
        {
            payWatchBtn.enabled = true;
            watchMengban.SetActive(false);
            foreach (GameObject obj in notHave)
            {
                obj.SetActive(true);
            }
            payPriceText.text = info.Price.ToString();

            TypeDlg._instance.HaveShow.SetActive(false);
            payJiesuoBtn.gameObject.SetActive(true);
            payWatchBtn.gameObject.SetActive(true);
            payJiesuoBtn.enabled = true;
            coinMengban.SetActive(false);

            // Listeners are cleared before adding, so repeated clicks leave exactly one handler on
            // each button.
            payJiesuoBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            payJiesuoBtn.GetComponent<Button>().onClick.AddListener(PayForCoin);

            payWatchBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            payWatchBtn.GetComponent<Button>().onClick.AddListener(PatForWatch2);
        }

        // Uses reallyBallID, which a click on a locked skin leaves unchanged, so previewing a
        // locked skin keeps the previous owned ball's texture on the in-game material.
        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];

        // The three ids are written under fixed keys that every entry shares.
        GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
        GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
        GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);

        // The burst effect colour follows the selected ball, because ballBoomColors is indexed by
        // chooseBallID.
        Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = 
            UserData._instance.ballBoomColors[UserData._instance.chooseBallID];

        ConfigList._instance.RoleConfig.SaveData();
    }

    /// <summary>
    /// 使用碎片购买
    /// </summary>
    public void PayForSkin()
    {
        // Unlocks this skin for 10 fragments, and acts only when this entry is the previewed one.
        // With SkinNum 12 the purchase leaves 2 and stores it under "Skin"; with 9 it shows the
        // shortage tip instead.
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        AudioManager._instance.PlayAudioEffect("Btn", false);

        if (UserData._instance.currentBallID != ballID)
            return;

        //碎片不够
        if (UserData._instance.SkinNum < 10)
        {
            Debug.LogError("碎片不足...");
            payJiesuoBtn.enabled = true;
            coinMengban.SetActive(false);

            TypeDlg._instance.NoSkinTip.SetActive(true);

            // The tip's three buttons are re-pointed to this entry, so a fragment video, a direct
            // unlock or closing the tip all apply to this skin.
            TypeDlg._instance.GetSuipianBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            TypeDlg._instance.GetSuipianBtn.GetComponent<Button>().onClick.AddListener(GetSuipian);

            TypeDlg._instance.GetSkinBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            TypeDlg._instance.GetSkinBtn.GetComponent<Button>().onClick.AddListener(GetSkin);

            TypeDlg._instance.CloseTipBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            TypeDlg._instance.CloseTipBtn.GetComponent<Button>().onClick.AddListener(CloseTip);
        }
        else // 碎片够
        {  
            UserData._instance.SkinNum -= 10;

            GameData._instance.SetInt("Skin", UserData._instance.SkinNum);
            GameData._instance.SetBool(_name, true);

            foreach (GameObject obj in notHave)
            {
                obj.SetActive(false);
            }

            UserData._instance.currentBallID = ballID;
            UserData._instance.chooseBallID = ballID;
            UserData._instance.reallyBallID = ballID;

            UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];

            GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
            GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
            GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);

            ConfigList._instance.RoleConfig.SaveData();

            payJiesuoBtn.enabled = false;
            coinMengban.SetActive(true);

            Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor =
            UserData._instance.ballBoomColors[UserData._instance.chooseBallID];
        }
    }

    /// <summary>
    /// 使用金币购买
    /// </summary>
    public void PayForCoin()
    {
        // Hides and disables both purchase buttons before checking, and restores them if coins
        // fall short so the player can choose again.
        TypeDlg._instance.HaveShow.SetActive(true);
        payJiesuoBtn.gameObject.SetActive(false);
        payWatchBtn.gameObject.SetActive(false);
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);
        payWatchBtn.enabled = false;
        watchMengban.SetActive(true);

        AudioManager._instance.PlayAudioEffect("Btn", false);

        if (UserData._instance.currentBallID != ballID) return;

        //金币不够
        if (UserData._instance.CoinNum < info.Price)
        {
            UIControl._instance.ShowTips(TipsId.CoinTip);
            TypeDlg._instance.HaveShow.SetActive(false);
            payJiesuoBtn.gameObject.SetActive(true);
            payWatchBtn.gameObject.SetActive(true);
            payJiesuoBtn.enabled = true;
            coinMengban.SetActive(false);
            payWatchBtn.enabled = true;
            watchMengban.SetActive(false);
        }
        else
        {
            SDKTool._instan.UMStatistics(67, "商店界面金币购买皮肤次数");
            UserData._instance.CoinNum -= info.Price;
            AppData.Instance.CoinNum = UserData._instance.CoinNum;
            GameData._instance.SetBool(_name, true);

            // The reward popup is set up to show only the ball icon, carrying this skin's texture,
            // with every other reward icon hidden.
            UIControl._instance.ShowTips(TipsId.OpenBoxTip);
            OpenBoxTip._instance.getButtonShow.text = "领取";
            OpenBoxTip._instance.addNum = 1f;
            OpenBoxTip._instance.RewardT.text = "解锁皮肤";
            OpenBoxTip._instance.Skin.SetActive(false);
            OpenBoxTip._instance.Prop_Feidie.SetActive(false);
            OpenBoxTip._instance.Prop_Hudun.SetActive(false);
            OpenBoxTip._instance.Ball.SetActive(true);
            OpenBoxTip._instance.Coin.SetActive(false);
            OpenBoxTip._instance.Xin.SetActive(false);
            OpenBoxTip._instance.R_prop.SetActive(false);
            OpenBoxTip._instance.newBall.mainTexture = UserData._instance.ballTexture[ballID];

            foreach (GameObject obj in notHave)
            {
                obj.SetActive(false);
            }

            UserData._instance.currentBallID = ballID;
            UserData._instance.chooseBallID = ballID;
            UserData._instance.reallyBallID = ballID;

            UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];

            GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
            GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
            GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);

            ConfigList._instance.RoleConfig.SaveData();

            TypeDlg._instance.HaveShow.SetActive(true);
            payJiesuoBtn.gameObject.SetActive(false);
            payWatchBtn.gameObject.SetActive(false);
            payJiesuoBtn.enabled = false;
            coinMengban.SetActive(true);
            payWatchBtn.enabled = false;
            watchMengban.SetActive(true);

            Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor =
            UserData._instance.ballBoomColors[UserData._instance.chooseBallID];
        }
    }

    /// <summary>
    /// 使用视频解锁
    /// </summary>
    public void PatForWatch2()
    {
        // Hides and disables the purchase controls while the video plays; all progress and
        // unlocking happens in the callback passed to ShowAd.
        SDKTool._instan.UMStatistics(68, "商店界面广告解锁皮肤点击次数");

        AudioManager._instance.PlayAudioEffect("Btn", false);
        Debug.LogError("看一次视频...");
        payWatchBtn.enabled = false;
        watchMengban.SetActive(true);

        TypeDlg._instance.HaveShow.SetActive(true);
        payJiesuoBtn.gameObject.SetActive(false);
        payWatchBtn.gameObject.SetActive(false);
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", delegate ()
        {
            // Each completed video also adds to the ad tallies in AppData and refreshes the merge
            // dialog's daily and achievement counters.
            AppData.Instance.getADTimes_5++;
            MergeDlg._instance.RefreshDailyMaskNum();
            MergeDlg._instance.RefreshAchieveNum();
            AppData.Instance._GetADTimes++;

            // A stored count of 0 moves to 1 and brings the buttons back for a second video. Any
            // other stored value moves to 2 and unlocks the skin, so two completed videos unlock
            // it.
            if (GameData._instance.GetInt(_watch, 0) == 0)
            {
                GameData._instance.SetInt(_watch, 1);
                watchTimes = 1;

                slider.fillAmount = 0.5f;
                times.text = "1/2";

                payWatchBtn.enabled = true;
                TypeDlg._instance.HaveShow.SetActive(false);
                payJiesuoBtn.gameObject.SetActive(true);
                payWatchBtn.gameObject.SetActive(true);
                watchMengban.SetActive(false);
                payJiesuoBtn.enabled = true;
                coinMengban.SetActive(false);
            }
            else
            {
                GameData._instance.SetInt(_watch, 2);
                watchTimes = 2;

                slider.fillAmount = 1f;
                times.text = "2/2";

                GameData._instance.SetBool(_name, true);

                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "领取";
                OpenBoxTip._instance.addNum = 1f;
                OpenBoxTip._instance.RewardT.text = "解锁皮肤";
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(true);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                OpenBoxTip._instance.newBall.mainTexture = UserData._instance.ballTexture[ballID];

                foreach (GameObject obj in notHave)
                {
                    obj.SetActive(false);
                }

                UserData._instance.currentBallID = ballID;
                UserData._instance.chooseBallID = ballID;
                UserData._instance.reallyBallID = ballID;

                UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];

                GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
                GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
                GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);

                ConfigList._instance.RoleConfig.SaveData();

                payJiesuoBtn.enabled = false;
                TypeDlg._instance.HaveShow.SetActive(true);
                payJiesuoBtn.gameObject.SetActive(false);
                payWatchBtn.gameObject.SetActive(false);
                coinMengban.SetActive(true);
                payWatchBtn.enabled = false;
                watchMengban.SetActive(true);

                Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor =
                UserData._instance.ballBoomColors[UserData._instance.chooseBallID];
            }
        });
    }

    /// <summary>
    /// 去获得皮肤碎片
    /// </summary>
    public void GetSuipian()
    {
        // Plays a video, and in its callback closes the shortage tip and opens the reward popup
        // showing the fragment icon with addNum 5; this method itself does not change SkinNum.
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", delegate
        {
            AppData.Instance.getADTimes_5++;
            MergeDlg._instance.RefreshDailyMaskNum();
            MergeDlg._instance.RefreshAchieveNum();
            AppData.Instance._GetADTimes++;

            TypeDlg._instance.NoSkinTip.SetActive(false);
            UIControl._instance.ShowTips(TipsId.OpenBoxTip);
            OpenBoxTip._instance.getButtonShow.text = "领取";
            OpenBoxTip._instance.addNum = 5f;
            OpenBoxTip._instance.RewardT.text = "皮肤碎片5";
            OpenBoxTip._instance.Skin.SetActive(true);
            OpenBoxTip._instance.Ball.SetActive(false);
            OpenBoxTip._instance.Coin.SetActive(false);
            OpenBoxTip._instance.Prop_Feidie.SetActive(false);
            OpenBoxTip._instance.Xin.SetActive(false);
            OpenBoxTip._instance.R_prop.SetActive(false);
            OpenBoxTip._instance.Prop_Hudun.SetActive(false);
        });
    }

    /// <summary>
    /// 直接解锁当前皮肤
    /// </summary>
    public void GetSkin()
    {
        // Unlocks this skin at no cost when this entry is the previewed one, then selects it,
        // persists the ids and closes the tip. Unlike the other unlock paths, it leaves the burst
        // colour as it was.
        TypeDlg._instance.NoSkinTip.SetActive(false);

        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        AudioManager._instance.PlayAudioEffect("Btn", false);

        if (UserData._instance.currentBallID != ballID)
            return;

        GameData._instance.SetBool(_name, true);

        foreach (GameObject obj in notHave)
        {
            obj.SetActive(false);
        }

        UserData._instance.currentBallID = ballID;
        UserData._instance.chooseBallID = ballID;
        UserData._instance.reallyBallID = ballID;

        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];

        GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
        GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
        GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);

        ConfigList._instance.RoleConfig.SaveData();

        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        CloseTip();
    }

    /// <summary>
    /// 关闭碎片不够的提示
    /// </summary>
    public void CloseTip()
    {
        // Only hides the shortage tip; the listeners wired in PayForSkin stay attached.
        TypeDlg._instance.NoSkinTip.SetActive(false);
    }
}
