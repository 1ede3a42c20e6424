/*
 * Hands callers the AppLovin mediation client through the common IAppLovinClient interface, backed
 * by the Instance of the Android implementation, so callers never name the Android type.
 */
using GoogleMobileAds.Common.Mediation.AppLovin;
using GoogleMobileAds.Android.Mediation.AppLovin;

namespace GoogleMobileAds.Mediation
{
    public class AppLovinClientFactory
    {

        /// <summary>
        /// Returns an instance of the AppLovin client.
        /// </summary>
        /// <returns>AppLovinClient.</returns>
        public static IAppLovinClient AppLovinInstance()
        {
            return AppLovinClient.Instance;
        }
    }
}
