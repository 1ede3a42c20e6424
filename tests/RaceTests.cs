/*
 * Drives the game through the menus into race levels with scripted taps, waits, collisions and
 * trigger entries, then checks scene objects, player prefs and printed output. The Play base
 * supplies the helpers: Launch starts from the menu, Career and RaceMode enter a level in either
 * mode, Run plays more script steps and returns what was printed, and Shown, Get, Obj and Pref
 * read the result. Several tests call Engine.Reset and play a second scenario, and player prefs
 * written by the first run can still shape the second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The race jobs, played from the menu into Level1.</summary>
public class RaceTests : Play
{
    /// <summary>
    /// Shortcut to the gameplay handler's static instance, read for fields such as stars and
    /// hit_hurdle.
    /// </summary>
    static Gameplay_Script_Handler Gameplay { get { return Gameplay_Script_Handler.gsh; } }

    /// <summary>
    /// Seconds left on the race timer, read from the TimeScript on the Timer object each time it is
    /// used.
    /// </summary>
    static float TimeLeft { get { return Get<TimeScript>("Timer").TimerVal; } }

    [Fact]
    public void CareerLevelStartsWithItsSeasonTimerTrafficAndEngineButton()
    {
        // Difficulty is set before launching so the rival's top speed can be checked against it:
        // at 2 the rival's maxspeed is expected to be 240.
        PlayerPrefs.SetInt(GameConstant.Deficulti, 2);
        // The short 0.05 s wait catches the moment the level is loaded but the loading screen is
        // still up, so both can be asserted together.
        Launch("tap Menus_Script_Handler.SinglePlayer_Mode", "tap Menus_Script_Handler.PlayLevel 1", "tap Menus_Script_Handler.DesertSelect", "tap VehicleSelection.SelectButton", "wait 0.05");
        Assert.True(Shown("Loading"));
        Assert.True(Shown("Level1"));
        Assert.Equal(new Vector3(0, 0, 100), Obj("Car0").transform.position);
        Assert.Equal(240f, Get<RCC_CarControllerV3>("Rival").maxspeed);
        Assert.True(Shown("DesertLight"));
        Assert.Equal("DesertSky", RenderSettings.skybox.name);
        Assert.True(Shown("DesertTrees"));
        Assert.InRange(TimeLeft, 59, 60);
        Assert.Equal(7, Obj("Traffic").transform.childCount);
        Assert.False(Shown("DistanceBars"));
        // After 0.1 s more the loading screen is gone and the three-second countdown has begun.
        Run("wait 0.1");
        Assert.False(Shown("Loading"));
        Assert.True(Shown("CountDown3"));
        Run("wait 3");
        Assert.False(Shown("CountDown"));
        Assert.True(Shown("EngineButton"));
        // Once the countdown ends the rival may drive, but the player is held until the engine
        // button is tapped.
        Assert.False(Get<RCC_CarControllerV3>("Car0").canControl);
        Assert.True(Get<RCC_CarControllerV3>("Rival").canControl);
        Run("tap Gameplay_Script_Handler.StartEngine");
        Assert.True(Get<RCC_CarControllerV3>("Car0").canControl);
        Assert.False(Shown("EngineButton"));
        Assert.True(Shown("RCCControls"));
    }

    [Fact]
    public void RaceModeStartsOnALastLevelWithControlAtOnce()
    {
        // Race mode skips the engine button and countdown checks: the player has control at once,
        // traffic is lighter and distance bars replace the time bar.
        RaceMode();
        Assert.True(Shown("Level10") || Shown("Level11"));
        Assert.Equal(3, Obj("Traffic").transform.childCount);
        Assert.True(Shown("DistanceBars"));
        Assert.False(Shown("TimeBar"));
        Assert.False(Shown("EngineButton"));
        Assert.True(Get<RCC_CarControllerV3>("Car0").canControl);
        Assert.Equal(170f, Get<RCC_CarControllerV3>("Rival").maxspeed);
        Assert.False(Shown("RivalHealth"));
    }

    [Fact]
    public void DeviceMemoryPicksQualityDamageAndClipDistance()
    {
        // Parallel arrays, one column per device: memory size, expected quality level, whether
        // damage is on and the camera's far clip distance. 2000 gives quality 1, 3000 quality 3
        // without damage, and 4096 also turns damage on and pushes the clip plane to 500.
        int[] memory = { 2000, 3000, 4096 };
        int[] quality = { 1, 3, 3 };
        bool[] damage = { false, false, true };
        float[] clip = { 400, 400, 500 };
        for (int i = 0; i < 3; i++)
        {
            // Each device gets a fresh engine so settings chosen for the previous memory size
            // cannot carry over.
            Engine.Reset();
            SystemInfo.systemMemorySize = memory[i];
            Engine.Play("Level1");
            Run("wait 0.1");
            Assert.Equal(quality[i], QualitySettings.level);
            Assert.Equal(damage[i], Get<RCC_CarControllerV3>("Car0").useDamage);
            Assert.Equal(damage[i], Get<RCC_CarControllerV3>("Rival").useDamage);
            Assert.Equal(clip[i], Get<Camera>("MainCamera").farClipPlane);
        }
    }

    [Fact]
    public void TimeOverOffersOneVideoThenFails()
    {
        // Timeline from the start of the race: the timer is still white at 37 s, red by 38 s, and
        // the time-over offer is up at 57.2 s.
        Career();
        Run("wait 37");
        Assert.Equal(Color.white, Get<Text>("Timer").color);
        Run("wait 1");
        Assert.Equal(Color.red, Get<Text>("Timer").color);
        Run("wait 19.2");
        Assert.True(Shown("TimeOverVideoOffer"));
        Assert.False(Shown("RCCControls"));
        Assert.True(Get<Rigidbody>("Car0").isKinematic);
        // Five seconds into the offer its countdown is red, and its text's enabled flag must
        // differ half a second later, so the countdown blinks.
        Run("wait 5");
        Text countdown = Get<RewardTimer>("Countdown").TimerText;
        Assert.Equal(Color.red, countdown.color);
        bool blink = countdown.enabled;
        Run("wait 0.5");
        Assert.NotEqual(blink, countdown.enabled);

        // The video should add 69 to 70 seconds to whatever was left, resume driving and turn the
        // timer white again.
        float left = TimeLeft;
        Run("tap Gameplay_Script_Handler.WatchVideoClicked_Time");
        Assert.InRange(TimeLeft, left + 69, left + 70);
        Assert.False(Shown("TimeOverVideoOffer"));
        Assert.True(Shown("RCCControls"));
        Assert.False(Get<Rigidbody>("Car0").isKinematic);
        Assert.Equal(Color.white, Get<Text>("Timer").color);

        // Waiting past the extra time ends the race with the level-failed reason and no second
        // offer, so the video can be used only once.
        Run("wait " + (TimeLeft + 1));
        Assert.False(Shown("TimeOverVideoOffer"));
        Assert.True(Shown("LevelFailed"));
        Assert.True(Shown("TimeOverReason"));
    }

    [Fact]
    public void TheTimeOverOfferFailsWhenItsCountdownEndsOrItIsClosed()
    {
        Career();
        // The offer appears near 57 s; 11.5 s later its own countdown has run out and the level is
        // failed for time, not for hits.
        Run("wait 57", "wait 11.5");
        Assert.True(Shown("TimeOverReason"));
        Assert.False(Shown("TimeOverVideoOffer"));
        Assert.False(Shown("HitReason"));

        Engine.Reset();
        // The cross button on the time offer fails the level at once with the same reason.
        Career(1, "wait 57", "tap Gameplay_Script_Handler.CrossButton");
        Assert.True(Shown("TimeOverReason"));
        Assert.False(Shown("TimeOverVideoOffer"));

        Engine.Reset();
        // Four crashes bring up the hit offer after about 2.2 s; closing it fails the level with
        // the hit reason.
        Career(1, "hit Car0 TrafficCar1", "hit Car0 TrafficCar1", "hit Car0 TrafficCar1", "hit Car0 TrafficCar1", "wait 2.2", "tap Gameplay_Script_Handler.CrossButton");
        Assert.False(Shown("HitVideoOffer"));
        Assert.True(Shown("HitReason"));
    }

    [Fact]
    public void CrashesCostHealthOfferOneRepairThenWreckTheCar()
    {
        Career();
        // Two traffic cars and one hurdle leave a quarter of the bar, so each of these crashes
        // costs 0.25 of the full health of 1.
        Run("hit Car0 TrafficCar1", "hit Car0 Hurdle", "hit Car0 TrafficCar2");
        Assert.Equal(0.25f, Get<Image>("Health").fillAmount);
        Assert.Equal(Color.white, Get<Image>("Health").color);
        // The fourth crash turns the bar red and shows the damage effect.
        Run("hit Car0 TrafficCar1");
        Assert.Equal(Color.red, Get<Image>("Health").color);
        Assert.True(Shown("DamageEffect"));
        // One more crash after a second, then 1.2 s, brings up the hit offer, and the damage
        // effect is hidden while it shows.
        Run("wait 1", "hit Car0 TrafficCar1", "wait 1.2");
        Assert.True(Shown("HitVideoOffer"));
        Assert.False(Shown("DamageEffect"));

        float left = TimeLeft;
        // The repair video restores full health, adds 19 to 20 seconds to the timer and lets the
        // car move again.
        Run("tap Gameplay_Script_Handler.WatchVideoClicked_Hit");
        Assert.False(Shown("HitVideoOffer"));
        Assert.Equal(1f, Get<Image>("Health").fillAmount);
        Assert.InRange(TimeLeft, left + 19, left + 20);
        Assert.False(Get<Rigidbody>("Car0").isKinematic);
        Run("wait 1");
        Assert.False(Shown("LevelFailed"));

        // After the repair, four more crashes fail the level without another offer, so only one
        // repair is given per race.
        Run("hit Car0 TrafficCar1", "hit Car0 TrafficCar1", "hit Car0 TrafficCar1", "hit Car0 TrafficCar1", "wait 2.5");
        Assert.False(Shown("HitVideoOffer"));
        Assert.True(Shown("HitReason"));
    }

    [Fact]
    public void InRaceModeACrashWrecksTheCarAtOnce()
    {
        // The same four crashes that would bring up the hit offer in a career level fail a
        // race-mode level directly.
        RaceMode("hit Car0 TrafficCar1", "hit Car0 TrafficCar1", "hit Car0 TrafficCar1", "hit Car0 TrafficCar1", "wait 2.5");
        Assert.False(Shown("HitVideoOffer"));
        Assert.True(Shown("HitReason"));
    }

    [Fact]
    public void BoughtRemoveDamageAndDoubleTimeReachTheRace()
    {
        Launch();
        // Purchases are marked as paid before the two menu taps so both items are granted before
        // the race starts.
        IAPPlugin.instance.paid = true;
        Run("tap Menus_Script_Handler.RemoveDamageClick", "tap Menus_Script_Handler.DoubleTimeClicked");
        // With damage removed, four crashes leave health full, hide the health bar, raise no offer
        // and do not set hit_hurdle.
        Career(1, "hit Car0 TrafficCar1", "hit Car0 TrafficCar1", "hit Car0 TrafficCar1", "hit Car0 TrafficCar1", "wait 2");
        Assert.False(Shown("HealthBar"));
        Assert.Equal(1f, Get<Image>("Health").fillAmount);
        Assert.False(Shown("HitVideoOffer"));
        Assert.False(Gameplay.hit_hurdle);
        // Double time is seen in the timer: after the crashes and a 2 s wait it still reads
        // between 110 and 117 seconds.
        Assert.InRange(TimeLeft, 110, 117);
    }

    [Fact]
    public void CareerFinishIsWonOnlyBeforeTheRival()
    {
        // Crossing the line switches to the cinematic camera and hides the driving controls; the
        // complete screen follows within 9 s.
        Career(1, "enter FinishLine PlayerCollider");
        Assert.Equal(RCC_Camera.CameraMode.CINEMATIC, Get<RCC_Camera>("RCCCamera").cameraMode);
        Assert.False(Shown("RCCControls"));
        Run("wait 9");
        Assert.True(Shown("LevelComplete"));

        Engine.Reset();
        // If the rival's collider crosses first, the player's later finish shows the second-place
        // reason instead of the complete screen.
        Career(1, "enter FinishLine RivalCollider", "enter FinishLine PlayerCollider", "wait 1.1");
        Assert.True(Shown("SecondReason"));
        Assert.False(Shown("LevelCompleteCanvas"));
    }

    [Fact]
    public void RaceModeFinishRanksThePlayer()
    {
        // Finishing ahead of the rival ranks the player first with 3 stars and 2200 XP, and
        // unlocks level 2; unlike a career finish, no double-XP button is offered.
        RaceMode("enter FinishLine PlayerCollider", "enter FinishLine RivalCollider", "wait 9");
        Assert.True(Shown("RankFirst"));
        Assert.Equal(3, Gameplay.stars.ea);
        Assert.Equal(2200, Pref("XP"));
        Assert.False(Shown("DoubleXpButton"));
        Assert.Equal(2, Pref(GameConstant.unlockLevelsPref));

        Engine.Reset();
        // Prefs are cleared so the XP from the first run does not add to the second.
        PlayerPrefs.DeleteAll();
        // Finishing behind the rival gives second rank, 2 stars and a loss of 1100 XP.
        RaceMode("enter FinishLine RivalCollider", "enter FinishLine PlayerCollider", "wait 9");
        Assert.True(Shown("RankSecond"));
        Assert.False(Shown("RankFirst"));
        Assert.Equal(2, Gameplay.stars.ea);
        Assert.Equal(-1100, Pref("XP"));
    }

    [Fact]
    public void LevelCompleteGivesStarsXpTheNextLevelAndTheDoubleXpOffer()
    {
        // The returned output of the whole career run is kept to check when the interstitial ad is
        // asked for.
        string printed = Career(1, "enter FinishLine PlayerCollider", "wait 9");
        Assert.True(Shown("LevelCompleteCanvas"));
        Assert.False(Shown("Canvas"));
        Assert.Equal(3, Gameplay.stars.ea);
        Assert.True(Shown("Star3"));
        Assert.Equal(2, Pref(GameConstant.unlockLevelsPref));
        Assert.Equal(2200, Pref("XP"));
        // The XP text shows the earned amount after three leading spaces.
        Assert.Equal("   2200", Get<Text>("XP").text);
        Assert.True(Shown("DoubleXpButton"));
        // Only the output after the last vibrate line is searched, and it must hold no
        // interstitial yet; the ad is asked for in the next 2 seconds.
        Assert.DoesNotContain("show interstitial", printed.Split("vibrate").Last());
        Assert.Contains("ads: show interstitial", Run("wait 2"));
        // Watching the double-XP video doubles the earned 2200 to 4400.
        Run("tap Gameplay_Script_Handler.WatchVideoClicked_DoubleXp", "wait 0.3");
        Assert.Equal(4400, Pref("XP"));
    }

    [Fact]
    public void StarsCountTimeLeftAndHits()
    {
        // Finishing at 45 s with one hurdle crash earns 1 star, while finishing at 30 s with no
        // crash earns 3.
        Career(1, "wait 45", "hit Car0 Hurdle", "enter FinishLine PlayerCollider", "wait 9");
        Assert.True(Shown("LevelComplete"));
        Assert.Equal(1, Gameplay.stars.ea);
        Assert.False(Shown("Star2"));

        Engine.Reset();
        Career(1, "wait 30", "enter FinishLine PlayerCollider", "wait 9");
        Assert.Equal(3, Gameplay.stars.ea);
    }

    [Fact]
    public void OnlyTheHighestUnlockedLevelUnlocksTheNext()
    {
        // With level 3 already unlocked, completing level 1 must leave the unlock value at 3
        // rather than lowering it to 2.
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 3);
        Career(1, "enter FinishLine PlayerCollider", "wait 9");
        Assert.True(Shown("LevelComplete"));
        Assert.Equal(3, Pref(GameConstant.unlockLevelsPref));
    }

    [Fact]
    public void EveryThirdLevelAsksForARatingUntilRated()
    {
        // Completing level 3 puts the rating dialog ahead of the complete screen.
        string printed = Career(3, "enter FinishLine PlayerCollider", "wait 9");
        Assert.True(Shown("RateUsDialogue"));
        Assert.False(Shown("LevelCompleteCanvas"));
        // The rate button opens the store page, records RatedByUser as 1 and then shows the
        // complete screen, with the interstitial 2 s later.
        Assert.Contains("url https://play.google.com/store/apps/details?id=", Run("tap Gameplay_Script_Handler.rateUSButton"));
        Assert.Equal(1, Pref("RatedByUser"));
        Assert.True(Shown("LevelCompleteCanvas"));
        Assert.Contains("ads: show interstitial", Run("wait 2"));
        Assert.Equal(2200, Pref("XP"));

        Engine.Reset();
        // The RatedByUser pref saved by the first run stops the dialog from coming back on the
        // same level.
        Career(3, "enter FinishLine PlayerCollider", "wait 9");
        Assert.False(Shown("RateUsDialogue"));
        Assert.True(Shown("LevelCompleteCanvas"));
    }

    [Fact]
    public void FailZoneFailsTheLevelWithItsDialog()
    {
        // The fail zone ends the race at once with the hit reason, a vibration and the fail
        // jingle, and the interstitial is held back for 2 s.
        string printed = Career(1, "enter FailZone PlayerCollider");
        Assert.True(Shown("LevelFailed"));
        Assert.True(Shown("HitReason"));
        Assert.Contains("vibrate", printed);
        Assert.Equal("LevelFail", Get<AudioSource>("Jingles").clip.name);
        Assert.True(Get<AudioSource>("Jingles").isPlaying);
        Assert.False(Shown("PauseButton"));
        Assert.DoesNotContain("show interstitial", printed);
        Assert.Contains("ads: show interstitial", Run("wait 2"));
    }

    [Fact]
    public void RammingTheRivalCompletesTheLevel()
    {
        // Each ram is the rival hitting the player; after three the rival's bar has a z scale of
        // 0.25.
        Career(1, "hit Rival Car0", "hit Rival Car0", "hit Rival Car0");
        Assert.Equal(0.25f, Obj("RivalHealthBar").transform.localScale.z, 3);
        // Two more rams empty the bar; the complete screen is not up 1.9 s later but is by 2.1 s.
        Run("hit Rival Car0", "hit Rival Car0", "wait 1.9");
        Assert.Equal(0f, Obj("RivalHealthBar").transform.localScale.z, 3);
        Assert.False(Shown("LevelCompleteCanvas"));
        Run("wait 0.2");
        Assert.True(Shown("LevelComplete"));
    }

    [Fact]
    public void CheckpointsMoveTheDistanceBars()
    {
        // Passing the checkpoint puts the player halfway, both on the bar and in DistanceCovered,
        // while the rival's bar stays empty until its own collider passes.
        RaceMode("enter Checkpoint PlayerCollider");
        Assert.Equal(0.5f, Get<Image>("PlayerDistance").fillAmount);
        // Icons move to the same x, the player's above the bar at y 11 and the rival's below at y
        // -11.
        Assert.Equal(new Vector3(7, 11, 0), Obj("PlayerIcon").transform.localPosition);
        Assert.Equal(0.5f, Get<DistanceCovered>("Car0").Player_distance);
        Assert.Equal(0f, Get<Image>("RivalDistance").fillAmount);
        Run("enter Checkpoint RivalCollider");
        Assert.Equal(0.5f, Get<Image>("RivalDistance").fillAmount);
        Assert.Equal(new Vector3(7, -11, 0), Obj("RivalIcon").transform.localPosition);
    }

    [Fact]
    public void CameraZoneAndButtonChangeTheCamera()
    {
        // Inside the camera zone the chase camera moves to distance 3 and height 2; leaving it
        // restores 3.2 and 1.4.
        Career(1, "enter CameraZone PlayerCollider");
        RCC_Camera camera = Get<RCC_Camera>("RCCCamera");
        Assert.Equal((3f, 2f), (camera.TPSDistance, camera.TPSHeight));
        Run("leave CameraZone PlayerCollider");
        Assert.Equal((3.2f, 1.4f), (camera.TPSDistance, camera.TPSHeight));
        Run("tap Gameplay_Script_Handler.ChangeCameraButton");
        Assert.Equal(RCC_Camera.CameraMode.FPS, camera.cameraMode);
    }

    [Fact]
    public void PauseFreezesTheRaceAndItsButtonsLeave()
    {
        // Escape pauses the race, stops the music and hides the pause button; an interstitial is
        // asked for within half a second.
        Career(1, "key Escape");
        Assert.True(Shown("PauseDialogue"));
        Assert.False(Get<AudioSource>("Music").isPlaying);
        Assert.False(Shown("PauseButton"));
        Assert.Contains("ads: show interstitial", Run("wait 0.5"));
        // The paused time scale is a tiny positive value, not zero.
        Assert.Equal(1e-05f, Time.timeScale);
        Run("tap Gameplay_Script_Handler.resume_game_play");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("PauseDialogue"));
        Assert.True(Get<AudioSource>("Music").isPlaying);
        // A second pause resumed within 0.2 s asks for no new interstitial.
        Run("tap Gameplay_Script_Handler.pause_game_play", "wait 0.2", "tap Gameplay_Script_Handler.resume_game_play");
        Assert.DoesNotContain("interstitial", Run("wait 0.5"));
        Assert.Equal(1f, Time.timeScale);

        // Restart from the pause menu reloads Level1, and home loads the main menu on its main
        // screen.
        Assert.Contains("scene Level1", Run("tap Gameplay_Script_Handler.pause_game_play", "tap Gameplay_Script_Handler.restart_game_play"));
        Assert.Contains("scene Main_Menu", Run("wait 0.2", "tap Gameplay_Script_Handler.home", "wait 0.1"));
        Assert.True(Shown("MainMenuScreen"));
        Assert.False(Shown("ModeScreen"));
        // Picking a season and car from there and pressing next after the level loads returns the
        // menu on its mode screen.
        Run("tap Menus_Script_Handler.ForestSelect", "tap VehicleSelection.SelectButton", "wait 0.5", "tap Gameplay_Script_Handler.next_button_pressed", "wait 0.1");
        Assert.True(Shown("ModeScreen"));
    }

    [Fact]
    public void ControlButtonsCycleTheControlType()
    {
        Career();
        // Each control button sets a controller type and shows the button for the next type: tilt
        // gives 1 and the steering button, steering gives 2 and the arrows button, arrows gives 0
        // and the tilt button.
        RCC_MobileButtons buttons = Get<RCC_MobileButtons>("RCCCanvas");
        Run("tap Gameplay_Script_Handler.TiltControlsActive");
        Assert.Equal(1, buttons.controllerType);
        Assert.True(Shown("SteeringButton") && !Shown("TiltButton") && !Shown("ArrowsButton"));
        Run("tap Gameplay_Script_Handler.SteeringControlsActive");
        Assert.Equal(2, buttons.controllerType);
        Assert.True(Shown("ArrowsButton") && !Shown("SteeringButton"));
        Run("tap Gameplay_Script_Handler.ArrowsControlsActive");
        Assert.Equal(0, buttons.controllerType);
        Assert.True(Shown("TiltButton") && !Shown("ArrowsButton"));
        Assert.Contains("rcc: Car0 reset", Run("tap Gameplay_Script_Handler.ResetCarButton"));
    }

    [Fact]
    public void ACutSceneLevelShowsItsObjective()
    {
        // Level 2 must be unlocked first so PlayLevel 2 can start it.
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 2);
        // In this level the objective dialog takes the place of the countdown and appears between
        // 4 and 4.2 seconds after selecting the car.
        Launch("tap Menus_Script_Handler.SinglePlayer_Mode", "tap Menus_Script_Handler.PlayLevel 2", "tap Menus_Script_Handler.ForestSelect", "tap VehicleSelection.SelectButton", "wait 4");
        Assert.False(Shown("ObjectiveDialogue"));
        Assert.False(Shown("CountDown"));
        Run("wait 0.2");
        Assert.True(Shown("ObjectiveDialogue"));
        Assert.Equal("Reach the finish line before the rival", Get<Text>("Objective").text);
        // Closing the dialog keeps the pause button hidden for about 2 more seconds.
        Run("tap Gameplay_Script_Handler.Ok_dailoug_pressed");
        Assert.False(Shown("ObjectiveDialogue"));
        Assert.False(Shown("PauseButton"));
        Run("wait 2");
        Assert.True(Shown("PauseButton"));
    }
}
