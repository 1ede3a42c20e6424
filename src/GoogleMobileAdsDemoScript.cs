/*
 * A debug screen for the ad plugin. OnGUI draws an FPS readout and two columns of buttons, each
 * calling one AdsPlugin.Instance request, show, hide or destroy method with unit ids from
 * MediationSettings. Update keeps a smoothed frame time for the FPS label. OnEnable and OnDisable
 * attach and detach CompleteReward on the rewarded-video completion event, so it logs only while
 * the component is enabled. Text assigned to OutputMessage is shown at the bottom of the second
 * column.
 */
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
  /// <summary>
  /// It is static, so a caller can set it without a reference to this component; only OnGUI reads
  /// it.
  /// </summary>
  private static string outputMessage = string.Empty;
  private float deltaTime = 0.0f;

  /// <summary>
  /// The property is write-only, with no getter, so outside code can set the message but only OnGUI
  /// reads it back.
  /// </summary>
  public static string OutputMessage
  {
    set { outputMessage = value; }
  }
    
    public void CompleteReward()
    {
        Debug.Log("Complete Reward");
    } 
    
    void OnEnable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo += CompleteReward;
    }

    /// <summary>
    /// Removing the handler on disable keeps the plugin's event from calling into a disabled
    /// component. The two methods must stay paired, or CompleteReward would be subscribed more than
    /// once.
    /// </summary>
    void OnDisable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo -= CompleteReward;
    }

  public void Start()
  {

  }
    
  public void Update()
  {
    // This is an exponential moving average: each frame moves the stored value 10% of the way
    // toward the latest frame time. For example, at 0.020 with a 0.010 frame it becomes 0.019.
    this.deltaTime += (Time.deltaTime - this.deltaTime) * 0.1f;
  }

  public void OnGUI() 
  {
    GUIStyle fpsStyle = new GUIStyle();

    Rect rect = new Rect(0, 0, Screen.width, Screen.height);

    fpsStyle.alignment = TextAnchor.LowerRight;
    // The font size is 6% of screen height, truncated to int, so a 1080-pixel-tall screen gives 64
    // px text.
    fpsStyle.fontSize = (int)(Screen.height * 0.06);
    fpsStyle.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
        

    // deltaTime holds seconds per frame; on the first frames it is still 0, so the division
    // below yields infinity until Update has run.
    float fps = 1.0f / this.deltaTime;
    // The "0." format rounds to a whole number with no decimals, e.g. 59.6 shows as "60 fps".
    string text = string.Format("{0:0.} fps", fps);
        GUI.Label(rect, text, fpsStyle);


    // This changes the shared GUI skin, so every default-skin button drawn afterwards uses 3.5% of
    // screen width as its font size.
    GUI.skin.button.fontSize = (int)(0.035f * Screen.width);

    // Buttons are 35% wide and 5% tall. Column one starts at 10% and column two at 55% of width,
    // leaving a 10% gap. Rows step down by 7.5% of height, so on a 1080-pixel screen they start at
    // 54, 135, 216 px and so on.
    float buttonWidth = 0.35f * Screen.width;
    float buttonHeight = 0.05f * Screen.height;
    float columnOnePosX = 0.1f * Screen.width;
    float columnTwoPosX = 0.55f * Screen.width;

    Rect requestBannerRect = new Rect(columnOnePosX,
                                      (0.05f * Screen.height),
                                      buttonWidth,
                                      buttonHeight);

    if (GUI.Button(requestBannerRect, "Request\nBanner"))
    {
        AdsPlugin.Instance.requestBannerAd();
    }

    Rect hideBannerRect = new Rect(columnOnePosX,
        (0.125f * Screen.height),
                                   buttonWidth,
                                   buttonHeight);

    if (GUI.Button(hideBannerRect, "Hide\nBanner"))
    {
        AdsPlugin.Instance.hideBannerAd();
    }


    Rect showBannerRect = new Rect(columnOnePosX,
        (0.2f * Screen.height),
                                  buttonWidth,
                                  buttonHeight);

    if (GUI.Button(showBannerRect, "Show\nBanner"))
    {
        AdsPlugin.Instance.showBannerAd();
    }

    Rect destroyBannerRect = new Rect(columnOnePosX,
        (0.275f * Screen.height),
        buttonWidth,
        buttonHeight);

    if (GUI.Button(destroyBannerRect, "Destroy\nBanner"))
    {
        AdsPlugin.Instance.destroyBannerAd();
    }


    Rect requestRectangleAdRect = new Rect(columnOnePosX,
                                            (0.35f * Screen.height),
                                            buttonWidth,
                                            buttonHeight);

    if (GUI.Button(requestRectangleAdRect, "Request\nRectangleAd"))
    {
            AdsPlugin.Instance.requestRectangleAd(GoogleMobileAds.Api.AdPosition.BottomRight);
        }

    Rect showRectangleAdRect = new Rect(columnOnePosX,
        (0.425f * Screen.height),
                                        buttonWidth,
                                        buttonHeight);

    if (GUI.Button(showRectangleAdRect, "Show\nRectangleAd"))
    {
      AdsPlugin.Instance.showInterstitialAd(MediationSettings.rectangleAdUnitId);
    }

    Rect hideRectangleAdRect = new Rect(columnOnePosX,
        (0.5f * Screen.height),
                                        buttonWidth,
                                        buttonHeight);

    if (GUI.Button(hideRectangleAdRect, "Hide\nRectangeleAd"))
    {
      AdsPlugin.Instance.hideRectangleAd();
    }

    Rect destroyRectangleAdRect = new Rect(columnOnePosX,
        (0.575f * Screen.height),
                                            buttonWidth,
                                            buttonHeight);

    if (GUI.Button(destroyRectangleAdRect, "Destroy\nRectangeleAd")) 
    {
      AdsPlugin.Instance.destroyRectangleAd();
    }




    // The second column repeats the row heights of the first, starting again at 5% of screen
    // height.
    Rect requestRewardedVideoRect = new Rect(
      columnTwoPosX,
      (0.05f * Screen.height),
      buttonWidth,
      buttonHeight);

    if (GUI.Button(requestRewardedVideoRect, "Request\nRewarded Video"))
    {
      AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
    }

    Rect showRewardedVideoRect = new Rect(columnTwoPosX,
        (0.125f * Screen.height),
                                          buttonWidth,
                                          buttonHeight);

    if (GUI.Button(showRewardedVideoRect, "Show\nRewarded Video"))
    {
      AdsPlugin.Instance.showRewardedVideo();
    }


    Rect requestInterstitialRect = new Rect(columnTwoPosX,
        (0.2f * Screen.height),
                                            buttonWidth,
                                            buttonHeight);

    if (GUI.Button(requestInterstitialRect, "Request\nInterstitial"))
    {
      AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }

    Rect showInterstitialRect = new Rect(columnTwoPosX,
        (0.275f * Screen.height),
                                         buttonWidth,
                                         buttonHeight);

    if (GUI.Button(showInterstitialRect, "Show\nInterstitial"))
    {
      AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }

    Rect destroyInterstitialRect = new Rect(columnTwoPosX,
        (0.35f * Screen.height),
                                            buttonWidth,
                                            buttonHeight);

    if (GUI.Button(destroyInterstitialRect, "Destroy\nInterstitial"))
    {
        AdsPlugin.Instance.destroyInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }

    // The output label sits at 92.5% of height, below the lowest button row, which ends at 62.5%.
    Rect outputRect = new Rect(columnTwoPosX,
        (0.925f * Screen.height),
                               buttonWidth,
                               (0.05f * Screen.height));

    GUI.Label(outputRect, outputMessage);
  }
}
