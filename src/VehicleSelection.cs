/*
 * Drives the vehicle selection screen: browsing cars with next and back, showing each car's stats,
 * price and lock state, buying with XP, and moving on to gameplay. The unlock state and the XP
 * balance are kept in PlayerPrefs under "unLockCar" plus a one-based car number, and under "XP".
 * CheckCar redraws the panel for the current carNo, and the wait coroutine swaps which car model
 * is visible, so navigation calls both. While the screen is enabled, completed rewarded videos
 * from AdsPlugin add XP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour
{
    public GameObject left, right, main_menu_screen, levelselection, truckselection, characterSelectScreen, garage;
    public GameObject[] cars;
    int counter;
    public Text XPText;
    public GameObject Lockeddialoge;
    public GameObject selectButton;
    
    /// <summary>
    /// carNo is the zero-based index of the car on show; it indexes cars, xps, states and busNames,
    /// so each array needs an entry for every reachable index.
    /// </summary>
    public int carNo, SelectButtonIndex;
    public int[] xps;
    public GameObject[] states;
    public Text buyText;
    int backcountercar;

    public Menus_Script_Handler Menus_Script;
    public GameObject Loading;
    public GameObject notEnoughCash, unlockButton_cars;
    public  Button unlockButton_cars_Inapp;
    /// <summary>
    /// The "n0" format adds group separators, e.g. 12500 shows as "12,500" under a culture that
    /// uses commas. The handler is added here and removed in OnDisable, so a hidden screen receives
    /// no reward callbacks.
    /// </summary>
    private void OnEnable()
    {
        int xp = PlayerPrefs.GetInt("XP", 0);
        XPText.text = "   "+xp.ToString("n0");
        AdsPlugin.Instance.onCompleteRewardedVideo += RewardedVideoComplete;

    }


    private void OnDisable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo -= RewardedVideoComplete;

    }
    
    /// <summary>
    /// Grants 500 XP for each completed rewarded video, e.g. 1200 becomes 1700, and saves it. This
    /// label uses plain ToString, without group separators.
    /// </summary>
    public void RewardedVideoComplete()
    {
        int xp = PlayerPrefs.GetInt("XP", 0);
        xp += 500;
        XPText.text = "   " + xp.ToString();

        PlayerPrefs.SetInt("XP", xp);
    }

    public void showRewardedAd()
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            AdsPlugin.Instance.showRewardedVideo();

        }

    }

    /// <summary>
    /// Keeps the first instance as the static reference, preloads banner, interstitial and rewarded
    /// ads, and then draws the panel for car 0.
    /// </summary>
    void Awake()
    {

        
        if (instance == null)
        {
            instance = this;
        }

        AdsPlugin.Instance.requestBannerAd();
        AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);

        carNo = 0;
        // Car number 1 (index 0) counts as owned from the start, so its key is set on every Awake.
        PlayerPrefs.SetInt("unLockCar1", 1);
        backcountercar = cars.Length;
        InAppButtons_Check();

        CheckCar(carNo);
		
    }



    /// <summary>
    /// Animates a bar's fill toward desiredVal in steps of one tenth of the gap, one step per
    /// frame, and stops within 0.025 of the target. Example: going from 0.2 to 0.8 steps by 0.06
    /// and reaches about 0.8 on the tenth frame. When the values are equal the step is 0 and the
    /// loop exits on its first check.
    /// </summary>
    IEnumerator FillToAmount(Image img, float desiredVal)
    {
        float startingVal = img.fillAmount;

        float currentFill = img.fillAmount;

        float stepAmount;

        if (desiredVal > currentFill)
            stepAmount = (desiredVal - currentFill) / 10;
        else
            stepAmount = (currentFill - desiredVal) / 10;

        while (true)
        {
            if (desiredVal > startingVal) { currentFill += stepAmount; }
            else { currentFill -= stepAmount; }

            img.fillAmount = currentFill;

            if (desiredVal < startingVal)
            {
                if (img.fillAmount - desiredVal < 0.025f)
                    yield break;
            }
            else
            {
                if (desiredVal - img.fillAmount < 0.025f)
                    yield break;
            }

            yield return null;
        }
    }

    public Image Strength, Speed, Handling, Acceleration;

    /// <summary>
    /// Redraws the panel for one car: lock dialog or select button, price label, animated stat
    /// bars, name and arrow visibility.
    /// </summary>
    public void CheckCar(int carNo)
    {
        if (PlayerPrefs.GetInt("unLockCar" + (carNo + 1), 0) == 1)
        {
            Lockeddialoge.SetActive(false);
            selectButton.SetActive(true);
            // Unlocked cars below index 3 show xps[0]; other unlocked cars leave buyText as it
            // was.
            if (carNo < 3)
            {
                buyText.text = xps[0].ToString();
            }
        }
        else
        {
            // A locked car shows its own price with group separators.
            buyText.text = xps[carNo].ToString("n0");
            Lockeddialoge.SetActive(true);
            selectButton.SetActive(false);
        }



        // Stats come from the StatesHandler on states[carNo], so the states array must line up
        // with cars by index.
        StartCoroutine(FillToAmount(Acceleration, states[carNo].GetComponent<StatesHandler>().accelaration));
        StartCoroutine(FillToAmount(Speed, states[carNo].GetComponent<StatesHandler>().speed));
        StartCoroutine(FillToAmount(Strength, states[carNo].GetComponent<StatesHandler>().sterngth));
        StartCoroutine(FillToAmount(Handling, states[carNo].GetComponent<StatesHandler>().handling));

        currentBus_name.text = busNames[carNo].ToString();
        // Index 5 is treated as the last car and index 0 as the first, which hides the right or
        // left arrow at those ends.
        if (carNo == 5)
        {
            right.SetActive(false);
        }
        else
        {
            right.SetActive(true);
        }

        if (carNo == 0)
        {
            left.SetActive(false);
        }
        else
        {
            left.SetActive(true);
        }

    }
    /// <summary>
    /// Display names indexed by carNo.
    /// </summary>
    public string[] busNames;
    public Text currentBus_name;
    /// <summary>
    /// Increments carNo while it is below 6, redraws the panel, then swaps the visible model after
    /// a short delay.
    /// </summary>
    public void OnNextButton()
    {

        if (carNo < 6)
        {
            carNo++;

        }

        

        CheckCar(carNo);

        if (counter == cars.Length - 1)
        {
            counter = -1;
        }

        // Unity looks up a coroutine started by string through its method name, so this call
        // depends on the method being named wait.
        StartCoroutine("wait");

    }

    /// <summary>
    /// Mirror of OnNextButton: decrements carNo, with 0 as the floor, and redraws.
    /// </summary>
    public void OnBackButton()
    {
     

        if (carNo > 0)
        {
            carNo--;

        }
        CheckCar(carNo);

        if (counter == 0)
        {
            counter = cars.Length;
        }

        if (counter > 5)
        {
            counter--;
        }



        StartCoroutine("wait");
    }

    /// <summary>
    /// Plays the slide sound, waits 0.1 s, hides every model, then shows only cars[carNo] turned to
    /// -140 degrees on Y so each car faces the same way. carNo is read after the delay, so rapid
    /// clicks end on the latest car.
    /// </summary>
    IEnumerator wait()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.slidingClickSound();
        }

        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].gameObject.SetActive(false);
        }
        cars[carNo].gameObject.transform.localEulerAngles = new Vector3(0, -140, 0);

        cars[carNo].gameObject.SetActive(true);

    }
    /// <summary>
    /// Stores the chosen index in GameConstant.vehicle_no. Gameplay loads directly when the mode
    /// pref is 0, which is also the value when the pref is unset; any other mode goes through
    /// character select first.
    /// </summary>
    public void SelectButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        GameConstant.vehicle_no=carNo;

        if (PlayerPrefs.GetInt(GameConstant.ModePref) == 0)
        {
            gameObject.GetComponent<Menus_Script_Handler>().GamePlaySceneLoad();
        }
        else
        {
            StartCoroutine(SelectCharacter_Delay());
        }
    }
    public string achievment;

    /// <summary>
    /// Shows the character screen, hides vehicle selection and garage, plays the select sound for 3
    /// s, stops it, and loads gameplay 1 s later, about 4 s in total.
    /// </summary>
    IEnumerator SelectCharacter_Delay()
    {
        characterSelectScreen.SetActive(true);
        this.gameObject.GetComponent<Menus_Script_Handler>().vehicleSelection.SetActive(false);
        this.gameObject.GetComponent<Menus_Script_Handler>().garage.SetActive(false);

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.CharacterSelectSound();
        }

        yield return new WaitForSeconds(3.0f);

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.CharacterSelectSoundStop();
        }

        yield return new WaitForSeconds(1f);
        this.gameObject.GetComponent<Menus_Script_Handler>().GamePlaySceneLoad();
    }

    /// <summary>
    /// Returns to the main menu and shows the selection interstitial unless RemoveAds is 1.
    /// </summary>
    public void BackButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        main_menu_screen.SetActive(true);
        truckselection.SetActive(false);
        garage.SetActive(false);
        Menus_Script.inLevelSelection = false;


        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);

        }	
    }

    /// <summary>
    /// Buys the current car when the XP balance covers xps[carNo]. For example, 3000 XP spent on a
    /// car priced 2500 leaves 500, and the car's unlock key is written. Otherwise the
    /// not-enough-cash banner shows for 3 s.
    /// </summary>
    public void BuyButtonClicked()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        int xp = PlayerPrefs.GetInt("XP", 0);
        if (xp >= xps[carNo])
        {
            xp -= xps[carNo];
            Lockeddialoge.SetActive(false);
            selectButton.SetActive(true);
            PlayerPrefs.SetInt("unLockCar" + (carNo + 1), 1);
            PlayerPrefs.SetInt("XP", xp);
            // The label is read back from PlayerPrefs after the save.
            XPText.text = " " + PlayerPrefs.GetInt("XP", 0).ToString("n0");
           
        }
        else
        {
            StartCoroutine(NotEnoughCash());
        }

    }
    IEnumerator NotEnoughCash()
    {
        notEnoughCash.SetActive(true);
        yield return new WaitForSeconds(3f);
        notEnoughCash.SetActive(false);
    }

    /// <summary>
    /// Adds 200 XP and saves it, separately from the 500 granted in RewardedVideoComplete.
    /// </summary>
    public void onRewardedVideoAdShownEvent()
    {
        int xp = PlayerPrefs.GetInt("XP", 0) + 200;
        PlayerPrefs.SetInt("XP", xp);
        XPText.text = "   " + xp.ToString("n0");
    }

    /// <summary>
    /// Unlocks car numbers 1 to 3 and the current car, and switches the panel to its unlocked
    /// state.
    /// </summary>
    public void car_Rewawd()
    {
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt("unLockCar" + (i + 1), 1);

        }
        Lockeddialoge.SetActive(false);
        selectButton.SetActive(true);
		PlayerPrefs.SetInt("unLockCar" + (carNo + 1), 1);
    }

    public void PurchaseFailed(string Id)
    {

    }



    public void PurchaseSuccessful(string Id)
    {

    }




 


    /// <summary>
    /// Only starts the store purchase; this method writes no unlock keys.
    /// </summary>
    public void UnlockAllCars()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        IAPPlugin.instance.BuyProductID("com.sg.traffic.car.racing.simulator.unlockallvehicles");

    }
    /// <summary>
    /// Writes unlock keys for car numbers 1 to 8 and hides the lock dialog and the unlock-all
    /// button.
    /// </summary>
    public void UnlockAllCarMech()
    {
        Lockeddialoge.SetActive(false);
        unlockButton_cars.SetActive(false);

        for (int i = 0; i < 8; i++)
        {
            PlayerPrefs.SetInt("unLockCar" + (i + 1), 1);
        }
    }

    /// <summary>
    /// Disables both unlock-all buttons once the keys for cars 1 to 7 are all set; if any key is
    /// missing, the buttons stay as they are.
    /// </summary>
    public void InAppButtons_Check()
    {
        if (PlayerPrefs.GetInt("unLockCar1", 0) == 1 && PlayerPrefs.GetInt("unLockCar2", 0) == 1 && PlayerPrefs.GetInt("unLockCar3", 0) == 1 && PlayerPrefs.GetInt("unLockCar4", 0) == 1 && PlayerPrefs.GetInt("unLockCar5", 0) == 1 && PlayerPrefs.GetInt("unLockCar6", 0) == 1 && PlayerPrefs.GetInt("unLockCar7", 0) == 1)
        {
            unlockButton_cars.SetActive(false);
            unlockButton_cars_Inapp.interactable = false;
        }

    }


    [Header("######### Other Important Variables Stuff #########")]
    public bool stop;
    /// <summary>
    /// Holds the first instance, which is set in Awake.
    /// </summary>
    public static VehicleSelection instance;


}
