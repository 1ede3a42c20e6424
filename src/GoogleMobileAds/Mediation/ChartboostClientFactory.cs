/*
 * Hands callers the Chartboost mediation client through the common IChartboostClient interface,
 * backed by the Instance of the Android implementation, so callers never name the Android type.
 */
using GoogleMobileAds.Common.Mediation.Chartboost;
using GoogleMobileAds.Android.Mediation.Chartboost;

namespace GoogleMobileAds.Mediation
{
    public class ChartboostClientFactory
    {

        /// <summary>
        /// Returns an instance of the ChartboostClient.
        /// </summary>
        /// <returns>ChartboostClient.</returns>
        public static IChartboostClient ChartboostInstance()
        {
            return ChartboostClient.Instance;
        }
    }
}
