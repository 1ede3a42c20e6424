/*
 * Applies the effect of a completed in-app purchase. onSuccess switches on the purchased product
 * id, writes the matching PlayerPrefs flags that keep the entitlement across sessions, and then
 * disables or hides the related menu buttons and dialogs. Most UI changes go through the static
 * Menus_Script_Handler.msh reference, so that handler must exist before a purchase completes. Ids
 * that match no case only produce the log lines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;


/// <summary>
/// Marked serializable so the Inspector can show it; as a UnityEvent&lt;PurchaseEventArgs&gt;, its
/// listeners receive the purchase event arguments.
/// </summary>
[System.Serializable]
public class MyEvents : UnityEvent<PurchaseEventArgs> 
{
     public UnityEvent MyEvent;

   }
public class InAppResults : MonoBehaviour
{
    /// <summary>
    /// Stays null until Awake runs, and holds whichever instance woke last if more than one exists.
    /// </summary>
    public  static InAppResults Instance;
    void Awake() { Instance = this; }

    public Action<int> InAppFired;

    private static Dictionary<string, int> dp;
    /// <summary>
    /// Takes the event args of a completed purchase; the cases compare the exact product id string,
    /// so any other id grants nothing.
    /// </summary>
    public void onSuccess(PurchaseEventArgs args)
    {
        Debug.Log("On Success Call");
        
        if (args.purchasedProduct.definition.id != null)
        {
            Debug.Log(args.purchasedProduct.definition.id + "???????????????????????");
            
        }


        switch (args.purchasedProduct.definition.id)
        {
            case "com.removeads.rtgrmad":
                Debug.Log("******Removing Ads********");
                PlayerPrefs.SetInt("RemoveAds", 1);
                // GameObject.Find only finds active objects, so this line needs an active object
                // named RemoveAds in the scene.
                GameObject.Find("RemoveAds").SetActive(false);
                // Save writes the prefs to disk right away instead of waiting for the application
                // to quit.
                PlayerPrefs.Save();
                break;

            case "android.test.purchased":
                Debug.Log("******Removing_ Ads********");
                PlayerPrefs.SetInt("RemoveAds", 1);
                GameObject.Find("RemoveAds_").SetActive(false);
                PlayerPrefs.Save();
                break;

            case "com.sg.traffic.car.racing.simulator.removeads":
                // Sets both the constant-named key and the literal RemoveAds key, so checks
                // against either key see ads removed.
                PlayerPrefs.SetInt(GameConstant.removeAdsPrefs, 1);
                PlayerPrefs.SetInt("RemoveAds", 1);
                Menus_Script_Handler.msh.RemoveAdsButton.SetActive(false);
                Menus_Script_Handler.msh.removeadsButton_Inapp.interactable = false;
                break;

            case "com.sg.traffic.car.racing.simulator.unlockalllevels":
                // Storing level.Length as the unlocked count opens every level; with 20 levels the
                // pref becomes 20. The level selection is then rebuilt so it reads the new value.
                PlayerPrefs.SetInt
                    (GameConstant.unlockLevelsPref, Menus_Script_Handler.msh.level.Length);
                Menus_Script_Handler.msh.level_selection_initaliztion();
                Menus_Script_Handler.msh.careerlevelButton_Inapp.interactable = false;
                PlayerPrefs.SetInt(Menus_Script_Handler.msh.INAPP_levelsDialogue, 1);
                Menus_Script_Handler.msh.unlocklevel_Dialogue.SetActive(false);
                break;

            case "com.sg.traffic.car.racing.simulator.unlockallvehicles":
                VehicleSelection.instance.UnlockAllCarMech();
                PlayerPrefs.SetInt
                    (gameObject.GetComponent<Menus_Script_Handler>().INAPP_busDialogue, 1);
                break;

            case "com.sg.traffic.car.racing.simulator.doubletime":
                PlayerPrefs.SetInt("DoubleTime", 1);
                Menus_Script_Handler.msh.doubletimeButton_Inapp.interactable = false;
                break;

            case "com.sg.traffic.car.racing.simulator.removedamage":
                PlayerPrefs.SetInt("RemoveDamage", 1);
                Menus_Script_Handler.msh.removedamageButton_Inapp.interactable = false;
                break;

            // Combines the effects of the individual cases above, then disables every purchase
            // button and closes the unlock dialogs so none of the covered items can be bought
            // again from those buttons.
            case "com.sg.traffic.car.racing.simulator.unlockeverything":
                PlayerPrefs.SetInt
                    (GameConstant.unlockLevelsPref, Menus_Script_Handler.msh.level.Length);
                Menus_Script_Handler.msh.level_selection_initaliztion();
                PlayerPrefs.SetInt(GameConstant.removeAdsPrefs, 1);
                PlayerPrefs.SetInt("RemoveAds", 1);
                Menus_Script_Handler.msh.RemoveAdsButton.SetActive(false);
                // VehicleSelection is taken from this GameObject here, not from its static
                // instance, so that component must sit next to this one.
                gameObject.GetComponent<VehicleSelection>().UnlockAllCarMech();
                PlayerPrefs.SetInt("DoubleTime", 1);
                PlayerPrefs.SetInt("RemoveDamage", 1);
                PlayerPrefs.SetInt(Menus_Script_Handler.msh.INAPP_busDialogue, 1);
                PlayerPrefs.SetInt(Menus_Script_Handler.msh.INAPP_levelsDialogue, 1);

                Menus_Script_Handler.msh.everythingButton_Inapp.interactable = false;
                Menus_Script_Handler.msh.removedamageButton_Inapp.interactable = false;
                Menus_Script_Handler.msh.doubletimeButton_Inapp.interactable = false;
                Menus_Script_Handler.msh.careerlevelButton_Inapp.interactable = false;
                Menus_Script_Handler.msh.removeadsButton_Inapp.interactable = false;


                Menus_Script_Handler.msh.unlockeverthing_Dialogue.SetActive(false);
                gameObject.GetComponent<VehicleSelection>().unlockButton_cars_Inapp.interactable = false;

                gameObject.GetComponent<VehicleSelection>().unlockButton_cars.SetActive(false);
                PlayerPrefs.SetInt("Unlock_Everything_Dialogue", 1);
                PlayerPrefs.SetInt(Menus_Script_Handler.msh.INAPP_levelsDialogue, 1);
                Menus_Script_Handler.msh.unlocklevel_Dialogue.SetActive(false);
                break;

        }


    }





}
