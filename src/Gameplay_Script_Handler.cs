/*
 * Runs one race scene. Awake picks the level from stored prefs, or randomly index 10 or 11 when
 * ModePref is nonzero, and enables that child of totalLevels_Parent. It also sets quality, traffic
 * count, timer, HUD bars and season lighting. loadScreenDisplay then runs either the countdown or
 * the level's cut scene before cars get control. Other scripts reach the instance through the
 * static gsh to end the race. The fail and complete methods share level_complete_or_fail_event, so
 * only the first end event shows a dialog, scores XP and stars, and later shows an interstitial
 * and nearly freezes time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Gameplay_Script_Handler : MonoBehaviour
{
    [Header ("### Objective Screen ###")]
    public GameObject objective_dailoug;
    public Text objectives;
    /// <summary>
    /// Set only by the primary objective text. While true, closing the objective dialog hides gp_1
    /// to gp_3 for two seconds.
    /// </summary>
    public bool showingPrimaryObjectives;

    [Header ("### Assign Gameplay Button ###")]
    public GameObject gp_1;
    public GameObject gp_2;
    public GameObject gp_3;
    public GameObject engineButton;

    [Header ("### Loading Screen ###")]
    public GameObject loadingScreenObject;

    [Header ("### Level Paused Dialoug ###")]
    public GameObject pause_dailoug;

    [Header ("### Level Failed Dialoug ###")]
    public GameObject level_fail;

    [Header ("### Level Complete Dialoug ###")]
    public GameObject level_complete;

    [Header ("### Level Complete Canvas ###")]
    public GameObject level_complete_canvas;

    [Header ("### primary Canvas ###")]
    public GameObject primary_Canvas;

    [Header ("### Total Levels in Scene ###")]
    [Header ("-- No need to assign levels here automatically assigned on runtime --")]
    [SerializeField] public GameObject[] totalLevels;

    public GameObject totalLevels_Parent;

    [Header ("###Vehicle ###")]
    public GameObject[] VehicleNo;

    [Header ("### Other Gameplay Variables ###")]
    public bool level_complete_or_fail_event;
    /// <summary>
    /// Lets showAds send at most one interstitial per scene load, even when
    /// delayedTimeScaler_CompleteFail is started more than once.
    /// </summary>
    public bool displayAdsOnce;
    /// <summary>
    /// Inspector switches. LateUpdate clears each one and raises the matching dialog once.
    /// </summary>
    public bool level_complete_test;
    public bool level_fail_test;
    /// <summary>
    /// Set after a rewarded revive. counting then hands control straight to the player without
    /// showing the engine button.
    /// </summary>
    public bool isRewardedVideo_hit;
    public bool isRewardedVideo_timeover;
    public bool isFuelFiller;
    public bool isNight;
    public bool isRain;
    public bool isDoubleReward;
    public bool isRemoveDamage;
    public bool isDoubleTime;
    public bool isNosActive;
    /// <summary>
    /// In nonzero mode this chooses the rank image, whether XP rises or falls, and whether the run
    /// gets 3 or 2 stars.
    /// </summary>
    public bool rank_first;
    public bool rank_second;
    public bool beat_player;
    /// <summary>
    /// Pick which reason panel level_fail_dailoug shows. Time over is checked before second place.
    /// </summary>
    public bool timeoverToFail;
    public bool secondposToFail;
    public GameObject hitReason;
    public GameObject timeoverReason;
    public GameObject secondReason;
    public GameObject rate_us_dialoug;
    public int selectedLevel_Prefs;
    public int unlockedLevel_Prefs;
    public GameObject parkingFiller;
    /// <summary>
    /// Assigned in Awake, so it refers to whichever handler woke last.
    /// </summary>
    public static Gameplay_Script_Handler gsh;
    public TSTrafficSpawner tsspawner;
    public Sprite parkingMap;
    public Image healthFiller;
    public Image Enemy_healthFiller;
    public GameObject EnameyHealth;
    public Image player_DistanceFiller;
    public Image enemy_DistanceFiller;
    public GameObject RccCanvas;
    public GameObject rccControls;
    public GameObject steeringButton;
    public GameObject tiltButton;
    public GameObject arrowButton;
    public GameObject timeBar;
    public GameObject slowMoButton;
    public GameObject countDown;
    public GameObject Player;

    public Text Xptext;

    [Header ("### Day/Night Variables ###")]
    public Material forestSkybox;
    public Material desertSkybox;
    public Material snowSkybox;
    public Light snowlight;
    public Light desertlight;
    public Light forestlight;
    public Color fogcolor_forest;
    public Color fogcolor_desert;
    public Color fogcolor_snow;

    public GameObject RewardedVideoDialogue;
    public GameObject RewardedVideoDialogue_timeover;
    public Image timerFiller_sprite;
    public String achievment;
    /// <summary>
    /// Allowed seconds per level, indexed by level - 1. Doubled in Awake when DoubleTime is set,
    /// and compared against in StarsCalculation.
    /// </summary>
    public int[] timeAllow;
    public int xp;
    /// <summary>
    /// A hurdle hit costs one star in mode 0.
    /// </summary>
    public bool hit_hurdle;

    public GameObject rccCamera;
    public GameObject blurImage;
    public GameObject rank_first_image;
    public GameObject rank_second_image;
    public starFxController stars;

    public Button watchVideo_reward;
    public GameObject watchVideo_reward_doublexp;
    public Image nosfilling;

    /// <summary>
    /// Exactly one is set by each WatchVideoClicked method, and RewardedVideoComplete reads them to
    /// pick the reward.
    /// </summary>
    bool isDamage_Reward, isTime_Reward, isDoubleXP_Reward;

    #region Rewarded video calls

    /// <summary>
    /// Only requests the ad. The reward is applied later, when the plugin raises
    /// onCompleteRewardedVideo, which this component subscribes to in OnEnable.
    /// </summary>
    public void RewardedAd ()
    {
        AdsPlugin.Instance.showRewardedVideo ();
        Debug.Log("rewarded add");
    }

    public void RewardedVideoComplete ()
    {
        // Undo the near-zero time scale the end dialogs may have applied, so the revived car and
        // timers run again.
        Time.timeScale = 1f;
        if(isDamage_Reward)
        {
            RespawnAfterReward_Hit ();
        }
        if(isTime_Reward)
        {
            RespawnAfterReward_Time ();
        }
        if(isDoubleXP_Reward)
        {
            AfterReward_DoubleXP ();
        }
    }

    public void WatchVideoClicked_Hit ()
    {
        // The other two flags are cleared so the completion callback applies only the revive.
        isDamage_Reward = true;
        isTime_Reward = false;
        isDoubleXP_Reward = false;
        RewardedAd ();
    }

    public void WatchVideoClicked_Time ()
    {
        isDamage_Reward = false;
        isTime_Reward = true;
        isDoubleXP_Reward = false;
        RewardedAd ();
    }

    public void WatchVideoClicked_DoubleXp ()
    {
        isDoubleXP_Reward = true;
        isDamage_Reward = false;
        isTime_Reward = false;
        RewardedAd ();
    }

    void RespawnAfterReward_Hit ()
    {
        // Lets counting skip the engine button on this revive.
        isRewardedVideo_hit = true;
        RewardedVideoDialogue.SetActive (false);
        // Undo the freeze applied by level_fail_dailoug, then restore full health and add 20
        // seconds to the timer.
        Player.GetComponent<Rigidbody> ().isKinematic = false;
        healthFiller.fillAmount = 1;
        gsh.healthFiller.color = Color.white;
        // Empties the revive dialog's timer fill.
        timerFiller_sprite.fillAmount = 0;
        Player.GetComponent<RCC_CarControllerV3> ().ResetCar ();
        timeBar.transform.GetChild (0).GetComponent<TimeScript> ().TimerVal += 20;
        RccControlsActive ();
        timeBar.SetActive (true);
    }

    /// <summary>
    /// Time-over revive: unfreezes and resets the car and adds 70 seconds. The timer text is set
    /// back to white.
    /// </summary>
    void RespawnAfterReward_Time ()
    {
        isRewardedVideo_timeover = true;
        RewardedVideoDialogue_timeover.SetActive (false);
        Player.GetComponent<Rigidbody> ().isKinematic = false;
        Player.GetComponent<RCC_CarControllerV3> ().ResetCar ();
        timeBar.transform.GetChild (0).GetComponent<TimeScript> ().TimerVal += 35 + 35;
        timeBar.transform.GetChild (0).GetComponent<Text> ().color = Color.white;
        RccControlsActive ();
        timeBar.SetActive (true);
    }

    void AfterReward_DoubleXP ()
    {
        // Runs a second XP round. XpCalculate reloads the saved total, so in mode 0 another 11 ×
        // 200 = 2200 XP is added on top.
        XpCalculate ();
    }

    #endregion Rewarded video calls

    /// <summary>
    /// Shows the three countdown children one second each, using scaled time. After that the
    /// opponent always gets control. The player gets it directly only in nonzero mode or after a
    /// revive; otherwise the engine button waits for StartEngine.
    /// </summary>
    IEnumerator counting ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.CountDownEffect ();
        }
        countDown.SetActive (true);
        countDown.transform.GetChild (0).gameObject.SetActive (true);
        yield return new WaitForSeconds (1f);
        countDown.transform.GetChild (0).gameObject.SetActive (false);
        countDown.transform.GetChild (1).gameObject.SetActive (true);
        yield return new WaitForSeconds (1f);
        countDown.transform.GetChild (1).gameObject.SetActive (false);
        countDown.transform.GetChild (2).gameObject.SetActive (true);
        yield return new WaitForSeconds (1f);
        countDown.transform.GetChild (2).gameObject.SetActive (false);
        countDown.SetActive (false);
        if (PlayerPrefs.GetInt (GameConstant.ModePref) != 0 || isRewardedVideo_hit || isRewardedVideo_timeover)
        {
            engineButton.SetActive (false);
            Player.GetComponent<RCC_CarControllerV3> ().canControl = true;
            RccControlsActive ();
            totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().opponentPlayer.GetComponent<RCC_CarControllerV3> ().canControl = true;
        }
        else
        {
            engineButton.SetActive (true);
            totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().opponentPlayer.GetComponent<RCC_CarControllerV3> ().canControl = true;
        }
    }

    #region Start

    public void Start()
    {
        AdsPlugin.Instance.showBannerAd();
    }
    #endregion

    public void StartEngine ()
    {
        Player.GetComponent<RCC_CarControllerV3> ().canControl = true;
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.RaceStartSoundEffect ();
        }
        engineButton.SetActive (false);
        RccControlsActive ();
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().opponentPlayer.GetComponent<RCC_CarControllerV3> ().canControl = true;
    }

    /// <summary>
    /// Declining a revive: time is restored first, then the fail dialog runs. That does nothing
    /// more if the end latch is already set.
    /// </summary>
    public void CrossButton ()
    {
        Time.timeScale = 1f;
        level_fail_dailoug ();
        RewardedVideoDialogue.SetActive (false);
        RewardedVideoDialogue_timeover.SetActive (false);
    }

    #region Rewarded Video
    /// <summary>
    /// Subscribed and unsubscribed in pairs, so the plugin stops calling RewardedVideoComplete once
    /// this component is disabled or destroyed.
    /// </summary>
    public void OnEnable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo += RewardedVideoComplete;
    }
    public void OnDisable()
    {

        AdsPlugin.Instance.onCompleteRewardedVideo -= RewardedVideoComplete;

    }

    #endregion


    #region Awake



    private void Awake ()
    {
        // Ads are requested before anything else in the scene so they can load during the
        // countdown.
        AdsPlugin.Instance.requestBannerAd();
        AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);

        gsh = this;
        // systemMemorySize is in megabytes. At 2100 or less, quality index 1 is used; otherwise
        // index 3. Both paths turn off vSync and anti-aliasing.
        if (SystemInfo.systemMemorySize <= 2100)
        {
            QualitySettings.SetQualityLevel (1, false);
            QualitySettings.vSyncCount = 0;
            QualitySettings.antiAliasing = 0;
        }
        else
        {
            QualitySettings.SetQualityLevel (3, false);
            QualitySettings.vSyncCount = 0;
            QualitySettings.antiAliasing = 0;
        }
        // The parent must be active for the level child enabled below to appear in the scene.
        totalLevels_Parent.SetActive (true);
        // Defaults to 1 when no level was stored.
        selectedLevel_Prefs = PlayerPrefs.GetInt (GameConstant.currentLevelpref, 1);
        totalLevels = new GameObject[totalLevels_Parent.transform.childCount];
        for (int i = 0; i < totalLevels_Parent.transform.childCount; i++)
        {
            totalLevels[i] = totalLevels_Parent.transform.GetChild (i).gameObject;
        }

        unlockedLevel_Prefs = PlayerPrefs.GetInt (GameConstant.unlockLevelsPref, 1);
        if (PlayerPrefs.GetInt(GameConstant.ModePref) != 0)
        {
            // Random.Range with ints excludes the upper bound, so only 0 or 1 come back, giving
            // level index 10 or 11.
            switch (UnityEngine.Random.Range(0, 2))
            {
                case 0:
                    selectedLevel_Prefs = 10;
                    break;
                case 1:
                    selectedLevel_Prefs = 11;
                    break;
                default:
                    break;
            }
        }
        if (selectedLevel_Prefs <= totalLevels.Length)
        {
            loadNextLevel (selectedLevel_Prefs);
        }
        StartCoroutine (loadScreenDisplay ());
        // Player is set after the loading coroutine starts. That coroutine first yields for 0.1 s,
        // so Player is ready before counting touches it.
        Player = VehicleNo[GameConstant.vehicle_no];
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.playMusic_Sound (SoundManager_Script._instance.gpSound_2);
        }
        Debug.Log ("Hide Banner and Log Screen Event Call Sent");
        // A previous scene may have left the time scale near zero from a pause or an end dialog.
        Time.timeScale = 1f;
        PlayerPrefs.SetInt("ChartBoastPart", 1);
        isRemoveDamage = PlayerPrefs.GetInt ("RemoveDamage") == 1;
        isDoubleTime = PlayerPrefs.GetInt ("DoubleTime") == 1;
        // Mode 0 shows health and no distance bar and spawns 7 traffic cars. The timer starts at
        // the level's allowance. For example, an allowance of 90 becomes 180 with DoubleTime.
        if (PlayerPrefs.GetInt(GameConstant.ModePref) == 0)
        {
            healthFiller.gameObject.transform.parent.gameObject.SetActive (true);
            player_DistanceFiller.gameObject.transform.parent.gameObject.SetActive (false);
            tsspawner.totalAmountOfCars = 7;
            tsspawner.Amount = 7;
            timeBar.SetActive (true);
            if (isDoubleTime)
            {
                timeBar.transform.GetChild (0).GetComponent<TimeScript> ().TimerVal = timeAllow[selectedLevel_Prefs - 1] * 2f;
            }
            else
            {
                timeBar.transform.GetChild (0).GetComponent<TimeScript> ().TimerVal = timeAllow[selectedLevel_Prefs - 1];
            }
        }
        else
        {
            // Nonzero mode shows both bars and spawns 3 traffic cars. The time bar is left as the
            // scene has it.
            player_DistanceFiller.gameObject.transform.parent.gameObject.SetActive (true);
            healthFiller.gameObject.transform.parent.gameObject.SetActive (true);
            tsspawner.totalAmountOfCars = 3;
            tsspawner.Amount = 3;
        }
        // Season 0, 1 and 2 pick forest, desert and snow. Any other value leaves the scene
        // lighting untouched.
        if (PlayerPrefs.GetInt (GameConstant.Season) == 0)
        {
            ForestScene ();
        }
        if (PlayerPrefs.GetInt (GameConstant.Season) == 1)
        {
            DesertScene ();
        }

        if (PlayerPrefs.GetInt (GameConstant.Season) == 2)
        {
            SnowScene ();
        }
        // This runs after the mode branch so it can hide the health bar that branch turned on.
        if (isRemoveDamage)
        {
            healthFiller.gameObject.transform.parent.gameObject.SetActive (false);
        }

    }

    #endregion Awake

    void loadNextLevel (int levelNumber)
    {
        // Uses the index as given, so level n is the (n+1)-th child.
        totalLevels[levelNumber].SetActive (true);
    }

    /// <summary>
    /// Shows the loading screen for 0.1 s. Then it starts either the countdown or the level's own
    /// cut-scene coroutine, which runs on this component.
    /// </summary>
    IEnumerator loadScreenDisplay ()
    {
        loadingScreenObject.SetActive (true);
        yield return new WaitForSeconds (.1f);
        loadingScreenObject.SetActive (false);
        if (!totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().containsCutScene)
        {
            StartCoroutine (counting ());
        }
        else
        {
            StartCoroutine(totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().cutSceneInitilized());
        }
    }

    /// <summary>
    /// Records the area in GameConstant, makes the forest light the scene's sun, and sets fog. The
    /// other season lights are not turned off here.
    /// </summary>
    public void ForestScene ()
    {
        GameConstant.area = 0;
        RenderSettings.skybox = forestSkybox;
        forestlight.gameObject.SetActive (true);
        RenderSettings.sun = forestlight;
        RenderSettings.fogColor = fogcolor_forest;
    }

    public void DesertScene ()
    {
        GameConstant.area = 1;
        RenderSettings.skybox = desertSkybox;
        desertlight.gameObject.SetActive (true);
        RenderSettings.sun = desertlight;
        RenderSettings.fogColor = fogcolor_desert;
    }

    public void SnowScene ()
    {
        GameConstant.area = 2;
        RenderSettings.skybox = snowSkybox;
        snowlight.gameObject.SetActive (true);
        RenderSettings.sun = snowlight;
        RenderSettings.fogColor = fogcolor_snow;
    }

    void initializeObjective_Text ()
    {
        objectives.text = totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().objectiveText;
        objective_dailoug.SetActive (true);
        showingPrimaryObjectives = true;
    }

    /// <summary>
    /// Secondary objective text by index. Unlike the primary version, this does not set
    /// showingPrimaryObjectives.
    /// </summary>
    void initializeObjective_Text (int index)
    {
        objectives.text = totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().secObjective[index];
        objective_dailoug.SetActive (true);
    }

    public LevelViewModel_Handler returnCurrentLevelViewModel ()
    {
        return totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ();
    }

    public void showPrimaryObjectives ()
    {
        initializeObjective_Text ();
    }

    public void showSecondaryObjectives (int index)
    {
        initializeObjective_Text (index);
    }

    #region Update

    private void LateUpdate ()
    {
        // Escape also arrives from the Android back button, so it opens the pause dialog.
        if (Input.GetKeyDown (KeyCode.Escape))
        {
            pause_game_play ();
        }
        if (level_complete_test)
        {
            level_complete_test = false;
            level_complete_dailoug ();
        }

        if (level_fail_test)
        {
            level_fail_test = false;
            level_fail_dailoug ();
        }     
    }

    #endregion Update

    /// <summary>
    /// Stores RatedByUser so the every-third-level prompt stops. Then it continues like
    /// not_now_rate.
    /// </summary>
    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        PlayerPrefs.SetInt("RatedByUser", 1);
        level_complete_canvas.SetActive(true);
        primary_Canvas.SetActive(false);
        StartCoroutine(delayedTimeScaler_CompleteFail());
        XpCalculate();
    }

    public void hide_all_game_play_buttons ()
    {
        gp_1.SetActive (false);
        gp_2.SetActive (false);
        gp_3.SetActive (false);
    }

    public void show_all_game_play_buttons ()
    {
        gp_1.SetActive (true);
        gp_2.SetActive (true);
        gp_3.SetActive (true);
    }

    public void Ok_dailoug_pressed ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound ();
        }
        objective_dailoug.SetActive (false);
        if (showingPrimaryObjectives)
        {
            // The two-second hide keeps the buttons from being pressed while the player dismisses
            // the objective.
            StartCoroutine (disable_game_play_buttons_on_start (2f));
        }
    }

    IEnumerator disable_game_play_buttons_on_start (float disable_time)
    {
        hide_all_game_play_buttons ();
        yield return new WaitForSeconds (disable_time);
        show_all_game_play_buttons ();
    }

    /// <summary>
    /// The dialog opens at once, but time stops only later in delayedTimeScaler_Pause.
    /// </summary>
    public void pause_game_play ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Stop();
        }
        hide_all_game_play_buttons ();
        StartCoroutine(delayedTimeScaler_Pause());
        pause_dailoug.SetActive (true);
    }

    /// <summary>
    /// timeScale drops only after half a second, so the pause dialog appears while the game is
    /// still running, and only if the dialog is still open. The value is set near zero rather than
    /// zero.
    /// </summary>
    IEnumerator delayedTimeScaler_Pause ()
    {
        yield return new WaitForSeconds(0.5f);
        // If resume closed the dialog within half a second, time is not frozen and no ad is shown.
        if (!pause_dailoug.activeSelf) yield break;
        // Near-zero rather than zero keeps scaled time advancing a little.
        Time.timeScale = 1e-05f;
        Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        }
    }

    /// <summary>
    /// Restores full time and closes the dialog. Closing before the half-second delay cancels the
    /// pending freeze.
    /// </summary>
    public void resume_game_play ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Resume();
        }
        show_all_game_play_buttons ();
        Time.timeScale = 1f;
        pause_dailoug.SetActive (false);
    }

    public void restart_game_play ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound ();
        }
        Time.timeScale = 1f;
        if (SoundManager_Script._instance != null)
        {
            // The sound manager is detached from its parent before the scene load.
            SoundManager_Script._instance.gameObject.transform.parent = null;
        }
        // Reloads the gameplay scene by name; it must be in the build settings.
        SceneManager.LoadScene ("Level1");
    }

    public void home ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound ();
        }
        // These flags tell the main menu to open on its home screen.
        GameConstant.isHomeScreen = true;
        GameConstant.isModeScreen = false;
        Time.timeScale = 1f;
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.gameObject.transform.parent = null;
        }
        SceneManager.LoadScene ("Main_Menu");
    }

    /// <summary>
    /// Goes straight to the completion canvas with XP and the delayed freeze.
    /// </summary>
    public void not_now_rate ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound ();
        }
        level_complete_canvas.SetActive (true);
        primary_Canvas.SetActive (false);
        StartCoroutine (delayedTimeScaler_CompleteFail ());
        XpCalculate ();
    }

    public void dont_like_rate ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound ();
        }
        rate_us_dialoug.SetActive (false);
        level_complete_canvas.SetActive (true);
        primary_Canvas.SetActive (false);
        StartCoroutine (delayedTimeScaler_CompleteFail ());
        XpCalculate ();
    }

    /// <summary>
    /// The player is frozen before the latch check, so every call freezes the car even after the
    /// race has ended.
    /// </summary>
    public void level_fail_dailoug ()
    {
        Player.GetComponent<Rigidbody> ().isKinematic = true;
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop ();
                SoundManager_Script._instance.levelFail_Or_CompleteSound (SoundManager_Script._instance.levelFail);
            }
            hide_all_game_play_buttons ();
            Handheld.Vibrate ();
            level_fail.SetActive (true);
            // Reason order: time over, then second place, otherwise a hit.
            if (timeoverToFail)
            {
                timeoverReason.SetActive (true);
            }
            else if (secondposToFail)
            {
                secondReason.SetActive (true);
            }
            else if (!timeoverToFail)
            {
                hitReason.SetActive (true);
            }
            if (SoundManager_Script._instance != null)
            {
                StartCoroutine (delayedTimeScaler_CompleteFail ());
            }
        }
    }

    /// <summary>
    /// Stars are computed before the latch is set, from the timer and hurdle state at this moment.
    /// </summary>
    public void level_complete_dailoug ()
    {
        if (!level_complete_or_fail_event)
        {
            StarsCalculation();
            print("PlayerPrefs.GetInt (GameConstant.currentLevelpref, 1) +"+PlayerPrefs.GetInt(GameConstant.currentLevelpref, 1));
            level_complete_or_fail_event = true;
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
            }
            // A level is unlocked only when the level just played equals the highest unlocked one.
            // For example, current 4 and unlocked 4 gives unlocked 5, while replaying level 2
            // changes nothing.
            if (PlayerPrefs.GetInt(GameConstant.currentLevelpref, 1) == PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1))
            {
                PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1) + 1);
                unlockedLevel_Prefs = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
            }

            Handheld.Vibrate();
            hide_all_game_play_buttons();

            // On levels 3, 6, 9 and so on, until the player rates, the rate dialog shows first.
            // The completion canvas, XP and freeze then wait for one of the rate buttons.
            if (PlayerPrefs.GetInt(GameConstant.currentLevelpref, 1) % 3 == 0 && PlayerPrefs.GetInt("RatedByUser", 0)==0)
            {
                rate_us_dialoug.SetActive (true);

            }

            else
            {
                StartCoroutine(delayedTimeScaler_CompleteFail());
                level_complete_canvas.SetActive(true);
                primary_Canvas.SetActive(false);
                watchVideo_reward_doublexp.SetActive(true);
                XpCalculate();

            }

        }
    }

    /// <summary>
    /// Completion for nonzero mode. There is no unlock, no rate prompt and no double-XP button; the
    /// rank image and stars follow rank_first.
    /// </summary>
    public void level_complete_dailoug_Multiple()
    {
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
            }


            Handheld.Vibrate();
            hide_all_game_play_buttons();
            watchVideo_reward_doublexp.SetActive(false);

            StartCoroutine(delayedTimeScaler_CompleteFail());
            if (rank_first)
            {
                rank_first_image.SetActive(true);
            }
            else
            {
                rank_second_image.SetActive(true);
            }
            level_complete_canvas.SetActive(true);
            primary_Canvas.SetActive(false);
            StarsCalculation();
            XpCalculate();
        }
    }

    public void XpCalculate()
    {
        // Reloading the saved total means each call adds onto what earlier rounds saved.
        xp = PlayerPrefs.GetInt("XP", 0);
        StartCoroutine(XpCalculateAnim());
    }

    /// <summary>
    /// One step per frame for 11 frames. Each step adds 200 (mode 0, or first place) or subtracts
    /// 100 (second place), for +2200 or −1100. Frame yields ignore the time scale, so this still
    /// runs while the game is frozen. The total is saved after every step.
    /// </summary>
    IEnumerator XpCalculateAnim()
    {
        if (PlayerPrefs.GetInt(GameConstant.ModePref) == 0)
        {
            for (int i = 0; i < 11; i++)
            {
                yield return null;
                if (SoundManager_Script._instance != null)
                {
                    SoundManager_Script._instance.cashAddupSound();
                }
                xp += 200;
                Xptext.text = "   " + xp.ToString();
                PlayerPrefs.SetInt("XP", xp);
            }
            yield return null;
        }
        else
        {
            if (rank_first)
            {
                for (int i = 0; i < 11; i++)
                {
                    yield return null;
                    if (SoundManager_Script._instance != null)
                    {
                        SoundManager_Script._instance.cashAddupSound();
                    }
                    xp += 200;
                    Xptext.text = "   " + xp.ToString();
                    PlayerPrefs.SetInt("XP", xp);
                }
                yield return null;
            }
            else
            {
                for (int i = 0; i < 11; i++)
                {
                    yield return null;
                    if (SoundManager_Script._instance != null)
                    {
                        SoundManager_Script._instance.cashAddupSound();
                    }
                    xp -= 100;
                    Xptext.text = "   " + xp.ToString();
                    PlayerPrefs.SetInt("XP", xp);
                }
                yield return null;
            }
        }
    }

    /// <summary>
    /// Mode 0 starts at 1 star. It adds one if the remaining time is at least a quarter of the
    /// allowance, using integer division (90 gives 22), and one if no hurdle was hit, for at most
    /// 3. Nonzero mode gives 3 for first place and 2 otherwise.
    /// </summary>
    public void StarsCalculation()
    {
        if (PlayerPrefs.GetInt(GameConstant.ModePref) == 0)
        {
            int starCount = 1;
            if(timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal >= timeAllow[selectedLevel_Prefs - 1] / 4)
            {
                starCount++;
            }
            if (!hit_hurdle)
            {
                starCount++;
            }
            stars.ea = starCount;
        }
        else
        {
            if (rank_first)
            {
                stars.ea = 3;
            }
            else
            {
                stars.ea = 2;
            }
        }
    }

    /// <summary>
    /// Waits 2 s of scaled time so the end dialog and XP run can start. Then it shows the
    /// interstitial and freezes time.
    /// </summary>
    IEnumerator delayedTimeScaler_CompleteFail ()
    {
        yield return new WaitForSeconds (2f);
        showAds ();
        Time.timeScale = 1e-05f;
    }

    public void next_button_pressed ()
    {
        Time.timeScale = 1f;
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound ();
            SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound ();
        }
        // Makes the main menu open on the mode screen.
        GameConstant.isHomeScreen = false;
        GameConstant.isModeScreen = true;
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.gameObject.transform.parent = null;
        }
        PlayerPrefs.SetString (GameConstant.Going_MainMenuPrefs, "Yes");
        PlayerPrefs.SetInt("ChartBoastPart", 0);
        SceneManager.LoadScene ("Main_Menu");
    }

    public void RccControlsActive ()
    {
        rccControls.SetActive (true);
    }

    public void RccControlsDeActive ()
    {
        rccControls.SetActive (false);
    }

    public void ResetCarButton ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound ();
        }
        Player.GetComponent<RCC_CarControllerV3> ().ResetCar ();
    }

    /// <summary>
    /// The three control methods form a cycle. Each switches the controller (0 arrows, 1 tilt, 2
    /// steering) and shows only the button for the next scheme: arrows to tilt, tilt to steering,
    /// steering to arrows.
    /// </summary>
    public void ArrowsControlsActive ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound ();
        }
        RccCanvas.GetComponent<RCC_MobileButtons> ().ChangeController (0);
        arrowButton.SetActive (false);
        steeringButton.SetActive (false);
        tiltButton.SetActive (true);
    }

    public void TiltControlsActive ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound ();
        }
        RccCanvas.GetComponent<RCC_MobileButtons> ().ChangeController (1);
        tiltButton.SetActive (false);
        arrowButton.SetActive (false);
        steeringButton.SetActive (true);
    }

    public void SteeringControlsActive ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound ();
        }
        RccCanvas.GetComponent<RCC_MobileButtons> ().ChangeController (2);
        steeringButton.SetActive (false);
        arrowButton.SetActive (true);
        tiltButton.SetActive (false);
    }

    public void ChangeCameraButton ()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound ();
        }
        RccCanvas.GetComponent<RCC_MobileButtons> ().ChangeCamera ();
    }

    void showAds()
    {
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;
            // The RemoveAds pref set to 1 suppresses the ad, but the once-per-scene latch is used
            // either way.
            PlayerPrefs.SetInt("ChartBoastPart", 1);
            Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
            if (PlayerPrefs.GetInt("RemoveAds") != 1)
            {
                AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
            }
        }
    }
}
