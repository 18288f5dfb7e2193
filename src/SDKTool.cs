/*
 * A MonoBehaviour that acts as the game's entry point for platform services. Awake publishes the
 * instance in _instan and initialises the Android bridge, and most public request methods log and
 * forward to AndroidSDKControll. It also holds the state the bridges share: cached capability
 * flags, the player data string, and one callback slot each for ads, payment, sharing and invites.
 * The Callback methods take a result string: exactly "true" runs the pending action and clears it,
 * and exactly "false" clears it without running it, so a stored action runs at most once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SDKTool : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Both bridges read and write through this field, so calling them before this
    /// Awake has run throws a null reference.
    /// </summary>
    public static SDKTool _instan;
    [Header("版本号")]
    public Text version;
    [Header("是否渠道退出")]
    public bool isExit =false;
    [Header("是否有视频")]
    public bool isVideo =false;
    [Header("是否有插屏")]
    public bool isInterstitial =false;
    [Header("是否有横幅")]
    public bool isBanner =false;
    [Header("是否有全屏视频")]
    public bool isScreenVide=false;
    [Header("是否显示FPS")]
    public bool isFPS= false;
    [Header("是否联网")]
    public bool isNetwork = false;

    [Header("玩家数据")]
    public string playerData= "-1";


    //广告回调事件
    public Action adCallback = null ;
    // 支付回调事件
    public Action payCallback = null;
    //分享回调
    public Action shareCallback = null;
    //邀请回调
    public Action invitationFriendCallback = null;

    /// <summary>
    /// Set only when CallbackAd or CallbackNoGame receives "isiPhoneX"; nothing here sets it back
    /// to false.
    /// </summary>
    public bool IsIphoneXDevice = false;

    public void Awake()
    {
        // Assigned before Init because the bridge methods write into this instance.
        _instan = this;

        SDK.AndroidSDKControll.Ins.Init();


      
    }

    public void Start()
    {
      
    }
    #region 广告

    /// <summary>
    ///  显示广告
    /// </summary>
    /// <param name="type"> 视频 插屏 横幅</param>
    /// <param name="adid"></param>
    /// <param name="sceneType"> 场景参数 view表  team表  battle表</param>
    public void ShowAd(string type, string adid,string sceneType,Action ac=null)
    {
        Debug.Log("ShowAd----> type :"+type+"  adid :"+ adid+"  sceneType :"+ sceneType);
      // Passes ac through unchanged, so a null ac keeps any earlier ad callback stored.
      SDK.AndroidSDKControll.Ins.ShowAd(type, adid, sceneType, ac);
    }

    public void ShowAd(string type, string adid, Action ac = null)
    {
        Debug.Log("ShowAd----> type :" + type + "  adid :" + adid );

        adCallback = ac;
        CallbackAd("true");
    }

    /// <summary>
    /// 隐藏广告
    /// </summary>
    /// <param name="type"> 视频 插屏 横幅</param>
    /// <param name="sceneType">场景参数</param>
    public void HideAd(string type, string sceneType="")
    {
        Debug.Log("HideAd----> type :" + type + "  sceneType :" + sceneType);
        // sceneType is an empty string when the caller omits it.
        SDK.AndroidSDKControll.Ins.HideAd(type, sceneType);
    }

    #endregion
    #region 支付
    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id">id 代表商品id和订单id</param>
    public void Pay(string type,int id,Action ac=null)
    {
        Debug.Log("Pay----> type :" + type +"  id:"+ id);
        // With a null ac, the Android bridge does not store a callback or call the Java pay
        // method.
        SDK.AndroidSDKControll.Ins.Pay(type, id, ac);
       
    }
    /// <summary>
    /// 恢复购买
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <param name="ac"></param>
    public void RestorePurchase(string type, int id, Action ac = null)
    {
        Debug.Log("RestorePurchase----> type :" + type + "  id:" + id);

    }
    #endregion
    #region 登陆 分享
    /// <summary>
    /// 登陆
    /// </summary>
    /// <param name="type"></param>
    public void Login(string type="")
    {
        Debug.Log("Login----> type :" + type);
       
        SDK.AndroidSDKControll.Ins.Login(type);
    }

    /// <summary>
    /// 登出
    /// </summary>
    /// <param name="type"></param>
    public void LoginOut(string type = "")
    {
        Debug.Log("LoginOut----> type :" + type);

        SDK.AndroidSDKControll.Ins.LoginOut(type);
    }

    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="type"></param>
    public void Share(string type="",Action ac=null)
    {
        Debug.Log("Share----> type :" + type);
      
        SDK.AndroidSDKControll.Ins.Share(type,ac);
    }
    /// <summary>
    /// 邀请好友
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ac"></param>
    public void InvitationFriend(string type="", Action ac=null)
    {
        Debug.Log("InvitationFriend----> type :" + type);

        SDK.AndroidSDKControll.Ins.InvitationFriend(type, ac);
    }
    #endregion
    #region 数据统计
    /// <summary>
    /// 友盟统计
    /// </summary>
    /// <param name="id"></param>
    public void UMStatistics(int id,string scene="")
    {
        
            SDK.AndroidSDKControll.Ins.UMStatistics(id, scene);
      
    }

    /// <summary>
    ///  数数
    /// </summary>
    public void FirebaseStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
    {
        Debug.Log("FirebaseStatistics----> id :" + id);

        SDK.AndroidSDKControll.Ins.FirebaseStatistics(id, selectLevel, fireLevel, speedLevel, coinNumber);
    }
    /// <summary>
    /// Facebook
    /// </summary>
    public void FBStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
    {
        Debug.Log("FBStatistics----> id :" + id);

        SDK.AndroidSDKControll.Ins.FBStatistics(id, selectLevel, fireLevel, speedLevel, coinNumber);
    }
    public void TrackStatistics(string str)
    {

        SDK.AndroidSDKControll.Ins.TrackStatistics(str);

    }

    public void AdjustStatistics(string id) {

        Debug.Log("AdjustStatistics----> id :" + id);
        SDK.AndroidSDKControll.Ins.AdjustStatistics(id);
    }
    #endregion
    #region 退出
    /// <summary>
    /// 退出确认框
    /// </summary>
    public void ExitAndroid() {

        // While one of the three run dialogs is current, nothing happens; from any other dialog,
        // the exit tip is shown.
        if (UIControl._instance.GetDlgId() == DlgId.checkpointRunDlg || UIControl._instance.GetDlgId() == DlgId.runDlg ||
           UIControl._instance.GetDlgId() == DlgId.RunIngDlg2)
        {

        }
        else {
            UIControl._instance.ShowTips(TipsId.ExitTip);
        }

    }
    /// <summary>
    /// 退出
    /// </summary>
    public void Exit() {
        Debug.Log("Exit---->");
        SDK.AndroidSDKControll.Ins.Exit();
    }

    /// <summary>
    /// 是否有游戏退出
    /// </summary>
    public bool IsExit() {
        Debug.Log("Exit---->");
        // The bridge call updates isExit as a side effect, so the field read afterwards is fresh,
        // or the cached value when there is no Android handle.
        SDK.AndroidSDKControll.Ins.IsExit();
        return isExit;
       
    }
    #endregion
    #region 是否支持
    
    /// <summary>
    /// 是否有视频
    /// </summary>
    /// <returns></returns>
    public bool IsVideo() {
        Debug.Log("IsVideo---->");
        // Same pattern as IsExit: refresh the cached flag through the bridge, then return it.
        SDK.AndroidSDKControll.Ins.IsVideo();
        return  isVideo;
    }
    public void IsVideo(string str) {
        Debug.Log("IsVideo----> str:"+ str);

    }
    /// <summary>
    /// 是否有插屏
    /// </summary>
    /// <returns></returns>
    public bool IsInterstitial() {
        Debug.Log("IsInterstitial---->");
        SDK.AndroidSDKControll.Ins.IsInterstitial();
        return isInterstitial;
    }

    public void IsInterstitial(string str)
    {
        Debug.Log("IsInterstitial----> str :" + str);
    }
    /// <summary>
    /// 是否有横幅
    /// </summary>
    /// <returns></returns>
    public bool IsBanner() {
        Debug.Log("IsBanner---->");

        // Same pattern as IsExit, for the banner flag.
        SDK.AndroidSDKControll.Ins.IsBanner();

        return isBanner;
    }


   
    public void IsBanner(string str)
    {
        Debug.Log("IsBanner---->" + str);
    }

    /// <summary>
    /// 是否有全屏播放
    /// </summary>
    /// <returns></returns>
    public bool IsScreenVide()
    {
        Debug.Log("IsScreenVide---->");
        SDK.AndroidSDKControll.Ins.IsScreenVide();
        return isScreenVide;

    }


    public void IsScreenVide(string str)
    {
        Debug.Log("IsScreenVide----> str:"+ str);
    }

    /// <summary>
    /// 是否显示帧数
    /// </summary>
    /// <returns></returns>
    public bool IsFPS()
    {
        Debug.Log("IsFPS---->");
        SDK.AndroidSDKControll.Ins.IsFPS();

        return isFPS;
    }
    public void IsFPS(string str)
    {
        Debug.Log("IsFPS----> str:" + str);
    }

    /// <summary>
    /// 是否联网
    /// </summary>
    /// <returns></returns>
    public bool IsNetwork()
    {
        Debug.Log("IsNetwork---->");
        // Same pattern as IsExit, for the network flag.
        SDK.AndroidSDKControll.Ins.IsNetwork();
        return isNetwork;

    }

    public void IsNetwork(string str)
    {
        Debug.Log("IsNetwork----> str：" +str );
    }



    /// <summary>
    ///  调用到应用市场
    /// </summary>
    /// <param name="type"></param>
    public void JumpShop(string type)
    {
        Debug.Log("JumpShop----> type：" + type);

        SDK.AndroidSDKControll.Ins.JumpShop(type);

    }
    #endregion

    #region 跳转
    /// <summary>
    /// 打开浏览器下载更新
    /// </summary>
    /// <param name="url"></param>
    public void JumpApk(string url) {

        Debug.Log("JumpApk---->");
        SDK.AndroidSDKControll.Ins.JumpApk(url);

    }
    /// <summary>
    /// 跳转网页
    /// </summary>
    /// <param name="url"></param>
    public void JumpWebView(string url)
    {
        Debug.Log("JumpWebView---->");
        SDK.AndroidSDKControll.Ins.JumpWebView(url);
    }

  
    #endregion

    /// <summary>
    /// 手机震动
    /// </summary>
    public void Vibrations(int time=50,bool isVibrations=true)
    {
        // The defaults of 50 and true reach Java unchanged when the caller omits them.
        SDK.AndroidSDKControll.Ins.Vibrations(time, isVibrations);

    }

    /// <summary>
    /// 获取当前应用的版本
    /// </summary>
    public void GetAppVersion() {
        Debug.Log("GetAppVersion---->");
        // The result lands in the version Text rather than being returned.
        SDK.AndroidSDKControll.Ins.GetAppVersion();
    }






    /// <summary>
    ///  广告浏览回调
    /// </summary>
    public void CallbackAd(string str)
    {
        // "true" runs and clears adCallback; "false" clears it without running it and sets
        // Time.timeScale to 1; "isiPhoneX" only sets the device flag; any other string changes
        // nothing.
        if (str == "true")
        {
            if (_instan.adCallback != null)
            {
                _instan.adCallback();
            }
            adCallback = null;
            Debug.Log("广告播放成功---->");
        }
        if (str == "false")
        {
       
            // Restores normal time speed after a failed ad.
            Time.timeScale = 1;
            _instan.adCallback = null;
            Debug.Log("广告播放失败---->");
        }
        if (str == "isiPhoneX")
        {
            IsIphoneXDevice = true;
        }
    }
    /// <summary>
    /// "true" and "false" notify UIControl in the same way; only the log text differs.
    /// </summary>
    public void CallbackNoGame(string str)
    {
        if (str == "true")
        {
            UIControl._instance.CallBackNoGame();
            Debug.Log("广告播放成功---->");
        }
        if (str == "false")
        {
            UIControl._instance.CallBackNoGame();
            Debug.Log("广告播放失败---->");
        }
        if (str == "isiPhoneX")
        {
            IsIphoneXDevice = true;
        }
    }

    /// <summary>
    /// 支付成功回调
    /// </summary>
    /// <param name="str"></param>
    public void CallbackPay(string str)
    {
        // "true" runs the stored purchase action and then clears the slot. "false" clears it and
        // shows a failure message on BuyTip when an instance exists.
        if (str == "true")
        {
            payCallback();
            payCallback = null;

            Debug.Log("玩家支付成功---->");
        }
        if (str == "false")
        {
            payCallback =null;
            Debug.Log("玩家支付失败---->");

            if (BuyTip._instance !=null)
            {
                BuyTip._instance.ShowInfo("支付失败...", true);
            }
        }
    }

    /// <summary>
    /// 保存的本地数据
    /// </summary>
    /// <param name="data"></param>
    public void CallbackLoginData(string data) {

        // Stores the string as received, with no parsing or checks.
        playerData = data;
    }

    /// <summary>
    /// 分享回调
    /// </summary>
    /// <param name="str"></param>
    public void CallbackShare(string str){

        // Follows the same rule as CallbackAd: run and clear on "true", clear only on "false",
        // ignore anything else.
        if (str == "true")
        {
            if (shareCallback != null)
            {
                shareCallback();
            }
            shareCallback = null;

            Debug.Log("玩家分享成功---->");
        }
        if (str == "false")
        {
            shareCallback = null;
            Debug.Log("玩家分享失败---->");
        }

    }

    /// <summary>
    /// 是否登陆回调
    /// </summary>
    /// <param name="str"></param>
    public void CallbackIsLogin(string str)
    {
        // Only logs; neither result changes any state here.
        if (str == "true")
        {
            Debug.Log("玩家登陆成功---->");

        }
        if (str == "false")
        {
            
            Debug.Log("玩家登陆失败---->");
        }

    }

    /// <summary>
    /// 玩家邀请好友成功回调
    /// </summary>
    /// <param name="str"></param>
    public void CallbackInvitationFriend(string str)
    {
        // Follows the same run-and-clear rule, applied to the invitation slot.
        if (str == "true")
        {
            if (invitationFriendCallback != null)
            {
                invitationFriendCallback();
            }
            invitationFriendCallback = null;
            Debug.Log("玩家邀请成功---->");
        }
        if (str == "false")
        {
            invitationFriendCallback = null;
            Debug.Log("玩家邀请失败---->");
        }

    }
}
