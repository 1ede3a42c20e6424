/*
 * Sets up a level scene around the shared Gameplay_Script_Handler.gsh instance, which must already
 * be assigned when this Awake runs. Awake copies the selected level and turns on the tree set for
 * the stored season. Start then places the player and opponent cars at their spawn points and
 * tunes the opponent from the mode and difficulty prefs. It also attaches the camera to the player
 * and lowers damage and draw distance on low-memory devices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LevelViewModel_Handler : MonoBehaviour
{
    [Header("### Primary and Secondary Objective Text ###")]
    public string objectiveText;
    public string[] secObjective;
    [Header("### Does it contain a Cut Scene? ###")]
    [Header("-- Leave it unchecked if does not contain any cut scene --")]
    public bool containsCutScene;

    public int selectedLevel_Prefs;

    public GameObject[] No_of_Parkings;

    public GameObject rccCam;

    public Transform spawnPos;

    public Transform spawnPos_opponent;

    public GameObject opponentPlayer;

    public GameObject opponentPlayer_health;

    public GameObject path;

    /// <summary>
    /// Indexed by season value 0, 1 or 2, so it needs three entries; any other season value
    /// activates no trees.
    /// </summary>
    public GameObject[] trees;

    public int parking_counter = 1;


    /// <summary>
    /// Runs only when started as a coroutine; after four seconds of scaled time it asks the shared
    /// handler to show the primary objectives.
    /// </summary>
    public IEnumerator cutSceneInitilized()
    {
        yield return new WaitForSeconds(4);
        Gameplay_Script_Handler.gsh.showPrimaryObjectives();
    }

    private void Awake()
    {
        selectedLevel_Prefs = Gameplay_Script_Handler.gsh.selectedLevel_Prefs;

        // GetInt returns 0 for a missing key, so a fresh install shows trees[0].
        if (PlayerPrefs.GetInt(GameConstant.Season) == 0)
        {
            trees[0].SetActive(true);
        }
        if (PlayerPrefs.GetInt(GameConstant.Season) == 1)
        {
            trees[1].SetActive(true);
        }
        if (PlayerPrefs.GetInt(GameConstant.Season) == 2)
        {
            trees[2].SetActive(true);
        }
    }

    private void Start()
    {
        BusActive();
    }

    public void BusActive()
    {
        Gameplay_Script_Handler.gsh.Player.SetActive(true);
        Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos.position;
        Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos.rotation;

        // Any nonzero mode gets a fixed opponent tuning of 170 max speed and 3500 torque with its
        // health display hidden; only mode 0 shows health and reads the difficulty.
        if (PlayerPrefs.GetInt(GameConstant.ModePref) != 0)
        {
            opponentPlayer.SetActive(true);
            path.SetActive(true);
            opponentPlayer.transform.position = spawnPos_opponent.position;
            opponentPlayer.transform.rotation = spawnPos_opponent.rotation;
            opponentPlayer.GetComponent<RCC_CarControllerV3>().maxspeed = 170;
            opponentPlayer.GetComponent<RCC_CarControllerV3>().engineTorque = 3500;
            opponentPlayer_health.SetActive(false);
        }
        else
        {
            opponentPlayer.SetActive(true);
            path.SetActive(true);
            opponentPlayer_health.SetActive(true);
            opponentPlayer.transform.position = spawnPos_opponent.position;
            opponentPlayer.transform.rotation = spawnPos_opponent.rotation;
            // Difficulty 0, 1 and 2 map to 150/3200, 200/3500 and 240/4000; any other value keeps
            // the car's existing settings.
            if (PlayerPrefs.GetInt(GameConstant.Deficulti) == 0)
            {
                opponentPlayer.GetComponent<RCC_CarControllerV3>().maxspeed = 150;
                opponentPlayer.GetComponent<RCC_CarControllerV3>().engineTorque = 3200;
            }
            else if (PlayerPrefs.GetInt(GameConstant.Deficulti) == 1)
            {
                opponentPlayer.GetComponent<RCC_CarControllerV3>().maxspeed = 200;
                opponentPlayer.GetComponent<RCC_CarControllerV3>().engineTorque = 3500;
            }
            else if (PlayerPrefs.GetInt(GameConstant.Deficulti) == 2)
            {
                opponentPlayer.GetComponent<RCC_CarControllerV3>().maxspeed = 240;
                opponentPlayer.GetComponent<RCC_CarControllerV3>().engineTorque = 4000;
            }

        }

        rccCam.SetActive(true);
        rccCam.GetComponent<RCC_Camera>().SetPlayerCar(Gameplay_Script_Handler.gsh.Player);
        // In both branches the opponent starts with its controls disabled.
        opponentPlayer.GetComponent<RCC_CarControllerV3>().canControl = false;

        // Memory is reported in megabytes, so a 3072 MB device takes the cheaper path, with damage
        // off and a 400 far clip instead of 500.
        if (SystemInfo.systemMemorySize <= 3100)
        {
        Gameplay_Script_Handler.gsh.Player.GetComponent<RCC_CarControllerV3>().useDamage = false;
        opponentPlayer.GetComponent<RCC_CarControllerV3>().useDamage = false;
       rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 400; 
        }
        else
        {
         Gameplay_Script_Handler.gsh.Player.GetComponent<RCC_CarControllerV3>().useDamage = true;
        opponentPlayer.GetComponent<RCC_CarControllerV3>().useDamage = true;
       rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 500;   
        }
    }
}
