/*
 * Applies collision damage to the player's health bar, held in the shared
 * Gameplay_Script_Handler.gsh, but only while that handler's damage switch is off. Each hit on an
 * object tagged TrafficCar or hurdle takes damageRate off the bar. When the bar reaches zero, one
 * of two coroutines runs, chosen by the saved mode preference. Mode 0 plays a slow-motion wreck
 * and then either fails the level or offers the rewarded-video dialogue. Any other mode plays the
 * wreck and then fails the level. Both coroutines turn on the player's fifth child during the
 * effect and make its rigidbody kinematic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHit : MonoBehaviour
{
    public float damageRate;
    private void OnCollisionEnter(Collision collision)
    {
        if (!Gameplay_Script_Handler.gsh.isRemoveDamage)
        {
            // This flag is set on every collision while damage is on, whatever the other object's
            // tag.
            Gameplay_Script_Handler.gsh.hit_hurdle = true;
            // A wrecked car (health already 0) takes no further hits while its effect runs.
            if ((collision.gameObject.tag == "TrafficCar" || collision.gameObject.tag == "hurdle") && Gameplay_Script_Handler.gsh.healthFiller.fillAmount > 0)
            {
                // The colour check runs before the subtraction, so a hit landing at 0.3 or below
                // turns the bar red; e.g. 0.3 turns red and then drops to 0.2 with a damageRate of
                // 0.1.
                if (Gameplay_Script_Handler.gsh.healthFiller.fillAmount <= 0.3f)
                {
                    Gameplay_Script_Handler.gsh.healthFiller.color = Color.red;
                }
                // Image.fillAmount is clamped to 0..1, so a hit larger than the remaining health
                // leaves exactly 0 and the check below still passes.
                Gameplay_Script_Handler.gsh.healthFiller.fillAmount -= damageRate;
                if (Gameplay_Script_Handler.gsh.healthFiller.fillAmount <= 0)
                {
                    if (PlayerPrefs.GetInt(GameConstant.ModePref) == 0)
                    {
                        StartCoroutine(WatchVideoActive());
                    }
                    else
                    {
                        StartCoroutine(VehicleDestroyedEffect());
                    }
                }
            }
        }
    }

    IEnumerator WatchVideoActive()
    {
        Time.timeScale = 0.8f;
        // fixedDeltaTime is scaled with timeScale so physics keeps stepping at the same real-time
        // rate; 0.02 becomes 0.016 here.
        Time.fixedDeltaTime *= Time.timeScale;
        Gameplay_Script_Handler.gsh.Player.transform.GetChild(4).gameObject.SetActive(true);
        // WaitForSeconds counts scaled time, so at a scale of 0.8 this 0.6 s wait lasts 0.75 real
        // seconds.
        yield return new WaitForSeconds(0.6f);
        Gameplay_Script_Handler.gsh.Player.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(1);
        Time.timeScale = 1;
        // The physics step is reset to 0.02 directly rather than divided back by the scale.
        Time.fixedDeltaTime = 0.02f;

        // When isRewardedVideo_hit is set, the level fails at once; otherwise controls are
        // disabled and the rewarded-video dialogue is shown.
        if (Gameplay_Script_Handler.gsh.isRewardedVideo_hit)
        {
            Gameplay_Script_Handler.gsh.timeoverToFail = false;

            Gameplay_Script_Handler.gsh.level_fail_dailoug();
            Gameplay_Script_Handler.gsh.Player.transform.GetChild(4).gameObject.SetActive(false);
        }
        else
        {
            Gameplay_Script_Handler.gsh.RccControlsDeActive();
            Gameplay_Script_Handler.gsh.RewardedVideoDialogue.SetActive(true);
            Gameplay_Script_Handler.gsh.Player.transform.GetChild(4).gameObject.SetActive(false);
        }

    }
    IEnumerator VehicleDestroyedEffect()
    {
        // Cleared before the fail dialogue, as in the hit branch of WatchVideoActive; TimeScript
        // sets it true when time runs out.
        Gameplay_Script_Handler.gsh.timeoverToFail = false;

        Gameplay_Script_Handler.gsh.Player.transform.GetChild(4).gameObject.SetActive(true);
        Time.timeScale = 0.8f;
        Time.fixedDeltaTime *= Time.timeScale;
        yield return new WaitForSeconds(.3f);
        Gameplay_Script_Handler.gsh.Player.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(.6f);
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;

        yield return new WaitForSeconds(1);
        Gameplay_Script_Handler.gsh.Player.transform.GetChild(4).gameObject.SetActive(false);

        Gameplay_Script_Handler.gsh.level_fail_dailoug();
    }
}
