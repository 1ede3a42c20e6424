/*
 * Shrinks a health bar's z scale by enemy_damageRate on each Player collision while the mode pref
 * is 0 and the scale is still positive. Once it reaches zero or below, a coroutine waits two
 * seconds and then opens the level-complete dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyHit : MonoBehaviour
{

    public float enemy_damageRate;
    public GameObject health;

    float zScele;

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Player") && PlayerPrefs.GetInt(GameConstant.ModePref) == 0 && health.transform.localScale.z > 0)
        {
            zScele = health.transform.localScale.z;
            zScele -= enemy_damageRate;
            // Only z changes, and it can overshoot below zero, e.g. 0.1 - 0.3 = -0.2.
            health.transform.localScale = new Vector3(health.transform.localScale.x, health.transform.localScale.y, zScele);

            // Hits after health reaches zero are ignored above, so only one delayed completion
            // starts.
            if(zScele <= 0)
            {
                StartCoroutine(DelayLevelComplete());
            }
        }
    }

    IEnumerator DelayLevelComplete()
    {
        yield return new WaitForSeconds(2);
        Gameplay_Script_Handler.gsh.level_complete_dailoug();
    }
}
