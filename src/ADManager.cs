using System;
#if UNITY_ANDROID
using Tencent.GDT;
#endif
using UnityEngine;

public class ADManager : SingletonMono<ADManager>
{
#if UNITY_ANDROID
    private const string AppID = "YOUR_GDT_APP_ID";
    private const string BannerADID = "YOUR_BANNER_AD_ID";
    private const string RewardADID = "YOUR_REWARD_AD_ID";
    private const string InterstitialADID = "YOUR_INTERSTITIAL_AD_ID";
    private RewardVideoAd mRewardAD;
    private UnifiedBannerAd mBannerAD;
    private UnifiedInterstitialAd mInterstitialAD;
    public static bool RewardADLoaded { get; private set; }
    public static bool InterstitialADLoaded { get; private set; }
    private bool IsInit;
    public override void Init()
    {
        base.Init();
        GDTSDKManager.Init(AppID);
        InitADS();
    }
    /// <summary>
    /// 初始化广告
    /// </summary>
    public void InitADS()
    {
        mRewardAD = new RewardVideoAd(RewardADID);
        mInterstitialAD = new UnifiedInterstitialAd(InterstitialADID);
        //插屏
        var interstitialADListener = new InterstitialADListener();
        mInterstitialAD.SetListener(interstitialADListener);
        mInterstitialAD.LoadAd();
        //激励
        var videoADListener = new RewardVideoADListener();
        mRewardAD.SetListener(videoADListener);
        mRewardAD.LoadAd();
    }
    /// <summary>
    /// 加载横幅广告
    /// </summary>
    public void ShowBannerAD()
    {
        mBannerAD = new UnifiedBannerAd(BannerADID, new AdSize(450, 120));
        mBannerAD.SetListener(new BannerADListener());
        mBannerAD.LoadAndShowAd();
        AndroidDemoUtils.ShowView(mBannerAD.GetAndroidNativeView());
    }
    /// <summary>
    /// 加载激励广告
    /// </summary>
    public void ReloadRewardAd()
    {
        var video = new RewardVideoADListener();
        mRewardAD.SetListener(video);
        mRewardAD.LoadAd();
    }
    /// <summary>
    /// 加载插屏广告
    /// </summary>
    public void ReloadInterstitialAD()
    {
        InterstitialADLoaded = false;
        var listener = new InterstitialADListener();
        listener.SetCloseCallback(ReloadInterstitialAD);
        mInterstitialAD.SetListener(listener);
        mInterstitialAD.LoadAd();
    }

    public void CallInterstitialAD()
    {
        var listener = new InterstitialADListener();
        listener.SetCloseCallback(ReloadInterstitialAD); //关闭之后加载下一个
        mInterstitialAD.SetListener(listener);
        mInterstitialAD.Show();
    }
    /// <summary>
    /// 显示激励广告
    /// </summary>
    /// <param name="callback"></param>
    public void CallRewardAD(Action callback)
    {
        var videoADListener = new RewardVideoADListener();
        videoADListener.SetRewardCallback(callback); //奖励回调
        videoADListener.SetCloseCallback(ReloadRewardAD); //关闭之后加载下一个
        mRewardAD.SetListener(videoADListener);
        mRewardAD.ShowAD();
    }
    /// <summary>
    /// 加载下一个激励广告
    /// </summary>
    private void ReloadRewardAD()
    {
        RewardADLoaded = false;
        var video = new RewardVideoADListener();
        mRewardAD.SetListener(video);
        mRewardAD.LoadAd();
    }


    /// <summary>
    /// 横幅广告
    /// </summary>
    private class BannerADListener : IUnifiedBannerAdListener
    {
        public void OnAdClicked()
        {
        }

        public void OnAdClosed()
        {
        }

        public void OnAdExposured()
        {
        }

        public void OnAdLeaveApp()
        {
        }

        public void OnAdLoaded()
        {
        }

        public void OnDetailPageClosed()
        {
        }

        public void OnDetailPageShown()
        {
        }

        public void OnError(AdError error)
        {
        }
    }
    /// <summary>
    /// 激励广告
    /// </summary>
    private class RewardVideoADListener : IRewardVideoAdListener
    {
        /// <summary>
        /// 奖励回调函数 
        /// </summary>
        private Action RewardCallback;
        private Action CloseCallback;
        private Action LoadedCallback;
        public void SetRewardCallback(Action a)
        {
            RewardCallback = a;
        }
        public void SetCloseCallback(Action a)
        {
            CloseCallback = a;
        }
        public void SetLoadedCallback(Action a)
        {
            LoadedCallback = a;
        }
        public void OnAdClicked()
        {
        }

        public void OnAdClosed()
        {
            CloseCallback?.Invoke();
        }

        public void OnAdExposured()
        {
        }

        public void OnAdLoaded()
        {
            RewardADLoaded = true;
        }

        public void OnAdShown()
        {
        }

        public void OnError(AdError error)
        {
        }

        public void OnRewarded()
        {
            if (RewardCallback != null)
            {
                RewardCallback();
            }
        }

        public void OnVideoCached()
        {
        }

        public void OnVideoCompleted()
        {
        }
    }
    /// <summary>
    /// 插屏广告
    /// </summary>
    private class InterstitialADListener : IUnifiedInterstitialAdListener
    {
        private Action CloseCallback;
        private Action LoadCallback;

        public void SetCloseCallback(Action a)
        {
            CloseCallback = a;
        }
        public void SetLoadCallback(Action a)
        {
            LoadCallback = a;
        }
        public void OnAdClicked()
        {
        }

        public void OnAdClosed()
        {
            CloseCallback?.Invoke();
        }

        public void OnAdExposured()
        {
        }

        public void OnAdLeaveApp()
        {
        }

        public void OnAdLoaded()
        {
            InterstitialADLoaded = true;
        }

        public void OnAdShown()
        {
        }

        public void OnError(AdError error)
        {
        }

        public void OnVideoCompleted()
        {
        }
        public void OnVideoDetailPageClosed()
        {
        }
        public void OnVideoDetailPageShown()
        {
        }
        public void OnVideoError()
        {
        }
        public void OnVideoInit()
        {
        }
        public void OnVideoLoading()
        {
        }
        public void OnVideoPaused()
        {
        }
        public void OnVideoStarted()
        {
        }
    }
#endif
}
