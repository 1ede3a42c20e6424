// Stand-in for the ad service: the game's AdsPlugin and the GoogleMobileAds types its scripts name.
// Each call prints a line; a shown rewarded video stands for one watched to its end.
using System;
using UnityEngine;

public class AdsPlugin
{
    static AdsPlugin instance;
    public static AdsPlugin Instance { get { return instance ?? (instance = new AdsPlugin()); } }

    public event Action onCompleteRewardedVideo;

    static void Say(string call) { Debug.Log("ads: " + call); }

    public void requestBannerAd() { Say("request banner"); }
    public void showBannerAd() { Say("show banner"); }
    public void hideBannerAd() { Say("hide banner"); }
    public void destroyBannerAd() { Say("destroy banner"); }
    /// <summary>Takes the game's own GoogleMobileAds.Api.AdPosition, which this library cannot name.</summary>
    public void requestRectangleAd(Enum position) { Say("request rectangle " + position); }
    public void hideRectangleAd() { Say("hide rectangle"); }
    public void destroyRectangleAd() { Say("destroy rectangle"); }
    public void requestInterstitialAd(string adUnitId) { Say("request interstitial " + adUnitId); }
    public void showInterstitialAd(string adUnitId) { Say("show interstitial " + adUnitId); }
    public void destroyInterstitialAd(string adUnitId) { Say("destroy interstitial " + adUnitId); }
    public void requestRewardedVideo(string adUnitId) { Say("request rewarded " + adUnitId); }

    public void showRewardedVideo()
    {
        Say("show rewarded");
        onCompleteRewardedVideo?.Invoke();
    }
}

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        /// <summary>
        /// SmartBanner here is an empty object; the Google Mobile Ads plugin's AdSize carries width
        /// and height.
        /// </summary>
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}

namespace GoogleMobileAds.Common.Mediation.AppLovin { public interface IAppLovinClient { } }
namespace GoogleMobileAds.Common.Mediation.Chartboost { public interface IChartboostClient { } }
namespace GoogleMobileAds.Common.Mediation.IronSource { public interface IIronSourceClient { } }
namespace GoogleMobileAds.Common.Mediation.UnityAds { public interface IUnityAdsClient { } }

namespace GoogleMobileAds.Android.Mediation.AppLovin
{
    public class AppLovinClient : GoogleMobileAds.Common.Mediation.AppLovin.IAppLovinClient
    {
        public static readonly AppLovinClient Instance = new AppLovinClient();
    }
}

namespace GoogleMobileAds.Android.Mediation.Chartboost
{
    public class ChartboostClient : GoogleMobileAds.Common.Mediation.Chartboost.IChartboostClient
    {
        public static readonly ChartboostClient Instance = new ChartboostClient();
    }
}

namespace GoogleMobileAds.Android.Mediation.IronSource
{
    public class IronSourceClient : GoogleMobileAds.Common.Mediation.IronSource.IIronSourceClient
    {
        public static readonly IronSourceClient Instance = new IronSourceClient();
    }
}

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    public class UnityAdsClient : GoogleMobileAds.Common.Mediation.UnityAds.IUnityAdsClient
    {
        public static readonly UnityAdsClient Instance = new UnityAdsClient();
    }
}
