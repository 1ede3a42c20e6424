/*
 * Fails the level when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class LevelfailTriger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Gameplay_Script_Handler.gsh.level_fail_dailoug();
        }
    }
}
