using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main-menu jobs, played from the splash.</summary>
public class MenuTests : Play
{
    /// <summary>
    /// Scene 0 needs about a second to grant permissions, load Main_Menu, request the three ad
    /// formats and show the banner. The loading screen is gone by 2.1 seconds in, and by then the
    /// menu music is playing and the everything offer is up.
    /// </summary>
    [Fact]
    public void LaunchAsksPermissionsAndOpensTheMenu()
    {
        Engine.Play("0");
        string printed = Run("wait 1");
        Assert.Contains("permissions granted", printed);
        Assert.Contains("scene Main_Menu", printed);
        Assert.Contains("ads: request banner", printed);
        Assert.Contains("ads: request interstitial", printed);
        Assert.Contains("ads: request rewarded", printed);
        Assert.Contains("ads: show banner", printed);
        Assert.True(Shown("LoadingScreen"));
        Run("wait 1.1");
        Assert.False(Shown("LoadingScreen"));
        Assert.True(Shown("MainMenuScreen"));
        Assert.Equal("MenuMusic", Get<AudioSource>("Music").clip.name);
        Assert.True(Get<AudioSource>("Music").isPlaying);
        // The first child of each quality button acts as its marker, and Medium is marked before
        // any quality is saved.
        Assert.True(Obj("Medium").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Shown("UnlockEverythingOffer"));
        // INAPP_COUNT counts menu starts, so it reads 1 after this first one.
        Assert.Equal(1, Pref("INAPP_COUNT"));

        // With the everything offer marked as seen, the next menu start keeps it hidden while the
        // count still rises to 2.
        PlayerPrefs.SetInt("Unlock_Everything_Dialogue", 1);
        Engine.Play("Main_Menu");
        Run("wait 0.1");
        Assert.False(Shown("UnlockEverythingOffer"));
        Assert.Equal(2, Pref("INAPP_COUNT"));
    }

    /// <summary>
    /// With unlockLevelsPref at 3, level 3's first child is off and level 4's is on. The level
    /// parent sits at x -600, and the cars offer waits one second before it appears.
    /// </summary>
    [Fact]
    public void CareerShowsTheUnlockedLevelsAndOpensTheWorldForOne()
    {
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 3);
        Launch("tap Menus_Script_Handler.playButton");
        Assert.True(Shown("ModeScreen"));
        string printed = Run("tap Menus_Script_Handler.SinglePlayer_Mode");
        Assert.Contains("ads: show interstitial", printed);
        Assert.True(Shown("LevelSelection"));
        Assert.False(Shown("ModeScreen"));
        Assert.False(Obj("Level3").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Obj("Level4").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(-600f, Obj("LevelParent").transform.localPosition.x);
        Assert.False(Shown("UnlockCarsOffer"));
        Run("wait 1");
        Assert.True(Shown("UnlockCarsOffer"));
        Run("tap Menus_Script_Handler.Inapp_Dialoue_cross");
        Assert.False(Shown("UnlockCarsOffer"));

        // A locked level is ignored: tapping level 4 keeps the selection open and currentLevelpref
        // at 0, while level 2 saves 2 and opens the world screen.
        Run("tap Menus_Script_Handler.PlayLevel 4");
        Assert.True(Shown("LevelSelection"));
        Assert.Equal(0, Pref(GameConstant.currentLevelpref));
        Run("tap Menus_Script_Handler.PlayLevel 2");
        Assert.Equal(2, Pref(GameConstant.currentLevelpref));
        Assert.True(Shown("WorldScreen"));
        Assert.False(Shown("LevelSelection"));
    }

    /// <summary>
    /// Two menu starts leave INAPP_COUNT at 2, and on that even count the level selection shows the
    /// levels offer rather than the cars offer that follows a single launch in the career test.
    /// </summary>
    [Fact]
    public void TheUpsellFollowsTheLaunchCountsParity()
    {
        Engine.Play("Main_Menu");
        Run("wait 0.1");
        Engine.Play("Main_Menu");
        Run("wait 0.1", "tap Menus_Script_Handler.SinglePlayer_Mode", "wait 1");
        Assert.True(Shown("UnlockLevelsOffer"));
        Assert.False(Shown("UnlockCarsOffer"));
    }

