/*
 * Runs the post-race result panel for a three-racer match between the player and two AI racers.
 * Each time the panel is enabled it resets its state, ranks the three racers by speed, fills the
 * podium and the info rows, sets the coin reward or penalty text and shows either the success or
 * the failure button group. Clicks come through onBtnLisenter, which switches on the button's name
 * to save level and score data, change coins and start the rematch flow. That flow runs in
 * coroutines: InvitaPlayer may have an AI invite the player, AgainBtn lets the player invite, and
 * WaitAI rolls random AI answers. The wait and load coroutines count down the shared waitAItime
 * and stop when isWait is set. State is shared through the UIControl, UserData, AppData and Player
 * singletons and through flags that OnEnable clears for every showing.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance is expected per scene, because Awake makes it the static _instance that other
/// scripts use.
/// </summary>
public class MatchResultDlg : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. A later instance overwrites it, so the most recently awakened panel wins.
    /// </summary>
    public static MatchResultDlg _instance;
    /// <summary>
    /// OnEnable hides this button and GetSuccessBtn, and Load2 shows both again two seconds later,
    /// so the player cannot take the plain option at once.
    /// </summary>
    [Header("延迟2秒显示不看广告按钮")]
    public Button PayFailedBtn;
    public Button GetSuccessBtn;
    /// <summary>
    /// Each list holds one model per ball type. The ranking code turns on at most one element per
    /// list: the one whose index matches the ball of the racer in that podium place.
    /// </summary>
    public List<GameObject> FirstBall , SecondBall, ThirdBall;
    /// <summary>
    /// These three labels are filled in OnEnable with +300, -100 and -200, each multiplied by
    /// getSpeed and halved. With getSpeed 4 the numbers are 600, 200 and 400 before SetNumGUI
    /// formats them.
    /// </summary>
    [Header("第一名奖励")]
    public Text _FirstCoin;
    [Header("第二名奖励")]
    public Text _SecondCoin;
    [Header("第三名奖励")]
    public Text _ThirdCoin;
    /// <summary>
    /// Start point for the coin-fly effect that both success buttons pass to UIControl.CollectCoin.
    /// </summary>
    [Header("金币收集位置")]
    public Transform startCoinPos;
    /// <summary>
    /// OnEnable resets this to 0 and then sets it to 1, 2 or 3. The button groups switch on whether
    /// it is 1, and PayFailedBtn deducts coins only for 2 and 3.
    /// </summary>
    [Header("玩家名次")]
    public int MyRankNum = 0;
    /// <summary>
    /// Both are read again from UIControl.AIPlayers[0] and [1] on every enable. All ranking, podium
    /// and rematch code reads these two fields.
    /// </summary>
    [HideInInspector]
    public AIPlayer AI1, AI2;
    [Header("结算奖惩UI")]
    public GameObject ResultUI;
    [Header("结算成功按钮组")]
    public GameObject ButtonSuccess;
    [Header("结算失败按钮组")]
    public GameObject ButtonFailed;
    [Header("失败结算按钮组中的两个按钮在播放金币减少的动画时禁用，播完动画再开启")]
    public List<Button> failedButtons;
    [Header("玩家名次显示")]
    public Image MyRankImage;
    [Header("排名贴图数组")]
    public List<Sprite> rankSprites;
    [Header("结算金币奖惩显示")]
    public Text CoinNumT;
    [Header("结算分数奖惩显示")]
    public Text ScoreNumT;
    [Header("邀请再战按钮")]
    public Button AgainBtn;
    [Header("邀请再战按钮文字显示")]
    public Text againBtnText;
    /// <summary>
    /// One countdown in seconds shared by wait() and load(). Each of them sets it back to 30 when
    /// it ends, and OnEnable does too. If both coroutines ran at the same time, they would
    /// decrement the same value.
    /// </summary>
    [Header("邀请再战等待AI接受计时")]
    public int waitAItime = 30;
    /// <summary>
    /// WaitAI sets this to true once an AI answer arrives. That ends the wait() and load() loops at
    /// their next check.
    /// </summary>
    private bool isWait = false; //是否等待计时标识
    /// <summary>
    /// Set when the player presses AgainBtn. When InvitaPlayer's delay runs out with this set, it
    /// only logs and no AI invites.
    /// </summary>
    [Header("玩家是否发出邀请")]
    public bool isMyInvitation = false;
    /// <summary>
    /// Set by InvitaPlayer when an AI invites the player. Once it is set, AgainBtn disables itself
    /// and returns without starting the player's own countdown.
    /// </summary>
    [Header("AI是否发出邀请")]
    public bool isAIInvitation = false;
    [Header("玩家是否接受AI邀请的按钮")]
    public Button acceptBtn;
    [Header("玩家是否接受AI邀请计时")]
    public Text acceptBtnText;
    /// <summary>
    /// When load() ends, this colour is applied to acceptBtnText so the disabled accept button
    /// looks dimmed. OnEnable sets the text back to white.
    /// </summary>
    [Header("压暗的颜色")]
    public Color _color;
    /// <summary>
    /// OnEnable rotates this light to (50, -30, 0) for the result scene, and OnDisable turns it
    /// back to (90, 0, 0) to light the track.
    /// </summary>
    [Header("变换场景灯")]
    public Transform LightingTransf;
    /// <summary>
    /// Each podium label gets the same text as the matching info-row ID field, and both are filled
    /// by whichever ranking branch runs.
    /// </summary>
    [Header("领奖台名次信息显示")]
    //第一名
    public Text First_ID;
    //第二名
    public Text Second_ID;
    //第三名
    public Text Third_ID;
    //冠军颜色
    public Material First;
    //亚军颜色
    public Material Second;
    //季军颜色
    public Material Third;
    /// <summary>
    /// Each rank slot's reply object and text are handed to the racer placed in that slot, through
    /// Player.My_reply/My_replyText or AI_reply/AI_replyText. Later reply bubbles such as the
    /// rematch answers therefore show on the correct row.
    /// </summary>
    [Header("三个名次的回复显示、显示内容、ID、头像、时速、段位框等属性")]
    //第一名称回复界面活性控制
    public GameObject FirstReply;
    //第一名称回复内容
    public Text FirstReplyText;
    //第一名称玩家ID
    public Text FirstID;
    //第一名称玩家头像
    public Image FirstTouxiangID;
    //第一名称玩家速度
    public Text FirstSpeed;
    //第一名称玩家段位框
    public Image FirstTouxiangKuang;
    //第二名称回复界面活性控制
    public GameObject SecondReply;
    //第二名称回复内容
    public Text SecondReplyText;
    //第二名称玩家ID
    public Text SecondID;
    //第二名称玩家头像
    public Image SecondTouxiangID;
    //第二名称玩家速度
    public Text SecondSpeed;
    //第二名称玩家段位框
    public Image SecondTouxiangKuang;
    //第三名称回复界面活性控制
    public GameObject ThirdReply;
    //第三名称回复内容
    public Text ThirdReplyText;
    //第三名称玩家ID
    public Text ThirdID;
    //第三名称玩家头像
    public Image ThirdTouxiangID;
    //第三名称玩家速度
    public Text ThirdSpeed;
    //第三名称玩家段位框
    public Image ThirdTouxiangKuang;
    /// <summary>
    /// Row background for each rank. Mysprite marks the player's row and AIsprite marks the two AI
    /// rows, so the highlight moves with the player's rank.
    /// </summary>
    [Header("玩家自己排名信息背景加亮")]
    public Image FirstImage;
    public Image SecondImage;
    public Image ThirdImage;
    [Header("信息背景贴图")]
    public Sprite AIsprite;
    public Sprite Mysprite;

    private void Awake()
    {
        _instance = this;
    }

    void Start()
    {
    }

    /// <summary>
    /// Shows the two delayed buttons two seconds after OnEnable starts it. If the panel is disabled
    /// first, Unity stops the coroutine and the buttons stay hidden until the next enable.
    /// </summary>
    IEnumerator Load2()
    {
        yield return new WaitForSeconds(2f);
        PayFailedBtn.gameObject.SetActive(true);
        GetSuccessBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the whole panel each time it is shown. Every rematch flag and countdown is reset
    /// here, so a clean state needs the panel to be disabled and enabled again between races.
    /// </summary>
    private void OnEnable()
    {
        //进去广告弹窗
        if (UIControl._instance.t2 >= 100&&!UIControl._instance.isAD)
        {
            // isAD is set before the ad is requested, so later enables skip the interstitial for
            // as long as isAD stays true. The completion callback does nothing.
            UIControl._instance.isAD = true;
            // 显示插屏广告
          SDKTool._instan.ShowAd(AdType.Interstitial.ToString(), "1", () => { });
        }
        // These are hidden before Load2 starts, so the two-second delay is counted from this
        // enable.
        PayFailedBtn.gameObject.SetActive(false);
        GetSuccessBtn.gameObject.SetActive(false);
        StartCoroutine(Load2());
        // These are fixed amounts for all three places, shown whatever the player's rank. CoinNumT
        // below shows only the player's own amount.
        _FirstCoin.text = "+" + UserData._instance.SetNumGUI(300 * AppData.Instance.getSpeed / 2);
        _SecondCoin.text = "-" + UserData._instance.SetNumGUI(100 * AppData.Instance.getSpeed / 2);
        _ThirdCoin.text = "-" + UserData._instance.SetNumGUI(200 * AppData.Instance.getSpeed / 2);
        //关闭所有球球展示
        for (int i = 0; i < FirstBall.Count; i++)
        {
            FirstBall[i].SetActive(false);
        }

        for (int i = 0; i < SecondBall.Count; i++)
        {
            SecondBall[i].SetActive(false);
        }

        for (int i = 0; i < ThirdBall.Count; i++)
        {
            ThirdBall[i].SetActive(false);
        }

        // The score line stays hidden unless the player's last score turns out to be negative
        // further down.
        ScoreNumT.gameObject.SetActive(false);
        ResultUI.SetActive(false);
        ButtonFailed.SetActive(false);
        ButtonSuccess.SetActive(false);
        MyRankNum = 0;
        // The accept button is reset to white, enabled and hidden. load() is what dims and
        // disables it, and InvitaPlayer is what shows it.
        acceptBtnText.color = new Color(1, 1, 1, 1);
        acceptBtn.enabled = true;
        acceptBtn.gameObject.SetActive(false);
        isWait = false;
        againBtnText.text = "邀请再战";
        // The invite label and the shared countdown go back to their starting values, so a rematch
        // flow from an earlier showing does not carry over.
        waitAItime = 30;
        FirstReply.SetActive(false);
        SecondReply.SetActive(false);
        ThirdReply.SetActive(false);
        // These assume AIPlayers has at least two entries. A shorter list makes the indexing throw
        // before any ranking is done.
        AI1 = UIControl._instance.AIPlayers[0];
        AI2 = UIControl._instance.AIPlayers[1];
        isMyInvitation = false;
        isAIInvitation = false;
        AgainBtn.enabled = true;
        //变换场景灯光照射效果
        LightingTransf.rotation = Quaternion.Euler(new Vector3(50f, -30, 0));
        //播放结算音乐
        AudioManager._instance.PlayBGAudio("BG_result");
        //游戏完结游戏状态
        UIControl._instance.isGame = false;
        //胜利情况
        if (Player._instance.MySpeed >= AI1.AISpeed && AI1.AISpeed >= AI2.AISpeed)
        {
            // First of six branches, one for each ordering of the three speeds: player ≥ AI1 ≥
            // AI2. Because the tests use >=, a tie goes to the first branch that matches. For
            // example, if all three speeds are equal this branch runs and the player is shown
            // first. With player 20, AI1 18 and AI2 15: first the player, second AI1, third AI2.
            SDKTool._instan.UMStatistics(170, "球球休闲对战胜利展示次数");
            MyRankNum = 1;
            // rankSprites is indexed by rank minus one, so it needs at least three sprites.
            MyRankImage.sprite = rankSprites[0];
            //金币奖惩计算
            CoinNumT.text = "+" + UserData._instance.SetNumGUI(300 * AppData.Instance.getSpeed / 2);
            //第一名玩家信息页面显示
            FirstImage.sprite = Mysprite;
            // Setting mainTexture on a shared Material asset changes every renderer that uses
            // First, not just the podium model.
            First.mainTexture = Player._instance.ballMaterial.mainTexture;
            for (int i = 0; i < FirstBall.Count; i++)
            {
                // The player's ball index is curTank minus one, so curTank 3 turns on element 2.
                // The AI rows use AIreallyBallID as it is, with no offset.
                if (i == AppData.Instance.curTank - 1)
                {
                    FirstBall[i].SetActive(true);
                }
                else
                {
                    FirstBall[i].SetActive(false);
                }
            }

            // The player's ID comes from GameData under the key PlayerID, under a line marking the
            // row as the player's own.
            First_ID.text = "(我自己)" + "\n" + (GameData._instance.GetString("PlayerID", ""));
            FirstID.text = "(我自己)" + "\n" + (GameData._instance.GetString("PlayerID", ""));
            FirstSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            // TouxiangID and the level index must be valid indexes into these sprite lists, or
            // List indexing throws.
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            //设置回复显示组件
            Player._instance.My_reply = FirstReply;
            Player._instance.My_replyText = FirstReplyText;
            //第二名AI1信息页面显示
            SecondImage.sprite = AIsprite;
            Second.mainTexture = AI1.ballMaterial.mainTexture;
            for (int i = 0; i < SecondBall.Count; i++)
            {
                if (i == AI1.AIreallyBallID)
                {
                    SecondBall[i].SetActive(true);
                }
                else
                {
                    SecondBall[i].SetActive(false);
                }
            }

            // AI display names come from the ranking name list at index AIPlayerID, so that index
            // must be within the list.
            Second_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            SecondID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            SecondSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            //设置回复显示组件
            AI1.AI_reply = SecondReply;
            AI1.AI_replyText = SecondReplyText;
            //第三名AI2信息页面显示
            ThirdImage.sprite = AIsprite;
            Third.mainTexture = AI2.ballMaterial.mainTexture;
            for (int i = 0; i < ThirdBall.Count; i++)
            {
                if (i == AI2.AIreallyBallID)
                {
                    ThirdBall[i].SetActive(true);
                }
                else
                {
                    ThirdBall[i].SetActive(false);
                }
            }

            Third_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            ThirdID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            ThirdSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            //设置回复显示组件
            AI2.AI_reply = ThirdReply;
            AI2.AI_replyText = ThirdReplyText;
        }
        else if (Player._instance.MySpeed >= AI2.AISpeed && AI2.AISpeed >= AI1.AISpeed)
        {
            // Player ≥ AI2 ≥ AI1: the player wins again, but AI2 takes second and AI1 takes third.
            // Example: player 20, AI1 12, AI2 15. Ties that also fit the first branch never reach
            // this one.
            SDKTool._instan.UMStatistics(170, "球球休闲对战胜利展示次数");
            MyRankNum = 1;
            MyRankImage.sprite = rankSprites[0];
            //金币奖惩计算
            CoinNumT.text = "+" + UserData._instance.SetNumGUI(300 * AppData.Instance.getSpeed / 2);
            //第一名玩家信息页面显示
            FirstImage.sprite = Mysprite;
            First.mainTexture = Player._instance.ballMaterial.mainTexture;
            for (int i = 0; i < FirstBall.Count; i++)
            {
                if (i == AppData.Instance.curTank - 1)
                {
                    FirstBall[i].SetActive(true);
                }
                else
                {
                    FirstBall[i].SetActive(false);
                }
            }

            First_ID.text = "(我自己)" + "\n" + (GameData._instance.GetString("PlayerID", ""));
            FirstID.text = "(我自己)" + "\n" + (GameData._instance.GetString("PlayerID", ""));
            FirstSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            //设置回复显示组件
            Player._instance.My_reply = FirstReply;
            Player._instance.My_replyText = FirstReplyText;
            //第二名AI1信息页面显示
            SecondImage.sprite = AIsprite;
            Second.mainTexture = AI2.ballMaterial.mainTexture;
            for (int i = 0; i < SecondBall.Count; i++)
            {
                if (i == AI2.AIreallyBallID)
                {
                    SecondBall[i].SetActive(true);
                }
                else
                {
                    SecondBall[i].SetActive(false);
                }
            }

            Second_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            SecondID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            SecondSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            //设置回复显示组件
            AI2.AI_reply = SecondReply;
            AI2.AI_replyText = SecondReplyText;
            //第三名AI2信息页面显示
            ThirdImage.sprite = AIsprite;
            Third.mainTexture = AI1.ballMaterial.mainTexture;
            for (int i = 0; i < ThirdBall.Count; i++)
            {
                if (i == AI1.AIreallyBallID)
                {
                    ThirdBall[i].SetActive(true);
                }
                else
                {
                    ThirdBall[i].SetActive(false);
                }
            }

            Third_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            ThirdID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            ThirdSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            //设置回复显示组件
            AI1.AI_reply = ThirdReply;
            AI1.AI_replyText = ThirdReplyText;
        }
        else if ((AI1.AISpeed >= AI2.AISpeed && AI2.AISpeed >= Player._instance.MySpeed))
        {
            // AI1 ≥ AI2 ≥ player: the player is third and the failure analytics event is sent.
            // Example: AI1 20, AI2 18, player 10.
            SDKTool._instan.UMStatistics(172, "球球休闲对战失败展示次数");
            MyRankNum = 3;
            MyRankImage.sprite = rankSprites[2];
            //金币奖惩计算
            CoinNumT.text = "-" + UserData._instance.SetNumGUI(200 * AppData.Instance.getSpeed / 2);
            //第一名玩家信息页面显示
            FirstImage.sprite = AIsprite;
            First.mainTexture = AI1.ballMaterial.mainTexture;
            for (int i = 0; i < FirstBall.Count; i++)
            {
                if (i == AI1.AIreallyBallID)
                {
                    FirstBall[i].SetActive(true);
                }
                else
                {
                    FirstBall[i].SetActive(false);
                }
            }

            First_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            FirstID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            FirstSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            //设置回复显示组件
            AI1.AI_reply = FirstReply;
            AI1.AI_replyText = FirstReplyText;
            //第二名AI1信息页面显示
            SecondImage.sprite = AIsprite;
            Second.mainTexture = AI2.ballMaterial.mainTexture;
            for (int i = 0; i < SecondBall.Count; i++)
            {
                if (i == AI2.AIreallyBallID)
                {
                    SecondBall[i].SetActive(true);
                }
                else
                {
                    SecondBall[i].SetActive(false);
                }
            }

            Second_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            SecondID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            SecondSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            //设置回复显示组件
            AI2.AI_reply = SecondReply;
            AI2.AI_replyText = SecondReplyText;
            //第三名玩家信息页面显示
            ThirdImage.sprite = Mysprite;
            Third.mainTexture = Player._instance.ballMaterial.mainTexture;
            for (int i = 0; i < ThirdBall.Count; i++)
            {
                if (i == AppData.Instance.curTank - 1)
                {
                    ThirdBall[i].SetActive(true);
                }
                else
                {
                    ThirdBall[i].SetActive(false);
                }
            }

            Third_ID.text = "(我自己)" + "\n" + (GameData._instance.GetString("PlayerID", ""));
            ThirdID.text = "(我自己)" + "\n" + (GameData._instance.GetString("PlayerID", ""));
            ThirdSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            //设置回复显示组件
            Player._instance.My_reply = ThirdReply;
            Player._instance.My_replyText = ThirdReplyText;
        }
        else if ((AI1.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= AI2.AISpeed))
        {
            // AI1 ≥ player ≥ AI2: the player is second. Example: player 12, AI1 15, AI2 10. The
            // first three tests fail (12 < 15; 10 < 15; 10 < 12) and this one holds.
            SDKTool._instan.UMStatistics(172, "球球休闲对战失败展示次数");
            MyRankNum = 2;
            MyRankImage.sprite = rankSprites[1];
            //金币奖惩计算
            CoinNumT.text = "-" + UserData._instance.SetNumGUI(100 * AppData.Instance.getSpeed / 2);
            //第一名玩家信息页面显示
            FirstImage.sprite = AIsprite;
            First.mainTexture = AI1.ballMaterial.mainTexture;
            for (int i = 0; i < FirstBall.Count; i++)
            {
                if (i == AI1.AIreallyBallID)
                {
                    FirstBall[i].SetActive(true);
                }
                else
                {
                    FirstBall[i].SetActive(false);
                }
            }

            First_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            FirstID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            FirstSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            //设置回复显示组件
            AI1.AI_reply = FirstReply;
            AI1.AI_replyText = FirstReplyText;
            //第二名玩家信息页面显示
            SecondImage.sprite = Mysprite;
            Second.mainTexture = Player._instance.ballMaterial.mainTexture;
            for (int i = 0; i < SecondBall.Count; i++)
            {
                if (i == AppData.Instance.curTank - 1)
                {
                    SecondBall[i].SetActive(true);
                }
                else
                {
                    SecondBall[i].SetActive(false);
                }
            }

            Second_ID.text = "(我自己)" + "\n" + (GameData._instance.GetString("PlayerID", ""));
            SecondID.text = "(我自己)" + "\n" + (GameData._instance.GetString("PlayerID", ""));
            SecondSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            //设置回复显示组件
            Player._instance.My_reply = SecondReply;
            Player._instance.My_replyText = SecondReplyText;
            //第三名AI2信息页面显示
            ThirdImage.sprite = AIsprite;
            Third.mainTexture = AI2.ballMaterial.mainTexture;
            for (int i = 0; i < ThirdBall.Count; i++)
            {
                if (i == AI2.AIreallyBallID)
                {
                    ThirdBall[i].SetActive(true);
                }
                else
                {
                    ThirdBall[i].SetActive(false);
                }
            }

            Third_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            ThirdID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            ThirdSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            //设置回复显示组件
            AI2.AI_reply = ThirdReply;
            AI2.AI_replyText = ThirdReplyText;
        }
        else if ((AI2.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= AI1.AISpeed))
        {
            // AI2 ≥ player ≥ AI1: the player is second, AI2 first and AI1 third. Example: AI2 15,
            // player 12, AI1 10.
            SDKTool._instan.UMStatistics(172, "球球休闲对战失败展示次数");
            MyRankNum = 2;
            MyRankImage.sprite = rankSprites[1];
            //金币奖惩计算
            CoinNumT.text = "-" + UserData._instance.SetNumGUI(100 * AppData.Instance.getSpeed / 2);
            //第一名玩家信息页面显示
            FirstImage.sprite = AIsprite;
            First.mainTexture = AI2.ballMaterial.mainTexture;
            for (int i = 0; i < FirstBall.Count; i++)
            {
                if (i == AI2.AIreallyBallID)
                {
                    FirstBall[i].SetActive(true);
                }
                else
                {
                    FirstBall[i].SetActive(false);
                }
            }

            First_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            FirstID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            FirstSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            //设置回复显示组件
            AI2.AI_reply = FirstReply;
            AI2.AI_replyText = FirstReplyText;
            //第二名玩家信息页面显示
            SecondImage.sprite = Mysprite;
            Second.mainTexture = Player._instance.ballMaterial.mainTexture;
            for (int i = 0; i < SecondBall.Count; i++)
            {
                if (i == AppData.Instance.curTank - 1)
                {
                    SecondBall[i].SetActive(true);
                }
                else
                {
                    SecondBall[i].SetActive(false);
                }
            }

            Second_ID.text = "(我自己)" + "\n" + (GameData._instance.GetString("PlayerID", ""));
            SecondID.text = "(我自己)" + "\n" + (GameData._instance.GetString("PlayerID", ""));
            SecondSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            //设置回复显示组件
            Player._instance.My_reply = SecondReply;
            Player._instance.My_replyText = SecondReplyText;
            //第三名AI2信息页面显示
            ThirdImage.sprite = AIsprite;
            Third.mainTexture = AI1.ballMaterial.mainTexture;
            for (int i = 0; i < ThirdBall.Count; i++)
            {
                if (i == AI1.AIreallyBallID)
                {
                    ThirdBall[i].SetActive(true);
                }
                else
                {
                    ThirdBall[i].SetActive(false);
                }
            }

            Third_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            ThirdID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            ThirdSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            //设置回复显示组件
            AI1.AI_reply = ThirdReply;
            AI1.AI_replyText = ThirdReplyText;
        }
        else
        {
            // The only ordering left is AI2 > AI1 > player, with strict inequalities because every
            // tie was caught above. The player is third, AI2 first and AI1 second. Example: AI2
            // 20, AI1 15, player 10.
            SDKTool._instan.UMStatistics(172, "球球休闲对战失败展示次数");
            MyRankNum = 3;
            MyRankImage.sprite = rankSprites[2];
            //金币奖惩计算
            CoinNumT.text = "-" + UserData._instance.SetNumGUI(200 * AppData.Instance.getSpeed / 2);
            //第一名玩家信息页面显示
            FirstImage.sprite = AIsprite;
            First.mainTexture = AI2.ballMaterial.mainTexture;
            for (int i = 0; i < FirstBall.Count; i++)
            {
                if (i == AI2.AIreallyBallID)
                {
                    FirstBall[i].SetActive(true);
                }
                else
                {
                    FirstBall[i].SetActive(false);
                }
            }

            First_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            FirstID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            FirstSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            //设置回复显示组件
            AI2.AI_reply = FirstReply;
            AI2.AI_replyText = FirstReplyText;
            //第二名AI1信息页面显示
            SecondImage.sprite = AIsprite;
            Second.mainTexture = AI1.ballMaterial.mainTexture;
            for (int i = 0; i < SecondBall.Count; i++)
            {
                if (i == AI1.AIreallyBallID)
                {
                    SecondBall[i].SetActive(true);
                }
                else
                {
                    SecondBall[i].SetActive(false);
                }
            }

            Second_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            SecondID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            SecondSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            //设置回复显示组件
            AI1.AI_reply = SecondReply;
            AI1.AI_replyText = SecondReplyText;
            //第三名玩家信息页面显示
            ThirdImage.sprite = Mysprite;
            Third.mainTexture = Player._instance.ballMaterial.mainTexture;
            for (int i = 0; i < ThirdBall.Count; i++)
            {
                if (i == AppData.Instance.curTank - 1)
                {
                    ThirdBall[i].SetActive(true);
                }
                else
                {
                    ThirdBall[i].SetActive(false);
                }
            }

            Third_ID.text = "(我自己)" + "\n" + (GameData._instance.GetString("PlayerID", ""));
            ThirdID.text = "(我自己)" + "\n" + (GameData._instance.GetString("PlayerID", ""));
            ThirdSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            //设置回复显示组件
            Player._instance.My_reply = ThirdReply;
            Player._instance.My_replyText = ThirdReplyText;
        }
        // lastScore is only logged, and is displayed below only when it is negative. A zero or
        // positive score leaves ScoreNumT hidden, as set earlier in this method.
        Debug.LogError("我的得分：" + Player._instance.lastScore);
        if (Player._instance.lastScore < 0)
        {
            //显示SCoreNumT
            ScoreNumT.text = "积分：" + Player._instance.lastScore.ToString();
            ScoreNumT.gameObject.SetActive(true);
        }

        //按钮切换
        if (MyRankNum == 1)
        {
            // Only a first place shows the success group. Second and third both get the failure
            // group, whose buttons branch on MyRankNum.
            ButtonSuccess.SetActive(true);
            ButtonFailed.SetActive(false);
        }
        else
        {
            ButtonSuccess.SetActive(false);
            ButtonFailed.SetActive(true);
        }

        // The result UI is turned on only after every field above has been filled, so it never
        // appears half built.
        ResultUI.SetActive(true);
    }

    /// <summary>
    /// Undoes the scene changes made in OnEnable: AgainBtn is enabled again, the light points back
    /// at the track and the main music plays.
    /// </summary>
    private void OnDisable()
    {
        AgainBtn.enabled = true;
        //设置赛道照亮
        LightingTransf.rotation = Quaternion.Euler(new Vector3(90f, 0, 0));
        AudioManager._instance.PlayBGAudio("Main");
    }

    void Update()
    {
    }

    /// <summary>
    /// Hides the result UI half a second after it is started.
    /// </summary>
    IEnumerator Load()
    {
        yield return new WaitForSeconds(0.5f);
        ResultUI.SetActive(false);
    }

    /// <summary>
    /// Shared click handler: every button on the panel passes itself in, and the case is chosen by
    /// the GameObject's name. Renaming a button in the scene therefore silently drops its action.
    /// Each case plays the button sound first.
    /// </summary>
    public void onBtnLisenter(Button button)
    {
        //音频
        AudioManager._instance.PlayAudioEffect("Btn");
        switch (button.name)
        {
            // Failure option that avoids the penalty through an ad. It saves the values suffixed 1
            // (currentScore1 and the others), not the set that PayFailedBtn saves, so the two
            // failure buttons store different level states.
            case "WatchFailedBtn":
                //看广告避免惩罚按钮
                SDKTool._instan.UMStatistics(173, "球球休闲对战失败广告避免惩罚次数");
                SDKTool._instan.UMStatistics(64, "竞技模式失败后广告取消惩罚");
                // When ads are removed, the same save-and-invite steps run at once. Otherwise they
                // run only in the video callback, so nothing is saved if the ad never completes.
                if (UserData._instance.isRemoveAD)
                {
                    ResultUI.SetActive(false);
                    // MyLevelInfo is written before SaveData, ChangeLocalData and UploadScore.
                    // ChangeLocalData reads these fields back as its arguments, so the assignments
                    // must come first.
                    UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore1;
                    UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel1;
                    UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum1;
                    UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName1;
                    ConfigList._instance.LevelConfig.SaveData();
                    LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);
                    Net._Instance.UploadScore();
                    StartCoroutine(InvitaPlayer());
                }
                else
                {    
                    // Inside the callback the ad counters are incremented and MergeDlg refreshes
                    // its daily and achievement counts before the level data is saved.
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                        {
                            //视频广告次数+1      
                                AppData.Instance.getADTimes_5++;
                                MergeDlg._instance.RefreshDailyMaskNum();
                                MergeDlg._instance.RefreshAchieveNum();
                                AppData.Instance._GetADTimes++;
                                        ResultUI.SetActive(false);
                                        UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore1;
                                        UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel1;
                                        UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum1;
                                        UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName1;
                                        ConfigList._instance.LevelConfig.SaveData();
                                        LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);
                                        Net._Instance.UploadScore();
                                        StartCoroutine(InvitaPlayer());
                        });
                }
                break;
            // Failure option that pays the penalty. The current level state is saved first, and
            // then coins are deducted by rank. For MyRankNum 1 no rank block runs, so nothing is
            // deducted and no rematch invite starts.
            case "PayFailedBtn":
                //此项扣除金币按钮
                UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore;
                UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel;
                UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum;
                UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName;
                ConfigList._instance.LevelConfig.SaveData();
                LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);
                Net._Instance.UploadScore();
                //面板金币动画显示
                if (MyRankNum == 2)
                {
                    //扣除金币数量
                    if (UserData._instance.CoinNum < 100 * AppData.Instance.getSpeed / 2)
                    {
                        // The deduction is clamped at zero. Example: 150 coins, third place,
                        // getSpeed 2, penalty 200 → 150 < 200, so coins become 0 rather than -50.
                        // AppData's copy is then synced.
                        UserData._instance.CoinNum = 0;
                        AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    }
                    else
                    {
                        UserData._instance.CoinNum -= 100 * AppData.Instance.getSpeed / 2;
                        AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    }

                    //结算面板关闭
                    UIControl._instance.reduceCoinAnima.gameObject.SetActive(false);
                    // After the coin animation object and the panel are hidden, InvitaPlayer gives
                    // the AIs a chance to invite a rematch.
                    ResultUI.SetActive(false);
                    StartCoroutine(InvitaPlayer());
                }
                else if (MyRankNum == 3)
                {
                    if (UserData._instance.CoinNum < 200 * AppData.Instance.getSpeed / 2)
                    {
                        UserData._instance.CoinNum = 0;
                        AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    }
                    else
                    {
                        UserData._instance.CoinNum -= 200 * AppData.Instance.getSpeed / 2;
                        AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    }

                    //结算面板关闭
                    UIControl._instance.reduceCoinAnima.gameObject.SetActive(false);
                    ResultUI.SetActive(false);
                    StartCoroutine(InvitaPlayer());
                }


                break;
            // Success option that doubles the reward with an ad. The score is saved before the ad
            // is requested, so saving does not depend on the ad finishing.
            case "WatchSuccessBtn":
                SDKTool._instan.UMStatistics(171, "球球休闲对战胜利广告翻倍次数");
                SDKTool._instan.UMStatistics(63, "竞技模式获胜后广告翻倍");
                //保存分数
                UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore;
                UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel;
                UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum;
                UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName;
                ConfigList._instance.LevelConfig.SaveData();
                LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);
                Net._Instance.UploadScore();
                //面板金币动画显示
                //看广告获得金币（电竞币）按钮
                if (UserData._instance.isRemoveAD)
                {
                    // The amount passed is 600 × getSpeed / 2, twice GetSuccessBtn's 300 ×
                    // getSpeed / 2. The 10 passed in is the same in every CollectCoin call here.
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, 600 * AppData.Instance.getSpeed / 2);
                    //结算面板关闭
                    ResultUI.SetActive(false);
                    StartCoroutine(InvitaPlayer());
                }
                else
                {
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                        {
                            //视频广告次数+1      
                                AppData.Instance.getADTimes_5++;
                                MergeDlg._instance.RefreshDailyMaskNum();
                                MergeDlg._instance.RefreshAchieveNum();
                                AppData.Instance._GetADTimes++;
                                UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10,
                                    600 * AppData.Instance.getSpeed / 2);
                                //结算面板关闭
                                ResultUI.SetActive(false);
                                StartCoroutine(InvitaPlayer());
                        });
                }
                break;
            // Plain success option: saves the same current level state as WatchSuccessBtn and
            // passes the base 300 × getSpeed / 2 to CollectCoin with no ad.
            case "GetSuccessBtn":
                //保存分数
                UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore;
                UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel;
                UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum;
                UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName;
                ConfigList._instance.LevelConfig.SaveData();
                LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);
                Net._Instance.UploadScore();
                //面板金币动画显示
                UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, 300 * AppData.Instance.getSpeed / 2);
                //结算面板关闭
                ResultUI.SetActive(false);
                //邀请再战功能
                StartCoroutine(InvitaPlayer());
                break;
            // Leaves for the main menu. AI racers are hidden and the track is rebuilt as start,
            // checkpoint and end pieces, then clickTimes goes back to 1 before the main dialog
            // opens.
            case "ReturnBtn":
                //返回主界面按钮
                UIControl._instance.Init();
                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.clickTimes = 1;
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                break;
            // Both AI agreement flags are cleared first, so a later AcceptBtn cannot reuse old
            // answers. The entry fee is 200 × getSpeed / 2 coins.
            case "RestartBtn":
                //再战失败继续再战（只有在中途出现金币不足的情况下）
                AI1.isAgain = false;
                AI2.isAgain = false;
                //检查金币是否足够小于200 弹出提示
                if (UserData._instance.CoinNum < 200 * AppData.Instance.getSpeed / 2)
                {
                    // With too few coins only the coin tip is shown. Nothing is deducted and the
                    // panel stays open.
                    Debug.LogError("金币不足...");
                    UIControl._instance.ShowTips(TipsId.CoinTip);
                }
                else
                {
                    //金币足够可以进入别的比赛场景
                    UserData._instance.CoinNum -= 200 * AppData.Instance.getSpeed / 2;
                    // After the fee the track is cleared but not rebuilt, and the match dialog
                    // opens to start a new matchup.
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    UIControl._instance.Init();
                    RoadControl._instance.DesObjAll();
                    UIControl._instance.ShowDlg(DlgId.matchDlg);
                }

                break;
            // Player-initiated rematch. The coin check uses the same 200 × getSpeed / 2 fee, but
            // the fee is deducted later in WaitAI once an AI accepts.
            case "AgainBtn":
                //再战按钮 
                if (UserData._instance.CoinNum < 200 * AppData.Instance.getSpeed / 2)
                {
                    Debug.LogError("金币不足...");
                    UIControl._instance.ShowTips(TipsId.CoinTip);
                }
                else
                {
                    // AgainBtn is disabled before the invitation check, so when an AI has already
                    // invited, the return below leaves it disabled until OnDisable enables it
                    // again.
                    AgainBtn.enabled = false;
                    if (isAIInvitation)
                    {
                        return;
                    }
                    //玩家发送对战测试
                    isMyInvitation = true;
                    // isWait is cleared so the wait() loop starts. WaitAI sets it again when an
                    // answer comes, which ends the countdown.
                    isWait = false;
                    againBtnText.text = (waitAItime + "秒" + "\n" + "等待接受").Replace('\n', '\n');
                    // The countdown and the AI answers run side by side: wait() only updates the
                    // label, and WaitAI decides the outcome.
                    StartCoroutine(wait());
                    //AI随机时间答应对战
                    StartCoroutine(WaitAI());
                }

                break;
            case "CloseBtn":
                break;
            // Answer to an AI's invitation. The outcome depends on the isAgain flags that
            // InvitaPlayer set.
            case "AcceptBtn":
                //检查金币是否足够小于200 弹出提示
                if (UserData._instance.CoinNum < 200 * AppData.Instance.getSpeed / 2)
                {
                    // With too few coins the case exits here, so AgainBtn keeps its current state.
                    UIControl._instance.ShowTips(TipsId.CoinTip);
                    break;
                }
                //在有人点击在选择AI才可以再次点击
                AgainBtn.enabled = false;
                //两个AI都同意，则进入对战，上下浮动模式
                if (AI1.isAgain && AI2.isAgain)
                {
                    //消耗200金币
                    UserData._instance.CoinNum -= 200 * AppData.Instance.getSpeed / 2;
                    // Both AIs agreed: the fee is deducted, war mode is set and the full track is
                    // built. The race starts straight away through runDlg, not through the match
                    // dialog.
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    // isAgain is cleared on both AIs after the start so the next result panel
                    // begins with no agreement. isStart and isEnd are set so the race begins
                    // running.
                    UIControl._instance.Init();
                    UIControl._instance.gameMode = GameMode.WarMode;
                    UIControl._instance.ShowAIPlayer();
                    RoadControl._instance.DesObjAll();
                    RoadControl._instance.CreateStart();
                    RoadControl._instance.CreateWarMode();
                    RoadControl._instance.CreateEnd();
                    UIControl._instance.clickTimes = 1;
                    AI1.isAgain = false;
                    AI2.isAgain = false;
                    //"测试代码，球运动开始"
                    UIControl._instance.isStart = true;
                    UIControl._instance.isEnd = false;
                    UIControl._instance.ShowDlg(DlgId.runDlg);
                }
                //如果只有一个AI同意，那么另外一个已拒绝，则进入对战页面，不过只有自己一个球，不会上下浮动
                else if (AI1.isAgain && !AI2.isAgain)
                {
                    //消耗200金币
                    UserData._instance.CoinNum -= 200 * AppData.Instance.getSpeed / 2;
                    // Only one AI agreed: the fee is still taken and war mode is set, but the
                    // track is only cleared and the match dialog opens instead of the race.
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    UIControl._instance.Init();
                    UIControl._instance.gameMode = GameMode.WarMode;
                    UIControl._instance.ShowAIPlayer();
                    RoadControl._instance.DesObjAll();
                    UIControl._instance.clickTimes = 1;
                    UIControl._instance.ShowDlg(DlgId.matchDlg);
                }
                else if (!AI1.isAgain && AI2.isAgain)
                {
                    //消耗200金币
                    UserData._instance.CoinNum -= 200 * AppData.Instance.getSpeed / 2;
                    // Same as the branch above, for the case where only AI2 agreed. If neither
                    // agreed, no branch runs and only AgainBtn is left disabled.
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    UIControl._instance.Init();
                    UIControl._instance.gameMode = GameMode.WarMode;
                    UIControl._instance.ShowAIPlayer();
                    RoadControl._instance.DesObjAll();
                    UIControl._instance.clickTimes = 1;
                    UIControl._instance.ShowDlg(DlgId.matchDlg);
                }

                break;
            case "RefuseBtn":
                break;
        }
    }

    /// <summary>
    /// Counts the player's invite down once per second while no answer has come. It stops either
    /// when WaitAI sets isWait or when waitAItime reaches 0, so at most 30 ticks from a fresh
    /// start.
    /// </summary>
    IEnumerator wait()
    {
        while (!isWait&&waitAItime > 0)
        {
            yield return new WaitForSeconds(1f);

            waitAItime--;
            againBtnText.text = (waitAItime + "秒" + "\n" + "等待接受").Replace('\n', '\n');
        }

        // Both exit paths put the counter back to 30 and set the label to the refusal text.
        waitAItime = 30;
        // 玩家计时到0，显示对方拒绝
        againBtnText.text = "对方拒绝";
    }

    /// <summary>
    /// Plays out the AIs' answers to the player's invite on a fixed schedule: the player's bubble
    /// at once, AI1's answer after 3 seconds and AI2's answer 2 seconds later. Each answer is a
    /// coin flip from Random.Range(0, 2), which returns 0 or 1. That gives four equally likely
    /// outcomes.
    /// </summary>
    IEnumerator WaitAI()
    {
        //玩家发出再战请求
        Player._instance.My_reply.SetActive(true);
        Player._instance.My_replyText.text = "再战";
        // Random.Range(0, 2) with int arguments excludes the maximum, so each AI accepts with a
        // 50% chance when the roll is 0.
        yield return new WaitForSeconds(3f);
        //随机决定AI1是否接受
        int ran = Random.Range(0, 2);
        // AI1 accepts; its isAgain is set and its reply bubble shows the rematch text.
        if (ran == 0)
        {
            AI1.isAgain = true;
            AI1.AI_reply.SetActive(true);
            AI1.AI_replyText.text = "再战";
            yield return new WaitForSeconds(2f);
            ran = Random.Range(0, 2);
            //两个AI都接受，进入对战，上下浮动模式
            if (ran == 0)
            {
                // Both accepted (25%). isWait stops the countdown, and after one more second the
                // fee is deducted and the war-mode race starts directly. The fee is not checked
                // again here, only when AgainBtn was clicked.
                isWait = true;
                Debug.LogError("都再来。。。");
                AI2.AI_reply.SetActive(true);
                AI2.AI_replyText.text = "再战";
                AI2.isAgain = true;
                // The one-second pause lets AI2's reply show before the scene is rebuilt.
                yield return new WaitForSeconds(1f);
                //消耗200金币
                UserData._instance.CoinNum -= 200 * AppData.Instance.getSpeed / 2;
                // The whole race setup, from deducting the fee onward, follows the same order as
                // AcceptBtn's both-agree branch.
                AppData.Instance.CoinNum = UserData._instance.CoinNum;
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.WarMode;
                UIControl._instance.ShowAIPlayer();
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateWarMode();
                RoadControl._instance.CreateEnd();
                UIControl._instance.clickTimes = 1;
                AI1.isAgain = false;
                AI2.isAgain = false;
                UIControl._instance.isStart = true;
                UIControl._instance.isEnd = false;
                UIControl._instance.ShowDlg(DlgId.runDlg);
            }
            //AI1接受，AI2拒绝，进入匹配页面
            else
            {
                // Only AI1 accepted (25%): after one second the fee is taken and the match dialog
                // opens in war mode without building a track.
                isWait = true;
                Debug.LogError("1再来。。。");
                AI2.AI_reply.SetActive(true);
                AI2.AI_replyText.text = "已拒绝";
                AI2.isAgain = false;
                yield return new WaitForSeconds(1f);
                //消耗200金币
                UserData._instance.CoinNum -= 200 * AppData.Instance.getSpeed / 2;
                AppData.Instance.CoinNum = UserData._instance.CoinNum;
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.WarMode;
                UIControl._instance.ShowAIPlayer();
                RoadControl._instance.DesObjAll();
                UIControl._instance.clickTimes = 1;
                UIControl._instance.ShowDlg(DlgId.matchDlg);
            }
        }
        //AI1拒绝
        else
        {
            // AI1 refuses; AI2 is rolled two seconds later.
            AI1.isAgain = false;
            AI1.AI_reply.SetActive(true);
            AI1.AI_replyText.text = "已拒绝";
            yield return new WaitForSeconds(2f);
            ran = Random.Range(0, 2);
            //AI2接受，进入匹配页面
            if (ran == 0)
            {
                // Only AI2 accepted (25%): the same path as AI1-only, ending in the match dialog.
                isWait = true;
                Debug.LogError("2再来。。。");
                AI2.AI_reply.SetActive(true);
                AI2.AI_replyText.text = "再战";
                AI2.isAgain = true;
                yield return new WaitForSeconds(1f);
                //消耗200金币
                UserData._instance.CoinNum -= 200 * AppData.Instance.getSpeed / 2;
                AppData.Instance.CoinNum = UserData._instance.CoinNum;
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.WarMode;
                UIControl._instance.ShowAIPlayer();
                RoadControl._instance.DesObjAll();
                UIControl._instance.clickTimes = 1;
                UIControl._instance.ShowDlg(DlgId.matchDlg);
            }
            //两个AI都拒绝
            else
            {
                // Neither accepted (25%): isWait stops the countdown and no coins are deducted.
                // AgainBtn stays disabled until the panel is disabled.
                isWait = true;
                Debug.LogError("都不再来。。。");
                AI2.AI_reply.SetActive(true);
                AI2.AI_replyText.text = "已拒绝";
                AI2.isAgain = false;
            }
        }
    }

    /// <summary>
    /// Accept-button countdown, built like wait(). It ticks waitAItime down once per second until
    /// isWait is set or the counter reaches 0.
    /// </summary>
    IEnumerator load()
    {
        while (!isWait&&waitAItime > 0)
        {
            yield return new WaitForSeconds(1f);

            waitAItime--;
            acceptBtnText.text = (waitAItime + "秒" + "\n" + "接受挑战").Replace('\n', '\n');
        }

        // When it ends, the counter is reset and the accept button is disabled and tinted with
        // _color. After that the player can no longer accept this invitation.
        waitAItime = 30;
        acceptBtnText.text = "接受挑战";
        acceptBtn.enabled = false;
        acceptBtnText.color = _color;
    }

    //邀请玩家再战界面逻辑
    IEnumerator InvitaPlayer()
    {
        // Started after any result button finishes. After a random 3 to 6 second delay (the int
        // Range excludes 7), it lets the AIs invite the player unless the player has already
        // invited them. AI1 invites with a 50% chance and AI2 then joins with another 50%; if AI1
        // does not invite, AI2 invites alone with a 50% chance. Each of the four outcomes has a
        // 25% chance.
        int waittime = Random.Range(3, 7);
        //延迟N秒出结果
        yield return new WaitForSeconds(waittime);
        //延时接受对战判断
        if (isMyInvitation)
        {
            // The player's own invitation takes priority, so this coroutine does nothing else.
            Debug.LogError("玩家发送邀请...------>AI不再发送...");
        }
        else
        {
            // AgainBtn is locked while the AI answers are decided. It is enabled again only in the
            // branch where no AI invites.
            AgainBtn.enabled = false;
            //随机选AI1还是AI2还是AI都可以来
            int ran = Random.Range(0, 2);
            //随机选择AI1
            if (ran == 0)
            {
                //反馈其他AI不发送邀请
                isAIInvitation = true;
                // isAIInvitation makes a later AgainBtn click return without starting the player's
                // invite.
                AI1.isAgain = true;
                AI1.AI_reply.SetActive(true);
                AI1.AI_replyText.text = "再战";
                int ran1 = Random.Range(0, 2);
                //AI2也同意请求，则出界面选择
                if (ran1 == 0)
                {
                    // Both AIs want a rematch (25%), so the accept button is shown with a
                    // 30-second countdown. A click then leads to AcceptBtn's race branch.
                    Debug.LogError("两个都再来。。。");
                    AI2.isAgain = true;
                    isAIInvitation = true;
                    // load() is started before waitAItime and isWait are reset below. Unity runs a
                    // coroutine up to its first yield inside StartCoroutine, so load's first loop
                    // test reads the values left from OnEnable or from an earlier flow.
                    StartCoroutine(load());
                    //让玩家选择是否接受对战
                    acceptBtn.gameObject.SetActive(true);
                    acceptBtn.enabled = true;
                    waitAItime = 30;
                    acceptBtnText.text = (waitAItime + "秒" + "\n" + "接受挑战").Replace('\n', '\n');
                    isWait = false;
                    yield return new WaitForSeconds(1f);
                    Debug.LogError("11111");
                    AI2.AI_reply.SetActive(true);
                    AI2.AI_replyText.text = "再战";
                }
                //AI1同意，AI2不同意，进自己对战模式
                else
                {
                    // Only AI1 wants a rematch (25%). The accept button is offered the same way,
                    // and AI2's refusal bubble appears one second later.
                    Debug.LogError("1再来。。。");
                    AI2.isAgain = false;
                    //让玩家选择是否接受对战
                    StartCoroutine(load());
                    acceptBtn.gameObject.SetActive(true);
                    acceptBtn.enabled = true;
                    waitAItime = 30;
                    acceptBtnText.text = (waitAItime + "秒" + "\n" + "接受挑战").Replace('\n', '\n');
                    isWait = false;
                    yield return new WaitForSeconds(1f);
                    AI2.AI_reply.SetActive(true);
                    AI2.AI_replyText.text = "已拒绝";
                }
            }
            //随机选节AI2
            else
            {
                // AI1 does not invite in this branch. Whether a rematch is offered depends on
                // AI2's roll alone.
                AI1.isAgain = false;
                int ran2 = Random.Range(0, 2);
                if (ran2 == 0)
                {
                    Debug.LogError("2再来。。。");
                    AI2.AI_reply.SetActive(true);
                    AI2.AI_replyText.text = "再战";
                    AI2.isAgain = true;
                    //反馈其他AI不发送邀请
                    isAIInvitation = true;
                    //让玩家选择是否接受对战
                    StartCoroutine(load());
                    acceptBtn.gameObject.SetActive(true);
                    acceptBtn.enabled = true;
                    waitAItime = 30;
                    acceptBtnText.text = (waitAItime + "秒" + "\n" + "接受挑战").Replace('\n', '\n');
                    isWait = false;
                    yield return new WaitForSeconds(1f);
                    AI1.AI_reply.SetActive(true);
                    AI1.AI_replyText.text = "已拒绝";
                }
                //发起对战，但两个AI不同意
                else
                {
                    // Neither AI invites (25%): both reply bubbles are hidden rather than shown.
                    // The invitation flag is cleared and AgainBtn is enabled so the player can
                    // still invite.
                    Debug.LogError("两个都不再来。。。");
                    AI2.AI_reply.SetActive(false);
                    AI2.AI_replyText.text = "已拒绝";
                    AI1.AI_reply.SetActive(false);
                    AI1.AI_replyText.text = "已拒绝";
                    AI2.isAgain = false;
                    //反馈其他AI不发送邀请
                    isAIInvitation = false;
                    AgainBtn.enabled = true;
                }
            }

        }
    }
      
    
}
