/*
 * Runs the main menu scene: a timed loading overlay and ads on start, then a flow from the main
 * menu to level selection, driver selection and car selection, which ends by loading the gameplay
 * scene. The flags inLevelSelection, inCarSelection and inDriverSelection record which screen is
 * showing. Update and RewardedVideoShown branch on them, so every screen switch has to keep them
 * in step. Progress is kept in PlayerPrefs as an unlocked-level count, per-car unlock keys and ad
 * counters, which levelCheck and the car browsing methods read back. Purchases go out through
 * handlerIAPItem with this object as receiver and return to PurchaseSuccessful or PurchaseFailed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Implements IGSSInAppPurchases so it can be passed as the receiver to PurchaseItem and get the
/// success or failure callback.
/// </summary>
public class Menus_Script_Handler : MonoBehaviour, IGSSInAppPurchases
{
    public GameObject PlayButton;
    public GameObject inAppSheet;
    public GameObject RemoveAdsButton;
    public GameObject rewardedVideoBtn;
    public GameObject loadingScreenObject;
    public GameObject main_menu_screen;
    public GameObject level_selection;
    public GameObject unlockAllButton;
    public GameObject restore;
    public GameObject noAbout_US_MoreApps;
    public GameObject aboutUs_Dialoug;
    public GameObject aboutUsButton;
    public string aboutUs_text;
    public Text aboutUs_Text_UI;
    public GameObject settings_Dialoug;
    public GameObject lowCheck;
    public GameObject mediumCheck;
    public GameObject highCheck;

    public string fb_Link;
    public string youTube_Link;
    public string gPlus_Link;
    public string twitterLink;
    /// <summary>
    /// Level buttons in unlock order; entry i becomes playable once the stored unlocked count is
    /// greater than i.
    /// </summary>
    public GameObject[] level;
    /// <summary>
    /// Holds the unlocked count that levelCheck last read, defaulting to 1 when no value is stored.
    /// </summary>
    public int playerPrefUnlockValue;
    Color aplhaValue;
    Image img;

    // new variables
    public GameObject driverSelectionScreen;
    public GameObject driverSelectionObj;
    public GameObject carSelectionScreen;
    public GameObject carSelectionObj;
    public GameObject nextCarBtn;
    public GameObject previousCarBtn;
    public GameObject nextDriverBtn;
    public GameObject previousDriverBtn;
    public GameObject lockedIcon;
    public GameObject[] cars;
    public GameObject[] drivers;
    public Text Coins;

    public bool inCarSelection;
    public bool inDriverSelection;
    /// <summary>
    /// Index into cars of the car on screen; the browse methods move it by one, and GameStart hands
    /// it on.
    /// </summary>
    int carNumber;
    int driverNumber;
    /// <summary>
    /// Last price set by DecidePrice; buyingCar compares the coin balance against this stored
    /// value.
    /// </summary>
    int carPrice;
    //unlocked functionality
    public bool inLevelSelection;
    public bool enableHints_loadingScreen;
    public bool usingAboutUs_Dialoug;
    public bool clearData;
    // PELDERIX InApp Class
    public PELDERIXInAppPurchases pelderixInApp;
    public Slider volumeSilder_ref;
    public Slider musicSilder_ref;

    public string privacyLink;
    // PELDERIX Consoli Object
    public GameObject consoliObj;
    /// <summary>
    /// Panel shown by GameStart when the car choice does not meet the level's requirement;
    /// close_objective hides it.
    /// </summary>
    public GameObject Objective;

    #region START_UP_METHODS

    void Awake()
    {
    consoliObj.SetActive (true);
        // Resets the time scale to 1 so the WaitForSeconds in loadScreenDisplay can finish, even
        // if a scene that paused the game loaded this one.
        Time.timeScale = 1;
        if (enableHints_loadingScreen)
        {
            Hint_Populate_Data.enableHints = true;
        }
        else
            Hint_Populate_Data.enableHints = false;
        // Shows the stored coin balance as soon as the scene loads, before any purchase or reward
        // can change it.
        Coins.text = GameConstants.getCoins().ToString();
    }
    void Start()
    {
        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);
        SoundManager_Script._instance.volumeSilder = volumeSilder_ref;
        SoundManager_Script._instance.musicSilder = musicSilder_ref;
        // Runs beside the rest of Start, so the lines below run while the loading overlay is still
        // up.
        StartCoroutine(loadScreenDisplay());
        //Remove Ads Player Pref Check
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        else RemoveAdsButton.SetActive(true);
        // Runs before the block below sets ChartBoastPart, so a value set there only takes effect
        // at the next call, such as from backButton.
        showMainMenuAds();
        #region GP_Code

        // When the string pref is "Yes", the menu skips straight to level selection, and the key
        // is deleted so this happens only once.
        if (PlayerPrefs.GetString ("Coming_From_GP").Equals ("Yes")) {
            playButton ();
            PlayerPrefs.DeleteKey ("Coming_From_GP");
            PlayerPrefs.SetInt ("ChartBoastPart", 1);
        }

        #endregion

    }

    #endregion

    public void privacyPolicy()
    {
        SoundManager_Script._instance.buttonClickSound();
        Application.OpenURL(privacyLink);
    }

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable so that a disabled or destroyed menu gets no
        // reward callbacks.
        ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoShown;
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoShown;
    }

    /* Show Ads On mainmenu before vehicle selection.
	 * After that remove previous player pref and update its value with the new value for next time.
	 */
    void showMainMenuAds()
    {
        // Fires once each time ChartBoastPart is set to 1, because the flag is cleared at the end.
        // Inside, MM_Ad_Call alternates between 0 and 1 on every showing.
        if (PlayerPrefs.GetInt("ChartBoastPart") == 1)
        {
            if (PlayerPrefs.GetInt("MM_Ad_Call") == 0)
            {
                ConsoliPELDERIXUtills.showAd(1);
                Debug.Log("Calling 1st ConsoliPELDERIXUtills.showAd = 1");
                PlayerPrefs.SetInt("MM_Ad_Call", 1);
            }
            else
            {
                ConsoliPELDERIXUtills.showAd(1);
                Debug.Log("Calling 2nd ConsoliPELDERIXUtills.showAd = 1");
                PlayerPrefs.SetInt("MM_Ad_Call", 0);
            }
            PlayerPrefs.SetInt("ChartBoastPart", 0);
        }
    }

    IEnumerator loadScreenDisplay()
    {
        Debug.Log("Banner Call Sent Now Show Ad = Banner");
        ConsoliPELDERIXUtills.showBanner();
        loadingScreenObject.SetActive(true);
        // Scaled time, so the overlay stays for two seconds of game time before it hides.
        yield return new WaitForSeconds(2);
        loadingScreenObject.SetActive(false);
    }

    // show exit add on escape button pressed
    void Update()
    {
        // Escape shows the exit ad only on the main menu. In level selection it acts as back, and
        // in car or driver selection it does nothing.
        if (!inLevelSelection && !inCarSelection && !inDriverSelection)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Debug.Log("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
                ConsoliPELDERIXUtills.showExitAd();
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && inLevelSelection)
        {
            backButton();
        }
    }

    public void aboutUsDialoug(bool show)
    {
        SoundManager_Script._instance.buttonClickSound();
        if (show)
        {
            aboutUs_Dialoug.SetActive(true);
        }
        else if (!show)
        {
            aboutUs_Dialoug.SetActive(false);
        }
    }
    public void settingsDialoug(bool show)
    {
        SoundManager_Script._instance.buttonClickSound();
        if (show)
        {
            settings_Dialoug.SetActive(true);
        }
        else if (!show)
        {
            settings_Dialoug.SetActive(false);
        }
    }

    #region
    //carSelection() function shows all the cars in the general array
    public void carSelection(bool show)
    {
        SoundManager_Script._instance.buttonClickSound();
        carSelectionScreen.SetActive(show);
        carSelectionObj.SetActive(show);
        inCarSelection = show;
        inDriverSelection = !show;
        driverSelectionScreen.SetActive(!show);
        driverSelectionObj.SetActive(!show);
        // The next button is enabled in both cases, since each path restarts its list at index 0.
        nextCarBtn.SetActive(true);
        if (show)
        {
            cars[0].SetActive(true);
            carNumber = 0;
            previousCarBtn.SetActive(false);
        }
        else
        {
            drivers[0].SetActive(true);
            cars[carNumber].SetActive(false);
            driverNumber = 0;
            previousDriverBtn.SetActive(false);
        }
    }
    //driverSelection() function shows all the drivers in general array for drivers
    public void driverSelection(bool show)
    {
        SoundManager_Script._instance.buttonClickSound();
        driverSelectionScreen.SetActive(show);
        driverSelectionObj.SetActive(show);
        inDriverSelection = show;
        inLevelSelection = !show;
        nextDriverBtn.SetActive(true);

        //these lines active states of the level selection and driver selection according to the bools
        level_selection.SetActive(!show);
        if (show)
        {
            drivers[0].SetActive(true);
            driverNumber = 0;
            previousDriverBtn.SetActive(false);
        }
        else
        {
            lockedIcon.SetActive(false);
            for (int i = 0; i < drivers.Length; i++)
            {
                drivers[i].SetActive(false);
            }
        }
    }
    //nextCar() handles the next car button functionality
    public void nextCar()
    {
        SoundManager_Script._instance.buttonClickSound();
        cars[carNumber].SetActive(false);
        cars[carNumber + 1].SetActive(true);
        carNumber++;
        previousCarBtn.SetActive(true);
        if (carNumber == cars.Length - 1)
        {
            nextCarBtn.SetActive(false);
        }
        // A car whose unlock check returns 0 shows the lock icon, with the price written into the
        // icon's second child. For example, moving to index 2 sets carPrice to 2000 and the label
        // to "2000 coins".
        if (GameConstants.unlockedCars(carNumber) == 0)
        {
            lockedIcon.SetActive(true);
            lockedIcon.transform.GetChild(1).GetComponent<Text>().text = DecidePrice(carNumber) + " coins";
        }
        else
        {
            lockedIcon.SetActive(false);
        }
    }
    //nextDriver() handles the next driver button functionality
    public void nextDriver()
    {
        SoundManager_Script._instance.buttonClickSound();
        drivers[driverNumber].SetActive(false);
        drivers[driverNumber + 1].SetActive(true);
        driverNumber++;
        previousDriverBtn.SetActive(true);
        if (driverNumber == drivers.Length - 1)
        {
            nextDriverBtn.SetActive(false);
        }
    }
    //previous driver button functionality
    public void previousDriver()
    {
        SoundManager_Script._instance.buttonClickSound();
        drivers[driverNumber].SetActive(false);
        drivers[driverNumber - 1].SetActive(true);
        driverNumber--;
        nextDriverBtn.SetActive(true);
        if (driverNumber == 0)
        {
            previousDriverBtn.SetActive(false);
        }
    }
    /// <summary>
    /// Maps car index 1, 2 and 3 to 1000, 1500 and 2000 coins. Any other index leaves carPrice as
    /// it was, which starts at 0, and returns that value.
    /// </summary>
    public int DecidePrice(int index)
    {
        switch (index)
        {
            case 1: carPrice = 1000; break;
            case 2: carPrice = 1500; break;
            case 3: carPrice = 2000; break;
        }
        return carPrice;
    }
    //in order to buy the car this function is acting as buy functionality
    public void buyingCar()
    {
        SoundManager_Script._instance.buttonClickSound();
        if (carPrice <= GameConstants.getCoins())
        {
            GameConstants.setCoins(GameConstants.getCoins() - DecidePrice(carNumber));
            PlayerPrefs.SetInt(GameConstants.unlockCarPref + carNumber, 1);
            GameConstants.unlockcar_count++;
            print(GameConstants.unlockcar_count.ToString());
            // Refreshes the coin label and hides the lock so the screen matches the new state
            // without reopening it.
            Coins.text = GameConstants.getCoins().ToString();
            lockedIcon.SetActive(false);
        }
    }
    //previous car button functionality
    public void previousCar()
    {
        SoundManager_Script._instance.buttonClickSound();
        cars[carNumber].SetActive(false);
        cars[carNumber - 1].SetActive(true);
        carNumber--;
        nextCarBtn.SetActive(true);
        if (carNumber == 0)
        {
            previousCarBtn.SetActive(false);
        }
        if (GameConstants.unlockedCars(carNumber) == 0)
        {
            lockedIcon.SetActive(true);
            lockedIcon.transform.GetChild(1).GetComponent<Text>().text = DecidePrice(carNumber) + " coins";
        }
        else
        {
            lockedIcon.SetActive(false);
        }
    }
    #endregion

    #region Rate_MoreApps_Share_Feedback_Buttons

    public void rateUSButton()
    {
        SoundManager_Script._instance.buttonClickSound();
        ConsoliPELDERIXUtills.logScreen("User Rated from Main Menu Button");
        // The rate and more-apps URLs come from the ConsoliAds instance, not from inspector
        // fields.
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public void dislike()
    {
        SoundManager_Script._instance.buttonClickSound();
        ConsoliPELDERIXUtills.logScreen("User Rated from Main Menu DislikeButton");
        ConsoliPELDERIXUtills.sendFeedbackEmail();
    }

    public void moreAppsButton()
    {
        SoundManager_Script._instance.buttonClickSound();
        ConsoliPELDERIXUtills.logScreen("User Rated from Main Menu Button");
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

    #endregion

    // Visit Facebook Page
    public void visitFacebook()
    {
        SoundManager_Script._instance.buttonClickSound();
        Application.OpenURL(fb_Link);
    }

    // Visit YouTube Link
    public void visitYoutube()
    {
        SoundManager_Script._instance.buttonClickSound();
        Application.OpenURL(youTube_Link);
    }

    //Visit Twitter Link  
    public void visitTwitter()
    {
        SoundManager_Script._instance.buttonClickSound();
        Application.OpenURL(twitterLink);
    }

    //Visit Google+ Link
    public void visitGooglePlus()
    {
        SoundManager_Script._instance.buttonClickSound();
        Application.OpenURL(gPlus_Link);
    }

    #region in_app_pruchase_methods

    // Purcahse Sucessfull Function
    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(pelderixInApp.SKUS[0].ID))
        {
            ConsoliPELDERIXUtills.logScreen("Remove Ads In Apps Purchased Successfully");
            ConsoliPELDERIXUtills.removeAds();
            RemoveAdsButton.SetActive(false);
        }
        if (Id.Equals(pelderixInApp.SKUS[1].ID))
        {
            ConsoliPELDERIXUtills.logScreen("Unlock All(Levels) In Apps Purchased Successfully");
            // Setting the count to the number of levels makes levelCheck's loop enable every
            // button.
            PlayerPrefs.SetInt(GameConstants.unlockedPref, level.Length);
            levelCheck();
        }
        if (Id.Equals(pelderixInApp.SKUS[2].ID))
        {
            ConsoliPELDERIXUtills.logScreen("Unlock All(vehicles) In Apps Purchased Successfully");
            // Writes the unlock key for every car index and hides the lock icon on the car now
            // shown.
            for (int i = 0; i < cars.Length; i++)
            {
                PlayerPrefs.SetInt(GameConstants.unlockCarPref + i, 1);
            }
            lockedIcon.SetActive(false);
        }
    }

    // Function to Handle RemoveAds Button
    public void RemoveAdsButtonPressed()
    {
        SoundManager_Script._instance.buttonClickSound();
        handlerIAPItem(pelderixInApp.SKUS[0].ID);
    }

    //common color for in_app purchases in the game to make it easier this function is used
    public void handlerIAPItem(string id)
    {
        // Passes this object as the receiver, so the result comes back through PurchaseSuccessful
        // or PurchaseFailed.
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

    #endregion

    public void playButton()
    {
        SoundManager_Script._instance.buttonClickSound();
        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.ssSound);
        main_menu_screen.SetActive(false);
        level_selection.SetActive(true);
        inLevelSelection = true;
        // Sets inLevelSelection before initialising, so Update and RewardedVideoShown treat the
        // menu as being in level selection.
        level_selection_initaliztion();
    }


    public void driverSelectClicked()
    {
        SoundManager_Script._instance.buttonClickSound();
        // driverSelection(false) turns level selection back on as a side effect. The next two
        // lines turn it off again before car selection opens.
        driverSelection(false);
        level_selection.SetActive(false);
        inLevelSelection = false;
        carSelection(true);
    }

    /// <summary>
    /// Options 1, 2 and 3 select quality levels 1, 3 and 5, and only the highest uses anti-aliasing
    /// 2. Any other option changes nothing. The false argument to SetQualityLevel skips expensive
    /// changes such as anti-aliasing, which is why the setting is also applied by hand.
    /// </summary>
    public void changeQuality_Settings(int option)
    {
        SoundManager_Script._instance.buttonClickSound();
        switch (option)
        {
            case 1:
                {
                    QualitySettings.SetQualityLevel(1, false);
                    QualitySettings.vSyncCount = 0;
                    QualitySettings.antiAliasing = 0;
                    lowCheck.SetActive(true);
                    mediumCheck.SetActive(false);
                    highCheck.SetActive(false);
                    break;
                }
            case 2:
                {
                    QualitySettings.SetQualityLevel(3, false);
                    QualitySettings.vSyncCount = 0;
                    QualitySettings.antiAliasing = 0;
                    lowCheck.SetActive(false);
                    mediumCheck.SetActive(true);
                    highCheck.SetActive(false);
                    break;
                }
            case 3:
                {
                    QualitySettings.SetQualityLevel(5, false);
                    QualitySettings.vSyncCount = 0;
                    QualitySettings.antiAliasing = 2;
                    lowCheck.SetActive(false);
                    mediumCheck.SetActive(false);
                    highCheck.SetActive(true);
                    break;
                }
        }
    }

    public void RestoreButtonClick()
    {
        SoundManager_Script._instance.buttonClickSound();
    }

    // function to initaliz the level selection screen from PlayerPrefs
    public void level_selection_initaliztion()
    {
        Time.timeScale = 1;
        // Once every level is unlocked, the unlock-all and rewarded-video buttons are hidden,
        // since they only add level unlocks.
        if (PlayerPrefs.GetInt(GameConstants.unlockedPref) >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedVideoBtn.SetActive(false);
        }
        levelCheck();
    }

    // check on level selection
    public void levelCheck()
    {
        // Defaults to 1 so the first level is always playable. With a stored 3 and 10 levels,
        // buttons 0 to 2 lose their first child and become interactable. The bound on level.Length
        // keeps a larger stored count inside the array.
        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstants.unlockedPref, 1);
        for (int i = 0; i < playerPrefUnlockValue && i < level.Length; i++)
        {
            level[i].transform.GetChild(0).gameObject.SetActive(false);
            level[i].GetComponent<Button>().interactable = true;
        }
    }

    public void showRewardedVideo()
    {
        SoundManager_Script._instance.buttonClickSound();
        ConsoliPELDERIXUtills.showRewardedVideo();
    }
    public void RewardedVideoShown()
    {
        // Level selection is checked first, and there a reward adds one unlocked level (1 with no
        // stored value becomes 2). In car selection it adds 250 to the XPCoins key and redraws the
        // coin label. Anywhere else the reward is ignored.
        if (inLevelSelection)
        {
            PlayerPrefs.SetInt(GameConstants.unlockedPref, PlayerPrefs.GetInt(GameConstants.unlockedPref, 1) + 1);
            levelCheck();
        }
        else if (inCarSelection)
        {
            PlayerPrefs.SetInt("XPCoins", (PlayerPrefs.GetInt("XPCoins", 0)) + 250);
            Coins.text = GameConstants.getCoins().ToString();
        }
    }

    // play the selected level
    public void PlayLevel(int levelNumber)
    {
        SoundManager_Script._instance.buttonClickSound();
        // The level number is stored before driver selection opens, and GameStart later reads it
        // back through the same key.
        PlayerPrefs.SetInt(GameConstants.selectedPref, levelNumber);
        ConsoliPELDERIXUtills.showAd(5);
        driverSelection(true);
    }

    public void GameStart()
    {
        // Nothing happens unless the shown car passes the unlock check.
        if (GameConstants.unlockedCars(carNumber) == 1)
        {
            // For level 6 and up, the car at index 2 must be unlocked and the chosen car index
            // must be 2 or higher. For example, level 7 with car 1 shows Objective instead of
            // loading.
            if (PlayerPrefs.GetInt(GameConstants.selectedPref, 0) >= 6)
            {
                if (PlayerPrefs.GetInt(GameConstants.unlockCarPref + 2, 0) == 0)
                {
                    Objective.SetActive(true);
                }
                else if (carNumber < 2)
                {
                    Objective.SetActive(true);
                }
                else
                {
                    SoundManager_Script._instance.buttonClickSound();
                    loadingScreenObject.SetActive(true);
                    // The chosen car and driver go into GameConstants members just before the
                    // gameplay scene loads, which is how the next scene gets them.
                    GameConstants.carNumber = carNumber;
                    GameConstants.driverNumber = driverNumber;
                    SceneManager.LoadScene("Level1");
                }
            }
            else
            {
                SoundManager_Script._instance.buttonClickSound();
                loadingScreenObject.SetActive(true);
                GameConstants.carNumber = carNumber;
                GameConstants.driverNumber = driverNumber;
                SceneManager.LoadScene("Level1");
            }
        }
    }

    public void backButton()
    {
        SoundManager_Script._instance.buttonClickSound();
        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);
        main_menu_screen.SetActive(true);
        level_selection.SetActive(false);
        inLevelSelection = false;
        // Returning to the main menu can show the once-per-flag menu ad, for example after Start
        // has set ChartBoastPart.
        showMainMenuAds();
    }

    public void unlockAllButtonPressed()
    {
        SoundManager_Script._instance.buttonClickSound();
        handlerIAPItem(pelderixInApp.SKUS[1].ID);
    }

    public void unlockAllVehiclesPressed()
    {
        SoundManager_Script._instance.buttonClickSound();
        handlerIAPItem(pelderixInApp.SKUS[2].ID);
    }

    /// <summary>
    /// Left empty, so a failed purchase changes no state and no UI.
    /// </summary>
    public void PurchaseFailed(string Id)
    {
        // This function gets call when a purchase fails
    }
	/// <summary>
	/// Dismisses the requirement panel that GameStart opens.
	/// </summary>
	public void close_objective(){
		Objective.SetActive (false);
	}
}
