// Stand-in for Tencent's GDT ad SDK (Tencent.GDT and AndroidDemoUtils): no ad service is reached.
// An ad loads at once and shows nothing; its listener hears loaded, shown and closed (and a reward
// ad's reward), and each step is logged as "GDT: ...".
using UnityEngine;

namespace Tencent.GDT
{
    public class AdError
    {
    }

    public class AdSize
    {
        public AdSize(int width, int height)
        {
        }
    }

    public interface IUnifiedBannerAdListener
    {
        void OnAdLoaded();
    }

    public interface IRewardVideoAdListener
    {
        void OnAdLoaded();
        void OnAdShown();
        void OnRewarded();
        void OnAdClosed();
    }

    public interface IUnifiedInterstitialAdListener
    {
        void OnAdLoaded();
        void OnAdShown();
        void OnAdClosed();
    }

    public static class GDTSDKManager
    {
        /// <summary>
        /// Only logs and ignores appId. The real SDK registers the app under that ID before any ad
        /// can load.
        /// </summary>
        public static void Init(string appId) => Debug.Log("GDT: init");
    }

    public class RewardVideoAd
    {
        private IRewardVideoAdListener mListener;
        public RewardVideoAd(string posId) { }
        public void SetListener(IRewardVideoAdListener listener) => mListener = listener;

        public void LoadAd()
        {
            Debug.Log("GDT: reward loaded");
            mListener.OnAdLoaded();
        }

        public void ShowAD()
        {
            Debug.Log("GDT: reward shown");
            IRewardVideoAdListener listener = mListener;
            listener.OnAdShown();
            // Every show here grants the reward at once. In the real SDK, the reward callback
            // depends on the user watching the video.
            listener.OnRewarded();
            listener.OnAdClosed();
        }
    }

    public class UnifiedInterstitialAd
    {
        private IUnifiedInterstitialAdListener mListener;
        public UnifiedInterstitialAd(string posId) { }
        public void SetListener(IUnifiedInterstitialAdListener listener) => mListener = listener;

        public void LoadAd()
        {
            Debug.Log("GDT: interstitial loaded");
            mListener.OnAdLoaded();
        }

        public void Show()
        {
            Debug.Log("GDT: interstitial shown");
            IUnifiedInterstitialAdListener listener = mListener;
            listener.OnAdShown();
            listener.OnAdClosed();
        }
    }

    public class UnifiedBannerAd
    {
        private IUnifiedBannerAdListener mListener;
        public UnifiedBannerAd(string posId, AdSize size) { }
        public void SetListener(IUnifiedBannerAdListener listener) => mListener = listener;

        public void LoadAndShowAd()
        {
            Debug.Log("GDT: banner shown");
            mListener.OnAdLoaded();
        }

        public object GetAndroidNativeView() => this;
    }
}

public static class AndroidDemoUtils
{
    public static void ShowView(object view)
    {
    }
}
