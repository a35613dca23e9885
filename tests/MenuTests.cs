/*
 * Drives the splash, main menu, level, driver and car selection screens through the Play base
 * class's commands. Each test asserts on shown objects, texts, saved prefs and the log each
 * command returns. Prefs set before the first wait act as saved progress. Waits of about 2.1
 * seconds let the splash and loading screens pass before anything is clicked. Purchases go through
 * the stub wrapper, which answers unpaid unless a test sets answerPaid.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// A level counts as open when its button is interactable.
    /// </summary>
    static bool Open(string levelButton)
    {
        return Active(levelButton).GetComponent<Button>().interactable;
    }

    [Fact]
    public void Splash_plays_the_studio_movie_and_opens_the_main_menu()
    {
        string log = Do("wait 0.1");
        // 0.1 seconds in, the splash has logged its movie and loaded the MainMenu scene.
        Assert.Contains("Movie: PELDERIX.mp4", log);
        Assert.Contains("Scene: MainMenu", log);
        Assert.NotNull(Active("MainMenuScreen"));
    }

    [Fact]
    public void Main_menu_starts_with_music_coins_loading_hints_banner_and_the_armed_ad()
    {
        // The saved 700 coins show on the menu, and the other pref set to 1 arms the single
        // interstitial shown on the first menu visit.
        PlayerPrefs.SetInt("XPCoins", 700);
        PlayerPrefs.SetInt("ChartBoastPart", 1);
        string log = Do("wait 1");
        Assert.Contains("Sound: mmSound", log);
        Assert.Equal("700", TextOf("Coins"));
        Assert.StartsWith("Hint: ", TextOf("Hint"));
        Assert.Contains("Ad: banner shown", log);
        Assert.Equal(1, Count(log, "Ad: interstitial (scene 1)"));
        Assert.NotNull(Active("RemoveAdsButtonPressed"));
        Do("wait 1.1");
        // The loading screen is gone within 2.1 seconds of start.
        Assert.Null(Active("LoadingScreen"));
        // The ad is shown once per arming.
        Assert.Equal(0, Count(Do("click playButton", "click backButton"), "Ad: interstitial (scene 1)"));
        // A single hint always repeats; it stays shown and is drawn again on later frames.
        GameObject one = new GameObject("OneHint");
        // Text is added before the hint script, and each AddComponent on an active object wakes
        // it, so the Text is already there when the hint script is woken.
        one.AddComponent<Text>();
        one.AddComponent<Hint_Populate_Data>().hint_data = new[] { "Park." };
        Do("wait 3");
        Assert.Equal("Hint: Park.", TextOf("OneHint"));
    }

    [Fact]
    public void Removed_ads_hide_the_button_and_the_banner()
    {
        // With RemoveAds saved as 1, the button is hidden and no banner line is logged.
        PlayerPrefs.SetInt("RemoveAds", 1);
        string log = Do("wait 2.1");
        Assert.Null(Active("RemoveAdsButtonPressed"));
        Assert.DoesNotContain("Ad: banner", log);
    }

    [Fact]
    public void About_and_settings_open_and_close_and_quality_moves_its_check_mark()
    {
        Do("wait 2.1", "click aboutUsDialougTrue");
        Assert.NotNull(Active("AboutUsDialog"));
        Do("click aboutUsDialougFalse");
        Assert.Null(Active("AboutUsDialog"));
        // Quality button 1 sets level 1 and moves the check to Low, while button 2 sets level 3
        // and moves it to Medium.
        string log = Do("click settingsDialougTrue", "click changeQuality_Settings1");
        Assert.Contains("Quality level: 1", log);
        Assert.NotNull(Active("LowCheck"));
        Assert.Null(Active("HighCheck"));
        Assert.Contains("Quality level: 3", Do("click changeQuality_Settings2"));
        Assert.NotNull(Active("MediumCheck"));
        Assert.Null(Active("LowCheck"));
        Do("click settingsDialougFalse");
        Assert.Null(Active("SettingsDialog"));
    }

    [Fact]
    public void Sliders_set_and_save_the_fx_and_music_volumes()
    {
        // A slider raises its event only when its value changes. FX 0.3 goes to both the Effects
        // and Results sources and music 0.6 goes to Music, and each is also saved as a pref.
        string log = Do("wait 2.1", "click settingsDialougTrue", "slide FxSlider 0.3", "slide MusicSlider 0.6");
        Assert.Contains("Sound: buttonClick", log);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat(GameConstants.fxVolume));
        Assert.Equal(0.6f, PlayerPrefs.GetFloat(GameConstants.musicVolume));
        Assert.Equal(0.3f, Active("Effects").GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, Active("Results").GetComponent<AudioSource>().volume);
        Assert.Equal(0.6f, Active("Music").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void Level_selection_opens_unlocked_levels_and_escape_goes_back_then_shows_the_exit_ad()
    {
        PlayerPrefs.SetInt(GameConstants.unlockedPref, 2);
        Do("wait 2.1", "click playButton");
        Assert.True(Open("PlayLevel2"));
        Assert.NotNull(Active("unlockAllButtonPressed"));
        // A click on locked level 3 is reported as no active button and opens nothing.
        Assert.Contains("no active button PlayLevel3", Do("click PlayLevel3"));
        // Escape steps back from level selection to the main menu, and a second Escape there shows
        // the exit interstitial.
        Do("key escape");
        Assert.NotNull(Active("MainMenuScreen"));
        Assert.Null(Active("LevelSelection"));
        Assert.Contains("Ad: interstitial (scene 4)", Do("key escape"));
        Do("click playButton", "click backButton");
        Assert.NotNull(Active("MainMenuScreen"));
        // With all 10 levels unlocked, the unlock-all and rewarded-video buttons are hidden.
        PlayerPrefs.SetInt(GameConstants.unlockedPref, 10);
        Do("click playButton");
        Assert.True(Open("PlayLevel10"));
        Assert.Null(Active("unlockAllButtonPressed"));
        Assert.Null(Active("showRewardedVideo"));
    }

    [Fact]
    public void Picking_a_level_shows_an_ad_and_opens_driver_selection()
    {
        string log = Do("wait 2.1", "click playButton", "click PlayLevel1");
        // Picking level 1 shows the scene-5 interstitial and saves 1 as the selected level.
        Assert.Contains("Ad: interstitial (scene 5)", log);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.selectedPref));
        Assert.NotNull(Active("Driver0"));
        Assert.Null(Active("previousDriver"));
        // There are two drivers, so previous is hidden on the first and next on the last.
        Do("click nextDriver");
        Assert.NotNull(Active("Driver1"));
        Assert.Null(Active("Driver0"));
        Assert.Null(Active("nextDriver"));
        Do("click previousDriver");
        Assert.NotNull(Active("Driver0"));
        Assert.Null(Active("Driver1"));
    }

    [Fact]
    public void Cars_not_bought_show_their_price_and_buying_needs_enough_coins()
    {
        // 1200 coins are held against car prices of 1000, 1500 and 2000 for cars 1 to 3, and car 0
        // is already owned.
        PlayerPrefs.SetInt("XPCoins", 1200);
        Do("wait 2.1", "click playButton", "click PlayLevel1", "click driverSelectClicked");
        Assert.NotNull(Active("Car0"));
        Assert.Null(Active("LockedIcon"));
        Do("click nextCar");
        Assert.Equal("1000 coins", TextOf("Price"));
        Do("click nextCar");
        Assert.Equal("1500 coins", TextOf("Price"));
        Do("click nextCar");
        Assert.Equal("2000 coins", TextOf("Price"));
        Assert.Null(Active("nextCar"));
        // Car 2 costs 1500, more than the 1200 held, so nothing is bought. Car 1 then costs 1000,
        // leaving 1200 - 1000 = 200, and its lock icon goes.
        Do("click previousCar", "click buyingCar");
        Assert.Equal("1200", TextOf("Coins"));
        Assert.Equal(0, GameConstants.unlockedCars(2));
        Do("click previousCar", "click buyingCar");
        Assert.Equal("200", TextOf("Coins"));
        Assert.Equal(1, GameConstants.unlockedCars(1));
        Assert.Null(Active("LockedIcon"));
    }

    [Fact]
    public void Rewarded_video_unlocks_a_level_in_level_selection_and_adds_coins_in_car_selection()
    {
        // In level selection the rewarded video unlocks one more level, from 1 to 2. In car
        // selection it adds 250 coins instead and leaves the levels alone.
        Do("wait 2.1", "click playButton", "click showRewardedVideo");
        Assert.True(Open("PlayLevel2"));
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.unlockedPref));
        Do("click PlayLevel1", "click driverSelectClicked", "click showRewardedVideo");
        Assert.Equal("250", TextOf("Coins"));
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.unlockedPref));
        // Escape in car selection leaves the car screen as it is.
        Do("key escape");
        Assert.NotNull(Active("CarSelection"));
        Assert.Null(Active("MainMenuScreen"));
    }

    [Fact]
    public void Purchases_answer_unpaid_and_unlock_nothing()
    {
        // By default every purchase answers unpaid, so ads stay, the unlocked level keeps its
        // default of 1 and car 3 stays locked.
        string log = Do("wait 2.1", "click RemoveAdsButtonPressed", "click playButton", "click unlockAllButtonPressed",
            "click PlayLevel1", "click driverSelectClicked", "click unlockAllVehiclesPressed");
        Assert.Contains("Purchase: remove_ads unpaid", log);
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.unlockedPref, 1));
        Assert.Equal(0, GameConstants.unlockedCars(3));
    }

    [Fact]
    public void A_paid_purchase_unlocks_what_its_sku_names()
    {
        // A paid answer runs the success path: the remove-ads button and the banner go, and all
        // levels and vehicles unlock.
        PELDERIXInAppPurchases.answerPaid = true;
        string log = Do("wait 2.1", "click RemoveAdsButtonPressed");
        Assert.Null(Active("RemoveAdsButtonPressed"));
        Assert.Contains("Ad: banner hidden", log);
        Do("click playButton", "click unlockAllButtonPressed");
        Assert.True(Open("PlayLevel10"));
        Do("click PlayLevel10", "click driverSelectClicked", "click unlockAllVehiclesPressed", "click nextCar");
        Assert.Null(Active("LockedIcon"));
        Assert.Equal(1, GameConstants.unlockedCars(3));
        // With ads removed, leaving car selection shows no interstitial.
        Assert.DoesNotContain("Ad: interstitial", Do("click backButton"));
    }

    [Fact]
    public void Rate_feedback_more_apps_and_social_buttons_open_their_addresses()
    {
        // Each button logs an OpenURL: the store page, a feedback mail with a Feedback subject,
        // the publisher search, then the social and privacy pages.
        string log = Do("wait 2.1", "click rateUSButton", "click dislike", "click moreAppsButton", "click visitFacebook",
            "click visitYoutube", "click visitTwitter", "click visitGooglePlus", "click privacyPolicy");
        Assert.Contains("OpenURL: market://details?id=com.example.cartgame", log);
        Assert.Contains("OpenURL: mailto:" + ConsoliPELDERIXUtills.feedbackEmail + "?subject=Feedback", log);
        Assert.Contains("OpenURL: market://search?q=pub:ExampleStudio", log);
        foreach (string site in new[] { "facebook.com", "youtube.com", "twitter.com", "plus.google.com", "privacy-policy" })
        {
            Assert.Contains(site, log);
        }
    }

    [Fact]
    public void Start_needs_an_unlocked_car_and_car_2_or_above_from_level_6()
    {
        PlayerPrefs.SetInt(GameConstants.unlockedPref, 10);
        // Car 1 is not bought, so starting level 1 with it loads nothing.
        Do("wait 2.1", "click playButton", "click PlayLevel1", "click driverSelectClicked", "click nextCar");
        Assert.DoesNotContain("Scene: Level1", Do("click GameStart"));
        // Level 6 with car 0 shows the objective panel instead of starting, and close_objective
        // hides it.
        Do("click carSelectionFalse", "click driverSelectionFalse", "click PlayLevel6", "click driverSelectClicked", "click GameStart");
        Assert.NotNull(Active("ObjectivePanel"));
        Do("click close_objective");
        Assert.Null(Active("ObjectivePanel"));
        // Unlocking car 2 through its pref, the pref name with 2 appended, is not enough while car
        // 0 is still selected.
        PlayerPrefs.SetInt(GameConstants.unlockCarPref + 2, 1);
        Do("click GameStart");
        Assert.NotNull(Active("ObjectivePanel"));
        Do("click close_objective", "click nextCar", "click nextCar");
        // With car 2 selected, level 6 starts by loading the Level1 scene and records 2 as the car
        // number.
        Assert.Contains("Scene: Level1", Do("click GameStart"));
        Assert.Equal(2, GameConstants.carNumber);
    }
}
