/*
 * Runs a prize wheel with eight slots, each 45 degrees wide. A button click rolls a weighted prize
 * index, ChangeNum turns it into a stop angle of four or five full turns plus the slot offset, and
 * Update spins the wheel to that angle in two phases. When the wheel stops, Update raises isGet,
 * and on the next frame it starts LoadBox. After one second LoadBox grants the prize through
 * UserData and GameData and fills OpenBoxTip to show it. OnEnable resets the panel and offers
 * LuckBtn or WatchBtn depending on UIControl's countdown, and OnDisable saves that countdown with
 * the closing time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TableTip : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to whichever TableTip woke most recently, and nothing in this class clears
    /// it again.
    /// </summary>
    public static TableTip _intance;

    [Header("立即抽奖按钮")]
    public Button LuckBtn;
    [Header("免费抽奖按钮")]
    public Button WatchBtn;
    [Header("退出按钮")]
    public Button CloseBtn;
    [Header("转盘")]
    public Transform table;
    /// <summary>
    /// Switched on when a spin starts, and off when the spin ends and whenever the panel is
    /// enabled.
    /// </summary>
    public GameObject Audio;

    /// <summary>
    /// isRotate1 marks the constant-speed phase up to a third of the stop angle, and isRotate2
    /// marks the slowing phase up to the full stop angle. After Update runs, at most one of them is
    /// set.
    /// </summary>
    bool isRotate1=false;
    bool isRotate2=false;


    /// <summary>
    /// Degrees added to num4 each frame. ChangeNum resets it to 10, and the slowing phase lowers it
    /// by one per frame down to a floor of 5.
    /// </summary>
    int speed = 10;
    int rotation_Z=0;

    /// <summary>
    /// Set by the click handlers when any of the 47 PlayerN flags is still false. It decides
    /// whether the ball slots 3 and 7 can be rolled, and it is cleared at the end of a spin and in
    /// OnEnable.
    /// </summary>
    [Header("是否还有皮肤没有解锁")]
    public bool isHave = false;

    /// <summary>
    /// Prize slot from 0 to 7, chosen before the spin. It fixes both the stop angle (index × 45)
    /// and which LoadBox case runs.
    /// </summary>
    [Header("随机到的将品ID")]
    public int _index = 0;

    /// <summary>
    /// Passes control from the end of a spin to LoadBox. Update sets it when the wheel stops and
    /// clears it on the next frame as it starts the coroutine, so the prize is granted once.
    /// </summary>
    [Header("是否发放奖励")]
    public bool isGet = false;

    /// <summary>
    /// The last 0–99 roll used by the weighted prize table.
    /// </summary>
    int num = 0;

    /// <summary>
    /// num1 is the number of full turns (4 or 5), num2 the total stop angle in degrees, num3 the
    /// slot offset and num4 the current angle applied to the wheel each frame.
    /// </summary>
    int num1 = 0;
    int num2 = 0;
    int num3 = 0;
    int num4 = 0;
    private void Awake()
    {
        _intance = this;
    }

    /// <summary>
    /// Puts the panel back into a ready state each time it is shown: spin sound off, all three
    /// buttons clickable, no pending prize, and the wheel at zero.
    /// </summary>
    private void OnEnable()
    {
        Audio.SetActive(false);
        LuckBtn.enabled = true;
        WatchBtn.enabled = true;
        CloseBtn.enabled = true;
        isGet= false;
        _index = 0;
        isHave= false;

        table.rotation = Quaternion.Euler(Vector3.zero);
        // A countdown at or below zero offers LuckBtn; otherwise only WatchBtn, which goes through
        // an ad unless ads are removed, is shown.
        if (UIControl._instance._time <= 0)
        {
            LuckBtn.gameObject.SetActive(true);
            WatchBtn.gameObject.SetActive(false);
        }
        else
        {
            LuckBtn.gameObject.SetActive(false);
            WatchBtn.gameObject.SetActive(true);
        }
        
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Saves the closing time as a short time string and stores the current countdown under
    /// OnlineTime.
    /// </summary>
    private void OnDisable()
    {
        GameData._instance.SetString("LastTableTimer", System.DateTime.Now.ToShortTimeString());
        GameData._instance.SetFloat("OnlineTime", UIControl._instance._time);
    }


    /// <summary>
    /// Grants and shows the prize for _index, one second after the wheel stops. The prop prizes
    /// (slots 1 and 5) are added to UserData and saved here. The coin prizes (slots 0, 2, 4 and 6)
    /// only hand their amount to OpenBoxTip through addNum with isThreeShow set, and this method
    /// changes no coin total. Each case turns on exactly one of OpenBoxTip's reward objects and
    /// turns off the rest.
    /// </summary>
    IEnumerator LoadBox()
    {
        yield return new WaitForSeconds(1);
        UIControl._instance.ResetToggles();
        List<int> temp = new List<int>();
        // Slots map to prizes as follows: 0 is 200 coins, 1 is a Feidie prop, 2 is 400 coins, 3 is
        // a random ball, 4 is 1000 coins, 5 is a Huzhao prop, 6 is 100 coins and 7 is a random
        // ball. Any other value shows nothing.
        switch (_index)
        {
            case 0:
                
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 200;
                OpenBoxTip._instance.RewardT.text = "金币200";
                OpenBoxTip._instance.isThreeShow = true;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 1:

                // The prop is counted and written under the key Feidie here, before the tip is
                // shown.
                UserData._instance.FeidieNum++;
                GameData._instance.SetInt("Feidie", UserData._instance.FeidieNum);

                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "领取";
                OpenBoxTip._instance.addNum = 1;
                OpenBoxTip._instance.RewardT.text = "道具飞碟1";
                OpenBoxTip._instance.isThreeShow = false;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(true);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 2:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 400;
                OpenBoxTip._instance.RewardT.text = "金币400";
                OpenBoxTip._instance.isThreeShow = true;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 3:
                temp = new List<int>();
                for (int i = 0; i < 47; i++)
                {
                    //遍历皮肤表格，如果没解锁，则把编号加入list列表中
                    if (!GameData._instance.GetBool("Player" + i.ToString(), false))
                    {
                        temp.Add(i);
                    }
                }
                // Picks one locked id uniformly, because Random.Range with ints excludes its upper
                // bound. For example, with ids 5, 12 and 40 locked, Random.Range(0, 3) gives 0, 1
                // or 2, which selects one of those three ids.
                int index1 = Random.Range(0, temp.Count);
                //赋予第N个皮肤
                GameData._instance.SetBool("Player" + temp[index1].ToString(), true);
                Debug.LogError("Player" + temp[index1].ToString() + "-----获得该球");

                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "领取";
                OpenBoxTip._instance.addNum = 1;
                OpenBoxTip._instance.RewardT.text = "随机球球1";
                OpenBoxTip._instance.isThreeShow = false;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(true);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                // The texture is looked up by the same skin id as the PlayerN key, so ballTexture
                // must be ordered to match those keys and have an entry for every id that can be
                // picked.
                OpenBoxTip._instance.newBall.mainTexture = UserData._instance.ballTexture[temp[index1]];
                break;
            case 4:

                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 1000;
                OpenBoxTip._instance.RewardT.text = "金币1000";
                OpenBoxTip._instance.isThreeShow = true;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 5:
                // Works like slot 1, but raises the Huzhao count and saves it under the key
                // Huzhao.
                UserData._instance.HuzhaoNum++;
                GameData._instance.SetInt("Huzhao", UserData._instance.HuzhaoNum);
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "领取";
                OpenBoxTip._instance.addNum = 1;
                OpenBoxTip._instance.RewardT.text = "道具护盾1";
                OpenBoxTip._instance.isThreeShow = false;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(true);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 6:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 100;
                OpenBoxTip._instance.RewardT.text = "金币100";
                OpenBoxTip._instance.isThreeShow = true;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 7:
                // Same handling as slot 3: unlocks one random locked ball and shows its texture.
                temp = new List<int>();
                for (int i = 0; i < 47; i++)
                {
                    //遍历皮肤表格，如果没解锁，则把编号加入list列表中
                    if (!GameData._instance.GetBool("Player" + i.ToString(), false))
                    {
                        temp.Add(i);
                    }
                }
                int index2 = Random.Range(0, temp.Count);
                //赋予第N个皮肤
                GameData._instance.SetBool("Player" + temp[index2].ToString(), true);
                Debug.LogError("Player" + temp[index2].ToString() + "-----获得该球");

                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "领取";
                OpenBoxTip._instance.addNum = 1;
                OpenBoxTip._instance.RewardT.text = "随机球球1";
                OpenBoxTip._instance.isThreeShow = false;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(true);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                OpenBoxTip._instance.newBall.mainTexture = UserData._instance.ballTexture[temp[index2]];
                break;
        }
        

    }


    /// <summary>
    /// Moves the spin forward one frame at a time. Angles grow by a fixed step per frame without
    /// Time.deltaTime, so the spin's length follows the frame rate. For example, with 4 turns and
    /// _index 2 (num2 = 1530), phase one adds 10 per frame for 51 frames up to 510. Phase two then
    /// adds 9, 8, 7 and 6, and then 5 each frame until it clamps at 1530.
    /// </summary>
    void Update()
    {
        // This check runs before the spin blocks, so a prize flagged on one frame starts LoadBox
        // on the next frame.
        if (isGet)
        {
            isGet = false;
            StartCoroutine(LoadBox());
        }
        if (isRotate1)
        {
            num4 += speed;
            // num2 / 3 uses integer division, and the clamp makes phase two start exactly there.
            // Because isRotate2 is tested further down in this same Update, the first slowing step
            // also runs on this frame.
            if (num4>= num2 / 3)
            {
                num4 = num2 / 3;
                isRotate1 = false;
                isRotate2 = true;
            }
            table.localRotation = Quaternion.Euler(0, 0, num4);
        }
        if (isRotate2)
        {
            // Speed falls by one each frame but holds at 5, so the wheel keeps moving until it
            // reaches num2.
            speed -= 1;
            if (speed <= 5)
            {
                speed = 5;
            }
            num4 += speed;
            
                // Clamping to num2 stops the wheel at exactly 360 × turns + 45 × _index. Modulo
                // 360 that is _index × 45 degrees, the slot LoadBox pays out.
                if (num4 >= num2)
                {
                    num4 = num2;
                    isRotate1 = false;
                    isRotate2 = false;
                    // Ending the spin clears isHave and raises isGet for the next frame. The
                    // buttons stay disabled, because in this class only OnEnable turns them back
                    // on.
                    isHave = false;
                    isGet = true;
                    Audio.SetActive(false);
                    AudioManager._instance.PlayAudioEffect("LuckDrawEnd");
                }
                table.localRotation = Quaternion.Euler(0, 0, num4);

            
            
        }
    }

    /// <summary>
    /// Turns _index into a stop angle and resets the wheel for a new spin, so it must run after
    /// _index is chosen and before isRotate1 is set. Random.Range(4, 6) with ints gives 4 or 5 full
    /// turns; for example, 5 turns and _index 7 give num2 = 1800 + 315 = 2115. speed goes back to
    /// 10 because the previous spin left it at 5.
    /// </summary>
    void ChangeNum()
    {
        num1 = 0;
        num2 = 0;
        num3 = 0;
        num4 = 0;
        num1 = Random.Range(4, 6);
        num2 = 360 * num1;
        num3 = _index * 45;
        num2 += num3;
        Debug.Log("num2..." + num2);
        Debug.Log("num3..." + num3);
        Debug.LogError("随机到的奖品..." + _index);
        table.localRotation = Quaternion.Euler(0, 0, num4);
        speed = 10;
    }

    /// <summary>
    /// Shared click handler that branches on the clicked Button's GameObject name, so the objects
    /// must be named exactly CloseBtn, LuckBtn and WatchBtn. Every click first plays the Btn sound.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn");
        switch (btn.name)
        {
            // Hiding the panel runs OnDisable, which saves the countdown.
            case "CloseBtn":
                AudioManager._instance.PlayAudioEffect("Btn");
                UIControl._instance.ResetToggles();
                gameObject.SetActive(false);
                break;
            case "LuckBtn":
                // The free spin restarts the countdown at 900 both in UIControl and in the saved
                // OnlineTime. The next OnEnable then shows WatchBtn for as long as _time stays
                // above zero.
                GameData._instance.SetFloat("OnlineTime", 900);
                UIControl._instance._time = 900;
                // With all three buttons disabled, no further clicks, not even Close, are handled
                // until the panel is enabled again.
                CloseBtn.enabled = false;
                LuckBtn.enabled = false;
                WatchBtn.enabled = false;
                table.rotation = Quaternion.Euler(Vector3.zero);
                // isHave is only ever set to true inside this loop, so a single locked skin is
                // enough to allow the ball slots.
                for (int i = 0; i < 47; i++)
                {
                    //遍历皮肤表格，如果没解锁，则说明有皮肤没有解锁
                    if (!GameData._instance.GetBool("Player" + i.ToString(), false))
                    {
                        isHave = true;
                    }
                }
                if (isHave)
                {
                    // Weighted roll over 0–99: slot 0 covers 20 values, 1 covers 10, 2 covers 14,
                    // 3 covers 2, 4 covers 2, 5 covers 10, 6 covers 40 and 7 covers 2. For
                    // example, num = 50 falls in 48–57 and gives slot 5.
                    num = Random.Range(0, 100);
                    if (num < 20)
                    {
                        _index = 0;
                    }
                    else if (num < 30)
                    {
                        _index = 1;
                    }
                    else if (num < 44)
                    {
                        _index = 2;
                    }
                    else if (num < 46)
                    {
                        _index = 3;
                    }
                    else if (num < 48)
                    {
                        _index = 4;
                    }
                    else if (num < 58)
                    {
                        _index = 5;
                    }
                    else if (num < 98)
                    {
                        _index = 6;
                    }
                    else
                    {
                        _index = 7;
                    }
                }
                else
                {
                    //没有皮肤没有解锁时，从除了皮肤之外的道具随机发放
                    // 3 and 7 are the skin slots; starting on 3 makes the first roll happen.
                    _index = 3;
                    // Rerolling away slots 3 and 7 keeps the other slots' relative weights; for
                    // example, slot 6 ends with 40 of the 96 values that remain.
                    while (_index == 3 || _index == 7)
                    {
                        num = Random.Range(0, 100);
                        if (num < 20)
                        {
                            _index = 0;
                        }
                        else if (num < 30)
                        {
                            _index = 1;
                        }
                        else if (num < 44)
                        {
                            _index = 2;
                        }
                        else if (num < 46)
                        {
                            _index = 3;
                        }
                        else if (num < 48)
                        {
                            _index = 4;
                        }
                        else if (num < 58)
                        {
                            _index = 5;
                        }
                        else if (num < 98)
                        {
                            _index = 6;
                        }
                        else
                        {
                            _index = 7;
                        }
                    }
                }

                Debug.LogError(_index + "随机到的奖品...");
                // _index must be final here, because ChangeNum builds num2 from it. Setting
                // isRotate1 starts the spin on the next Update.
                ChangeNum();
                isRotate1 = true;
                Audio.SetActive(true);
                break;
            case "WatchBtn":
                // Records an analytics event, then spins at once if ads are removed. Otherwise it
                // shows a video ad and runs the spin setup inside the callback passed to ShowAd.
                SDKTool._instan.UMStatistics(66, "转盘广告点击次数");
                if (UserData._instance.isRemoveAD)
                {
                    CloseBtn.enabled = false;
                    LuckBtn.enabled = false;
                    WatchBtn.enabled = false;
                    table.rotation = Quaternion.Euler(Vector3.zero);
                    for (int i = 0; i < 47; i++)
                    {
                        //遍历皮肤表格，如果没解锁，则说明有皮肤没有解锁
                        if (!GameData._instance.GetBool("Player" + i.ToString(), false))
                        {
                            isHave = true;
                        }
                    }
                    isHave = false;
                    if (isHave)
                    {
                        num = Random.Range(0, 100);
                        if (num < 20)
                        {
                            _index = 0;
                        }
                        else if (num < 30)
                        {
                            _index = 1;
                        }
                        else if (num < 44)
                        {
                            _index = 2;
                        }
                        else if (num < 46)
                        {
                            _index = 3;
                        }
                        else if (num < 48)
                        {
                            _index = 4;
                        }
                        else if (num < 58)
                        {
                            _index = 5;
                        }
                        else if (num < 98)
                        {
                            _index = 6;
                        }
                        else
                        {
                            _index = 7;
                        }
                    }
                    else
                    {
                        // Uniform pick from 0 to 6. If it lands on 3, the weighted roll is
                        // repeated until it gives something other than the skin slots 3 and 7.
                        _index = Random.Range(0, 7);
                        while (_index == 3 || _index == 7)
                        {
                            num = Random.Range(0, 100);
                            if (num < 20)
                            {
                                _index = 0;
                            }
                            else if (num < 30)
                            {
                                _index = 1;
                            }
                            else if (num < 44)
                            {
                                _index = 2;
                            }
                            else if (num < 46)
                            {
                                _index = 3;
                            }
                            else if (num < 48)
                            {
                                _index = 4;
                            }
                            else if (num < 58)
                            {
                                _index = 5;
                            }
                            else if (num < 98)
                            {
                                _index = 6;
                            }
                            else
                            {
                                _index = 7;
                            }
                        }
                    }

                    Debug.LogError(_index + "随机到的奖品...");
                    ChangeNum();
                    isRotate1 = true;
                    Audio.SetActive(true);
                }
                else
                {
                    // Before locking the buttons, the callback raises two ad counters on AppData
                    // and refreshes MergeDlg's daily and achievement counts. The buttons are only
                    // disabled inside the callback, so until it runs they stay clickable and no
                    // spin starts.
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {
                        AppData.Instance.getADTimes_5 += 1;
                        MergeDlg._instance.RefreshDailyMaskNum();
                        MergeDlg._instance.RefreshAchieveNum();
                        AppData.Instance._GetADTimes += 1;
                        CloseBtn.enabled = false;
                        LuckBtn.enabled = false;
                        WatchBtn.enabled = false;
                        table.rotation = Quaternion.Euler(Vector3.zero);
                        for (int i = 0; i < 47; i++)
                        {
                            //遍历皮肤表格，如果没解锁，则说明有皮肤没有解锁
                            if (!GameData._instance.GetBool("Player" + i.ToString(), false))
                            {
                                isHave = true;
                            }
                        }
                        isHave= false;
                        if (isHave)
                        {
                            num = Random.Range(0, 100);
                            if (num < 20)
                            {
                                _index = 0;
                            }
                            else if (num < 30)
                            {
                                _index = 1;
                            }
                            else if (num < 44)
                            {
                                _index = 2;
                            }
                            else if (num < 46)
                            {
                                _index = 3;
                            }
                            else if (num < 48)
                            {
                                _index = 4;
                            }
                            else if (num < 58)
                            {
                                _index = 5;
                            }
                            else if (num < 98)
                            {
                                _index = 6;
                            }
                            else
                            {
                                _index = 7;
                            }
                        }
                        else
                        {
                            _index = Random.Range(0, 7);
                            while (_index == 3 || _index == 7)
                            {
                                num = Random.Range(0, 100);
                                if (num < 20)
                                {
                                    _index = 0;
                                }
                                else if (num < 30)
                                {
                                    _index = 1;
                                }
                                else if (num < 44)
                                {
                                    _index = 2;
                                }
                                else if (num < 46)
                                {
                                    _index = 3;
                                }
                                else if (num < 48)
                                {
                                    _index = 4;
                                }
                                else if (num < 58)
                                {
                                    _index = 5;
                                }
                                else if (num < 98)
                                {
                                    _index = 6;
                                }
                                else
                                {
                                    _index = 7;
                                }
                            }
                        }

                        Debug.LogError(_index + "随机到的奖品...");
                        ChangeNum();
                        isRotate1 = true;
                        Audio.SetActive(true);
                    });
                }
                    break;
        }

    }

    
}
