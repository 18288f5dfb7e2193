/*
 * Holds the player's runtime state as a singleton MonoBehaviour. Awake publishes the instance and
 * loads progress IDs, item counts and currencies from GameData keys and AppData fields; Start
 * applies the remove-ads visibility, the boost flags and the selected ball texture; OnDisable
 * writes coins, diamonds, speed and skin count back. Update counts both boost timers down in
 * unscaled time and toggles the MergeDlg effect objects. The rest are helpers for clearing placed
 * obstacle items, waiting on an animation or a delay, picking a random unlocked ball, comparing
 * the stored login day with today and shortening large numbers with a suffix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class UserData : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake and read statically elsewhere; if more than one UserData wakes, the last
    /// one assigned wins.
    /// </summary>
    public static UserData _instance;
    [Header("拖尾名字")]
    public List<string> TailName;
    [Header("每日任务顺序图标")]
    public List<Sprite> dailySprites;
    [Header("每日任务信息")]
    public List<string> dailyInfo;
    [Header("每日任务数值列表--不可修改")]
    public List<int> dailyMask = new List<int> { 20,5000,100,5,5 };
    [Header("每日任务奖励钻石数量列表")]
    public List<int> dailyReward = new List<int> { 5,5,5,10,5};

    [Header("成就任务信息")]
    public List<string> achieveInfo;
    [Header("成就任务数值列表--不可修改")]
    public List<int> achieveMask = new List<int> { 30,5000,3000,1,20,100,15000,5000,10,100,200,40000,10000,30,300,500,100000,15000,50,500,100,200000,20000,80,1000 };
    [Header("成就任务奖励钻石数量列表")]
    public List<int> achieveReward = new List<int> { 3,3,3,3,3,5,5,5,5,5,10,10,10,10,10,20,20,20,20,20,30,30,30,30,30};
    [Header("钻石购买价格数组")]
    public List<int> diaPriceList;
    [Header("是否过关")]
    public bool isPass = false;
    [Header("是否解锁新关卡")]
    public bool isJiesuo = false;



    #region  广告租金相关
    [Header("去除广告后需要隐藏的对象组")]
    public List<GameObject> hideList;
    [Header("去除广告后需要显示的对象组")]
    public List<GameObject> showList;
    [Header("主界面和设置界面去除广告按钮在购买一次后隐藏")]
    public List<GameObject> removeADbtns;
    [Header("是否去除广告")]
    public bool isRemoveAD = false;

    #endregion
    /// <summary>
    /// When true, WaitCoinOver waits 3 seconds in total instead of 1.5.
    /// </summary>
    public bool isThreeGet = false;
    #region 玩家相关

    [Header("玩家选择的属性")]
    public int MyPatch = 0;//0线性;   1非线性
    [Header("是否显示试用皮肤UI")]
    public bool isTrySkin = false;
    [Header("试用的皮肤")]
    public int tryId = 0;//试用的皮肤下标--播图
    [Header("试用皮肤下标列表")]
    public List<int> trySkinList = new List<int>();
    [Header("试用皮肤对应的提示语")]
    public List<string> trySkinWordsList = new List<string>();

    [Header("是否可以观看视频")]
    public bool isWatched = true;




    [Header("玩家拥有的护盾数量")]
    public int HuzhaoNum = 0;

    [Header("玩家拥有的飞碟数量")]
    public int FeidieNum = 0;




    [Header("收益速度")]
    public double getSpeed = 0;
    [Header("钻石数量")]
    public double DiamondNum = 0;
    [Header("金币数量")]
    public double CoinNum = 0;
    [Header("皮肤碎片")]
    public int SkinNum = 0;

    [Header("在对应关卡的时间限定")]
    public List<int> TimeLimits;
    [Header("当前选择关卡")]
    public int currentPointID = 0;
    [Header("当前解锁的最高等级关卡")]
    public int MaxPointID;



    [Header("保存段位信息预制，创建一次之后每次进入就刷新数据")]
    public List<LevelItem> levelItemList;


    [Header("是否处于新手教学阶段")]
    public int isTeach=1;



    [Header("玩家段位头像框贴图")]
    public List<Sprite> _LevelTouxiangSprites;

    [Header("玩家段位贴图")]
    public List<Sprite> _LevelSprites;
    [Header("玩家当前段位信息")]
    public LevelInfo MyLevelInfo;
    [Header("段位升级信息表")]
    public List<LevelInfo> _LevelInfoList;
    [Header("对战模式超越挑衅话语")]
    public List<string> wordList;
    [Header("上次登录信息")]
    public string lastLogIn = "LastLogIn";
    #endregion

    #region 球球方面

    [Header("玩家或者AI球在跑道上放的道具")]

    public List<Obstem> obsList;


    #region ballInfo;
    [Header("是否开了声音")]
    public bool soundBool = false;
    [Header("进行游戏的小球")]
    public Material ball;

    [Header("是否选择了随机小球")]
    public bool isRandom = false;

    [Header("当前选择的小球皮肤ID<包括随机到的小球ID>")]
    public int reallyBallID = 0;
    [Header("当前选择小球的皮肤ID")]
    public int chooseBallID = 0;

    [Header("当前点击预览的小球的皮肤ID")]
    public int currentBallID = 0;
    [Header("小球皮肤贴图数组")]
    public List<Texture> ballTexture;
    [Header("小球皮肤对应的死亡特效颜色数组")]
    public List<Color> ballBoomColors;
    [Header("ID表")]
    public List<RankingNameInfo> _rankingNameInfoList;

    [Header("头像列表")]
    public List<Sprite> _touxiangSprites;
    [Header("关卡模式下躲避障碍物赞叹语贴图")]
    public List<Sprite> praiseSprites;

    [Header("终点结算前当前积分")]
    public int currentScore1 = 0;
    [Header("终点结算前当前星星数量")]
    public int currentStarNum1 = 0;
    [Header("终点结算前当前段位下标")]
    public int currentLevel1 = 0;
    [Header("终点结算前当前段位名字")]
    public string currentLevelName1 = "";
    [Header("终点结算前最大积分")]
    public int maxScore1 = 0;
    [Header("终点结算前最大星星数量")]
    public int maxStarNum1 = 0;
    [Header("终点结算前最高段位下标")]
    public int maxLevel1 = 0;



    [Header("终点结算前当前积分")]
    public int currentScore = 0;
    [Header("终点结算前当前星星数量")]
    public int currentStarNum = 0;
    [Header("终点结算前当前段位下标")]
    public int currentLevel = 0;
    [Header("终点结算前当前段位名字")]
    public string currentLevelName = "";
    [Header("终点结算前最大积分")]
    public int maxScore = 0;
    [Header("终点结算前最大星星数量")]
    public int maxStarNum = 0;
    [Header("终点结算前最高段位下标")]
    public int maxLevel = 0;

    [Header("复活次数")]
    public int ReviveTime = 0;

    [Header("当前速度档次")]
    public int speedId = 0;
    [Header("当前关卡的速度,关卡模式")]
    public float checkpointSpeed = 0;
    [Header("当前所选的主题的ID")]
    public int themeId = 0;
    [Header("是否复活过了")]
    public bool inSituRevive = false;


    [Header("跳跃是否结束")]
    public bool jumpBool=false;
    [Header("当前关卡的跳板数量")]
    public int jumpNum = 0;
    [Header("跳跃当前是第几关")]
    public int jumpCheckpointId = 0;//跳跃当前是第几关
    [Header("跳跃解锁的最大关卡ID")]
    public int jumpMaxID = 0;

    [Header("收集相同球的当前关卡的id")]
    public int sameBallCheckPointId = 0;//收集相同球的当前关卡的id
    [Header("收集相同球的最大关卡ID")]
    public int sameBallMaxID = 0;

    [Header("收集单词的当前关卡的id")]
    public int wordGameCheckPointId = 0;//收集单词的当前关卡的id
    [Header("收集单词的最大关卡ID")]
    public int wordGameMaxID = 0;

    [Header("障碍球的颜色")]
    public List<Color> ObsPlayerColor;
    #endregion
    #region 建造
    [Header("每一局获得金币的数量")]
    public double getCoinNumOnce = 0;//基数
    #endregion
    #endregion
    #region 登录处理
    [Header("进入游戏的次数")]
    public int _gameTimes = 0;
    #endregion
    #region 等级

    [Header("玩家当前等级")]
    public int MyLevel = 0;
    [Header("玩家当前等级经验值")]
    public double currentExp = 0;
    [Header("玩家当前等级升级需要的经验值")]
    public double upExp = 0;
    #endregion

    #region 皮肤
    [Header("球球皮肤数组")]
    public List<Sprite> ballInfoSprites;
    [Header("球球名字数组")]
    public List<string> ballInfoNames;
    [Header("球球皮肤简介")]
    public List<string> balllInfoWords;
    #endregion

    #region 双倍获取速度
    [Header("是否双倍获取速度")]
    public bool isDoubleSpeed = false;
    [Header("双倍获取速度计时器")]
    public float _endTimer = 0;
    [Header("是否5倍获取")]
    public bool isFiveCoin = false;
    [Header("5倍获取计时器")]
    public float F_cointimer = 0;
    [Header("存储空投")]
    public int giftNum = 0;
    #endregion

    #region 失败机会
    [Header("拥有的复活爱心数量")]
    public double _xinNum = 0;
    [Header("是否在复活界面缺少爱心点击复活")]
    public bool isClickRelive = false;
    #endregion
    #region 新手教学
    [Header("是否教学")]
    public bool isR_teach = false;
    #endregion

    #region 进入游戏流程
    [Header("是否处于游戏中")]
    public bool isPlaying = false;
    #endregion

    private void Awake()
    {
        // Set before any loading so the instance is available as early as possible.
        _instance = this;
        // Every GameData read falls back to its default (0 or false) when the key was never saved.
        _gameTimes = GameData._instance.GetInt("_gameTimes", 0);
        jumpCheckpointId = GameData._instance.GetInt("JumpCurrentID", 0);
        jumpMaxID = GameData._instance.GetInt("JumpMaxID", 0);
        sameBallCheckPointId = GameData._instance.GetInt("SameBallCurrentID", 0);
        sameBallMaxID = GameData._instance.GetInt("SameBallMaxID", 0);
        wordGameCheckPointId = GameData._instance.GetInt("WordGameCurrentID", 0);
        wordGameMaxID = GameData._instance.GetInt("WordGameMaxID", 0);
       
        isRemoveAD = GameData._instance.GetBool("isRemoveAD", false);

        MyPatch = GameData._instance.GetInt("MyPatch", 0);
        HuzhaoNum = GameData._instance.GetInt("Huzhao", 0);
        FeidieNum = GameData._instance.GetInt("Feidie", 0);
        SkinNum = GameData._instance.GetInt("Skin", 0);
        // getSpeed, CoinNum and DiamondNum are written back to AppData in OnDisable; _xinNum,
        // MyLevel and currentExp are only read here.
        getSpeed = AppData.Instance.getSpeed;
        CoinNum = AppData.Instance.CoinNum;
        _xinNum = AppData.Instance._xinNum;
        DiamondNum = AppData.Instance.DiamondNum;
        MyLevel = AppData.Instance.MyLevel;
        currentExp = AppData.Instance.currentExp;


        // upExp is 6 * 2.2^(MyLevel-1) truncated to a whole number: level 1 gives 6, level 2 gives
        // 13.2, stored as 13, level 3 gives 29.04, stored as 29, and level 0 gives about 2.73,
        // stored as 2.
        upExp = (int)(6f * Mathf.Pow(2.2f, MyLevel - 1));
        MaxPointID = GameData._instance.GetInt("MaxPointID", 0);
        currentPointID = GameData._instance.GetInt("currentPointID", 0);
        Application.targetFrameRate = 60;
        // Refresh has an empty body, so this call changes nothing.
        Refresh();
        _rankingNameInfoList = ConfigList._instance.RankingNameConfig._RankingNameInfo;
        _LevelInfoList = ConfigList._instance.LevelConfig._LevelInfo;
        // Takes entry 0 of the level table, so LevelConfig._LevelInfo must not be empty.
        MyLevelInfo = ConfigList._instance.LevelConfig._LevelInfo[0];//初始化第一个就好
        // Marks role 0 unlocked on every start. Together with a non-empty RoleConfig, this gives
        // RandomType's loop at least one index it accepts.
        GameData._instance.SetBool("Player0", true);//第一个默认解锁
    }
    // Use this for initialization
    void Start()
    {
        

        // MergeDlg may be absent from the scene, so every use of it below is guarded.
        if (MergeDlg._instance != null)
        {
            MergeDlg._instance.mergeLighting.SetActive(true);
            MergeDlg._instance.gameLighting.SetActive(false);
        }

        // Both boost timers are copied from AppData here, so a boost still running goes on.
        _endTimer = AppData.Instance._endTimer;
        F_cointimer = AppData.Instance.F_cointimer;

        if (AppData.Instance._endTimer > 0)
        {
            isDoubleSpeed = true;
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.SpeedEffect.SetActive(true);
            }
        }
        else//进入时候小于0
        {

            isDoubleSpeed = false;
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.SpeedEffect.SetActive(false);
            }
        }



        if (AppData.Instance.F_cointimer > 0)
        {
            isFiveCoin = true;
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.AddEffect.SetActive(true);
            }
        }
        else
        {
            isFiveCoin = false;
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.AddEffect.SetActive(false);
            }
        }

        // Cleared on every Start, so it never carries over from an earlier run.
        isJiesuo = false;

        // Ad removal turns off removeADbtns and hideList and turns on showList; without ad removal
        // the three groups are set the opposite way.
        if (isRemoveAD)
        {
            foreach (GameObject item in removeADbtns)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in hideList)
            {
                item.SetActive(false);

            }

            foreach (GameObject item in showList)
            {
                item.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject item in removeADbtns)
            {
                item.SetActive(true);
            }

            foreach (GameObject item in hideList)
            {
                item.SetActive(true);

            }

            foreach (GameObject item in showList)
            {
                item.SetActive(false);
            }
        }

        // The three ball IDs are loaded here rather than in Awake. reallyBallID must be a valid
        // index into ballTexture.
        reallyBallID = GameData._instance.GetInt("reallyBallID", 0);
        chooseBallID = GameData._instance.GetInt("chooseBallID", 0);
        currentBallID = GameData._instance.GetInt("currentBallID", 0);
        // Sets the texture on the shared material, so every renderer using that material shows the
        // chosen skin.
        ball.mainTexture = ballTexture[reallyBallID];
    }


    /// <summary>
    /// Only getSpeed, CoinNum, DiamondNum and SkinNum are saved here; SkinNum goes to the "Skin"
    /// key that Awake reads.
    /// </summary>
    private void OnDisable()
    {
        AppData.Instance.getSpeed = getSpeed;


        AppData.Instance.CoinNum = CoinNum;
        AppData.Instance.DiamondNum = DiamondNum;
        GameData._instance.SetInt("Skin", SkinNum);
    }
    // Update is called once per frame
    void Update()
    {
        if (isDoubleSpeed)
        {
            // Update checks MergeDlg._instance for null, as Start does.
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.SpeedEffect.SetActive(true);
            }
            // At 60 frames per second a 10-second timer drops by about 0.0167 each frame. On the
            // frame it reaches 0 or less it is clamped to 0 and the flag cleared, and the effect
            // is hidden on the next frame by the else branch.
            _endTimer -= Time.unscaledDeltaTime;
            if (_endTimer <= 0)
            {//双倍的时候小于0
                _endTimer = 0;
                isDoubleSpeed = false;
            }
        }
        else
        {
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.SpeedEffect.SetActive(false);
            }
        }


        if (isFiveCoin)
        {
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.AddEffect.SetActive(true);
            }
            F_cointimer -= Time.unscaledDeltaTime;
            // Same countdown as the double-speed timer. The DragOnPic items are refreshed only on
            // the frame the five-times boost ends.
            if (F_cointimer <= 0)
            {
                F_cointimer = 0;
                isFiveCoin = false;
                //建造页面刷新
                if (MergeDlg._instance != null)
                {
                    foreach (DragOnPic item in MergeDlg._instance.drags)
                    {
                        item.Refresh();
                    }
                }
            }
        }
        else
        {
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.AddEffect.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Calls restore on every item before dropping the list, so a second call in a row has nothing
    /// to restore.
    /// </summary>
    public void Restore()
    {
        for (int i = 0; i < obsList.Count; i++)
        {
            obsList[i].restore();
        }
        obsList = new List<Obstem>();
    }

    public void Refresh()
    {
    }

    /// <summary>
    /// Coroutine to run with StartCoroutine. It checks IsPlaying once per frame and runs act when
    /// the clip is no longer playing. If the clip is not playing on the first check, act runs at
    /// once; a null act is skipped.
    /// </summary>
    public IEnumerator AnimListener(Animation anim, string animName, System.Action act = null)
    {

        while (anim.IsPlaying(animName))
        {
            yield return null;
        }
        if (act != null)
        {
            act();
        }
    }
    //随机数

    public void RandomType()
    {
        // Does nothing unless the random-ball option is on.
        if (!isRandom)
        {
            return;
        }

        RoleConfig rconfig = ConfigList._instance.RoleConfig;
        Debug.LogError(rconfig._RoleInfo.Count);
        int num = 0;
        while (true)
        {
            // The int overload of Random.Range excludes its maximum, so num is in 0..Count-1.
            // Draws repeat until one lands on a role whose "Player"+index flag is true.
            num = Random.Range(0, rconfig._RoleInfo.Count);

            if (GameData._instance.GetBool("Player" + num, false) == false)
            {//球没解锁--继续随机
                continue;
            }

            //解锁了-跳出
            break;

        }
        Debug.LogError("选择的ID：" + num);
        reallyBallID = num;
        // The pick is saved and applied to the shared material, so num must also be a valid index
        // into ballTexture.
        GameData._instance.SetInt("reallyBallID", num);
        ball.mainTexture = ballTexture[num];
    }
    //0不到一天 1没有记录或相差一天及以上 -1记录时间晚于当前时间
    public int CheckLastLogIn()
    {
        // A missing key yields the empty-string default, which takes the no-record branch.
        string processstr = GameData._instance.GetString(lastLogIn, "");
        int year, month, day;
        if (processstr.CompareTo("") == 0)
        {//没有记录
            return 1;
        }
        else//有记录
        {
            // Characters 0-3 give the year, 4-5 the month and 6 onward the day. A shorter or
            // non-numeric string makes int.Parse or Remove throw.
            year = int.Parse(processstr.Remove(4));
            month = int.Parse(processstr.Remove(0, 4).Remove(2));
            day = int.Parse(processstr.Remove(0, 6));
            DateTime lastLogInTime = new DateTime(year, month, day);
            DateTime currentTime = DateTime.Today;

            // Both values are midnights, so Days is a whole day count, and it is negative only
            // when the stored day is later than today.
            if ((currentTime - lastLogInTime).Days == 0)//小于一天
            {
                return 0;
            }
            else if ((currentTime - lastLogInTime).Days >= 1)//大于等于一天
            {
                return 1;
            }
            else
            {
                return -1;
            }

        }


    }

    /// <summary>
    /// WaitForSeconds follows scaled time; ac is called once after the waits.
    /// </summary>
    public IEnumerator WaitCoinOver(System.Action ac)
    {
        if (isThreeGet)
        {
            yield return new WaitForSeconds(1.5f);
        }
        yield return new WaitForSeconds(1.5f);
        ac();
    }

    /// <summary>
    /// Each band divides by a power of 1000 and copies the digits up to the decimal point plus one
    /// digit after it, then adds a suffix. For example, 1234 gives k = 1.234 and "1.2K", 1500000
    /// gives "1.5M", and 5000 gives k = 5 with no point, so the result is "5K". A negative input is
    /// shortened by its absolute value.
    /// </summary>
    public string SetNumGUI(double num)
    {
        string str = "";
        if (num < 0)
        {
            num = -num;
            return SetNumGUI(num);
        }
        else if (num >= 1000 && num < 1000000)
        {
            double k = num / 1000f;
            // Set once the '.' is copied, so the next character is added and the loop stops. The
            // extra digit is truncated, not rounded: 1299 gives "1.2K".
            bool isPeople = false;
            foreach (var item in k.ToString())
            {
                if (isPeople)
                {
                    str += item;
                    break;
                }
                if (item == '.')
                {
                    isPeople = true;
                }
                str += item;
            }
            str += 'K';

        }
        else if (num >= 1000000 && num < 1000000000)
        {
            double k = num / 1000000f;
            bool isPeople = false;
            foreach (var item in k.ToString())
            {
                if (isPeople)
                {
                    str += item;
                    break;
                }
                if (item == '.')
                {
                    isPeople = true;
                }
                str += item;
            }
            str += 'M';
        }
        else if (num >= 1000000000 && num < 1000000000000)
        {
            double k = num / 1000000000f;
            bool isPeople = false;
            foreach (var item in k.ToString())
            {
                if (isPeople)
                {
                    str += item;
                    break;
                }
                if (item == '.')
                {
                    isPeople = true;
                }
                str += item;
            }
            str += 'B';
        }
        else if (num >= 1000000000000f && num < 1000000000000000f)
        {
            double k = num / 1000000000000f;
            bool isPeople = false;
            foreach (var item in k.ToString())
            {
                if (isPeople)
                {
                    str += item;
                    break;
                }
                if (item == '.')
                {
                    isPeople = true;
                }
                str += item;
            }
            str += 'T';
        }
        else if (num >= 1000000000000000f && num < 1000000000000000000f)
        {
            double k = num / 1000000000000000f;
            bool isPeople = false;
            foreach (var item in k.ToString())
            {
                if (isPeople)
                {
                    str += item;
                    break;
                }
                if (item == '.')
                {
                    isPeople = true;
                }
                str += item;
            }
            str += 'P';
        }
        else if (num >= 1000000000000000000f && num < 1000000000000000000000f)
        {
            double k = num / 1000000000000000000f;
            bool isPeople = false;
            foreach (var item in k.ToString())
            {
                if (isPeople)
                {
                    str += item;
                    break;
                }
                if (item == '.')
                {
                    isPeople = true;
                }
                str += item;
            }
            str += 'E';
        }
        else if (num >= 1000000000000000000000f && num < 1000000000000000000000000f)
        {
            double k = num / 1000000000000000000000f;
            bool isPeople = false;
            foreach (var item in k.ToString())
            {
                if (isPeople)
                {
                    str += item;
                    break;
                }
                if (item == '.')
                {
                    isPeople = true;
                }
                str += item;
            }
            str += 'Z';
        }
        else if (num >= 1000000000000000000000000f && num < 1000000000000000000000000000f)
        {
            double k = num / 1000000000000000000000000f;
            bool isPeople = false;
            foreach (var item in k.ToString())
            {
                if (isPeople)
                {
                    str += item;
                    break;
                }
                if (item == '.')
                {
                    isPeople = true;
                }
                str += item;
            }
            str += 'Y';
        }
        else if (num >= 1000000000000000000000000000f && num < 1000000000000000000000000000000f)
        {
            double k = num / 1000000000000000000000000000f;
            bool isPeople = false;
            foreach (var item in k.ToString())
            {
                if (isPeople)
                {
                    str += item;
                    break;
                }
                if (item == '.')
                {
                    isPeople = true;
                }
                str += item;
            }
            str += 'S';
        }
        else
        {
            // Values below 1000 are truncated toward zero by the long cast, so 999.9 shows as
            // "999" and 12.7 as "12".
            str = ((long)num).ToString();
        }
        return str;

    }

    /// <summary>
    /// Empty body; calling it has no effect.
    /// </summary>
    public void LiuHaiIOS()
    {
    }
}
