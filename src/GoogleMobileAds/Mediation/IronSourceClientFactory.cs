/*
 * Hands callers the IronSource mediation client through the common IIronSourceClient interface,
 * backed by the Instance of the Android implementation, so callers never name the Android type.
 */
using GoogleMobileAds.Common.Mediation.IronSource;
using GoogleMobileAds.Android.Mediation.IronSource;

namespace GoogleMobileAds.Mediation
{
    public class IronSourceClientFactory
    {
        /// <summary>
        /// Returns an instance of the IronSource client.
        /// </summary>
        /// <returns>IronSourceClient.</returns>
        public static IIronSourceClient IronSourceInstance()
        {
            return IronSourceClient.Instance;
        }
    }
}
