/*
 * A trigger checkpoint on the track. When a Player- or Enemy-tagged collider enters it, its fixed
 * percentage_complete is stored on the DistanceCovered two levels up that collider's hierarchy,
 * shown on that racer's fill bar, and used to slide that racer's icon along the progress strip.
 */
using UnityEngine;

public class DistanceCalculate : MonoBehaviour
{
    public float percentage_complete;
    public Transform playericon;
    public Transform enemyicon;

    float Player_startingX = -138f;
    float Player_startingY = 11f;

    float Enemy_startingX = -138f;
    float Enemy_startingY = -11f;


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            other.transform.parent.parent.GetComponent<DistanceCovered>().Player_distance = percentage_complete;
            Gameplay_Script_Handler.gsh.player_DistanceFiller.fillAmount = percentage_complete;
            // The icon's x runs linearly from -138 at 0 to 152 at 1, so 0.5 places it at 7.
            playericon.localPosition = new Vector3(Player_startingX + percentage_complete*290, Player_startingY, 0);
        }

        if (other.gameObject.CompareTag("Enemy"))
        {
            other.transform.parent.parent.GetComponent<DistanceCovered>().Enemy_distance = percentage_complete;
            Gameplay_Script_Handler.gsh.enemy_DistanceFiller.fillAmount = percentage_complete;
            enemyicon.localPosition = new Vector3(Enemy_startingX + percentage_complete*290, Enemy_startingY, 0);
        }
    }

}
