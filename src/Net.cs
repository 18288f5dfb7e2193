/*
 * Networking component for the game. On Start it loads the device ID, avatar index and player name
 * from GameData, creating and storing any that are missing. It then logs in and asks for
 * recommended games. Every request wraps a payload object under a "data" key and serializes it
 * with LitJson. Send or TJSend then runs it as a coroutine that POSTs JSON and passes the reply
 * text to a matching receiver, or the literal "error" for any non-200 code. The receivers parse
 * the reply's "msgs" object and write the results into GameData, UserData and UI singletons.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using DG.Tweening;
using UnityEngine.UI;

public class Net : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it stays null until this component has awoken; if several instances
    /// exist, the last one to wake is kept.
    /// </summary>
    public static Net _Instance;
    private WebRequestBack onReciver;
    public RewardTip rewardTip;

    [Header("游戏ID")] public int gameID = 1001;

    [Header("设备ID")] public string deviceID = "-1";

    [Header("头像ID")] public int TouxiangID = -1;

    [Header("用户ID")] public string PlayerID = "";

    [Header("游戏模式")] public int type = 0;

    /// <summary>
    /// UploadTime clears this flag, and only UpLoadTimesReciver sets it again, once a rank index
    /// arrives. It tells whether the latest time upload got a rank back.
    /// </summary>
    public bool isGet = false;

    /// <summary>
    /// Every request sent through Send is posted to this address.
    /// </summary>
    public string url = "https://api.game-service.example/BallRunServer/";

    /// <summary>
    /// TJSend posts here for the "tj" type, and TJGameInfoBack also resolves the image paths it
    /// receives against it.
    /// </summary>
    [Header("获取推荐URL")] public string tjURL = "https://api.game-service.example/GameIcon/";

    /// <summary>
    /// Replaced by TJGameInfoBack whenever the server returns a non-empty list.
    /// </summary>
    [Header("推荐的游戏信息")] public List<TJGame> tJGame = new List<TJGame>();

    [Header("兑换码协议URL")] public string rcURL = "https://api.game-service.example/BallCode/";

    [Header("当前IOS版本")] public string iosVersion = "0.1";

    [Header("当前安卓版本")] public string aandroidVersion = "0.1";

    /// <summary>
    /// Set from the login reply's "notice" value.
    /// </summary>
    [Header("是否展示公告")] public bool showNotice = false;

    private void Awake()
    {
        _Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The defaults act as "not yet created" markers: "-1" for the device, -1 for the avatar
        // and an empty string for the name.
        deviceID = GameData._instance.GetString("deviceID", "-1");
        TouxiangID = GameData._instance.GetInt("TouxiangID", -1);
        PlayerID = GameData._instance.GetString("PlayerID", "");
        // Only GameData is written here. The field itself is refreshed from GameData after all
        // three checks.
        if (deviceID == "-1")
        {
            var deviceUID = SystemInfo.deviceUniqueIdentifier;
            GameData._instance.SetString("deviceID", deviceUID);
        }


        if (TouxiangID == -1)
        {
            // With int arguments Random.Range excludes the upper bound, so the index falls between
            // 0 and Count-1; for example, 8 sprites give 0 to 7.
            var touxiangID = Random.Range(0, UserData._instance._touxiangSprites.Count);
            TouxiangID = touxiangID;
            GameData._instance.SetInt("TouxiangID", TouxiangID);
        }

        if (PlayerID == "")
        {
            // The "N" format gives 32 hex digits without hyphens. The first six, upper-cased,
            // become a name such as User_3F9A0C.
            var playerID = System.Guid.NewGuid().ToString("N").Substring(0, 6);
            playerID = playerID.ToUpper();
            PlayerID = "User_" + playerID;
            GameData._instance.SetString("PlayerID", PlayerID);
        }

        // Reads all three back from GameData so that Login sends the stored values, including any
        // created just above.
        deviceID = GameData._instance.GetString("deviceID", "");
        TouxiangID = GameData._instance.GetInt("TouxiangID", -1);
        PlayerID = GameData._instance.GetString("PlayerID", "");

        // Both calls only start coroutines, so the login and recommendation replies can arrive in
        // either order.
        Login();

        TJGameInfo();
    }

    /// <summary>
    /// Receives either the response body or the literal string "error".
    /// </summary>
    public delegate void WebRequestBack(string ssid);

    // 发送网络请求出去
    public IEnumerator Send(string dic, WebRequestBack reciver)
    {
        // Posts the string to url with a JSON content type and buffers the whole reply.
        UnityWebRequest www = new UnityWebRequest(url, "POST");
        byte[] bytes = System.Text.Encoding.Default.GetBytes(dic);
        www.uploadHandler = new UploadHandlerRaw(bytes);
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();
        // Any code other than 200 is reported to the receiver as "error", and every receiver
        // checks for that exact string.
        if (www.responseCode == 200)
        {
            string recdata = www.downloadHandler.text;
            if (reciver != null)
            {
                reciver(recdata);
            }
        }
        else
        {
            Debug.LogError("错误.." + www.downloadHandler.text);
            if (reciver != null)
            {
                reciver("error");
            }
        }
        // The receiver has already run by this point, so it can read the reply text before the
        // request is disposed.
        www.Dispose();
    }

    // 网络请求推荐游戏出去
    public IEnumerator TJSend(string dic, WebRequestBack reciver, string type = "tj")
    {
        // Only "tj" selects tjURL; any other value, such as "rc" from RCInfo, posts to rcURL. This
        // parameter hides the type field inside this method.
        string _TJURL = tjURL;
        if (type != "tj")
        {
            _TJURL = rcURL;
        }

        UnityWebRequest www = new UnityWebRequest(_TJURL, "POST");
        byte[] bytes = System.Text.Encoding.Default.GetBytes(dic);
        www.uploadHandler = new UploadHandlerRaw(bytes);
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();
        if (www.responseCode == 200)
        {
            string recdata = www.downloadHandler.text;
            if (reciver != null)
            {
                reciver(recdata);
            }
        }
        else
        {
            Debug.LogError("错误.." + www.downloadHandler.text);
            if (reciver != null)
            {
                reciver("error");
            }
        }
        www.Dispose();
    }

    public void Login()
    {
        // Reads the current game mode from GameData on every login, so it reflects the latest
        // currentPointID.
        type = GameData._instance.GetInt("currentPointID", 0);
        LoginJson _loginJson = new LoginJson();
        _loginJson.rpc = 100; //调用方法
        _loginJson.deviceID = deviceID; //设备唯一ID
        _loginJson.avatarID = TouxiangID; //头像id
        _loginJson.nickName = PlayerID; //昵称
        _loginJson.type = type; //游戏模式
        // Gives the payload the shape {"data":{...}}, the same shape every request in this class
        // uses.
        Dictionary<string, LoginJson> newd = new Dictionary<string, LoginJson>();
        newd.Add("data", _loginJson);
        string json = JsonMapper.ToJson(newd);
        StartCoroutine(Send(json, LoginReciver));
    }

    public void LoginReciver(string str)
    {
        // On a failed request nothing is stored, and the fields keep the values read at Start.
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
        }
        else
        {
            JsonData data = JsonMapper.ToObject(str); //解析收到的数据源
            JsonData _msgs = data["msgs"].ToString();
            JsonData _msgs_deviceID = data["msgs"]["deviceID"];
            JsonData _msgs_avatarID = data["msgs"]["avatarID"];
            JsonData _msgs_nickName = data["msgs"]["nickName"];
            JsonData _msgs_level = data["msgs"]["level"];
            JsonData _msgs_starsNum = data["msgs"]["starsNum"];
            JsonData _msgs_Score = data["msgs"]["myScore"];
            JsonData _msgs_maxindex = data["msgs"]["rankIndexF"];
            JsonData _msgs_type = data["msgs"]["type"];
            JsonData _msgs_type_score = data["msgs"]["score"];
            JsonData _msgs_type_index = data["msgs"]["rankIndexT"];
            JsonData _msgs_version_ios = data["msgs"]["version_ios"];
            JsonData _msgs_version_adroid = data["msgs"]["version_adroid"];
            JsonData _msgs_notice = data["msgs"]["notice"];

            // Each value present in msgs is written to GameData or UserData. Missing values leave
            // the stored ones as they were, except for the two rank keys below.
            if (_msgs != null)
            {
                if (_msgs_version_ios != null)
                {
                    iosVersion = _msgs_version_ios.ToString();
                }

                if (_msgs_version_adroid != null)
                {
                    aandroidVersion = _msgs_version_adroid.ToString();
                    if (UIControl._instance != null)
                    {
                    }
                }

                if (_msgs_notice != null)
                {
                    showNotice = (bool) _msgs_notice;
                    if (showNotice && rewardTip.firstDay)
                    {
                    }
                }

                if (_msgs_deviceID != null)
                {
                    GameData._instance.SetString("deviceID", _msgs_deviceID.ToString());
                }

                if (_msgs_avatarID != null)
                {
                    // The avatar index is stored first and then read back to pick the sprite, so
                    // it must be a valid index into _touxiangSprites.
                    GameData._instance.SetInt("TouxiangID", int.Parse(_msgs_avatarID.ToString()));
                    int index = GameData._instance.GetInt("TouxiangID", 0);
                    UIControl._instance.MyTouxiang.sprite = UserData._instance._touxiangSprites[index];
                }

                if (_msgs_nickName != null)
                {
                    GameData._instance.SetString("PlayerID", _msgs_nickName.ToString());
                    UIControl._instance.MyName.text = GameData._instance.GetString("PlayerID", "");
                }

                if (_msgs_level != null)
                {
                    UserData._instance.MyLevelInfo.LevelIndex = int.Parse(_msgs_level.ToString());
                }

                // Runs whether or not "level" arrived. The name comes from the entry one past
                // LevelIndex, so LevelIndex 0 reads element 1 of _LevelInfoList.
                UserData._instance.MyLevelInfo.Name = UserData._instance._LevelInfoList[UserData._instance.MyLevelInfo.LevelIndex + 1].Name;

                if (_msgs_starsNum != null)
                {
                    UserData._instance.MyLevelInfo.StartNum = int.Parse(_msgs_starsNum.ToString());
                }

                if (_msgs_Score != null)
                {
                    UserData._instance.MyLevelInfo.Score = int.Parse(_msgs_Score.ToString());
                }

                // Stored as the server index plus one, so rankIndexF 4 becomes 5. A missing rank
                // stores 0.
                if (_msgs_maxindex != null)
                {
                    GameData._instance.SetInt("myrankIndex", int.Parse(_msgs_maxindex.ToString()) + 1);
                }
                else
                {
                    GameData._instance.SetInt("myrankIndex", 0);
                }

                    if (_msgs_type_score != null)
                    {
                        // Parsed as a float and then truncated, so "1234.9" is stored as 1234.
                        GameData._instance.SetInt("EndlessMaxScore", (int) float.Parse(_msgs_type_score.ToString()));
                    }

                    if (_msgs_type_index != null)
                    {
                        GameData._instance.SetInt("EndlessIndex_", int.Parse(_msgs_type_index.ToString()) + 1);
                    }
                    else
                    {
                        // When there is no endless rank, the value 10000 is stored.
                        GameData._instance.SetInt("EndlessIndex_", 10000);
                    }

                // Runs only after all fields above are applied. It persists the level config and
                // passes the current level, stars and score to LocalData.
                ConfigList._instance.LevelConfig.SaveData();
                LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);
            }

            // Refreshes the three fields from GameData whether or not msgs was present, so they
            // match anything the reply overwrote.
            deviceID = GameData._instance.GetString("deviceID", "");
            TouxiangID = GameData._instance.GetInt("TouxiangID", -1);
            PlayerID = GameData._instance.GetString("PlayerID", "");
        }
    }

    //上传当前的分数
    public void UploadScore()
    {
        // Sends the level, stars and score currently held in UserData.MyLevelInfo, with type fixed
        // at 0.
        UploadScoreJson _uploadScoreJson = new UploadScoreJson();
        _uploadScoreJson.rpc = 104; //调用方法
        _uploadScoreJson.deviceID = GameData._instance.GetString("deviceID", ""); //设备唯一ID
        _uploadScoreJson.level = UserData._instance.MyLevelInfo.LevelIndex; //关卡id
        _uploadScoreJson.startsNum = UserData._instance.MyLevelInfo.StartNum; //获得的星星个数
        _uploadScoreJson.score = UserData._instance.MyLevelInfo.Score; //获得的分数
        _uploadScoreJson.type = 0;
        Dictionary<string, UploadScoreJson> newd = new Dictionary<string, UploadScoreJson>();
        newd.Add("data", _uploadScoreJson);

        string json = JsonMapper.ToJson(newd);
        StartCoroutine(Send(json, UploadReciver));
    }

    public void UploadReciver(string str)
    {
        Debug.LogError("上传分数后返回来的数据.." + str);
        if (str == "error")
        {
            return;
        }

        JsonData data = JsonMapper.ToObject(str); //解析收到的数据源
        // Only rankIndex is used from the reply. The result is written to the same myrankIndex key
        // the login reply uses.
        JsonData _msgs = data["msgs"];
        JsonData _msgs_rankIndex = data["msgs"]["rankIndex"];
        if (_msgs != null)
        {
            if (_msgs_rankIndex != null)
            {
                // Stored plus one, like the rank at login.
                GameData._instance.SetInt("myrankIndex", int.Parse(_msgs_rankIndex.ToString()) + 1);
            }
        }
    }

    //上传关卡新纪录时间
    public void UploadTime(int pointIndex)
    {
        // Cleared before sending so that it stays false if the request fails or the reply has no
        // rank.
        isGet = false;
        UploadScoreJson _uploadScoreJson = new UploadScoreJson();
        _uploadScoreJson.rpc = 104; //调用方法
        _uploadScoreJson.deviceID = GameData._instance.GetString("deviceID", ""); //设备唯一ID
        // Shares rpc 104 with UploadScore. Level and stars are sent as -1, the level's saved best
        // time in whole seconds goes into score and pointIndex into type.
        _uploadScoreJson.level = -1; //关卡id
        _uploadScoreJson.startsNum = -1; //获得的星星个数
        // A point with no stored record reads as 10000. The cast truncates, so 12.8 becomes 12.
        _uploadScoreJson.score = (int)GameData._instance.GetFloat("point_" + pointIndex, 10000); //获得的时间
        Debug.LogError(pointIndex);
        _uploadScoreJson.type = pointIndex;
        Dictionary<string, UploadScoreJson> newd = new Dictionary<string, UploadScoreJson>();
        newd.Add("data", _uploadScoreJson);

        string json = JsonMapper.ToJson(newd);
        StartCoroutine(Send(json, UpLoadTimesReciver));
    }

    //获取关卡新记录返回
    public void UpLoadTimesReciver(string str)
    {
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
        }
        else
        {
            Debug.LogError("上传关卡新纪录时间后返回来的数据.." + str);
            JsonData data = JsonMapper.ToObject(str); //解析收到的数据源
            JsonData _msgs = data["msgs"];
            JsonData _msgs_rankIndex = data["msgs"]["rankIndex"];
            if (_msgs != null)
            {
                if (_msgs_rankIndex != null)
                {
                    // Writes the same EndlessIndex_ key as the login reply, plus one, so whichever
                    // reply arrives last wins; for example, rank 2 stores 3.
                    GameData._instance.SetInt("EndlessIndex_", int.Parse(_msgs_rankIndex.ToString())+1);
                    Debug.LogError("接收纪录等数据..."+ (int.Parse(_msgs_rankIndex.ToString())+1));
                    isGet = true;
                }
            }
        }
    }

    //上传更换头像
    public void UploadTouxiang()
    {
        UploadTouxiang _uploadTouxiang = new UploadTouxiang();
        _uploadTouxiang.rpc = 106; //调用方法
        _uploadTouxiang.deviceID = GameData._instance.GetString("deviceID", ""); //设备唯一ID
        // Sends whatever avatar index is stored, or 0 if none is, so the new TouxiangID must be
        // saved in GameData before this is called.
        _uploadTouxiang.avatarID = GameData._instance.GetInt("TouxiangID", 0); //头像id
        Dictionary<string, UploadTouxiang> newd = new Dictionary<string, UploadTouxiang>();
        newd.Add("data", _uploadTouxiang);

        string json = JsonMapper.ToJson(newd);
        StartCoroutine(Send(json, UploadCheck));
    }

    //上传头像后的反馈
    public void UploadCheck(string str)
    {
        Debug.LogError("上传头像后返回来的数据.." + str);
        if (str == "error")
        {
            return;
        }

        JsonData data = JsonMapper.ToObject(str); //解析收到的数据源
        JsonData _msgs = data["msgs"];
        JsonData _msgs_result = data["msgs"]["result"];
        if (_msgs != null)
        {
            if (_msgs_result != null)
            {
                // Only a result of "1" counts as success. Either way the outcome is just logged
                // and nothing is stored.
                if (_msgs_result.ToString() == "1")
                {
                    Debug.Log("头像修改成功...");
                }
                else
                {
                    Debug.Log("头像修改失败...");
                }
            }
        }
    }

    //上传更换昵称
    public void UploadName(string _nickName)
    {
        // The nickname is sent exactly as given and is not written to GameData here.
        UploadName _uploadName = new UploadName();
        _uploadName.rpc = 107; //调用方法
        _uploadName.deviceID = GameData._instance.GetString("deviceID", ""); //设备唯一ID
        _uploadName.nickName = _nickName; //昵称
        Dictionary<string, UploadName> newd = new Dictionary<string, UploadName>();
        newd.Add("data", _uploadName);

        string json = JsonMapper.ToJson(newd);
        StartCoroutine(Send(json, UpLoadNameReciver));
    }

    //上传名字后的反馈
    public void UpLoadNameReciver(string str)
    {
        Debug.LogError("上传头像后返回来的数据.." + str);
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
        }
        else
        {
            JsonData data = JsonMapper.ToObject(str); //解析收到的数据源
            JsonData _msgs = data["msgs"];
            // The ContainsKey checks give null instead of indexing a key that is absent from msgs.
            JsonData _msgs_result = data["msgs"].ContainsKey("result") ? data["msgs"]["result"] : null;
            JsonData _msgs_error = data["msgs"].ContainsKey("error") ? data["msgs"]["error"] : null;
            if (_msgs != null)
            {
                if (_msgs_result != null)
                {
                    if (_msgs_result.ToString() == "1")
                    {
                        Debug.Log("名字修改成功...");
                    }
                    else
                    {
                        Debug.Log("名字修改失败...");
                    }
                }

                if (_msgs_error != null)
                {
                    Debug.LogError(_msgs_error.ToString());
                }
            }
        }
    }

    //获取推荐游戏信息
    public void TJGameInfo()
    {
        // The request below sends only rpc 1000 and the fixed platform string "android", whatever
        // device is running.
        type = GameData._instance.GetInt("currentPointID", 0);
        TJGamge _loginJson = new TJGamge();
        _loginJson.rpc = 1000; //调用方法
        _loginJson.type = "android"; //App类型
        Dictionary<string, TJGamge> newd = new Dictionary<string, TJGamge>();
        newd.Add("data", _loginJson);
        string json = JsonMapper.ToJson(newd);
        StartCoroutine(TJSend(json, TJGameInfoBack, "tj"));
    }

    //获取推荐游戏信息返回
    public void TJGameInfoBack(string str)
    {
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
        }
        else
        {
            JsonData data = JsonMapper.ToObject(str); //解析收到的数据源

            // A reply with exactly one top-level member is treated as an error, and tJGame is left
            // unchanged.
            if (data.Count == 1)
            {
                Debug.Log("错误...");
            }
            else
            {
                JsonData msgs = data["msgs"]["lists"];
                if (msgs != null)
                {
                    // An empty list returns early, so the previous recommendations are kept.
                    if (msgs.Count == 0)
                    {
                        return;
                    }

                    // A new list replaces the old one, so entries from earlier replies do not
                    // build up.
                    tJGame = new List<TJGame>();
                    for (int i = 0; i < msgs.Count; i++)
                    {
                        var temp = new TJGame();
                        if (msgs[i]["smallimages"] != null)
                        {
                            // The server returns a path, resolved against the recommended-games server.
                            temp.smallimages = new System.Uri(new System.Uri(tjURL), msgs[i]["smallimages"].ToString()).ToString();
                        }

                        if (msgs[i]["gameURL"] != null)
                        {
                            temp.gemeURL = msgs[i]["gameURL"].ToString();
                        }

                        if (msgs[i]["showT"] != null)
                        {
                            // showT must be an integer string, or int.Parse throws.
                            temp.showTime = int.Parse(msgs[i]["showT"].ToString());
                        }

                        tJGame.Add(temp);
                    }

                    if (RecommendInfo._instan != null)
                    {
                    }
                }
            }
        }
    }

    //发送兑换码信息
    public void RCInfo(string code)
    {
        type = GameData._instance.GetInt("currentPointID", 0);
        RedeemCodeInfo redeemCodeInfo = new RedeemCodeInfo();

        // Sent through TJSend with type "rc", so it is posted to rcURL and the reply comes back to
        // RCInfoBcak.
        redeemCodeInfo.rpc = 1001;
        redeemCodeInfo.deviceId = deviceID;
        redeemCodeInfo.code = code;
        Dictionary<string, RedeemCodeInfo> newd = new Dictionary<string, RedeemCodeInfo>();
        newd.Add("data", redeemCodeInfo);
        string json = JsonMapper.ToJson(newd);
        StartCoroutine(TJSend(json, RCInfoBcak, "rc"));
    }

    //发送兑换码返回信息
    public void RCInfoBcak(string str)
    {
        if (str == "error")
        {
            return;
        }

        JsonData data = JsonMapper.ToObject(str); //解析收到的数据源
        JsonData msgs;
        // A reply without an "error" key falls back to null through the catch, which sends control
        // to the reward branch.
        try
        {
            msgs = data["error"];
        }
        catch (System.Exception e)
        {
            msgs = null;
        }

        if (msgs != null)
        {
            // Only the codes "1" and "2" show a tip. Any other error value shows nothing and
            // grants nothing.
            if (msgs.ToString() == "1")
            {
                if (NoticeTip._instance != null)
                {
                    NoticeTip._instance.ShowTip("兑换码已经兑换过了");
                }
            }

            if (msgs.ToString() == "2")
            {
                if (NoticeTip._instance != null)
                {
                    NoticeTip._instance.ShowTip("无效的兑换码");
                }
            }
        }
        else
        {
            // Rewards are read from msgs.goods. An empty goods object returns without showing
            // anything.
            JsonData goods = data["msgs"]["goods"];
            if (goods != null)
            {
                if (goods.Count == 0)
                {
                    return;
                }

                // Each reward kind sits in its own try block, so a missing or malformed key skips
                // only that kind. If several kinds arrive, each one reconfigures the same
                // OpenBoxTip, and the last one handled, feidieNum, sets what is displayed.
                try
                {
                    JsonData coin = goods["coin"];
                    if (coin != null)
                    {
                        // The coin and diamond branches only set addNum and show the tip; the
                        // amount is not added to the player here.
                        UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                        OpenBoxTip._instance.getButtonShow.text = "领取";
                        OpenBoxTip._instance.getButtonShow.gameObject.SetActive(true);
                        OpenBoxTip._instance.addNum = int.Parse(goods["coin"].ToString());
                        OpenBoxTip._instance.RewardT.text = "金币x" + goods["coin"].ToString();
                        OpenBoxTip._instance.isThreeShow = true;
                        OpenBoxTip._instance.Skin.SetActive(false);
                        OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                        OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                        OpenBoxTip._instance.Ball.SetActive(false);
                        OpenBoxTip._instance.Coin.SetActive(true);
                        OpenBoxTip._instance.Diamond.SetActive(false);
                        OpenBoxTip._instance.Xin.SetActive(false);
                        OpenBoxTip._instance.R_prop.SetActive(false);
                    }
                }
                catch (System.Exception exception)
                {
                }

                try
                {
                    JsonData diamonds = goods["diamonds"];
                    if (diamonds != null)
                    {
                        UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                        OpenBoxTip._instance.getButtonShow.text = "领取";
                        OpenBoxTip._instance.getButtonShow.gameObject.SetActive(true);
                        OpenBoxTip._instance.addNum = int.Parse(goods["diamonds"].ToString());
                        OpenBoxTip._instance.RewardT.text = "钻石x" + goods["diamonds"].ToString();
                        OpenBoxTip._instance.isThreeShow = true;
                        OpenBoxTip._instance.Skin.SetActive(false);
                        OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                        OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                        OpenBoxTip._instance.Ball.SetActive(false);
                        OpenBoxTip._instance.Coin.SetActive(false);
                        OpenBoxTip._instance.Diamond.SetActive(true);
                        OpenBoxTip._instance.Xin.SetActive(false);
                        OpenBoxTip._instance.R_prop.SetActive(false);
                    }
                }
                catch (System.Exception exception)
                {
                }

                try
                {
                    JsonData huzhaoNum = goods["huzhaoNum"];
                    if (huzhaoNum != null)
                    {
                        Debug.Log("护盾");
                        // Unlike coins and diamonds, shields are added to UserData at once and
                        // saved under "Huzhao" before the tip is shown.
                        UserData._instance.HuzhaoNum += int.Parse(goods["huzhaoNum"].ToString());
                        GameData._instance.SetInt("Huzhao", UserData._instance.HuzhaoNum);
                        UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                        OpenBoxTip._instance.getButtonShow.text = "领取";
                        OpenBoxTip._instance.addNum = int.Parse(goods["huzhaoNum"].ToString());
                        OpenBoxTip._instance.RewardT.text = "道具护盾" + goods["huzhaoNum"].ToString();
                        OpenBoxTip._instance.isThreeShow = false;
                        OpenBoxTip._instance.Skin.SetActive(false);
                        OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                        OpenBoxTip._instance.Prop_Hudun.SetActive(true);
                        OpenBoxTip._instance.Ball.SetActive(false);
                        OpenBoxTip._instance.Coin.SetActive(false);
                        OpenBoxTip._instance.Xin.SetActive(false);
                        OpenBoxTip._instance.R_prop.SetActive(false);
                    }
                }
                catch (System.Exception exception)
                {
                }

                try
                {
                    JsonData feidieNum = goods["feidieNum"];
                    if (feidieNum != null)
                    {
                        Debug.Log("飞碟");
                        // Added to UserData and saved under "Feidie" right away, like the shield
                        // branch.
                        UserData._instance.FeidieNum += int.Parse(goods["feidieNum"].ToString());
                        GameData._instance.SetInt("Feidie", UserData._instance.FeidieNum);
                        UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                        OpenBoxTip._instance.getButtonShow.text = "领取";
                        OpenBoxTip._instance.addNum = int.Parse(goods["feidieNum"].ToString());
                        OpenBoxTip._instance.RewardT.text = "道具飞碟" + goods["feidieNum"].ToString();
                        OpenBoxTip._instance.isThreeShow = false;
                        OpenBoxTip._instance.Skin.SetActive(false);
                        OpenBoxTip._instance.Prop_Feidie.SetActive(true);
                        OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                        OpenBoxTip._instance.Ball.SetActive(false);
                        OpenBoxTip._instance.Coin.SetActive(false);
                        OpenBoxTip._instance.Xin.SetActive(false);
                        OpenBoxTip._instance.R_prop.SetActive(false);
                    }
                }
                catch (System.Exception exception)
                {
                }
            }
        }
    }
}
