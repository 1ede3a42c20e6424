/*
 * While the player is inside this trigger, the RCC camera moves in to a distance of 3 and a height
 * of 2. On exit it goes back to 3.2 and 1.4. The camera component is taken from the root of
 * gsh.rccCamera's transform.
 */
using UnityEngine;

public class TurnCameras : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged Player change the camera; traffic and other objects passing
        // through leave it alone.
        if(other.gameObject.tag== "Player")
        {
            Gameplay_Script_Handler.gsh.rccCamera.transform.root.GetComponent<RCC_Camera>().TPSDistance=3f;
            Gameplay_Script_Handler.gsh.rccCamera.transform.root.GetComponent<RCC_Camera>().TPSHeight = 2f;

        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
          
            Gameplay_Script_Handler.gsh.rccCamera.transform.root.GetComponent<RCC_Camera>().TPSDistance = 3.2f;
            Gameplay_Script_Handler.gsh.rccCamera.transform.root.GetComponent<RCC_Camera>().TPSHeight = 1.4f;
        }
    }

}
