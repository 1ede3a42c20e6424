/*
 * Checks level scenery, sound and the ads demo screen by playing scenes directly or from the menu
 * with the Play helpers. Scenery tests set a season pref and move objects before waiting, the
 * sound test follows which clip each audio source holds through one whole race, and the ads test
 * presses each demo GUI button and matches the start of its printed ad call.
 */
using UnityEngine;
using Xunit;

/// <summary>Scenery, sound and the ads test screen.</summary>
public class SceneryTests : Play
{
    [Fact]
    public void SceneryMovesAndFollowsTheSeason()
    {
        // The season pref is set before the level starts so the side stones load with the snow
        // material.
        PlayerPrefs.SetInt(GameConstant.Season, 2);
        Engine.Play("Level1");
        // Turning the pedestrian 90 degrees about y and pushing it along x makes it walk straight
        // ahead, so its animator gets a forward speed and its AI reads 1.5.
        Obj("Pedestrian").transform.rotation = new Quaternion { y = 0.7071068f, w = 0.7071068f };
        Get<Rigidbody>("Pedestrian").velocity = new Vector3(1.5f, 0, 0);
        Run("wait 1");
        // After one second the waterfall texture has scrolled about half its height and the
        // windmill has turned about 6 degrees.
        Assert.InRange(Get<MeshRenderer>("WaterFall").material.mainTextureOffset.y, 0.45f, 0.55f);
        Assert.InRange(Obj("Windmill").transform.eulerAngles.y, 5.5f, 6.5f);
        Assert.Equal("SnowStone", Get<MeshRenderer>("SideStone").materials[0].name);
        Animator walker = Get<Animator>("Pedestrian");
        Assert.Equal(1f, walker.parameters["Speed"]);
        Assert.Equal(9f, walker.parameters["Direction"], 3);
        Assert.Equal(RigidbodyConstraints.FreezeRotation, Get<Rigidbody>("Pedestrian").constraints);
        Assert.Equal(1.5f, Get<TSTrafficAI>("Pedestrian").currentSpeed, 3);
        // Left and right front wheels push with equal and opposite anti-roll force.
        Assert.Equal(1200f, Get<TSSimpleCar_Wheel>("FrontLeftWheel").AntiRollBarForce, 3);
        Assert.Equal(-1200f, Get<TSSimpleCar_Wheel>("FrontRightWheel").AntiRollBarForce, 3);
    }

    [Fact]
    public void MusicAndEffectsPlayOnTheirSources()
    {
        Launch("tap Menus_Script_Handler.ForestSelect");
        // Music and effects play on separate sources, so each assert reads the clip last given to
        // that source.
        AudioSource music = Get<AudioSource>("Music"), effects = Get<AudioSource>("Effects");
        Assert.Equal("MenuMusic", music.clip.name);
        Assert.Equal("ButtonClick", effects.clip.name);
        Run("tap VehicleSelection.OnNextButton");
        Assert.Equal("Slide", effects.clip.name);
        Run("tap VehicleSelection.OnBackButton", "tap VehicleSelection.SelectButton", "wait 0.2");
        Assert.Equal("RaceMusic2", music.clip.name);
        Assert.True(music.isPlaying);
        Assert.Equal("CountDown", effects.clip.name);
        Run("wait 3.2", "tap Gameplay_Script_Handler.StartEngine");
        Assert.Equal("StartRace", effects.clip.name);
        // About 8.6 s after finishing, the cash effect and the level-complete jingle have played
        // and the music has stopped.
        Run("enter FinishLine PlayerCollider", "wait 8.6");
        Assert.Equal("Cash", effects.clip.name);
        Assert.Equal("LevelComplete", Get<AudioSource>("Jingles").clip.name);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void AdsTestScreenMakesEachAdCallAndShowsTheFrameRate()
    {
        Engine.Play("AdsDemo");
        Run("wait 1");
        Assert.Equal("60 fps", Engine.GuiLabels[0]);
        // Button labels and the ad calls they should print are paired by index, so both arrays
        // must stay in the same order.
        string[] buttons = { "Request Banner", "Hide Banner", "Show Banner", "Destroy Banner", "Request RectangleAd", "Show RectangleAd", "Hide RectangeleAd",
            "Destroy RectangeleAd", "Request Rewarded Video", "Show Rewarded Video", "Request Interstitial", "Show Interstitial", "Destroy Interstitial" };
        string[] calls = { "request banner", "hide banner", "show banner", "destroy banner", "request rectangle BottomRight", "show interstitial YOUR_INTERSTITIAL_AD_UNIT_ID", "hide rectangle",
            "destroy rectangle", "request rewarded", "show rewarded", "request interstitial", "show interstitial", "destroy interstitial" };
        for (int i = 0; i < buttons.Length; i++)
            Assert.StartsWith("ads: " + calls[i], Run("gui " + buttons[i]));
        // Showing the rewarded video also prints the reward being granted.
        Assert.Contains("Complete Reward", Run("gui Show Rewarded Video"));
    }
}
