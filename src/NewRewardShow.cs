/*
 * Drives the trail shop panel. It previews one trail on a spinning ball that slides in from
 * startPos to endPos and then drifts forward while swaying sideways. The player can step through
 * trails, select an owned one, or buy one for 100 diamonds. OnEnable, GoLeft and GoRight set the
 * arrows and the Pay, Choose and Yixuan objects by comparing _index with AppData's selected and
 * owned trail records. onBtnLisenter routes every button press by GameObject name. When diamonds
 * run short, the preview gives way to a no-diamond panel that offers a rewarded video while
 * AppData.getDiamondNum is below 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewRewardShow : MonoBehaviour
{
    [Header("拖尾名字")]
    public Text tailName;
    [Header("钻石不足界面")]
    public GameObject NoDiamondUI;
    [Header("钻石领取上线UI提示")]
    public GameObject FullTip;
    [Header("钻石获取位置")]
    public Transform diaPos;

    [Header("更换修改时间")]
    public List<TrailRenderer> trailRenderers;
    public List<GameObject> Players;
    [Header("拖尾")]
    public List<GameObject> Tails;
    [Header("解锁按钮")]
    public GameObject PayBtn;
    [Header("选择按钮")]
    public GameObject ChooseBtn;
    [Header("已经选择")]
    public GameObject Yixuan;
    [Header("左滑")]
    public Button Left;
    [Header("右滑")]
    public Button Right;
    public Transform showBall;
    public Transform showParent;
    public Transform startPos;
    public Transform endPos;

    /// <summary>
    /// Counts the seconds FullTip has been shown; Update hides the tip when the count reaches 1.
    /// </summary>
    [Header("提示计时器")]
    public float timer = 0;
    [Header("当前选择下标")]
    public int _index = 0;

    /// <summary>
    /// Selects between the two Update phases: sliding in toward endPos, then forward drift with
    /// sideways sway.
    /// </summary>
    private bool isMoveIn = true;
    /// <summary>
    /// Sway settings: 7 / 100 gives 0.07 rad per frame, and x stays within endPos.x ± 2.5.
    /// </summary>
    private float speed = 7;
    private float dis = 2.5f;
    private float radian = 0f;
    private float time = 0f;

    private void OnEnable()
    {
        // TailName is indexed by trail index, so it needs an entry for every index in Tails.
        tailName.text = UserData._instance.TailName[AppData.Instance._tailIndex];
        FullTip.SetActive(false);
        timer = 0;
        NoDiamondUI.SetActive(false);
        showParent.gameObject.SetActive(true);

        for (int i = 0; i < trailRenderers.Count; i++)
            trailRenderers[i].time = 0;

        PayBtn.SetActive(false);
        ChooseBtn.SetActive(false);
        Yixuan.SetActive(true);

        for (int i = 0; i < Players.Count; i++)
        {
            // curTank is one-based: curTank 2 shows Players[1] and hides the rest.
            if (i == AppData.Instance.curTank - 1)
            {
                Players[i].SetActive(true);
            }
            else
            {
                Players[i].SetActive(false);
            }
        }

        for (int i = 0; i < trailRenderers.Count; i++)
            trailRenderers[i].time = 1;


        // _index starts at the selected trail, which is why the buttons above open with Yixuan
        // shown.
        _index = AppData.Instance._tailIndex;
        // Arrow rule shared with GoLeft and GoRight: Left is hidden at index 0, Right is hidden at
        // the last index, and both show in between. GoLeft and GoRight rely on this to keep _index
        // within 0 to Tails.Count - 1.
        if (_index == 0)
        {
            Left.gameObject.SetActive(false);
            Right.gameObject.SetActive(true);
        }
        else if (_index == Tails.Count - 1)
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(false);
        }
        else
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(true);
        }
        for (int i = 0; i < Tails.Count; i++)
        {
            if (i == AppData.Instance._tailIndex)
            {
                Tails[i].SetActive(true);
            }
            else
            {
                Tails[i].SetActive(false);
            }
        }

        //初始化
        Init();
    }

    public void Init()
    {
        // Cancels the forward drift of this object, puts the preview back at startPos and restarts
        // the slide-in. OnDisable does the same reset, so the next opening starts from the same
        // state.
        transform.localPosition = Vector3.zero;
        showParent.localPosition = startPos.localPosition;
        isMoveIn = true;
        radian = 0f;
        time = 0;
    }

    private void OnDisable()
    {
        transform.localPosition = Vector3.zero;
        showParent.localPosition = startPos.localPosition;
        isMoveIn = true;
        radian = 0f;
        time = 0;
    }

    void Start()
    {
        
    }

    void Update()
    {
        // Spins the preview ball 5 degrees per frame about X, so the spin speed depends on frame
        // rate.
        showBall.Rotate(new Vector3(1, 0, 0) * 5f);
        if (isMoveIn)
        {
            // t is the total unscaled time since Init, so the slide runs even with Time.timeScale
            // at 0. Each frame lerps from the current position, not from startPos: at t = 0.5 it
            // covers half of the remaining gap, and by t = 1 it lands on endPos.
            var t = time += Time.unscaledDeltaTime;
            showParent.localPosition = new Vector3(Mathf.Lerp(showParent.localPosition.x, endPos.localPosition.x, t),
                                          Mathf.Lerp(showParent.localPosition.y, endPos.localPosition.y, t),
                                          Mathf.Lerp(showParent.localPosition.z, endPos.localPosition.z, t));

            // Snapping once within 0.1 ends the slide and switches Update to the sway phase.
            if (Vector3.Distance(showParent.localPosition, endPos.localPosition) <= 0.1f)
            {
                isMoveIn = false;
                showParent.localPosition = endPos.localPosition;
            }
        }
        else
        {
            // Moves this whole object forward 10 units per unscaled second; Init and OnDisable
            // undo the drift by resetting its local position.
            transform.Translate(Vector3.forward * 10 * Time.unscaledDeltaTime);

            float right = endPos.localPosition.x + dis;//Mathf.Sin 返回的取值范围
            float left = endPos.localPosition.x - dis;

            // At 0.07 rad per frame, one full sway takes about 90 frames.
            radian += speed / 100f; // 采用弧度制表示角度
            float change = Mathf.Sin(radian) * dis; // 根据弧度求取正弦值

            if (speed <= 0)
            {
                showParent.transform.localPosition = new Vector3(endPos.localPosition.x - change, this.showParent.transform.localPosition.y, this.showParent.transform.localPosition.z);
            }
            else
            {
                showParent.transform.localPosition = new Vector3(endPos.localPosition.x + change, this.showParent.transform.localPosition.y, this.showParent.transform.localPosition.z);
            }
        }
        if (FullTip.activeInHierarchy)
        {
            // Uses scaled time, unlike the preview motion, so the one-second tip timer follows
            // Time.timeScale.
            timer += Time.deltaTime;
            if (timer >= 1)
            {
                timer = 0;
                FullTip.SetActive(false);
            }
        }

    }

    public void GoLeft()
    {
        // Relies on Left being hidden at index 0 to keep _index at 0 or above.
        _index--;
        tailName.text = UserData._instance.TailName[_index];
        if (_index == 0)
        {
            Left.gameObject.SetActive(false);
            Right.gameObject.SetActive(true);
        }
        else if (_index == Tails.Count - 1)
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(false);
        }
        else
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(true);
        }
        for (int i = 0; i < Tails.Count; i++)
        {
            Tails[i].SetActive(false);
        }
        // Trails go to time 0 and every tail is hidden before Init moves the preview back to
        // startPos. WaitOne shows the new tail and restores time 1 one frame later, so the newly
        // shown tail starts its trail from the reset position.
        for (int i = 0; i < trailRenderers.Count; i++)
            trailRenderers[i].time = 0;
        Init();
        StartCoroutine(WaitOne());
        // The selected trail shows Yixuan, an owned trail (_gotTailIndex equal to 1) shows
        // ChooseBtn, and any other trail shows PayBtn.
        if (_index == AppData.Instance._tailIndex)
        {
            PayBtn.SetActive(false);
            ChooseBtn.SetActive(false);
            Yixuan.SetActive(true);
        }
        else if (AppData.Instance._gotTailIndex[_index] == 1)
        {
            PayBtn.SetActive(false);
            ChooseBtn.SetActive(true);
            Yixuan.SetActive(false);
        }
        else
        {
            PayBtn.SetActive(true);
            ChooseBtn.SetActive(false);
            Yixuan.SetActive(false);
        }
    }

    IEnumerator WaitOne()
    {

        // Waits one frame before showing the tail and restoring trail time.
        yield return null;

        for (int i = 0; i < Tails.Count; i++)
        {
            if (i == _index)
            {
                Tails[i].SetActive(true);
            }
            else
            {
                Tails[i].SetActive(false);
            }
        }
        for (int i = 0; i < trailRenderers.Count; i++)
            trailRenderers[i].time = 1;
    }

    public void GoRight()
    {
        // Relies on Right being hidden at the last index; otherwise it follows the same steps as
        // GoLeft.
        _index++;
        tailName.text = UserData._instance.TailName[_index];
        if (_index == 0)
        {
            Left.gameObject.SetActive(false);
            Right.gameObject.SetActive(true);
        }
        else if (_index == Tails.Count - 1)
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(false);
        }
        else
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(true);
        }
        for (int i = 0; i < Tails.Count; i++)
        {
            Tails[i].SetActive(false);
        }
        for (int i = 0; i < trailRenderers.Count; i++)
            trailRenderers[i].time = 0;
        Init();
        StartCoroutine(WaitOne());
        if (_index == AppData.Instance._tailIndex)
        {
            PayBtn.SetActive(false);
            ChooseBtn.SetActive(false);
            Yixuan.SetActive(true);
        }
        else if (AppData.Instance._gotTailIndex[_index] == 1)
        {
            PayBtn.SetActive(false);
            ChooseBtn.SetActive(true);
            Yixuan.SetActive(false);
        }
        else
        {
            PayBtn.SetActive(true);
            ChooseBtn.SetActive(false);
            Yixuan.SetActive(false);
        }
    }

    public void Choose()
    {
        // Ownership is not checked here; ChooseBtn is only shown for owned trails.
        AppData.Instance._tailIndex = _index;
        PayBtn.SetActive(false);
        ChooseBtn.SetActive(false);
        Yixuan.SetActive(true);
    }

    public void Pay()
    {
        // The event for indexes 1 and 2 is recorded before the diamond check, so it counts
        // purchase attempts even when the purchase then fails.
        switch (_index)
        {
            case 0:
                break;
            case 1:
                SDKTool._instan.UMStatistics(138, "星空拖尾解锁");
                break;
            case 2:
                SDKTool._instan.UMStatistics(139, "火焰拖尾解锁");
                break;
        }     
        // UserData holds the balance, and the new value is copied to AppData. Buying also selects
        // the trail and marks it owned.
        if (UserData._instance.DiamondNum >= 100)
        {
            UserData._instance.DiamondNum -= 100;
            AppData.Instance.DiamondNum = UserData._instance.DiamondNum;
            AppData.Instance._tailIndex = _index;
            AppData.Instance._gotTailIndex[_index] = 1;
            PayBtn.SetActive(false);
            ChooseBtn.SetActive(false);
            Yixuan.SetActive(true);
        }
        else
        {
            // Hides the preview while the no-diamond panel is up; CloseDiamondUIBtn and the ad
            // reward bring it back.
            showParent.gameObject.SetActive(false);
            NoDiamondUI.SetActive(true);
            SDKTool._instan.UMStatistics(146, "钻石不足界面展示次数");
        }
            
    }

    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        // The button stays disabled while its action runs and is enabled again at the end. The ad
        // callback can run later, after the button is already enabled.
        btn.enabled = false;
        // Dispatch is by the GameObject name of the pressed button, so a renamed button no longer
        // matches its case.
        switch (btn.name)
        {
            case "LastBtn":
                GoLeft();
                break;
            case "NextBtn":
                GoRight();
                break;
            case "ChooseBtn":
                Choose();
                break;
            case "PayBtn":
                Pay();
                break;
            case "CloseDiamondUIBtn":
                showParent.gameObject.SetActive(true);
                NoDiamondUI.SetActive(false);
                break;
            case "FreeDiamondBtn":
                SDKTool._instan.UMStatistics(147, "钻石不足广告获取次数");
                SDKTool._instan.UMStatistics(139, "拖尾商店广告获取钻石点击次数");
                // Once getDiamondNum reaches 3, FullTip shows for one second instead of an ad. The
                // break leaves the switch before ShowAd is reached.
                if (AppData.Instance.getDiamondNum >=3)
                {
                    showParent.gameObject.SetActive(true);
                    NoDiamondUI.SetActive(false);
                    if (!FullTip.activeInHierarchy)
                    {
                        FullTip.SetActive(true);
                        timer = 0;
                    }
                    btn.enabled = true;
                    break;
                }

                // The reward runs inside the callback passed to ShowAd. It raises the ad counters,
                // refreshes the MergeDlg counts and flies diamonds from diaPos to UIControl's
                // diamondEnd.
                SDKTool._instan.ShowAd(AdType.Video.ToString(),"1", delegate
                {
                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    AppData.Instance.getDiamondNum++;
                    UIControl._instance.CollectCoin(diaPos, UIControl._instance.diamondEnd, 10, 20, 1);
                    showParent.gameObject.SetActive(true);
                    NoDiamondUI.SetActive(false);
                });
            break;
        }
        btn.enabled = true;
    }
}
