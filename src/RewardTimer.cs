/*
 * Counts TimerVal down once per second while enabled, showing it as a plain number or as mm:ss.
 * The text turns red below 6 and blinks every half second. A separate half-second check stops the
 * count at 0 or below, calls the level-fail dialogue and hides the text's parent. Each loop
 * reschedules itself and stops only when the object is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardTimer : MonoBehaviour {

    private float minutes;
    private float seconds;
    private float temp;
    public Text TimerText;
    public float TimerVal;
    public bool  mm_ss;
	public bool  Stop;
    public bool  initalized;
    int counter = 0;
    // Use this for initialization
    void Start () {
		TimerText.text = TimerVal.ToString();
	}

    void OnEnable()
    {
        counter = 0;
        // Every enable starts a fresh set of coroutines; Unity stops them when the object is
        // disabled.
        StartCoroutine(TimeCounter());
        StartCoroutine(delayedLevelFail());
        StartCoroutine(Blink());
    }
    IEnumerator TimerStart()
    {
        yield return new WaitForSeconds(3f);
        StartCoroutine(TimeCounter());
    }

    IEnumerator TimeCounter()
    {
        yield return new WaitForSeconds(1f);
        counter++;
            
        if (!Stop)
        {
            TimerVal = TimerVal - 1;
        }
        if (mm_ss)
        {
            minutes = Mathf.Floor(TimerVal / 60);
            // For example, TimerVal 75 gives minutes 1 and seconds 15, shown as "01:15".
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
        if (TimerVal < 6)
        {
            TimerText.color = Color.red;
        }
        StartCoroutine(TimeCounter());
    }

    IEnumerator Blink()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            TimerText.enabled = !TimerText.enabled;
        }
    }

    IEnumerator delayedLevelFail()
    {
        yield return new WaitForSeconds(0.5f);
        if (TimerVal <= 0)
        {
            // Stop freezes both the value and the text, and because this branch does not
            // reschedule itself, the check chain ends here.
            Stop = true;
            Gameplay_Script_Handler.gsh.level_fail_dailoug();

            	TimerText.transform.parent.gameObject.SetActive(false);
             
        }
        else
        {
            StartCoroutine(delayedLevelFail());
        }
    }
}
