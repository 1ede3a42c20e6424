/*
 * Decides the race result when racers cross the finish trigger, branching on the mode pref. In
 * mode 0, an Enemy crossing sets beat_player, so a later Player crossing leads to the fail dialog;
 * otherwise the Player's crossing starts a slow-motion finish and then the completion dialog. In
 * other modes the first racer across fixes rank_first through the shared once flag, and a Player
 * crossing always starts the completion sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0618

public class FinishLineScript : MonoBehaviour
{
    public GameObject fireworks;
    public GameObject slowcamera;
    public GameObject rcccamera;

    bool once;

    private void OnTriggerEnter(Collider other)
    {
        #region Bottom_Race
        
        if (PlayerPrefs.GetInt(GameConstant.ModePref) == 0)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                if (!Gameplay_Script_Handler.gsh.beat_player )
                {
                    StartCoroutine(LevelCompleteDelay());
                }
                else if(Gameplay_Script_Handler.gsh.beat_player)
                {
                    Gameplay_Script_Handler.gsh.secondposToFail = true;
                    StartCoroutine(LevelFailDelay());
                }
            }

            // once lets only the first Enemy crossing count in this mode; Player crossings here
            // never set it.
            if (other.gameObject.CompareTag("Enemy") && !once)
            {
                Gameplay_Script_Handler.gsh.beat_player = true;
                once = true;
            }


        }
        
        #endregion
        #region Ranking
        else
        {
            if (other.gameObject.CompareTag("Player"))
            {
                // If an Enemy crossed earlier, once is already set and rank_first stays false, but
                // completion still runs.
                if (!once)
                {
                    Gameplay_Script_Handler.gsh.rank_first = true;
                    once = true;
                }
                StartCoroutine(LevelCompleteDelay());
            }


            if (other.gameObject.CompareTag("Enemy") && !once)
            {
                Gameplay_Script_Handler.gsh.rank_first = false;
                once = true;
            }
        }
        #endregion

    }

    IEnumerator LevelCompleteDelay()
    {
        Gameplay_Script_Handler.gsh.RccControlsDeActive();

        rcccamera.GetComponent<RCC_Camera>().ChangeCamera(RCC_Camera.CameraMode.CINEMATIC);
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 0.5f;
        // fixedDeltaTime is scaled with timeScale so physics steps match the slowed clock.
        // WaitForSeconds also uses scaled time, so the 0.7 s wait lasts about 1.4 s of real time.
        Time.fixedDeltaTime *= Time.timeScale;
        yield return new WaitForSeconds(0.7f);
        Gameplay_Script_Handler.gsh.Player.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1f;
        // This sets fixedDeltaTime back to 0.02 outright rather than undoing the earlier
        // multiplication, so it ends at 0.02 whatever it was before.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        yield return new WaitForSeconds(6);

        if(PlayerPrefs.GetInt(GameConstant.ModePref) == 0)
        {
            Gameplay_Script_Handler.gsh.level_complete_dailoug();
        }
        else
        {
            Gameplay_Script_Handler.gsh.level_complete_dailoug_Multiple();
        }
    }

    IEnumerator LevelFailDelay()
    {
        yield return new WaitForSeconds(1);
        Gameplay_Script_Handler.gsh.level_fail_dailoug();
    }

}
