/*
 * Runs a blind-box reward panel. Enabling it resets every reward icon and button, plays the
 * box-opening animation, and when that ends shows the reward along with either the close button or
 * the triple-reward ad button. Other code must activate the reward icon and set isThreeShow after
 * activation, because OnEnable clears them synchronously inside SetActive(true). Closing the
 * panel, or the ad reward, flies addNum to its counter with CollectCoin, then hides the panel,
 * returning to MergeDlg for coins and diamonds. While the panel is open it swaps MergeDlg's
 * lighting, and OnDisable restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 打开盲盒
/// </summary>
public class OpenBoxTip : MonoBehaviour
{
    public static OpenBoxTip _instance;
    [Header("在收集大招时只显示大招图案")]
    public GameObject R_obj;
    [Header("收集除大招外时显示钻石爱心图案")]
    public List<GameObject> OtherObj;
    [Header("大招数量显示")]
    public Text R_propNum;
    [Header("金币收集位置")]
    public Transform startCoinPos;
    [Header("获得皮肤显示领取，获得金币显示不差钱")]
    public Text getButtonShow;
    public Button WatchForBtn;
    [Header("关闭按钮5秒后显示")]
    public Button CloseBtn;
    public Text RewardT;
    public Animation openAnima;
    public Animation shakeAnima;
    public GameObject toShow;
    public GameObject Skin;
    public GameObject Coin;
    public GameObject Diamond;
    public GameObject Ball;
    public GameObject Prop_Feidie;
    public GameObject Prop_Hudun;
    public GameObject Xin;
    public GameObject R_prop;
    [Header("奖励球球的材质")]
    public Material newBall;

    /// <summary>
    /// Read when the open animation ends: true shows WatchForBtn with CloseBtn delayed, and false
    /// shows CloseBtn at once. It is reset to false in each OnEnable.
    /// </summary>
    public bool isThreeShow=false;
    /// <summary>
    /// The amount handed to CollectCoin and shown in RewardT. Watching the ad triples it, so 50
    /// becomes 150.
    /// </summary>
    public double addNum = 0;
    /// <summary>
    /// Also checked together with DlgId.resultDlg to decide whether closing rebuilds the road and
    /// switches to Checkpoint mode. OnDisable clears it.
    /// </summary>
    public bool isChangeDlg = false;//用来区分主动弹出试用游戏盲盒之后是否要跳转到别的界面
    private void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Shows CloseBtn 2 seconds after WatchForBtn appears. OnDisable's StopAllCoroutines cancels it
    /// if the panel closes first.
    /// </summary>
    IEnumerator waitShow()
    {
        yield return new WaitForSeconds(2);
        CloseBtn.gameObject.SetActive(true);
    }
    private void OnEnable()
    {
        // Starts in the normal display, with R_obj hidden and every OtherObj object shown.
        R_obj.SetActive(false);
        foreach (var item in OtherObj)
        {
            item.SetActive(true);
        }

        R_propNum.text = AppData.Instance.R_propNum.ToString();
        // MergeDlg may not exist, so the lighting swap is guarded. OnDisable reverses it.
        if (MergeDlg._instance != null)
        {
            MergeDlg._instance.gameLighting.SetActive(true);
            MergeDlg._instance.mergeLighting.SetActive(false);
        }
        // 关闭按钮显示，金币三倍还是显示金币数量，点关闭出奖励
        isThreeShow = false;
        // Clears UserData's isThreeGet, which the ad button sets back to true.
        UserData._instance.isThreeGet = false;
        WatchForBtn.gameObject.SetActive(false);
        CloseBtn.gameObject.SetActive(false);

        // Hides all reward icons left over from a previous opening. The icon to grant must be
        // activated after this runs.
        shakeAnima.gameObject.SetActive(false);
        Prop_Feidie.SetActive(false);
        Prop_Hudun.SetActive(false);
        Skin.SetActive(false);
        Coin.SetActive(false);
        Diamond.SetActive(false);
        Ball.SetActive(false);
        Xin.SetActive(false);
        R_prop.SetActive(false);
        toShow.SetActive(false);
        openAnima.Play("lihe_kai");
        AudioManager._instance.PlayAudioEffect("OpenBox", false);
        // The reveal waits for lihe_kai to finish, so isThreeShow is read at that moment, not at
        // enable time.
        StartCoroutine(UserData._instance.AnimListener(openAnima, "lihe_kai", () =>
        {
            toShow.SetActive(true);
            shakeAnima.gameObject.SetActive(true);
            shakeAnima.Play("lihe_shanguang");
            if (isThreeShow)
            {
                
                WatchForBtn.gameObject.SetActive(true);
                StartCoroutine(waitShow());
            }
            else
            {
                CloseBtn.gameObject.SetActive(true);
            }
           
        }));
    }
    // Start is called before the first frame update
    void Start()
    {

    }
    private void OnDisable()
    {
        if (MergeDlg._instance != null)
        {
            MergeDlg._instance.gameLighting.SetActive(false);
            MergeDlg._instance.mergeLighting.SetActive(true);
        }
        isChangeDlg = false;//关闭时取消弹出界面跳转
        Prop_Feidie.SetActive(false);
        Prop_Hudun.SetActive(false);
        Skin.SetActive(false);
        Coin.SetActive(false);
        Diamond.SetActive(false);
        Ball.SetActive(false);
        Xin.SetActive(false);
        R_prop.SetActive(false);
        // Stops waitShow and any WaitCoinOver coroutines started by this panel, so their callbacks
        // don't fire after it closes.
        StopAllCoroutines();
    }
    public void onBtnLisenter(Button button)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (button.name)
        {
            case "WatchForBtn":
                // isThreeGet is set when the button is pressed, before the ad is shown.
                SDKTool._instan.UMStatistics(65, "金币三倍获取广告点击次数");
                UserData._instance.isThreeGet = true;
                // Everything below runs in the ad callback: the counters and MergeDlg badges are
                // refreshed, addNum is tripled and the reward is collected.
                SDKTool._instan.ShowAd(AdType.Video.ToString(),"1",()=> 
                {
                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();
					MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;//成就观看广告次数
                    addNum *= 3;
                    // Only skin and coin rewards update RewardT with the tripled amount.
                    if (Skin.activeInHierarchy)
                    {
                        RewardT.text = "皮肤碎片"+addNum.ToString();
                    }
                    if (Coin.activeInHierarchy)
                    {
                        RewardT.text = "金币" + addNum.ToString();
                    }
                    WatchForBtn.gameObject.SetActive(false);
                    Debug.LogError("111111111");
                    // When the panel was opened over the result dialog with isChangeDlg set, the
                    // level is rebuilt. All toggles are turned off, clickTimes is set to 1, AI
                    // players are flagged des and hidden, the road is recreated, and UIControl is
                    // reinitialised in Checkpoint mode with a new RandomType drawn.
                    if (UIControl._instance.GetDlgId() == DlgId.resultDlg && isChangeDlg)
                    {
                        for (int i = 0; i < UIControl._instance.Toggles.Count; i++)
                        {
                            UIControl._instance.Toggles[i].isOn = false;
                        }
                        UIControl._instance.clickTimes = 1;
                        for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
                        {
                            UIControl._instance.AIPlayers[i].des = true;
                        }
                        UIControl._instance.HideAIPlayer();
                        RoadControl._instance.DesObjAll();
                        RoadControl._instance.CreateStart();
                        RoadControl._instance.CreateCheckpoint();
                        RoadControl._instance.CreateEnd();
                        UIControl._instance.Init();
                        UIControl._instance.gameMode = GameMode.Checkpoint;
                        UserData._instance.RandomType();
                    }
                    // Unlike the CloseBtn branch, these checks are separate ifs, so every active
                    // icon is collected. The last CollectCoin argument selects the target: 0 for
                    // coin, 1 for diamond, 2 for Xin and 3 for R_prop.
                    if (Coin.activeInHierarchy)
                    {
                        // Coin and diamond collections return to MergeDlg once WaitCoinOver
                        // completes, while Xin and R_prop only hide the panel.
                        UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, addNum, 0);
                        Coin.SetActive(false);
                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            gameObject.SetActive(false);
                            UIControl._instance.ShowDlg(DlgId.MergeDlg);
                        }));
                    }
                    if (Diamond.activeInHierarchy)
                    {

                        UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.diamondEnd, 10, addNum, 1);
                        Diamond.SetActive(false);
                        Debug.LogError("1111111111111111111111111");
                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            gameObject.SetActive(false);
                            UIControl._instance.ShowDlg(DlgId.MergeDlg);
                        }));
                    }

                    if(Xin.activeInHierarchy)
                    {
                        UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.xinEnd, 10, addNum, 2);
                        Xin.SetActive(false);
                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            gameObject.SetActive(false);
                        }));
                    }
                    if (R_prop.activeInHierarchy)
                    {
                        UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.r_propEnd, 10, addNum, 3);
                        R_prop.SetActive(false);
                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            gameObject.SetActive(false);
                        }));
                    }
                });
                break;
            case "CloseBtn":
                // Performs the same level rebuild as the ad callback, using ResetToggles instead
                // of clearing each toggle.
                if (UIControl._instance.GetDlgId() == DlgId.resultDlg && isChangeDlg)
                {
                    UIControl._instance.ResetToggles();
                    UIControl._instance.clickTimes = 1;
                    for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
                    {
                        UIControl._instance.AIPlayers[i].des = true;
                    }
                    UIControl._instance.HideAIPlayer();
                    RoadControl._instance.DesObjAll();
                    RoadControl._instance.CreateStart();
                    RoadControl._instance.CreateCheckpoint();
                    RoadControl._instance.CreateEnd();
                    UIControl._instance.Init();
                    UIControl._instance.gameMode = GameMode.Checkpoint;
                    UserData._instance.RandomType();
                }
                // This is an else-if chain, so only the first active icon in the order coin,
                // diamond, Xin, R_prop is collected, using the current addNum.
                if (Coin.activeInHierarchy)
                {
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, addNum, 0);
                    Coin.SetActive(false);
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        gameObject.SetActive(false);
                        UIControl._instance.ShowDlg(DlgId.MergeDlg);
                    }));
                }
                else if (Diamond.activeInHierarchy)
                {
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.diamondEnd, 10, addNum, 1);
                    Diamond.SetActive(false);
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        gameObject.SetActive(false);
                        UIControl._instance.ShowDlg(DlgId.MergeDlg);
                    }));
                }

                else if (Xin.activeInHierarchy)
                {
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.xinEnd, 10, addNum, 2);
                    Xin.SetActive(false);
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        gameObject.SetActive(false);
                    }));
                }
                else if (R_prop.activeInHierarchy)
                {
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.r_propEnd, 10, addNum, 3);
                    R_prop.SetActive(false);
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        gameObject.SetActive(false);
                    }));
                }
                else
                {
                    // No collectable icon is active, for example with a skin, ball or prop reward,
                    // so the panel simply closes.
                    gameObject.SetActive(false);
                }
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Spins the four collectable icons about Y at 300 degrees per second, frame-rate
        // independent through deltaTime, even while they are hidden.
        Diamond.transform.Rotate(Vector3.up * (-1) * 300 * Time.deltaTime);
        Coin.transform.Rotate(Vector3.up * (-1) * 300 * Time.deltaTime);
        Ball.transform.Rotate(Vector3.up * (-1) * 300 * Time.deltaTime);
        Xin.transform.Rotate(Vector3.up * (-1) * 300 * Time.deltaTime);
    }
}
