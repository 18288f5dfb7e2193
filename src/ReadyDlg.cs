/*
 * Drives the pre-match screen. Each enable fills the ticket cost, the promotion reward, the
 * player's name, avatar, rank, next rank and score bar, and places a strip of rank cards so the
 * current rank sits at the origin. Cards are created once into _levelInfo and kept in
 * UserData.levelItemList, which Refresh walks to tint them and light their stars. Update slides
 * the strip 400 units per arrow press, and both directions share target and tTimer. onBtnLisenter
 * starts a match by coins or video ad, opens tips, or rebuilds the road and returns to the main
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 准备开始界面
/// </summary>
public class ReadyDlg : MonoBehaviour
{

    [Header("升段奖励显示")]
    public Text UpLvJiangli;

    [Header("门票消耗显示")]
    public Text UseCoin;

    [Header("玩家ID")]
    public Text myName;
    [Header("玩家头像")]
    public Image myTouxiang;
    [Header("玩家段位头像框")]
    public Image myTouxiangImage;
    [Header("玩家当前段位文本显示")]
    public Text myLevel;
    [Header("当玩家达到最高段位时不再显示下一段位")]
    public GameObject nextInfo;
    [Header("玩家下一段位图标显示")]
    public Image nextLevelImage;
    [Header("玩家下一段位文本显示")]
    public Text nextLevel;
    [Header("玩家当前段位积分进度条")]
    public Slider myScoreSlider;
    [Header("玩家当前进度积分比例显示")]
    public Text myScore;

    /// <summary>
    /// Copied from the player's current rank in OnEnable; score and maxScore build the score text
    /// and slider ratio.
    /// </summary>
    private int score;
    private int maxScore;
    private int starNum;

    /// <summary>
    /// 展示段位信息
    /// </summary>

    [Header("点击切换查看的段位信息")]
    public RectTransform _levelInfo;

    [Header("左右按钮的显示与隐藏")]
    public GameObject _leftBtn;
    public GameObject _rightBtn;

    [Header("需要滑动到的目标点")]
    public Vector3 target;

    [Header("是否点击左滑")]
    public bool isLeft = false;

    [Header("是否点击右滑")]
    public bool isRight = false;

    [Header("段位信息预制")]
    public LevelItem levelItem;

    /// <summary>
    /// Lerp factor for the running slide, reset to 0 on each accepted arrow press.
    /// </summary>
    private float tTimer = 0.0f;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Builds one card per rank entry except the first: card i shows entry i+1's sprite and name at
    /// x = i*400, so 8 entries give 7 cards at 0 to 2400. Only the card whose index equals
    /// LevelIndex lights stars, up to StartNum. Cards are appended to UserData.levelItemList, the
    /// list Refresh depends on.
    /// </summary>
    void CreatItem()
    {
        LevelConfig levelConfig = ConfigList._instance.LevelConfig;
        for (int i = 0; i < levelConfig._LevelInfo.Count - 1; i++)
        {

            LevelItem item = Instantiate(levelItem);
            item.transform.parent = _levelInfo;

            // Setting transform.parent keeps the world transform, so local scale and position are
            // set afterwards to place the card in strip coordinates.
            item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            item.GetComponent<RectTransform>().localPosition = new Vector3(i * 400, 0, 0);

            item._levelImage.sprite = UserData._instance._LevelSprites[UserData._instance._LevelInfoList[i + 1].LevelIndex];
            item._levelName.text = UserData._instance._LevelInfoList[i + 1].Name;
            if (i == UserData._instance.MyLevelInfo.LevelIndex)
            {

                for (int j = 0; j < item._levelStarList.Count; j++)
                {
                    if (j < UserData._instance.MyLevelInfo.StartNum)
                    {
                        item._levelStarList[j].SetActive(true);
                    }
                    else
                    {

                        item._levelStarList[j].SetActive(false);
                    }
                }
            }
            else
            {
                foreach (GameObject star in item._levelStarList)
                {
                    star.SetActive(false);
                }

            }
            UserData._instance.levelItemList.Add(item);
        }
    }

    /// <summary>
    /// Tints every card against LevelIndex: earlier cards are white with all stars, the current
    /// card is white with StartNum stars, and later cards are darkened with none. Example:
    /// LevelIndex 2 and StartNum 1 light all stars on cards 0 and 1, one star on card 2, and none
    /// after.
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < UserData._instance.levelItemList.Count; i++)
        {
            LevelItem item = UserData._instance.levelItemList[i];

            if (i < UserData._instance.MyLevelInfo.LevelIndex)
            {
                item._levelImage.color = new Color(255, 255, 255, 255);
                foreach (GameObject star in item._levelStarList)
                {
                    star.SetActive(true);
                }
            }
            else if (i == UserData._instance.MyLevelInfo.LevelIndex)
            {
                item._levelImage.color = new Color(255, 255, 255, 255);

                for (int j = 0; j < item._levelStarList.Count; j++)
                {
                    if (j < UserData._instance.MyLevelInfo.StartNum)
                    {
                        item._levelStarList[j].SetActive(true);
                    }
                    else
                    {

                        item._levelStarList[j].SetActive(false);
                    }
                }
            }
            else
            {
                item._levelImage.color = new Color(0 / 255f, 11 / 255f, 82 / 255f, 255.0f / 255);
                foreach (GameObject star in item._levelStarList)
                {
                    star.SetActive(false);
                }

            }
        }
    }

    void OnEnable()
    {
        // Reward and ticket scale with getSpeed by the same formula as the coin check in
        // onBtnLisenter; getSpeed 2 shows x500 and 200.
        UpLvJiangli.text = "x" + UserData._instance.SetNumGUI(500 * AppData.Instance.getSpeed / 2);
        UseCoin.text = UserData._instance.SetNumGUI(200 * AppData.Instance.getSpeed / 2);

        // Cards are built only while the strip is empty, so reopening reuses them and only Refresh
        // updates them.
        if (_levelInfo.childCount < 1)
        {
            CreatItem();
        }

        Refresh();

        isLeft = false;
        isRight = false;

        // Shifting by -LevelIndex*400 puts the current card at the origin; LevelIndex 3 gives x =
        // -1200, so both arrows show. The checks match Update's, so the arrows are right before
        // the first frame.
        _levelInfo.localPosition = new Vector3(-UserData._instance.MyLevelInfo.LevelIndex * 400, 0, 0);
        if (_levelInfo.localPosition.x <= -2400)
        {
            _leftBtn.SetActive(true);
            _rightBtn.SetActive(false);
        }
        else if (_levelInfo.localPosition.x >= 0)
        {
            _leftBtn.SetActive(false);
            _rightBtn.SetActive(true);
        }
        else
        {
            _leftBtn.SetActive(true);
            _rightBtn.SetActive(true);
        }


        myName.text = GameData._instance.GetString("PlayerID", "");
        myTouxiang.sprite = UserData._instance._touxiangSprites[GameData._instance.GetInt("TouxiangID", 0)];
        myTouxiangImage.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
        myLevel.text = UserData._instance.MyLevelInfo.Name;
        // At or past the last entry's LevelIndex the player holds the top rank, so the next-rank
        // panel takes the last entry and is hidden.
        if (UserData._instance.MyLevelInfo.LevelIndex >= UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex)
        {
            nextLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex];
            nextLevel.text = UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].Name;
            nextInfo.SetActive(false);
        }
        else
        {
            nextLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.MyLevelInfo.LevelIndex + 1];
            nextLevel.text = UserData._instance._LevelInfoList[UserData._instance.MyLevelInfo.LevelIndex + 2].Name;
            nextInfo.SetActive(true);
        }

        starNum = UserData._instance.MyLevelInfo.StartNum;
        score = UserData._instance.MyLevelInfo.Score;
        // The target score comes from the entry after LevelIndex; score 30 against 120 shows
        // 30/120 and a slider value of 0.25. The float casts keep the ratio from truncating to 0.
        maxScore = UserData._instance._LevelInfoList[(UserData._instance.MyLevelInfo.LevelIndex + 1)].Score;
        myScore.text = score + "/" + maxScore;
        myScoreSlider.value = (float)score / (float)maxScore;
    }

    // Update is called once per frame
    void Update()
    {
        // At x <= -2400 the strip shows the last card, so only left is offered; at x >= 0 it shows
        // the first, so only right is.
        if (_levelInfo.localPosition.x <= -2400)
        {
            _leftBtn.SetActive(true);
            _rightBtn.SetActive(false);
        }
        else if (_levelInfo.localPosition.x >= 0)
        {
            _leftBtn.SetActive(false);
            _rightBtn.SetActive(true);
        }
        else
        {
            _leftBtn.SetActive(true);
            _rightBtn.SetActive(true);
        }

        if (isLeft)
        {
            // tTimer grows 5/3 per second and reaches 1 after 0.6 s. Lerping from the current x
            // with a rising factor covers a larger share each frame, so the slide eases out and
            // lands on target. A left slide ends once x reaches target from below, a right slide
            // once it reaches it from above.
            tTimer += Time.deltaTime * 5 / 3;
            float t = tTimer;
            Vector3 dic = new Vector3(target.x, _levelInfo.localPosition.y, _levelInfo.localPosition.z);
            _levelInfo.localPosition = new Vector3(Mathf.Lerp(_levelInfo.localPosition.x, dic.x, t), _levelInfo.localPosition.y, _levelInfo.localPosition.z);
            if (_levelInfo.localPosition.x >= target.x)
            {
                isLeft = false;
                t = 0;
            }
        }
        if (isRight)
        {
            tTimer += Time.deltaTime * 5 / 3;
            float t = tTimer;
            Vector3 dic = new Vector3(target.x, _levelInfo.localPosition.y, _levelInfo.localPosition.z);
            _levelInfo.localPosition = new Vector3(Mathf.Lerp(_levelInfo.localPosition.x, dic.x, t), _levelInfo.localPosition.y, _levelInfo.localPosition.z);
            if (_levelInfo.localPosition.x <= target.x)
            {

                isRight = false;
                t = 0;
            }
        }
    }

    /// <summary>
    /// Dispatches on the button's GameObject name, so scene names must match these cases; other
    /// names only play the click.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
       
        switch (btn.name)
        {
            case "leftBtn":
                // A left press is ignored during a left slide; otherwise the target is 400 units
                // right, bringing the previous rank's card to the origin.
                if (isLeft)
                    break;

                tTimer = 0;
                isLeft = true;
                target = new Vector3(_levelInfo.localPosition.x + 400, _levelInfo.localPosition.y, _levelInfo.localPosition.z);
                break;
            case "rightBtn":
                // A right press targets 400 units left, bringing the next rank's card to the
                // origin.
                if (isRight)
                    break;

                tTimer = 0;
                isRight = true;
                target = new Vector3(_levelInfo.localPosition.x - 400, _levelInfo.localPosition.y, _levelInfo.localPosition.z);
                break;

            case "ruleBtn":
                UIControl._instance.ShowTips(TipsId.RuleTip);
                break;
            case "scoreBtn":

                UIControl._instance.ShowTips(TipsId.ScoreTip);
                break;

            case "WatchStartBtn":             

                SDKTool._instan.UMStatistics(169, "球球休闲对战广告开始游戏次数");
                SDKTool._instan.TrackStatistics("event_10");
                SDKTool._instan.UMStatistics(62, "竞技模式点击广告开始游戏");
                // The match dialog opens only inside the ad callback, after the ad counters rise
                // and the merge dialog's daily and achievement counts refresh.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", delegate {
                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    Debug.Log("看视频开始匹配...");
                    UIControl._instance.ShowDlg(DlgId.matchDlg);
                });
                break;
            case "startRankBtn":

                SDKTool._instan.UMStatistics(168, "球球休闲对战金币开始游戏次数");
                // Uses the same ticket formula as the label. Too few coins only shows a tip;
                // otherwise the cost is deducted, copied to AppData, and matching opens.
                if (UserData._instance.CoinNum < 200 * AppData.Instance.getSpeed / 2)
                {
                    Debug.LogError("金币不足，无法开始比赛...");
                    UIControl._instance.ShowTips(TipsId.CoinTip);
                }
                else
                {
                    UserData._instance.CoinNum -= 200 * AppData.Instance.getSpeed / 2;
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    UIControl._instance.ShowDlg(DlgId.matchDlg);
                }
                break;
            case "returnBtn":

                // The road is destroyed before start, checkpoints and end are recreated, so the
                // main screen gets a fresh course.
                UIControl._instance.clickTimes = 1;
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UserData._instance.RandomType();
                break;
        }
    }
}
