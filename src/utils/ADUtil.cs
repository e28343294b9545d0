/*
 * Wraps the ad SDK in a singleton created on first use and passes its events on through static
 * callbacks. Init registers OnAdShowSuccess and OnAdShowFail with the SDK, starts it, then calls
 * AdPlatformInitFinishedCallback. ShowVideoAD and ShowFullScreenAD log an analytics event and
 * record the ad style. When the SDK reports a result, that style goes to AdShowSuccessCallback or
 * AdShowFailCallback so a scene can tell which ad ended. Each static callback holds a single
 * handler, so a scene that assigns one replaces the one set before.
 */
using System;
using UnityEngine;

namespace com.selredor.utils
{
    public class ADUtil
    {
        /// <summary>
        /// 广告样式
        /// </summary>
        public enum AD_STYLE
        {
            /// <summary>
            /// 加体力，1
            /// </summary>
            AddEnergy = 1,
            /// <summary>
            /// 需要复活
            /// </summary>
            Relive = 2,
            /// <summary>
            /// 游戏结束前免费复活机会
            /// </summary>
            PreReliveGameOver = 3,
            /// <summary>
            /// 领取免费复活机会
            /// </summary>
            GetFreeRelive = 4,
            /// <summary>
            /// 解锁关卡
            /// </summary>
            UnlockLevel = 5,
            /// <summary>
            /// 游戏结束后赠送等级
            /// </summary>
            FunnyGame = 6
        }

        /// <summary>
        /// 广告平台初始化完毕回调函数
        /// </summary>
        public static Action AdPlatformInitFinishedCallback = null;
        /// <summary>
        /// 播放开始回调函数
        /// </summary>
        public static Action AdStartShowCallback = null;
        /// <summary>
        /// 播放成功回调函数
        /// </summary>
        public static Action<AD_STYLE> AdShowSuccessCallback = null;
        /// <summary>
        /// 播放失败回调函数
        /// </summary>
        public static Action<AD_STYLE, string> AdShowFailCallback = null;

        /// <summary>
        /// iOS应用ID
        /// </summary>
        private const string IOS_APP_ID = "YOUR_IOS_APP_ID";
        /// <summary>
        /// Android应用ID
        /// </summary>
        private const string ANDROID_APP_ID = "YOUR_ANDROID_APP_ID";

        /// <summary>
        /// 单例
        /// </summary>
        private static ADUtil _instance;
        /// <summary>
        /// loc 锁
        /// </summary>
        private static readonly object lockHelper = new object();
        /// <summary>
        /// 当前广告样式
        /// </summary>
        private AD_STYLE _AdStyle;
        /// <summary>
        /// 是否开启日志
        /// </summary>
        public bool IsDebugMode;

        /// <summary>
        /// The first null check skips the lock once the instance exists; the second, inside the
        /// lock, keeps two threads from each creating one.
        /// </summary>
        public static ADUtil Instance()
        {
            if (_instance == null)
            {
                lock (lockHelper)
                {
                    if (_instance == null)
                    {
                        _instance = new ADUtil();
                    }
                }
            }
            return _instance;
        }

        /// <summary>
        /// 广告平台初始化
        /// </summary>
        /// <param name="debugMode">Debug模式</param>
        public void Init(bool debugMode)
        {
            IsDebugMode = debugMode;

            //设置回调
            ADFlyHiSDK.OnAdShowSuccess = OnAdShowSuccess;
            ADFlyHiSDK.OnAdShowFail = OnAdShowFail;

            //初始化广告平台
            ADFlyHiSDK.init("YOUR_IOS_SPOT_ID", "YOUR_ANDROID_SPOT_ID", ADFlyHiSDK.Oritation.portrait, debugMode);

            Debug.Log("广告初始化结束");
            // This fires as soon as the init call returns, not from an SDK event.
            if (AdPlatformInitFinishedCallback != null)
            {
                AdPlatformInitFinishedCallback();
            }
        }

        /// <summary>
        /// 视频广告是否已经准备好
        /// </summary>
        /// <returns>true:视频已准备</returns>
        public bool IsAdReady()
        {
            if (ADFlyHiSDK.isVideoReady())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 播放视频广告
        /// </summary>
        /// <param name="adStyle">广告样式</param>
        public void ShowVideoAD(AD_STYLE adStyle)
        {
            Umeng.Analytics.Event("Start_View_AD");
            // The style is stored before showing so the result callbacks can report it. Only one
            // style is kept, so a second show before the first result changes what that result
            // reports.
            AdStyle = adStyle;

            Debug.Log("播放广告");
            if (ADUtil.AdStartShowCallback != null)
            {
                // Runs before the SDK call; the level-select scene uses it to mute the music.
                ADUtil.AdStartShowCallback();
            }

            ADFlyHiSDK.ShowVideo();
        }

        /// <summary>
        /// 播放全屏广告
        /// </summary>
        /// <param name="adStyle">广告样式</param>
        public void ShowFullScreenAD(AD_STYLE adStyle)
        {
            Umeng.Analytics.Event("Start_View_AD");
            AdStyle = adStyle;

            Debug.Log("播放全屏广告");
            // Unlike ShowVideoAD, this fires no start callback.
            ADFlyHiSDK.ShowFullScreen();
        }


        /// <summary>
        /// 当前广告样式
        /// </summary>
        public AD_STYLE AdStyle
        {
            get
            {
                return _AdStyle;
            }
            set
            {
                _AdStyle = value;
            }
        }

        /// <summary>
        /// 播放成功时回调
        /// </summary>
        private void OnAdShowSuccess()
        {
            Debug.Log("广告播放完毕");
            Umeng.Analytics.Event("View_AD_Success");
            // The static callbacks stay null until a scene assigns them, hence the checks.
            if (ADUtil.AdShowSuccessCallback != null)
            {
                ADUtil.AdShowSuccessCallback(AdStyle);
            }
        }

        /// <summary>
        /// 播放失败时回调
        /// </summary>
        /// <param name="msg">播放失败时消息</param>
        private void OnAdShowFail(string msg)
        {
            Debug.Log("广告播放异常，异常代码: " + msg);
            Umeng.Analytics.Event("View_AD_Fail");
            if (ADUtil.AdShowFailCallback != null)
            {
                ADUtil.AdShowFailCallback(AdStyle, msg);
            }
        }
    }
}
