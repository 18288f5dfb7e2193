/*
 * Forwards game requests (ads, payment, login, sharing, analytics, store and web jumps, vibration,
 * version lookup) to static methods of one Java class through Unity's JNI bridge, reached through
 * a lazily created single instance. Init must run first to create the class handle; until then
 * every method logs and returns, and the boolean queries fall back to the flags cached on
 * SDKTool._instan. Methods that accept a callback store it in one slot on SDKTool._instan, where a
 * later SDKTool result method can run it. The queries write the fresh Java answer back into those
 * cached flags before returning them.
 */
using UnityEngine;
namespace SDK {
    /// <summary>
    /// 安卓控制器
    /// </summary>
    internal class AndroidSDKControll
    {
        /// <summary>
        /// Handle to the Java class; it stays null until Init runs, and every method checks it
        /// before calling through.
        /// </summary>
        AndroidJavaClass jc = null;
        /// <summary>
        /// Created on the first read of Ins and reused afterwards; nothing here resets it.
        /// </summary>
        private static AndroidSDKControll ins=null;
        public static AndroidSDKControll Ins {
            get {
                if (ins == null)
                {
                    ins = new AndroidSDKControll();
                }
                    return ins;
            }
        }
      /// <summary>
      /// Calling Init again replaces the handle with a new one for the same Java class.
      /// </summary>
      public void Init() {

            Debug.Log("初始化安卓sdk....");
            // The static calls below are resolved by method name and argument types on this class
            // at call time, so every name used here must exist on the Java side with matching
            // parameters.
            jc= new AndroidJavaClass("com.cloud.sdk.controls.SDKController");
        }


        #region 广告
        /// <summary>
        /// 显示广告
        /// </summary>
        /// <param name="type">视频，插屏，横幅</param>
        /// <param name="adid"></param>
        /// <param name="sceneType">场景参数</param>
        public void ShowAd(string type, string adid, string sceneType, System.Action ac=null)
        {
            Debug.Log("ShowAd----> type :" + type + "  adid :" + adid + "  sceneType :" + sceneType);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Only a non-null callback replaces the stored slot; passing null leaves an earlier ad
            // callback in place, and SDKTool.CallbackAd will run that one on the next "true"
            // result.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            // Passes three strings, so this needs a static showAd on the Java class that takes
            // three String parameters.
            jc.CallStatic("showAd", type, adid, sceneType);
        }

        /// <summary>
        /// Two-argument variant that calls the showAd overload without a scene parameter; the
        /// callback rule is the same as above.
        /// </summary>
        public void ShowAd(string type, string adid,System.Action ac=null)
        {
            Debug.Log("ShowAd----> type :" + type + "  adid :" + adid);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            jc.CallStatic("showAd", type, adid);
        }

        /// <summary>
        /// 隐藏广告
        /// </summary>
        /// <param name="type">视频，插屏，横幅</param>
        /// <param name="sceneType">场景参数</param>
        public void HideAd(string type,string sceneType)
        {
            Debug.Log("HideAd----> type :" + type + "  sceneType" + sceneType);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("hideAd", type, sceneType);
        }

