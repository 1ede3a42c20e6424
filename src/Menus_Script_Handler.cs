/*
 * Drives the main menu scene: it opens and closes its panels, stores the player's choices in
 * PlayerPrefs and triggers ads, purchases and the gameplay scene load. Awake fills the level card
 * array from the children of levelParent and picks a privacy link. Start then counts launches,
 * restores quality and audio settings and shows the start screen. The main flow runs from mode, to
 * level or difficulty, to world, to vehicle selection, and finally loads build index 2.
 * playerPrefUnlockValue and the level array link the unlock count to the level cards, the
 * multiplayer lock and the scroll offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menus_Script_Handler : MonoBehaviour
{
    [Header("######### CLEAR ALL DATA (EDITOR ONLY) #########")]
    public bool clearData;


    [Header("######### Main Menu Screen Stuff #########")]
    public GameObject PlayButton;
    /// <summary>
    /// Shown for two seconds at scene start by loadScreenDisplay, and again while the gameplay
    /// scene loads, where it is never hidden.
    /// </summary>
    public GameObject loadingScreenObject;
    public GameObject main_menu_screen;
    public GameObject level_selection;
    public GameObject DifficultiScreen;
    public GameObject worldScreen;
    public GameObject modeScreen;
    public GameObject unlockAllButton;
    public GameObject RemoveAdsButton;
    public GameObject restore;
    public GameObject rewardedAdsButton;
    public GameObject privacyButton;
    public GameObject inAppSheet;

    [Header("######### Settings Screen Stuff #########")]
    public GameObject settings_Dialoug;
    public GameObject lowButton;
    public GameObject mediumButton;
    public GameObject highButton;

    [Header("######### Level Selection Screen Stuff #########")]
    [Header("-- No need to assign automatically assigned from Levels Parent --")]
    [SerializeField]
    public GameObject[] level;
    public GameObject levelParent;
    /// <summary>
    /// Cached unlock count. levelCheck clamps it to the number of level cards, and MultiPlayer_Mode
    /// reads it without refreshing it.
    /// </summary>
    public int playerPrefUnlockValue;

    [Header("######### Other Important Variables Stuff #########")]
    public bool inLevelSelection;
    /// <summary>
    /// Awake checks these flags in this order, and the first true one selects the matching entry in
    /// privacyLinks and privacyImages.
    /// </summary>
    public bool vitalStore;
    public bool gssStore;
    public bool titanStore;
    public bool whiplashStore;
    public bool tgfStore;
    public Slider volumeSilder_ref;
    public Slider musicSilder_ref;
    public bool showSocialMediaButtons;
    public string currentPrivacyLink;
    /// <summary>
    /// Index order follows the store flags above. The two arrays need at least as many entries as
    /// the index of the flag in use.
    /// </summary>
    public string[] privacyLinks;
    public Sprite[] privacyImages;
    /// <summary>
    /// Static handle to the most recent instance, assigned in Awake.
    /// </summary>
    public static Menus_Script_Handler msh;

    /// <summary>
    /// Horizontal position of the level scroll content as recorded in Awake, before any shift. It
    /// serves as the base for the offset applied when level selection opens.
    /// </summary>
    public float ScrolViewInitPosX;
    public GameObject vehicleSelection;
    public GameObject garage;
    public GameObject exit;
    public GameObject rateusdialogue;
    public Text XPText;
    public Text XPText_garage;
    public int xp;

    public GameObject Store_Dialoug;

    public  Button removeadsButton_Inapp;
    public Button careerlevelButton_Inapp;
    public Button everythingButton_Inapp;
    public Button removedamageButton_Inapp;
    public Button doubletimeButton_Inapp;

    public GameObject unlocklevel_Dialogue;
    public GameObject unlockBus_Dialogue;
    public GameObject unlockeverthing_Dialogue;
    public GameObject multiplayerCardLock;
    public GameObject modeunlockDilague;
    /// <summary>
    /// Launch counter loaded and incremented in Start. Its parity decides which purchase dialog
    /// Inapp_Dialoue_handler may show.
    /// </summary>
    public int Inapp_dialoguecount;

    /// <summary>
    /// PlayerPrefs key for the launch counter. It is public, so an inspector value can change which
    /// key is read.
    /// </summary>
    public string INAPP_COUNT = "INAPP_COUNT";
    public string INAPP_levelsDialogue = "INAPP_LevelsDialogue";

    public string INAPP_busDialogue = "INAPP_BusDialogue";
    /// <summary>
    /// Requests banner, interstitial and rewarded ads before doing anything else, so they can be
    /// ready by the time later calls show them.
    /// </summary>
    private void Awake()
    {
        AdsPlugin.Instance.requestBannerAd();
        AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
        msh = this;
        Time.timeScale = 1f;

        // When no store flag is set, currentPrivacyLink and the button sprite keep their inspector
        // values.
        if(vitalStore)
        {
            currentPrivacyLink = privacyLinks[0];
            privacyButton.GetComponent<Image>().sprite = privacyImages[0];
        }
        else if(gssStore)
        {
            currentPrivacyLink = privacyLinks[1];
            privacyButton.GetComponent<Image>().sprite = privacyImages[1];
        }
        else if (titanStore)
        {
            currentPrivacyLink = privacyLinks[2];
            privacyButton.GetComponent<Image>().sprite = privacyImages[2];
        }
        else if (whiplashStore)
        {
            currentPrivacyLink = privacyLinks[3];
            privacyButton.GetComponent<Image>().sprite = privacyImages[3];
        }
        else if (tgfStore)
        {
            currentPrivacyLink = privacyLinks[4];
            privacyButton.GetComponent<Image>().sprite = privacyImages[4];
        }

        // The Image lookup repeats here. Inside the store branches the sprite is assigned without
        // a null check.
        if(privacyButton.GetComponent<Image>() != null)
        {
            privacyButton.GetComponent<Image>().SetNativeSize();
        }
        // Sized by the child count, so adding or removing level cards under levelParent changes
        // the level count with no code change.
        level = new GameObject[levelParent.transform.childCount];
        for (int i = 0; i < level.Length; i++)
        {
            level[i] = levelParent.transform.GetChild(i).gameObject;
        }
        // Recorded once, here, so later shifts in SinglePlayer_Mode are always measured from the
        // original position and do not add up.
        ScrolViewInitPosX = levelParent.GetComponent<RectTransform>().localPosition.x;

        InAppButtons_Status_Check();

        AdsPlugin.Instance.showBannerAd();
    }
    public void privacyButton_Click()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(currentPrivacyLink);
    }
    void Start()
    {

        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);
        // GetInt returns 0 when the key is missing, so the first launch stores 1, the second 2,
        // and so on.
        Inapp_dialoguecount = PlayerPrefs.GetInt(INAPP_COUNT);
        Inapp_dialoguecount += 1;
        PlayerPrefs.SetInt(INAPP_COUNT, Inapp_dialoguecount);


        // Defaults to 3, the medium setting. Because changeQuality_Settings also plays a click,
        // the click sound plays at scene start when a sound manager exists.
        int count = PlayerPrefs.GetInt("Quality", 3);
        AdsPlugin.Instance.showBannerAd();
        changeQuality_Settings(count);
        // Nothing in this class writes this key, so the "unlock everything" dialog appears on
        // every start unless other code sets it to a non-zero value.
        int dialoguecount = PlayerPrefs.GetInt("Unlock_Everything_Dialogue", 0);
        if (dialoguecount == 0)
        {
            unlockeverthing_Dialogue.SetActive(true);
        }
        StartCoroutine(loadScreenDisplay());
        // GameConstant flags pick the start screen. Home takes priority, and when neither is set,
        // no screen is activated here.
        if (GameConstant.isHomeScreen)
        {
            main_menu_screen.SetActive(true);
        }
        else if (GameConstant.isModeScreen)
        {
            modeScreen.SetActive(true);
            levelCheck();
        }
        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);
        // Passes this scene's sliders to the sound manager, then applies the saved volume and
        // music levels, which default to 1 when unsaved.
        SoundManager_Script._instance.volumeSilder = volumeSilder_ref;
        SoundManager_Script._instance.musicSilder = musicSilder_ref;
        SoundManager_Script._instance.set_AudioListinerVolume(PlayerPrefs.GetFloat("savedVolume", 1f));
        SoundManager_Script._instance.set_AudioListinerMusic(PlayerPrefs.GetFloat("savedMusicVolume", 1f));
    }
    /// <summary>
    /// Subscription is paired with OnDisable, so a disabled menu does not receive the rewarded
    /// video callback.
    /// </summary>
    public void OnEnable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo += RewardedVideoComplete;
    }

    public void OnDisable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo -= RewardedVideoComplete;
    }

    public void showRewardedAd()
    {
        Debug.Log("==================================Before");
        AdsPlugin.Instance.showRewardedVideo();
        Debug.Log("==================================After");
    }
    /// <summary>
    /// Reward handler: it unlocks one more level. The read defaults to 1, so a first reward with no
    /// saved value stores 2.
    /// </summary>
    public void RewardedVideoComplete()
    {
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1) + 1);
        // When the unlock count reaches the number of level cards, nothing remains to unlock, so
        // both unlock offers are hidden.
        if (PlayerPrefs.GetInt(GameConstant.unlockLevelsPref) >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }
        levelCheck();
    }
    /// <summary>
    /// Plays no part in the wait itself: the overlay turns off after two seconds of scaled time,
    /// and Awake sets the time scale to 1.
    /// </summary>
    IEnumerator loadScreenDisplay()
    {
        Debug.Log("Banner Call Sent Now Show Ad = Banner");
        AdsPlugin.Instance.showBannerAd();
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        loadingScreenObject.SetActive(false);
    }
    void LateUpdate()
    {
        // Escape opens the exit confirmation together with an interstitial, but only outside level
        // selection and only when RemoveAds is not 1. With ads removed, Escape does nothing here.
        if (!inLevelSelection && Input.GetKeyDown(KeyCode.Escape) && PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            exit.SetActive(true);
            AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        }
    }

    public void yes()
    {
        Application.Quit();
    }

    public void no()
    {
        exit.SetActive(false);
    }

    /// <summary>
    /// Each call adds 2000 to the saved XP before showing it. For example, a stored 500 becomes
    /// 2500, which the garage label shows as "2,500" through the "n0" format.
    /// </summary>
    public void UpdateXpUi()
    {

        xp = PlayerPrefs.GetInt("XP", 0);
        xp =   xp + 2000;
     
        PlayerPrefs.SetInt("XP", xp);

        XPText.text = "   " + xp.ToString();
        XPText_garage.text = " " + PlayerPrefs.GetInt("XP", 0).ToString("n0");
    }


    /// <summary>
    /// Waits one second, then uses the parity of the launch counter to choose between dialogs. On
    /// an even count, such as the 4th launch, the levels dialog may show; on an odd count, the bus
    /// dialog may show. Each shows only while its own key is still 0.
    /// </summary>
    IEnumerator Inapp_Dialoue_handler()
    {
        yield return new WaitForSeconds(1f);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.slidingClickSound();
        }
      
        if (PlayerPrefs.GetInt(INAPP_levelsDialogue) == 0&& PlayerPrefs.GetInt(INAPP_COUNT) % 2 ==0)
        {
            unlocklevel_Dialogue.SetActive(true);
        }



        if (PlayerPrefs.GetInt(INAPP_busDialogue) == 0 && PlayerPrefs.GetInt(INAPP_COUNT) % 2 ==1)
        {
            unlockBus_Dialogue.SetActive(true);
        }
    }
    /// <summary>
    /// Closes all three purchase dialogs at once, whichever one is open.
    /// </summary>
    public void Inapp_Dialoue_cross()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        unlocklevel_Dialogue.SetActive(false);
        unlockBus_Dialogue.SetActive(false);
        unlockeverthing_Dialogue.SetActive(false);


    }

    public void SinglePlayer_Mode()
    {

        // ModePref 0 marks single player. MultiPlayer_Mode writes 1.
        PlayerPrefs.SetInt(GameConstant.ModePref, 0);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
        // Scrolls the level strip so the newest unlocked card comes into view, 300 units per
        // level. For example, with a base of 100 and 3 levels unlocked, x becomes 100 - 300 * 2 =
        // -500.
        levelParent.GetComponent<RectTransform>().localPosition = new Vector3(ScrolViewInitPosX - (300f * (playerPrefUnlockValue - 1)), 0, 0);
        level_selection.SetActive(true);
        inLevelSelection = true;
        level_selection_initaliztion();
        modeScreen.SetActive(false);
        main_menu_screen.SetActive(false);
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);

        StartCoroutine(Inapp_Dialoue_handler());

    }

    /// <summary>
    /// Opens level selection like SinglePlayer_Mode, but without the sound, mode write,
    /// interstitial or purchase dialog.
    /// </summary>
    public void DataIatialize()
    {

        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
        levelParent.GetComponent<RectTransform>().localPosition = new Vector3(ScrolViewInitPosX - (300f * (playerPrefUnlockValue - 1)), 0, 0);
        level_selection.SetActive(true);
        inLevelSelection = true;
        modeScreen.SetActive(false);
        main_menu_screen.SetActive(false);
        level_selection_initaliztion();


    }
    public void MultiPlayer_Mode()
    {

       
        PlayerPrefs.SetInt(GameConstant.ModePref, 1);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Multiplayer needs at least two unlocked levels. This relies on playerPrefUnlockValue
        // being current, which levelCheck ensures when called from Start or playButton. Otherwise
        // a lock notice shows for two seconds.
        if (playerPrefUnlockValue >= 2)
        {
            multiplayerCardLock.SetActive(false);
            DifficultiScreen.SetActive(true);
            modeScreen.SetActive(false);
            main_menu_screen.SetActive(false);
        }
        else
        {
            StartCoroutine(dialogueHide());
        }
        // The interstitial is requested whether or not multiplayer opened.
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }

    IEnumerator dialogueHide()
    {
        modeunlockDilague.SetActive(true);
        yield return new WaitForSeconds(2f);
        modeunlockDilague.SetActive(false);
    }

    public void Expert_Opponent()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Difficulty values: 0 for easy, 1 for normal, 2 for expert. All three handlers then move
        // on to the world screen.
        PlayerPrefs.SetInt(GameConstant.Deficulti, 2);
        worldScreen.SetActive(true);
        DifficultiScreen.SetActive(false);
    }
    public void Normal_Opponent()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        PlayerPrefs.SetInt(GameConstant.Deficulti, 1);
        worldScreen.SetActive(true);
        DifficultiScreen.SetActive(false);
    }
    public void Easy_Opponent()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        PlayerPrefs.SetInt(GameConstant.Deficulti, 0);
        worldScreen.SetActive(true);
        DifficultiScreen.SetActive(false);
    }
    public void ForestSelect()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Season values: 0 for forest, 1 for desert, 2 for snow. VehicleSelection runs before the
        // world screen hides and plays its own click too.
        PlayerPrefs.SetInt(GameConstant.Season, 0);
       
        VehicleSelection();
        worldScreen.SetActive(false);
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }

    public void DesertSelect()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        PlayerPrefs.SetInt(GameConstant.Season, 1);
        VehicleSelection();
        worldScreen.SetActive(false);
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }
    public void SnowSelect()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        PlayerPrefs.SetInt(GameConstant.Season, 2);
        VehicleSelection();
        worldScreen.SetActive(false);
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }




    /// <summary>
    /// VehicleModePref is reset to 0 before loading. The sound manager is moved to the scene root
    /// first, so it is no longer a child of any object in this scene.
    /// </summary>
    public void GamePlaySceneLoad()
    {
        PlayerPrefs.SetInt(GameConstant.VehicleModePref, 0);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        loadingScreenObject.SetActive(true);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.gameObject.transform.parent = null;
        }
        StartCoroutine(SceneLoader(2));
    }
    /// <summary>
    /// With activation disabled, Unity reports load progress only up to 0.9. The loop polls once
    /// per frame until then, and setting allowSceneActivation to true lets the scene switch.
    /// </summary>
    IEnumerator SceneLoader(int buildIndex)
    {
        AsyncOperation loading = SceneManager.LoadSceneAsync(buildIndex);
        loading.allowSceneActivation = false;
        while (loading.progress < 0.9f)
        {
            yield return null;
        }
        loading.allowSceneActivation = true;
    }

    public void VehicleSelection()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Requires a VehicleSelection component on this same GameObject. It is enabled here, at
        // the moment the vehicle panel opens.
        GetComponent<VehicleSelection>().enabled = true;
        vehicleSelection.SetActive(true);
        level_selection.SetActive(false);
        garage.SetActive(true);
        StartCoroutine(Inapp_Dialoue_handler());

    }


    /// <summary>
    /// The dialog's active state simply follows the show argument.
    /// </summary>
    public void settingsDialoug(bool show)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        if (show)
        {
            settings_Dialoug.SetActive(true);
        }
        else if (!show)
        {
            settings_Dialoug.SetActive(false);
        }
    }


    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateusdialogue.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.sg.traffic.car.racing.simulator");
    }

    public void RateUsDialgueActive()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateusdialogue.SetActive(true);
    }
   
    public void not_now_rate()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateusdialogue.SetActive(false);
    }

    public void dont_like_rate()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateusdialogue.SetActive(false);
    }

    public void StoreActiveButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Store_Dialoug.SetActive(true);
    }


    public void StoreDeActiveButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Store_Dialoug.SetActive(false);

    }



    public void moreAppsButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }


    public void playButton()
    {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        modeScreen.SetActive(true);
        main_menu_screen.SetActive(false);
        levelCheck();
    }
    /// <summary>
    /// Only levels 2, 3 and 4 are handled, and they map to the low, medium and high buttons. The
    /// first child of each button marks the selection. Any other value changes nothing and saves
    /// nothing. Only level 4 turns on 2x anti-aliasing.
    /// </summary>
    public void changeQuality_Settings(int qualityLevel)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        switch (qualityLevel)
        {


            case 2:
                QualitySettings.SetQualityLevel(2, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 0;
                lowButton.transform.GetChild(0).gameObject.SetActive(true);
                mediumButton.transform.GetChild(0).gameObject.SetActive(false);
                highButton.transform.GetChild(0).gameObject.SetActive(false);
                PlayerPrefs.SetInt("Quality", qualityLevel);
                break;

            case 3:
                QualitySettings.SetQualityLevel(3, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 0;
                lowButton.transform.GetChild(0).gameObject.SetActive(false);
                mediumButton.transform.GetChild(0).gameObject.SetActive(true);
                highButton.transform.GetChild(0).gameObject.SetActive(false);
                PlayerPrefs.SetInt("Quality", qualityLevel);
                break;

            case 4:
                QualitySettings.SetQualityLevel(4, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 2;
                lowButton.transform.GetChild(0).gameObject.SetActive(false);
                mediumButton.transform.GetChild(0).gameObject.SetActive(false);
                highButton.transform.GetChild(0).gameObject.SetActive(true);
                PlayerPrefs.SetInt("Quality", qualityLevel);
                break;
        }


    }
    public void RestoreButtonClick()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        

    }
    public void level_selection_initaliztion()
    {
        Time.timeScale = 1f;
        // GetInt without a default returns 0 when the key is missing, so the buttons stay visible
        // until progress is saved.
        if (PlayerPrefs.GetInt(GameConstant.unlockLevelsPref) >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }
        levelCheck();
    }
    /// <summary>
    /// Unlock count defaults to 1 and is clamped to the card count. For example, a value of 12 with
    /// 10 cards becomes 10. The first child of each unlocked card is hidden, and the multiplayer
    /// lock clears from 2 upward.
    /// </summary>
    public void levelCheck()
    {
        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
        if (playerPrefUnlockValue > level.Length)
        {
            playerPrefUnlockValue = level.Length;
        }
        // Only hides children, so cards unlocked in an earlier call stay unlocked. Nothing here
        // re-activates the first child.
        for (int i = 0; i < playerPrefUnlockValue; i++)
        {
            level[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        if (playerPrefUnlockValue >= 2)
        {
            multiplayerCardLock.SetActive(false);
        }
    }

    /// <summary>
    /// levelNumber is 1-based. A card counts as playable when its first child is inactive, which is
    /// the state levelCheck sets. A value of 0 or above the card count throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void PlayLevel(int levelNumber)
    {
        if (!level[levelNumber - 1].transform.GetChild(0).gameObject.activeSelf)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
            PlayerPrefs.SetInt(GameConstant.currentLevelpref, levelNumber);
            worldScreen.SetActive(true);
            level_selection.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the selection interstitial with no other effect.
    /// </summary>
    public void backads()
    {
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);

    }

    public void backlevelButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        main_menu_screen.SetActive(true);
        level_selection.SetActive(false);
        worldScreen.SetActive(false);
        modeScreen.SetActive(false);
        inLevelSelection = false;
        vehicleSelection.SetActive(false);
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }
    public void backButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        main_menu_screen.SetActive(true);
        level_selection.SetActive(false);
        worldScreen.SetActive(false);
        modeScreen.SetActive(false);
        inLevelSelection = false;
        vehicleSelection.SetActive(false);
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }

    /// <summary>
    /// Returns to the mode screen rather than the main menu.
    /// </summary>
    public void backforlevel()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        main_menu_screen.SetActive(false);
        level_selection.SetActive(false);
        worldScreen.SetActive(false);
        modeScreen.SetActive(true);
        inLevelSelection = false;
        vehicleSelection.SetActive(false);
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }
    /// <summary>
    /// Back from the difficulty screen to the mode screen. Unlike the other back handlers, it
    /// leaves vehicleSelection unchanged.
    /// </summary>
    public void backmyself()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        main_menu_screen.SetActive(false);
        level_selection.SetActive(false);
        worldScreen.SetActive(false);
        modeScreen.SetActive(true);
       
        DifficultiScreen.SetActive(false);
        inLevelSelection = false;
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }

    public void RemoveAdsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Purchase handlers pass a fixed product ID to IAPPlugin. The result is not handled in
        // this class.
        IAPPlugin.instance.BuyProductID("com.sg.traffic.car.racing.simulator.removeads");
    }

    public void unlockAllLevelsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        IAPPlugin.instance.BuyProductID("com.sg.traffic.car.racing.simulator.unlockalllevels");
    }

    /// <summary>
    /// Plays the click sound only. No purchase is started here.
    /// </summary>
    public void UnlockAllBusesPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
    }

    public void RemoveDamageClick()
    { if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        IAPPlugin.instance.BuyProductID("com.sg.traffic.car.racing.simulator.removedamage");
    }

    public void DoubleTimeClicked()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        IAPPlugin.instance.BuyProductID("com.sg.traffic.car.racing.simulator.doubletime");
    }
   
    public void UnlockEveryThingPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        IAPPlugin.instance.BuyProductID("com.sg.traffic.car.racing.simulator.unlockeverything");


    }

    /// <summary>
    /// Called once from Awake, so a purchase made later in this scene does not disable its button
    /// until the scene loads again. Only the double time and remove damage buttons are checked.
    /// </summary>
    public void InAppButtons_Status_Check()
    {
        if (PlayerPrefs.GetInt("DoubleTime") == 1)
          { doubletimeButton_Inapp.interactable = false; }
        if (PlayerPrefs.GetInt("RemoveDamage") ==1)
        { removedamageButton_Inapp.interactable = false; }


    
    }


}