    /// <summary>
    /// Race mode stays locked until two levels are open: the notice shows instead of the difficulty
    /// screen and is gone within 2 seconds.
    /// </summary>
    [Fact]
    public void RaceModeNeedsTwoLevelsThenSavesTheDifficulty()
    {
        Launch("tap Menus_Script_Handler.playButton", "tap Menus_Script_Handler.MultiPlayer_Mode");
        Assert.True(Shown("ModeLockNotice"));
        Assert.False(Shown("DifficultyScreen"));
        Run("wait 2");
        Assert.False(Shown("ModeLockNotice"));

        // At 2 levels the mode opens and saves ModePref 1. The expert opponent is then saved as
        // Deficulti 2 and leads to the world screen.
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 2);
        Run("tap Menus_Script_Handler.playButton", "tap Menus_Script_Handler.MultiPlayer_Mode");
        Assert.True(Shown("DifficultyScreen"));
        Assert.Equal(1, Pref(GameConstant.ModePref));
        Run("tap Menus_Script_Handler.Expert_Opponent");
        Assert.Equal(2, Pref(GameConstant.Deficulti));
        Assert.True(Shown("WorldScreen"));
        Assert.False(Shown("DifficultyScreen"));
    }

    /// <summary>
    /// Snow is saved as season 2. Picking a world opens the garage, enables VehicleSelection and
    /// shows an interstitial, and the same cross also closes the everything offer that was up since
    /// launch.
    /// </summary>
    [Fact]
    public void WorldSavesTheSeasonAndOpensTheGarage()
    {
        string printed = Launch("tap Menus_Script_Handler.SnowSelect");
        Assert.Equal(2, Pref(GameConstant.Season));
        Assert.True(Shown("Garage"));
        Assert.True(Shown("VehicleSelectionScreen"));
        Assert.True(Get<VehicleSelection>("MenuManager").enabled);
        Assert.Contains("ads: show interstitial", printed);
        Run("tap Menus_Script_Handler.Inapp_Dialoue_cross");
        Assert.False(Shown("UnlockEverythingOffer"));
    }

    /// <summary>
    /// Half a second in, the first car is owned, so Select shows and there is no left arrow.
    /// </summary>
    [Fact]
    public void GarageShowsEachCarWithItsNameStatsAndPrice()
    {
        Launch("tap Menus_Script_Handler.ForestSelect", "wait 0.5");
        Assert.False(Shown("LeftArrow"));
        Assert.True(Shown("SelectButton"));
        // One step right shows GarageCar1 turned to -140 degrees after 0.3 seconds, with its name
        // and a price of 3,000 written with a thousands separator. The locked panel replaces
        // Select, and the speed bar is filled between 0.475 and 0.5.
        Run("tap VehicleSelection.OnNextButton", "wait 0.3");
        Assert.False(Shown("GarageCar0"));
        Assert.True(Shown("GarageCar1"));
        Assert.Equal(-140f, Obj("GarageCar1").transform.localEulerAngles.y);
        Assert.Equal("Road Runner", Get<Text>("CarName").text);
        Assert.Equal("3,000", Get<Text>("Price").text);
        Assert.True(Shown("LockedPanel"));
        Assert.False(Shown("SelectButton"));
        Assert.True(Shown("LeftArrow"));
        Assert.InRange(Get<Image>("Speed").fillAmount, 0.475f, 0.5f);
        // Four more steps reach GarageCar5, the last car, so the right arrow hides.
        Run("tap VehicleSelection.OnNextButton", "tap VehicleSelection.OnNextButton", "tap VehicleSelection.OnNextButton", "tap VehicleSelection.OnNextButton", "wait 0.3");
        Assert.False(Shown("RightArrow"));
        Assert.True(Shown("GarageCar5"));
    }

    /// <summary>
    /// GarageCar1 is saved as unLockCar2. With no XP the 3,000 price fails: the shortage notice
    /// shows for under 3 seconds and the car stays locked.
    /// </summary>
    [Fact]
    public void BuyingACarTakesItsPriceOnlyWhenTheXpCoversIt()
    {
        Launch("tap Menus_Script_Handler.ForestSelect", "tap VehicleSelection.OnNextButton", "tap VehicleSelection.BuyButtonClicked");
        Assert.True(Shown("NotEnoughCash"));
        Assert.Equal(0, Pref("unLockCar2"));
        Run("wait 3");
        Assert.False(Shown("NotEnoughCash"));

        // With 5000 XP the purchase goes through, and 5000 minus 3000 leaves 2000. That is shown
        // as 2,000 with a leading space, and Select replaces the locked panel.
        PlayerPrefs.SetInt("XP", 5000);
        Run("tap VehicleSelection.BuyButtonClicked");
        Assert.Equal(1, Pref("unLockCar2"));
        Assert.Equal(2000, Pref("XP"));
        Assert.Equal(" 2,000", Get<Text>("GarageXP").text);
        Assert.True(Shown("SelectButton"));
    }

    /// <summary>
    /// unLockCar3 owns the third car, which two steps right reach. Selecting it loads Level1 within
    /// 0.1 seconds with vehicle_no 2, counted from zero, and after another 0.1 seconds Car2 is
    /// shown and Car0 is not.
    /// </summary>
    [Fact]
    public void SelectingACarLoadsTheRaceWithIt()
    {
        PlayerPrefs.SetInt("unLockCar3", 1);
        string printed = Launch("tap Menus_Script_Handler.ForestSelect", "tap VehicleSelection.OnNextButton", "tap VehicleSelection.OnNextButton", "tap VehicleSelection.SelectButton");
        Assert.True(Shown("LoadingScreen"));
        printed += Run("wait 0.1");
        Assert.Contains("scene Level1", printed);
        Assert.Equal(2, GameConstant.vehicle_no);
        Run("wait 0.1");
        Assert.True(Shown("Car2"));
        Assert.False(Shown("Car0"));
    }

    /// <summary>
    /// In race mode the select button first shows the opponent screen with a sprite, and Level1
    /// loads only between 3.9 and 4.1 seconds later.
    /// </summary>
    [Fact]
    public void RaceModeShowsTheOpponentBeforeTheRace()
    {
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 2);
        Launch("tap Menus_Script_Handler.playButton", "tap Menus_Script_Handler.MultiPlayer_Mode", "tap Menus_Script_Handler.Easy_Opponent",
            "tap Menus_Script_Handler.ForestSelect", "tap VehicleSelection.SelectButton");
        Assert.True(Shown("CharacterSelectScreen"));
        Assert.NotNull(Get<Image>("Opponent").sprite);
        Assert.False(Shown("VehicleSelectionScreen"));
        Assert.DoesNotContain("scene Level1", Run("wait 3.9"));
        Assert.Contains("scene Level1", Run("wait 0.2"));
    }

    /// <summary>
    /// Each rewarded video in the menu opens one more level, from 2 up to 9 over eight taps. The
    /// UnlockAllLevels button stays until a ninth tap, which hides it together with the video
    /// unlock button.
    /// </summary>
    [Fact]
    public void RewardsUnlockLevelsAddXpAndUnlockCars()
    {
        Launch();
        for (int unlocked = 2; unlocked <= 9; unlocked++)
        {
            Assert.Contains("ads: show rewarded", Run("tap Menus_Script_Handler.showRewardedAd"));
            Assert.Equal(unlocked, Pref(GameConstant.unlockLevelsPref));
        }
        Assert.True(Obj("UnlockAllLevels").activeSelf);
        Run("tap Menus_Script_Handler.showRewardedAd");
        Assert.False(Obj("UnlockAllLevels").activeSelf);
        Assert.False(Obj("UnlockLevelByVideo").activeSelf);

        // XP goes from the garage video's 500 to 2500 after UpdateXpUi and to 2700 after the
        // shown-video event. Once RemoveAds is 1, the video is not shown and XP stays at 2700.
        Run("tap Menus_Script_Handler.ForestSelect", "tap VehicleSelection.showRewardedAd");
        Assert.Equal(500, Pref("XP"));
        Run("tap Menus_Script_Handler.UpdateXpUi");
        Assert.Equal(2500, Pref("XP"));
        Run("tap VehicleSelection.onRewardedVideoAdShownEvent");
        Assert.Equal(2700, Pref("XP"));
        PlayerPrefs.SetInt("RemoveAds", 1);
        Assert.DoesNotContain("ads: show rewarded", Run("tap VehicleSelection.showRewardedAd"));
        Assert.Equal(2700, Pref("XP"));

        // Four steps right reach the fifth car, and its rewarded unlock saves unLockCar5 and shows
        // Select. Cars 4 and 6 stay locked, while 1, 2 and 3 read 1.
        Run("tap VehicleSelection.OnNextButton", "tap VehicleSelection.OnNextButton", "tap VehicleSelection.OnNextButton", "tap VehicleSelection.OnNextButton", "tap VehicleSelection.car_Rewawd");
        Assert.Equal(new[] { 1, 1, 1, 0, 1, 0 }, new[] { 1, 2, 3, 4, 5, 6 }.Select(i => Pref("unLockCar" + i)).ToArray());
        Assert.True(Shown("SelectButton"));
    }

    /// <summary>
    /// Career(1, ...) goes home from a race and opens settings. The volume slider drives
    /// AudioListener and savedVolume, the music slider drives the Music source and
    /// savedMusicVolume, and quality 2 saves Quality, sets the level and moves the marker to Low.
    /// </summary>
    [Fact]
    public void SettingsApplyAndSaveVolumeMusicAndQuality()
    {
        Career(1, "tap Gameplay_Script_Handler.home", "wait 3", "tap Menus_Script_Handler.settingsDialoug true");
        Assert.True(Shown("SettingsDialogue"));
        Run("slide VolumeSlider 0.3", "slide MusicSlider 0.5", "tap Menus_Script_Handler.changeQuality_Settings 2");
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("savedVolume"));
        Assert.Equal(0.5f, Get<AudioSource>("Music").volume);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("savedMusicVolume"));
        Assert.Equal(2, Pref("Quality"));
        Assert.Equal(2, QualitySettings.level);
        Assert.True(Obj("Low").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Obj("Medium").transform.GetChild(0).gameObject.activeSelf);
        Run("tap Menus_Script_Handler.settingsDialoug false");
        Assert.False(Shown("SettingsDialogue"));

        // The listener is reset to 1 before the menu restarts, so reading 0.3 afterwards shows the
        // saved volume being restored into the listener and the slider, with Low still marked.
        AudioListener.volume = 1f;
        Engine.Play("Main_Menu");
        Run("wait 0.1");
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, Get<Slider>("VolumeSlider").value);
        Assert.True(Obj("Low").transform.GetChild(0).gameObject.activeSelf);
    }

    /// <summary>
    /// Each link button prints the address it opens, and every answer in the rate dialogue closes
    /// it.
    /// </summary>
    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Launch();
        Assert.Contains("url https://studio.example/privacy", Run("tap Menus_Script_Handler.privacyButton_Click"));
        Run("tap Menus_Script_Handler.RateUsDialgueActive");
        Assert.True(Shown("RateUsDialogue"));
        Assert.Contains("url https://play.google.com/store/apps/details?id=", Run("tap Menus_Script_Handler.rateUSButton"));
        Assert.False(Shown("RateUsDialogue"));
        Run("tap Menus_Script_Handler.RateUsDialgueActive", "tap Menus_Script_Handler.not_now_rate");
        Assert.False(Shown("RateUsDialogue"));
        Run("tap Menus_Script_Handler.RateUsDialgueActive", "tap Menus_Script_Handler.dont_like_rate");
        Assert.False(Shown("RateUsDialogue"));
        Assert.Contains("url https://play.google.com/store/apps/developer", Run("tap Menus_Script_Handler.moreAppsButton"));
        // After the link component is turned off and on again, the terms link opens its page while
        // refunds opens no address.
        Get<HrefManager>("PrivacyText").enabled = false;
        Get<HrefManager>("PrivacyText").enabled = true;
        Assert.Contains("url https://studio.example/terms", Run("link terms"));
        Assert.DoesNotContain("url", Run("link refunds"));
    }

    /// <summary>
    /// By default the billing answers not paid, so no product is granted. The four prefs sum to 0,
    /// so each is still 0, and Double Time stays buyable.
    /// </summary>
    [Fact]
    public void StoreButtonsAskTheBillingWhichAnswersUnpaid()
    {
        Launch("tap Menus_Script_Handler.StoreActiveButton");
        Assert.True(Shown("StoreDialogue"));
        string printed = Run("tap Menus_Script_Handler.RemoveAdsButtonPressed", "tap Menus_Script_Handler.unlockAllLevelsButtonPressed",
            "tap Menus_Script_Handler.DoubleTimeClicked", "tap Menus_Script_Handler.RemoveDamageClick", "tap Menus_Script_Handler.UnlockEveryThingPressed");
        Assert.Contains("store: com.sg.traffic.car.racing.simulator.removeads not paid", printed);
        Assert.Contains("store: com.sg.traffic.car.racing.simulator.unlockeverything not paid", printed);
        Assert.Equal(0, Pref("RemoveAds") + Pref("DoubleTime") + Pref("RemoveDamage") + Pref(GameConstant.unlockLevelsPref));
        Assert.True(Get<Button>("BuyDoubleTime").interactable);
        Run("tap Menus_Script_Handler.StoreDeActiveButton");
        Assert.False(Shown("StoreDialogue"));
    }

    /// <summary>
    /// With the billing set to paid, each product saves its pref and hides or disables its offers.
    /// All levels sets 10 and unlocks Level10, and all cars saves unLockCar6 and INAPP_BusDialogue.
    /// </summary>
    [Fact]
    public void PaidPurchasesGrantTheirProducts()
    {
        Launch();
        IAPPlugin.instance.paid = true;

        Run("tap Menus_Script_Handler.RemoveAdsButtonPressed");
        Assert.Equal(1, Pref("RemoveAds"));
        Assert.False(Obj("RemoveAds").activeSelf);
        Assert.False(Get<Button>("BuyRemoveAds").interactable);

        Run("tap Menus_Script_Handler.unlockAllLevelsButtonPressed");
        Assert.Equal(10, Pref(GameConstant.unlockLevelsPref));
        Assert.False(Obj("Level10").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Get<Button>("BuyAllLevels").interactable);

        Run("tap Menus_Script_Handler.ForestSelect", "tap VehicleSelection.UnlockAllCars");
        Assert.Equal(1, Pref("unLockCar6"));
        Assert.Equal(1, Pref("INAPP_BusDialogue"));
        Assert.False(Obj("UnlockAllCars").activeSelf);

        Run("tap Menus_Script_Handler.DoubleTimeClicked", "tap Menus_Script_Handler.RemoveDamageClick");
        Assert.Equal(1, Pref("DoubleTime"));
        Assert.Equal(1, Pref("RemoveDamage"));
        Assert.False(Get<Button>("BuyDoubleTime").interactable);
        Assert.False(Get<Button>("BuyRemoveDamage").interactable);

        // Reset and DeleteAll start a fresh install, so the everything bundle is checked on its
        // own. It grants 10 levels, the three extras, unLockCar5 and the seen flag, and it
        // disables both bundle buttons.
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Launch();
        IAPPlugin.instance.paid = true;
        Run("tap Menus_Script_Handler.UnlockEveryThingPressed");
        Assert.Equal(new[] { 10, 1, 1, 1, 1, 1 }, new[] { GameConstant.unlockLevelsPref, "RemoveAds", "DoubleTime", "RemoveDamage", "unLockCar5", "Unlock_Everything_Dialogue" }.Select(Pref).ToArray());
        Assert.False(Get<Button>("BuyEverything").interactable);
        Assert.False(Get<Button>("BuyAllCars").interactable);
        Assert.False(Shown("UnlockEverythingOffer"));
    }

    [Fact]
    public void BackButtonsReturnToTheirScreens()
    {
        // Two levels are opened so that the race-mode tap further down reaches the difficulty
        // screen instead of the lock notice.
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 2);
        Launch("tap Menus_Script_Handler.playButton", "tap Menus_Script_Handler.SinglePlayer_Mode");
        Assert.Contains("ads: show interstitial", Run("tap Menus_Script_Handler.backlevelButton"));
        Assert.True(Shown("MainMenuScreen"));
        Assert.False(Shown("LevelSelection"));

        Run("tap Menus_Script_Handler.playButton", "tap Menus_Script_Handler.SinglePlayer_Mode", "tap Menus_Script_Handler.backforlevel");
        Assert.True(Shown("ModeScreen"));
        Assert.False(Shown("LevelSelection"));
        Run("tap Menus_Script_Handler.MultiPlayer_Mode", "tap Menus_Script_Handler.backmyself");
        Assert.True(Shown("ModeScreen"));
        Assert.False(Shown("DifficultyScreen"));
        Run("tap Menus_Script_Handler.backButton");
        Assert.True(Shown("MainMenuScreen"));
        Assert.False(Shown("ModeScreen"));

        // The garage's back button shows an interstitial unless RemoveAds is 1.
        Run("tap Menus_Script_Handler.ForestSelect");
        Assert.Contains("ads: show interstitial", Run("tap VehicleSelection.BackButton"));
        Assert.False(Shown("VehicleSelectionScreen"));
        Assert.False(Shown("Garage"));
        PlayerPrefs.SetInt("RemoveAds", 1);
        Run("tap Menus_Script_Handler.ForestSelect");
        Assert.DoesNotContain("ads: show interstitial", Run("tap VehicleSelection.BackButton"));
    }

    /// <summary>
    /// The back key does nothing on level selection. After picking level 1 and a world and then
    /// leaving the garage, it shows an interstitial and the exit prompt, where no closes the prompt
    /// and yes quits.
    /// </summary>
    [Fact]
    public void BackKeyOpensTheExitPromptOutsideLevelSelection()
    {
        Launch("tap Menus_Script_Handler.SinglePlayer_Mode", "key Escape");
        Assert.False(Shown("ExitDialogue"));
        Run("tap Menus_Script_Handler.PlayLevel 1", "tap Menus_Script_Handler.DesertSelect", "tap VehicleSelection.BackButton");
        Assert.Contains("ads: show interstitial", Run("key Escape"));
        Assert.True(Shown("ExitDialogue"));
        Run("tap Menus_Script_Handler.no");
        Assert.False(Shown("ExitDialogue"));
        Assert.Contains("quit", Run("key Escape", "tap Menus_Script_Handler.yes"));
    }
}
