/*
 * Hands callers the Unity Ads mediation client through the common IUnityAdsClient interface,
 * backed by the Instance of the Android implementation, so callers never name the Android type.
 */
using GoogleMobileAds.Common.Mediation.UnityAds;
using GoogleMobileAds.Android.Mediation.UnityAds;

namespace GoogleMobileAds.Mediation
{
    public class UnityAdsClientFactory
    {

        /// <summary>
        /// Returns an instance of the UnityAdsClient.
        /// </summary>
        /// <returns>UnityAdsClient.</returns>
        public static IUnityAdsClient UnityAdsInstance()
        {
            return UnityAdsClient.Instance;
        }
    }
}
