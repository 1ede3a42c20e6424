/*
 * Static fields shared across scenes for the chosen screen, area, vehicle and texture indices,
 * plus the key strings used with PlayerPrefs. Other code reads and writes saved values through
 * these keys; for example, ModePref picks the branch taken in EnemyHit and FinishLineScript.
 */
using UnityEngine;

public class GameConstant : MonoBehaviour
{
    public static int screenNo;
    public static bool isModeScreen;
    public static bool isHomeScreen;

    public static int area;
    public static int vehicle_no;

    public static int bike_no;
    public static int plane_no;
    public static int truck_no;

    public static int Red_carTexture_no;
    public static int Grey_carTexture_no;

    public static int Bike_Texture_no;
    public static int Plane_Texture_no;
    public static int Truck_Texture_no;

    public static bool isFreeMod;

    //Player Prefs
    

    public static string currentLevelpref = "Selected Level";
    public static string unlockLevelsPref = "Levels Unlocked";

    public static string challenge_currentLevelPref = "Selected Challenge";
    public static string unlockLevel_challengPrefs = "Challenges Unlocked";

    /// <summary>
    /// A stored value of 0 enables damage in EnemyHit and the beat_player branch in
    /// FinishLineScript; any other value takes the ranking branch.
    /// </summary>
    public static string ModePref = "Mode";
    public static string Deficulti = "Deficulti_Level";
    public static string Season = "Season_Level";

    public static string challengeModePref = "show_challange_mode";
    public static string VehicleModePref = "VehicleMode";
    public static string Going_MainMenuPrefs = "Coming_From_GP";
    public static string removeAdsPrefs = "Ads Unlocked";
    public static string hashCodeKey = "HashCodeKey";
    
    
}
