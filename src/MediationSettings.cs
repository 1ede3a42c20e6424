/// <summary>
/// Holds static, writable ad settings: an app ID, unit IDs for banner, rectangle, rewarded and
/// several interstitial placements, a top smart-banner layout from Google Mobile Ads, and a consent
/// flag that starts as false. Three of the interstitial IDs start as empty strings.
/// </summary>
public class MediationSettings
{
	public static string applicationId = "YOUR_ADMOB_APP_ID";
	public static string bannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
	public static string rectangleAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	public static string interOnAppExitAdUnitId = string.Empty;
	public static string interOnSelectionAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	public static string interOnGpEndAdUnitId = string.Empty;
	public static string interOnPauseAdUnitId = string.Empty;
	public static string rewardedAdUnitId = "YOUR_REWARDED_AD_UNIT_ID";
	public static GoogleMobileAds.Api.AdPosition bannerPosition = GoogleMobileAds.Api.AdPosition.Top;
	public static GoogleMobileAds.Api.AdSize bannerSize = GoogleMobileAds.Api.AdSize.SmartBanner;
	public static bool userConsent = false;
}
