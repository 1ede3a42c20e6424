/*
 * Counts TimerVal down once per second, showing plain or mm:ss text that turns red below 20. Every
 * half second it checks whether the value is exactly 0. At 0 it flags time over in the shared
 * handler and then either fails the level or opens the time-over rewarded-video dialogue with the
 * player frozen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeScript : MonoBehaviour {

    private float minutes;
	private float seconds;
	private float temp;
    public Text TimerText;
    public float TimerVal;
	public bool  mm_ss;
	public bool  Stop;
    public bool  initalized;
	private float val = 1f;

	// Use this for initialization
	void Start () {
		// val is one over the starting time; for example, 60 seconds gives about 0.0167.
		val = 1f / TimerVal;
		TimerText.text = TimerVal.ToString();
	}

    void OnEnable()
    {
        StartCoroutine(TimeCounter());
        StartCoroutine(delayedLevelFail());
    }
    IEnumerator TimerStart()
    {
        yield return new WaitForSeconds(3f);
        StartCoroutine(TimeCounter());
    }

    IEnumerator TimeCounter()
    {
        yield return new WaitForSeconds(1f);
        if (!Stop)
        {
            TimerVal = TimerVal - 1;
        }
        if (mm_ss)
        {
            minutes = Mathf.Floor(TimerVal / 60);
            // For example, 125 gives minutes 2 and seconds 5, shown as "02:05".
            seconds = TimerVal % 60;
            if (!Stop)
            {
                TimerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
        }
        else if (!Stop)
        {
            TimerText.text = TimerVal.ToString();
        }
        if (TimerVal < 20)
        {
            TimerText.color = Color.red;
        }
        StartCoroutine(TimeCounter());
    }

    IEnumerator delayedLevelFail()
    {
        yield return new WaitForSeconds(.5f);
        // The test is for exactly 0, which a whole-number start reaches by steps of 1.
        if (TimerVal == 0)
        {
            Gameplay_Script_Handler.gsh.timeoverToFail = true;
            
            WatchVideoActive();
        }
        
        // Unlike RewardTimer, this check reschedules itself even after it has fired.
        StartCoroutine(delayedLevelFail());
    }

    void WatchVideoActive ()
    {
        if (Gameplay_Script_Handler.gsh.isRewardedVideo_timeover)
        {
            Gameplay_Script_Handler.gsh.timeoverToFail = true;
            Gameplay_Script_Handler.gsh.level_fail_dailoug();
        }
        else
        {
            Gameplay_Script_Handler.gsh.RccControlsDeActive();
            Gameplay_Script_Handler.gsh.RewardedVideoDialogue_timeover.SetActive(true);
            // Making the rigidbody kinematic holds the car still while the dialogue is open.
            Gameplay_Script_Handler.gsh.Player.GetComponent<Rigidbody>().isKinematic = true;
        }
    }
}
