/*
 * Routes the same kinds of game requests to native functions linked into the iOS player through
 * P/Invoke, reached via a lazily created single instance. There is no handle to check, so each
 * method calls straight through to native code. Callbacks go into the same single slots on
 * SDKTool._instan that SDKTool's Callback methods run and clear. The IsX(string) methods work in
 * the other direction: they take a "true" or "false" string and update the cached capability flags
 * on SDKTool._instan.
 */
using UnityEngine;
using System.Runtime.InteropServices;
namespace SDK
{
    public class IosSDKControll
    {
        private static IosSDKControll ins;
        public static IosSDKControll Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new IosSDKControll();
                }
                return ins;
            }
        }
        #region 方法
        /// <summary>
        /// "__Internal" binds each declaration to a function compiled into the app binary itself.
        /// Each name and parameter list must match an exported C function there, or the call fails
        /// at runtime with EntryPointNotFoundException.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void init();
        [DllImport("__Internal")]
        private static extern void showAd(string type, string adid);
        [DllImport("__Internal")]
        private static extern void pay(string type, int id);
        [DllImport("__Internal")]
        private static extern void hideAd(string type, string sceneType);
        [DllImport("__Internal")]
        private static extern void login(string type);
        [DllImport("__Internal")]
        private static extern void loginOut(string type);
        [DllImport("__Internal")]
        private static extern void vibrations();
        [DllImport("__Internal")]
        private static extern void jumpShop(string type);
        [DllImport("__Internal")]
        private static extern void uMStatistics(int id,string scene);
        [DllImport("__Internal")]
        private static extern void adjustStatistics(string id);
        [DllImport("__Internal")]
        private static extern void share(string type);
        [DllImport("__Internal")]
        private static extern void invitationFriend(string type);
        [DllImport("__Internal")]
        private static extern void trackStatistics(string type);
        [DllImport("__Internal")]
        private static extern void restorePurchase(string type, int id);
        #endregion


        /// <summary>
        /// SDK 初始化
        /// </summary>
        public void Init()
        {
            Debug.Log("Ios...SDK初始化...");
            // This path has no guard, so requests made before Init still reach native code
            // directly.
            init();  
        }

        /// <summary>
        /// 播放广告
        /// </summary>
        /// <param name="type"></param>
        /// <param name="adid"></param>
        public void ShowAd(string type, string adid, System.Action ac = null)
        {
            Debug.Log("ShowAd----> type:" + type + "  adid:" + adid);
            // Only a non-null callback replaces the stored ad slot; a null leaves an earlier one
            // pending.
            if (ac!=null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            // The native showAd takes no scene argument, which is why this class has no sceneType
            // overload.
            showAd(type, adid);
        }

        /// <summary>
        /// 隐藏广告
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sceneType"></param>
        public void HideAd(string type, string sceneType)
        {
            Debug.Log("HideAd----> type:" + type + "  sceneType:"+ sceneType);
            hideAd(type, sceneType);
        }

        /// <summary>
        /// 支付
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        public void Pay(string type, int id, System.Action ac = null)
        {
            Debug.Log("Pay----> type:" + type + "  id:" + id); 
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.payCallback = ac;
                pay(type, id);
            }
        }
        /// <summary>
        /// 恢复购买
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        public void RestorePurchase(string type, int id, System.Action ac = null)
        {
            Debug.Log("Pay----> type:" + type + "  id:" + id);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // Restore reuses payCallback, so SDKTool.CallbackPay completes both purchases and
                // restores, and a pending purchase action is replaced by this one.
                SDKTool._instan.payCallback = ac;
                restorePurchase(type, id);
            }
 
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="type"></param>
        public void Login(string type)
        {
            Debug.Log("Login----> type:" + type);
            login(type);
        }

        /// <summary>
        /// 登出
        /// </summary>
        /// <param name="type"></param>
        public void LoginOut(string type)
        {
            Debug.Log("LoginOut----> type:" + type);
            loginOut(type);
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="type"></param>
        /// <param name="ac"></param>
        public void Share(string type,System.Action ac)
        {
            Debug.Log("Share----> type:" + type);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // Stored in the shared slot that SDKTool.CallbackShare consumes.
                SDKTool._instan.shareCallback = ac;
            }
            share(type);
        }
        /// <summary>
        /// 邀请好友
        /// </summary>
        /// <param name="type"></param>
        public void InvitationFriend(string type, System.Action ac)
        {
            Debug.Log("InvitationFriend----> type:" + type);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // Stored in the shared slot that SDKTool.CallbackInvitationFriend consumes.
                SDKTool._instan.invitationFriendCallback = ac;
            }
            invitationFriend(type);
        }


        /// <summary>
        /// 友盟统计
        /// </summary>
        /// <param name="id"></param>
        public void UMStatistics(int id,string scene)
        {
            Debug.Log("UMStatistics----> id:" + id);
            uMStatistics(id, scene);
        }

        public void AdjustStatistics(string id)
        {
            Debug.Log("AdjustStatistics----> id:" + id);
            adjustStatistics(id);
        }


        public void TrackStatistics(string type)
        {
            Debug.Log("TrackStatistics----> id:" + type);
            trackStatistics(type);
        }
        

        /// <summary>
        /// 手机震动
        /// </summary>
        public void Vibrations()
        {
            Debug.Log("Vibrations---->");
            // The native vibration takes no duration or flag, unlike the Android call.
            vibrations();
        }

        /// <summary>
        /// 跳转商店
        /// </summary>
        /// <param name="type"></param>
        public void JumpShop(string type)
        {
            Debug.Log("JumpShop---->  type：" + type);
            jumpShop(type);
        }




        public void IsBanner(string str)
        {
            Debug.Log("IsBanner----> str :"+ str);
            // Matching is exact and case-sensitive: only "true" or "false" change the flag, and
            // any other text such as "True" or an empty string leaves it as it was.
            if (str == "true")
            {
                SDKTool._instan.isBanner = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isBanner = false;
            }
        }

        public void IsInterstitial(string str)
        {
            Debug.Log("IsInterstitial----> str :" + str);

            // Same exact "true"/"false" parsing as IsBanner, for the interstitial flag.
            if (str == "true") {
                SDKTool._instan.isInterstitial = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isInterstitial =false;
            }
        }

        public void IsVideo(string str)
        {
            Debug.Log("IsVideo----> str :" + str);
            // Same exact parsing, applied to the video flag.
            if (str == "true")
            {
                SDKTool._instan.isVideo = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isVideo =false;
            }
        }

        public void IsScreenVide(string str)
        {
            Debug.Log("IsScreenVide----> str :" + str);
            // Same exact parsing, applied to the full-screen video flag.
            if (str == "true")
            {
                SDKTool._instan.isScreenVide = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isScreenVide =false;
            }
        }
        public void IsFPS(string str)
        {
            Debug.Log("IsFPS----> str :" + str);
            // Same exact parsing, applied to the FPS display flag.
            if (str == "true")
            {
                SDKTool._instan.isFPS = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isFPS =false;
            }
        }
        public void IsNetwork(string str)
        {
            Debug.Log("IsNetwork----> str :" + str);
            // Same exact parsing, applied to the network flag.
            if (str == "true")
            {
                SDKTool._instan.isNetwork = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isNetwork = false;
            }

        }
    }
}
