/*
 * Runs one gameplay scene. Awake resets the pick count, activates the level root for the selected
 * level, and shows a two-second loading screen followed by that level's objective dialog. Pressing
 * OK starts a 300-second timer and, a second later, sets which controls are visible (gp_1 to gp_3
 * and the joystick). Pause, resume, fail and complete all switch those controls and
 * Time.timeScale, and check_joystick and check_gp_3 carry which controls were visible across a
 * pause. Fail and complete share one latch, so the first to fire wins and requests at most one
 * interstitial, and completion can unlock the next level in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gameplay_Script_Handler : MonoBehaviour
{
    public GameObject objective_dailoug;
    public GameObject gp_1, gp_2, gp_3;
    public GameObject loadingScreenObject;
    public GameObject pause_dailoug;
    public GameObject level_fail;
    public GameObject level_complete;
    public GameObject SecDropObjective;
    /// <summary>
    /// One level root per level, in level order; Awake activates only the entry for the selected
    /// level.
    /// </summary>
    public GameObject[] totalLevels;
    public Image parkingImage;
    /// <summary>
    /// Latch set by the first of level_fail_dailoug or level_complete_dailoug; it blocks the other
    /// one and stops Escape from pausing.
    /// </summary>
    public bool level_complete_or_fail_event;
    /// <summary>
    /// Set by showAds, so only the first fail or complete in a scene requests an interstitial.
    /// </summary>
    public bool displayAdsOnce;
    /// <summary>
    /// Inspector test switches: Update fires the matching dialog once and clears the switch.
    /// </summary>
    public bool level_complete_test;
    public bool level_fail_test;
    public GameObject rate_us_dialoug;
    public int selectedLevel_Prefs;
    public int unlockedLevel_Prefs;
    /// <summary>
    /// _instance keeps the first live handler, while every Awake overwrites gsh.
    /// </summary>
    public static Gameplay_Script_Handler _instance;
    public GameObject timer;
    public static Gameplay_Script_Handler gsh;
    public GameObject joystick;
    public GameObject golf_cart;
    public GameObject remaining;
    public GameObject total;
    public GameObject rccCamera;
    /// <summary>
    /// Set by pause_game_play when the joystick was visible; resume then hides gp_3 and clears the
    /// flag.
    /// </summary>
    public bool check_joystick;
    /// <summary>
    /// Set when gp_3 was visible at pause; resume then hides the joystick and clears the flag.
    /// </summary>
    public bool check_gp_3;
    /// <summary>
    /// Customers per level, indexed by level number minus one: level 2 needs 2 and starts shown as
    /// "0 / 2".
    /// </summary>
    public int[] customer_arr = new int[] { 1, 2, 1, 2, 2, 2, 2, 2, 2, 2 };

    private void Awake()
    {
        gsh = this;
        GameConstants.pick_count = 0;
        // Writes the pickup counter as picked / total, for example "0 / 1" on level 1.
        remaining.GetComponent<Text>().text = GameConstants.pick_count.ToString() + " / " + customer_arr[PlayerPrefs.GetInt(GameConstants.selectedPref, 0) - 1];
        // Unity's overloaded == treats a handler destroyed by an earlier scene load as null, so a
        // reload rebinds _instance.
        if (_instance == null)
        {
            _instance = this;
        }
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound);
        }
        selectedLevel_Prefs = PlayerPrefs.GetInt(GameConstants.selectedPref, 1);
        unlockedLevel_Prefs = PlayerPrefs.GetInt(GameConstants.unlockedPref, 1);
        // Time.timeScale is global and survives scene loads, so it is reset here after a pause or
        // fail left it near zero.
        Time.timeScale = 1f;
        PlayerPrefs.SetInt("ChartBoastPart", 1);
        Debug.Log("Selected" + selectedLevel_Prefs);
        if (selectedLevel_Prefs <= totalLevels.Length)
        {
            // Level numbers count from 1, so the guard lets the last level through.
            loadNextLevel(PlayerPrefs.GetInt(GameConstants.selectedPref, 0));
        }
        StartCoroutine(loadScreenDisplay());
    }

    public void SecondaryObjectiveOff()
    {
        SecDropObjective.SetActive(false);
        // Level 2 gets its joystick handle images back once the secondary objective closes.
        if (selectedLevel_Prefs == 2)
        {
            joystick.transform.GetChild(1).GetComponent<Image>().enabled = true;
            joystick.transform.GetChild(1).GetChild(0).GetComponent<Image>().enabled = true;
        }
    }

    IEnumerator loadScreenDisplay()
    {
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        loadingScreenObject.SetActive(false);
        display_objective_dailoug();
    }

    /// <summary>
    /// While inCollider, shows the parking image with fillAmount set to amount. On leaving, it
    /// hides the image and resets it to 0, so the next entry starts empty.
    /// </summary>
    public void UpdateParking(bool inCollider, float amount)
    {
        if (inCollider)
        {
            if (!parkingImage.gameObject.activeSelf)
            {
                parkingImage.gameObject.SetActive(true);
            }
            parkingImage.fillAmount = amount;
        }
        else
        {
            if (parkingImage.gameObject.activeSelf)
            {
                parkingImage.gameObject.SetActive(false);
            }
            parkingImage.fillAmount = 0f;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !level_complete_or_fail_event)
        {
            pause_game_play();
        }
        if (level_complete_test)
        {
            // Cleared before the call, so each toggle fires the dialog once.
            level_complete_test = false;
            level_complete_dailoug();
        }
        if (level_fail_test)
        {
            level_fail_test = false;
            level_fail_dailoug();
        }
    }

    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        ConsoliPELDERIXUtills.logScreen("User Rated from Gameplay");
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        // Opens the rating page and then goes on to the coin screen, as not_now_rate does.
        not_now_rate();
    }

    public void dislike()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        ConsoliPELDERIXUtills.logScreen("User Rated from Main Menu DislikeButton");
        ConsoliPELDERIXUtills.sendFeedbackEmail();
        // Closes the rate dialog only; unlike rateUSButton, it does not go on to the
        // level-complete panel.
        rate_us_dialoug.SetActive(false);
    }

    /// <summary>
    /// Hides gp_2 and gp_3 only; gp_1 and the joystick keep their state.
    /// </summary>
    public void hide_all_game_play_buttons()
    {
        gp_2.SetActive(false);
        gp_3.SetActive(false);
    }

    /// <summary>
    /// Shows the three button groups but never the joystick, so callers then use the check flags to
    /// hide either gp_3 or the joystick.
    /// </summary>
    public void show_all_game_play_buttons()
    {
        gp_1.SetActive(true);
        gp_2.SetActive(true);
        gp_3.SetActive(true);
    }

    void display_objective_dailoug()
    {
        objective_dailoug.SetActive(true);
        objective_text();
    }

    /// <summary>
    /// Picks the objective line by selected level and writes it to the Text at child 0, then child
    /// 1, of the dialog. Levels outside 1 to 10 keep whatever text is already there.
    /// </summary>
    void objective_text()
    {
        Text objectiveText = objective_dailoug.transform.GetChild(0).GetChild(1).GetComponent<Text>();
        if (selectedLevel_Prefs == 1)
        {
            objectiveText.text = "Go to Shopping Mall...";
        }
        else if (selectedLevel_Prefs == 2)
        {
            objectiveText.text = "Time to transport a few VIP's. Let's finish this task in no time";
        }
        else if (selectedLevel_Prefs == 3)
        {
            objectiveText.text = "Pick up and Drop the Customer in Given time.";
        }
        else if (selectedLevel_Prefs == 4)
        {
            objectiveText.text = "Let's enjoy the Golf cart while your ride the customers";
        }
        else if (selectedLevel_Prefs == 5)
        {
            objectiveText.text = "Time for royal drive! Ride the customer on your Cart";
        }
        else if (selectedLevel_Prefs == 6)
        {
            objectiveText.text = "A grand Golf Cart driving experience! Let's enjoy the while your ride the Customers";
        }
        else if (selectedLevel_Prefs == 7)
        {
            objectiveText.text = "Time to transport a few Customers. Let's finish this task in no time";
        }
        // A second if chain starts here; because the level numbers are distinct, still only one
        // assignment runs.
        if (selectedLevel_Prefs == 8)
        {
            objectiveText.text = "A grand Golf Cart driving experience! Let's enjoy the while your ride the Customers";
        }
        else if (selectedLevel_Prefs == 9)
        {
            objectiveText.text = "Time for royal drive! Ride the customer on your Cart";
        }
        else if (selectedLevel_Prefs == 10)
        {
            objectiveText.text = "A grand Golf Cart driving experience! Let's enjoy the while your ride the Customers";
        }
    }

    /// <summary>
    /// Reuses the objective dialog's text slot to show any message.
    /// </summary>
    public void showSecondaryObjective(string txt)
    {
        objective_dailoug.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = txt;
        objective_dailoug.SetActive(true);
    }

    public void Ok_dailoug_pressed()
    {
        objective_dailoug.SetActive(false);
        // The cart is looked up by the Player tag only now, after the level root has been
        // activated.
        golf_cart = GameObject.FindGameObjectWithTag("Player");
        timer.SetActive(true);
        // Each OK press restarts the countdown at 300 seconds.
        timer.GetComponent<TimeScript>().TimerVal = 300f;
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        StartCoroutine(disable_game_play_buttons_on_start(1f));
    }

    /// <summary>
    /// On levels 1 and 3 with no pickup yet, only the joystick is usable: gp_2 and gp_3 are hidden
    /// and the joystick's handle images are enabled. After a pickup, the joystick is hidden and all
    /// button groups are shown. On other levels all button groups are shown. In both of these cases
    /// the pause flags are then applied as in resume_game_play.
    /// </summary>
    IEnumerator disable_game_play_buttons_on_start(float disable_time)
    {
        Debug.Log("1 Debug" + GameConstants.pick_count);
        // WaitForSeconds runs on scaled time, so a pause during this second stalls the wait until
        // resume.
        yield return new WaitForSeconds(disable_time);
        Debug.Log("2 Debug" + GameConstants.pick_count);
        if (PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 1 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 3)
        {
            Debug.Log("3 Debug" + GameConstants.pick_count);
            if (GameConstants.pick_count == 0)
            {
                Debug.Log("4 Debug" + GameConstants.pick_count);
                hide_all_game_play_buttons();
                joystick.transform.GetChild(1).GetComponent<Image>().enabled = true;
                joystick.transform.GetChild(1).GetChild(0).GetComponent<Image>().enabled = true;
            }
            else
            {
                Debug.Log("5 Debug" + GameConstants.pick_count);
                joystick.SetActive(false);
                show_all_game_play_buttons();
                // The same restore as resume_game_play, read through the static gsh.
                if (gsh.check_joystick)
                {
                    gsh.check_joystick = false;
                    gsh.gp_3.SetActive(false);
                }
                if (gsh.check_gp_3)
                {
                    gsh.check_gp_3 = false;
                    gsh.joystick.SetActive(false);
                }
            }
        }
        else
        {
            Debug.Log("6 Debug" + GameConstants.pick_count);
            show_all_game_play_buttons();
            if (gsh.check_joystick)
            {
                gsh.check_joystick = false;
                gsh.gp_3.SetActive(false);
            }
            if (gsh.check_gp_3)
            {
                gsh.check_gp_3 = false;
                gsh.joystick.SetActive(false);
            }
        }
    }

    public void pause_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Stop();
        }
        Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
        ConsoliPELDERIXUtills.showAd(3);
        // Records which control was visible before hiding, so resume can restore it.
        if (joystick.activeInHierarchy)
        {
            check_joystick = true;
        }
        if (gp_3.activeInHierarchy)
        {
            check_gp_3 = true;
        }
        hide_all_game_play_buttons();
        // A near-zero rather than zero time scale; scaled waits and movement practically stop
        // until resume sets it back to 1.
        Time.timeScale = 0.0000001f;
        pause_dailoug.SetActive(true);
    }

    public void resume_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Resume();
        }
        // Shows everything, then hides the control that was not in use at pause: if the joystick
        // was visible gp_3 is hidden, and if gp_3 was visible the joystick is hidden.
        show_all_game_play_buttons();
        if (check_joystick)
        {
            check_joystick = false;
            gp_3.SetActive(false);
        }
        if (check_gp_3)
        {
            check_gp_3 = false;
            joystick.SetActive(false);
        }
        Time.timeScale = 1f;
        pause_dailoug.SetActive(false);
    }

    public void restart_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Reset before loading because timeScale carries over into the next scene.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void home()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Time.timeScale = 1f;
        // Build index 1 is the scene loaded both here and by next_button_pressed.
        SceneManager.LoadScene(1);
    }

    public void not_now_rate()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rate_us_dialoug.SetActive(false);
        // Opens the level-complete panel and starts the coin counter, which counts up to 500.
        level_complete.SetActive(true);
        level_complete.transform.GetChild(0).GetChild(1).gameObject.GetComponent<LetterTyping>().startPrinting(500);
    }

    public void level_fail_dailoug()
    {
        if (!level_complete_or_fail_event)
        {
            ConsoliPELDERIXUtills.logScreen("User Failed LevelNo : " + selectedLevel_Prefs);
            level_complete_or_fail_event = true;
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelFail);
            }
            hide_all_game_play_buttons();
            Handheld.Vibrate();
            // Game time stays nearly frozen behind the fail panel; restart and home reset it, and
            // the next scene's Awake also sets it to 1.
            Time.timeScale = 0.0000001f;
            level_fail.SetActive(true);
            showAds();
        }
    }

    public void level_complete_dailoug()
    {
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;
            ConsoliPELDERIXUtills.logScreen("User Completed LevelNo : " + selectedLevel_Prefs);
            GameConstants.addCoins();
            // Unlocks the next level only when the highest unlocked level was played. With
            // selected 3 and unlocked 3, unlocked becomes 4; replaying level 2 afterwards changes
            // nothing.
            if (PlayerPrefs.GetInt(GameConstants.selectedPref, 1) == PlayerPrefs.GetInt(GameConstants.unlockedPref, 1))
            {
                PlayerPrefs.SetInt(GameConstants.unlockedPref, PlayerPrefs.GetInt(GameConstants.unlockedPref, 1) + 1);
                unlockedLevel_Prefs = PlayerPrefs.GetInt(GameConstants.unlockedPref, 1);
            }
            Handheld.Vibrate();
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
            }
            hide_all_game_play_buttons();
            // The rate dialog takes the place of the panel once, on completing level 3, and the
            // rateDialoug_show pref keeps it from returning. Its buttons then open the panel
            // through not_now_rate.
            if (PlayerPrefs.GetInt(GameConstants.selectedPref, 1) == 3 && PlayerPrefs.GetInt("rateDialoug_show") != 1)
            {
                PlayerPrefs.SetInt("rateDialoug_show", 1);
                rate_us_dialoug.SetActive(true);
            }
            else
            {
                rate_us_dialoug.SetActive(false);
                level_complete.SetActive(true);
                LetterTyping typing = level_complete.transform.GetChild(0).GetChild(1).gameObject.GetComponent<LetterTyping>();
                // Unity's bool check on the component: printing is skipped when no LetterTyping is
                // attached.
                if (typing)
                {
                    typing.startPrinting(500);
                }
            }
            showAds();
        }
    }

    public void next_button_pressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        PlayerPrefs.SetString("Coming_From_GP", "Yes");
        PlayerPrefs.SetInt("ChartBoastPart", 0);
        SoundManager_Script._instance.levelFail_Or_CompleteSoundOff();
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// levelNumber counts from 1, so level 1 is totalLevels[0].
    /// </summary>
    void loadNextLevel(int levelNumber)
    {
        totalLevels[levelNumber - 1].SetActive(true);
    }

    void showAds()
    {
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;
            // ChartBoastPart is set to 1 here and in Awake, and to 0 by next_button_pressed.
            PlayerPrefs.SetInt("ChartBoastPart", 1);
            Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
            ConsoliPELDERIXUtills.showAd(2);
        }
    }
}