        #endregion
        /// <summary>
        /// 支付
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        public void Pay(string type,int id,System.Action ac=null)
        {
            Debug.Log("Pay----> type :" + type + "  id :" + id);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // Shares the single payment slot that SDKTool.CallbackPay reads and clears.
                SDKTool._instan.payCallback = ac;
                jc.CallStatic("pay", type, id);
            }
  
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="type"></param>
        public void Login(string type)
        {
            Debug.Log("Login----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

                jc.CallStatic("login", type);
        }
        /// <summary>
        /// 登出
        /// </summary>
        /// <param name="type"></param>
        public void LoginOut(string type)
        {
            Debug.Log("LoginOut----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

                jc.CallStatic("loginOut", type);
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="type"></param>
        public void Share(string type, System.Action ac = null)
        {
            Debug.Log("Share----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

            if (ac != null)
            {
                Debug.Log("添加回调....");
                // SDKTool.CallbackShare runs this on "true" and clears it on either result.
                SDKTool._instan.shareCallback = ac;
            }
            jc.CallStatic("share", type);
        }
        /// <summary>
        /// 邀请好友
        /// </summary>
        /// <param name="type"></param>
        /// <param name="ac"></param>
        public void InvitationFriend(string type, System.Action ac)
        {
            Debug.Log("InvitationFriend----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // SDKTool.CallbackInvitationFriend runs this on "true" and clears it on either
                // result.
                SDKTool._instan.invitationFriendCallback = ac;
            }
            jc.CallStatic("invitationFriend", type);
        }
        
        /// <summary>
        /// 友盟统计
        /// </summary>
        /// <param name="id"></param>
        public void UMStatistics(int id, string scene)
        {
            Debug.Log("UMStatistics----> id :" + id+"  scene :"+ scene);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // id is passed as a Java int, so the Java method must take an int followed by a
            // String.
            jc.CallStatic("uMStatistics", id, scene);
        }

        /// <summary>
        /// 数数
        /// </summary>
        public void FirebaseStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
        {
            Debug.Log("FirebaseStatistics----> id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The level and coin values travel as strings rather than numbers, so callers must
            // format them before calling.
            jc.CallStatic("firebaseStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber);
        }

        /// <summary>
        /// Facebook
        /// </summary>
        public void FBStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
        {
            Debug.Log("fBStatistics----> id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("fBStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber);
        }

        


        public void TrackStatistics(string str)
        {
            Debug.Log("TrackStatistics----> str :" + str);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("trackStatistics", str);
        }

        public void AdjustStatistics(string id)
        {
            Debug.Log("AdjustStatistics----> id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("adjustStatistics", id);
        }
        /// <summary>
        /// 退出
        /// </summary>
        public void Exit()
        {
            Debug.Log("Exit---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The Java method is named doExit, not exit.
            jc.CallStatic("doExit");
        }

        /// <summary>
        /// 是否有游戏退出
        /// </summary>
        public bool IsExit()
        {
            // Without a handle, the cached flag is returned unchanged, so callers get the last
            // refreshed value or the inspector default.
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isExit;
            }

         // CallStatic<bool> needs a Java method that returns boolean. The result overwrites the
         // cached flag that SDKTool.IsExit returns right after calling this.
         SDKTool._instan.isExit=jc.CallStatic<bool>("isExit");
            Debug.Log("IsExit---->"+ SDKTool._instan.isExit);
            return SDKTool._instan.isExit;
        }

        /// <summary>
        /// 是否有横幅
        /// </summary>
        /// <returns></returns>
        public bool IsBanner()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isBanner;
            }

            // Same refresh-then-return pattern as IsExit, for the banner flag.
            SDKTool._instan.isBanner=jc.CallStatic<bool>("isBanner");

            Debug.Log("IsBanner---->" + SDKTool._instan.isBanner);

            return SDKTool._instan.isBanner;
        }
        /// <summary>
        /// 是否有插屏
        /// </summary>
        /// <returns></returns>
        public bool IsInterstitial()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isInterstitial;
            }


            // Same refresh-then-return pattern as IsExit, for the interstitial flag.
            SDKTool._instan.isInterstitial=jc.CallStatic<bool>("isInterstitial");

            Debug.Log("IsInterstitial---->" + SDKTool._instan.isInterstitial);
            return SDKTool._instan.isInterstitial;
        }
        /// <summary>
        /// 是否有视频
        /// </summary>
        /// <returns></returns>
        public bool IsVideo (){

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isVideo;
            }

            SDKTool._instan.isVideo =jc.CallStatic<bool>("isVideo");
            Debug.Log("IsVideo---->" + SDKTool._instan.isVideo);
            return SDKTool._instan.isVideo;
        }
        /// <summary>
        /// 是否有全屏播放
        /// </summary>
        /// <returns></returns>
        public bool IsScreenVide()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isScreenVide;
            }

            // The Java method is isScreenVideo, spelled differently from this method and the
            // SDKTool field.
            SDKTool._instan.isScreenVide= jc.CallStatic<bool>("isScreenVideo");

            Debug.Log("IsScreenVide---->" + SDKTool._instan.isScreenVide);
            return SDKTool._instan.isScreenVide;
        }
        /// <summary>
        /// 是否显示帧数
        /// </summary>
        /// <returns></returns>
        public bool IsFPS()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isFPS;
            }

            SDKTool._instan.isFPS=jc.CallStatic<bool>("isFPS");

            Debug.Log("IsFPS---->" + SDKTool._instan.isFPS);
            return SDKTool._instan.isFPS;
        }
        /// <summary>
        /// 是否联网
        /// </summary>
        /// <returns></returns>
        public bool IsNetwork()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isNetwork;
            }

            // The Java side exposes this query as getIsNetwork.
            SDKTool._instan.isNetwork =jc.CallStatic<bool>("getIsNetwork");

            Debug.Log("IsNetwork---->"+ SDKTool._instan.isNetwork);
            return SDKTool._instan.isNetwork;
        }

        /// <summary>
        /// 调用到应用市场
        /// </summary>
        /// <param name="type"></param>
        public void JumpShop(string type)
        {
            Debug.Log("JumpShop----> type:"+type);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("jumpShop",type);
        }
        /// <summary>
        /// 下载安装包
        /// </summary>
        public void JumpApk(string url) {
            Debug.Log("JumpApk---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("jumpApk", url);

        }
        /// <summary>
        /// 跳转网页
        /// </summary>
        /// <param name="url"></param>
        public void JumpWebView(string url)
        {
            Debug.Log("JumpWebView---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("jumpWebView", url);
        }

        
        /// <summary>
        /// 手机震动
        /// </summary>
        /// <param name="time"></param>
       public void Vibrations(int time,bool isVibrations)
        {
            Debug.Log("Vibrations---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The Java method takes a duration and an on/off flag; SDKTool passes 50 and true when
            // its caller omits them.
            jc.CallStatic("getVibrations", time, isVibrations);
        }

        /// <summary>
        /// 获取当前应用的版本
        /// </summary>
        public void GetAppVersion()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Writes the result straight into the version Text on SDKTool._instan, which must be
            // assigned in the inspector or this throws NullReferenceException. Nothing is returned
            // to the caller.
            SDKTool._instan.version.text=  jc.CallStatic<string>("getAppVersion");
            Debug.Log("GetAppVersion---->" + SDKTool._instan.version.text);

        }
    }
}
