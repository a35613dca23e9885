/*
 * Drives the gameplay scene through the Play base class's commands (click, wait, enter, exit,
 * speed, key). Each test asserts on which objects are active, UI texts, saved prefs and the log
 * that each command returns. The tests follow a level from its start, through the pickup and drop
 * cutscenes, to its end, and check how the level number sets the passenger order. A win or loss
 * can also be forced through the handler's test flags. Waits are given in seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Play
{
    /// <summary>
    /// Tests set this instance's level_complete_test and level_fail_test flags to end a level at
    /// once instead of driving to its end. The effect shows after the next wait.
    /// </summary>
    static Gameplay_Script_Handler Handler { get { return Gameplay_Script_Handler._instance; } }

    /// <summary>Presses OK on the instruction shown after a pickup.</summary>
    string NextInstruction(string expected)
    {
        // Checking the text before clicking makes a wrong instruction fail here rather than at a
        // later park.
        Assert.Equal(expected, TextOf("ObjectiveText"));
        return Do("click Ok_dailoug_pressed");
    }

    [Fact]
    public void Gameplay_starts_the_chosen_level_car_and_driver_with_its_objective()
    {
        // Begin(3, 1, 1) shows up as Level3 active, the cart as the clone Cart1(Clone), and
        // Driver1 on with Driver0 off.
        string log = Begin(3, 1, 1) + Do("wait 0.1");
        Assert.NotNull(Active("Level3"));
        Assert.Null(Active("Level4"));
        Assert.NotNull(Active("Cart1(Clone)"));
        Assert.NotNull(Active("Driver1"));
        Assert.Null(Active("Driver0"));
        Assert.NotNull(Active("LoadingScreen"));
        Assert.Contains("Sound: gpSound", log);
        // Level 3 carries one passenger, so the counter starts at 0 of 1.
        Assert.Equal("0 / 1", TextOf("Remaining"));
        // 0.1 plus 2.1 seconds passes the point where the loading screen closes and the objective
        // is shown.
        Do("wait 2.1");
        Assert.Null(Active("LoadingScreen"));
        Assert.Equal("Pick up and Drop the Customer in Given time.", TextOf("ObjectiveText"));
    }

    [Fact]
    public void Ok_on_the_objective_starts_the_300_second_timer_and_the_levels_controls()
    {
        Drive(1);
        // The timer counts down from 300 seconds, and a couple of seconds have run by the time
        // Drive returns.
        Assert.Equal("4:58", TextOf("Timer"));
        Assert.True(Active("JoystickArrow").GetComponent<Image>().enabled);
        Assert.Null(Active("Controls3"));
        Assert.NotNull(Active("pause_game_play"));
    }

    [Fact]
    public void Parking_fills_the_bar_over_5_still_seconds_restarts_on_moving_and_hides_on_leaving()
    {
        Drive(1);
        // 2 of the 5 still seconds gives a fill of 2 / 5 = 0.4, and the range allows for
        // 0.02-second frame steps.
        Do("enter PickUp1", "wait 2");
        Assert.InRange(Active("ParkingBar").GetComponent<Image>().fillAmount, 0.39f, 0.42f);
        Do("speed 3");
        Assert.Equal(0f, Active("ParkingBar").GetComponent<Image>().fillAmount);
        Do("speed 0", "wait 2");
        // The bar is back to about 0.4 rather than 0.8, so the count restarted from zero instead
        // of resuming.
        Assert.InRange(Active("ParkingBar").GetComponent<Image>().fillAmount, 0.39f, 0.42f);
        Do("exit PickUp1");
        Assert.Null(Active("ParkingBar"));
        // Park reports the pickup trigger, the bar is hidden again and the pickup cutscene runs.
        Assert.Contains("PickUpTriggerEntered;", Park("PickUp1"));
        Assert.Null(Active("ParkingBar"));
        Assert.NotNull(Active("Cutscene"));
    }

    [Fact]
    public void Levels_1_and_3_take_one_passenger_to_the_drop()
    {
        Drive(1);
        Park("PickUp1");
        Assert.Equal("1 / 1", TextOf("Remaining"));
        // After the 4-second pickup cutscene the passenger rides along, the drop point and its
        // arrow show, and the pickup arrow goes.
        Do("wait 4");
        Assert.NotNull(Active("Passenger0"));
        Assert.NotNull(Active("Drop1"));
        Assert.NotNull(Active("DropDirection"));
        Assert.Null(Active("PickupDirection"));
        NextInstruction("Take your passenger to the drop-off point and park there.");
        Park("Drop1");
        Do("wait 5");
        Assert.Null(Active("Passenger0"));
        Assert.NotNull(Active("LevelComplete"));
    }

    [Fact]
    public void Levels_4_5_and_8_drop_each_passenger_before_the_next_pickup()
    {
        Drive(4);
        Park("PickUp1");
        Do("wait 4");
        // After one of the two pickups, this passenger is dropped before the second pickup.
        Assert.Equal("1 / 2", TextOf("Remaining"));
        Assert.NotNull(Active("Passenger3"));
        NextInstruction("Take your passenger to the drop-off point and park there.");
        Park("Drop1");
        // 1.6 seconds into the drop the cutscene is still on. 3 seconds later the first passenger
        // and first pickup are gone and the second pickup can be parked at.
        Do("wait 1.6");
        Assert.NotNull(Active("Cutscene"));
        Do("wait 3");
        Assert.Null(Active("Passenger3"));
        Assert.Null(Active("FirstPickup"));
        Park("PickUp2");
        Do("wait 4");
        Assert.Equal("2 / 2", TextOf("Remaining"));
        Assert.NotNull(Active("Passenger0"));
        NextInstruction("Take your passenger to the drop-off point and park there.");
        Park("Drop2");
        Do("wait 5");
        Assert.NotNull(Active("LevelComplete"));
    }

    [Fact]
    public void Levels_6_7_9_and_10_pick_up_two_passengers_before_one_drop()
    {
        // Level 6 is driven with a second argument of 2, and MenuTests shows that from level 6 a
        // car below 2 will not start.
        Drive(6, 2);
        Park("PickUp1");
        Do("wait 4");
        Assert.NotNull(Active("Passenger3"));
        // After the first pickup, the second pickup point takes over from the first.
        Assert.NotNull(Active("SecondPickup"));
        Assert.Null(Active("FirstPickup"));
        NextInstruction("Pick up the second passenger.");
        Park("PickUp2");
        Do("wait 4");
        Assert.Equal("2 / 2", TextOf("Remaining"));
        Assert.NotNull(Active("Passenger0"));
        Assert.NotNull(Active("Drop1"));
        NextInstruction("Take your passenger to the drop-off point and park there.");
        // No extra wait follows this single drop, yet both passengers are already off and the
        // level is complete.
        Park("Drop1");
        Assert.Null(Active("Passenger0"));
        Assert.Null(Active("Passenger3"));
        Assert.NotNull(Active("LevelComplete"));
    }

    // Also job 19: the second-destination trigger on the way.
    [Fact]
    public void Level_2_leaves_the_cart_on_foot_for_the_second_passenger()
    {
        Drive(2);
        Park("PickUp1");
        Do("wait 4", "click Ok_dailoug_pressed");
        Park("Drop1");
        Do("wait 5");
        // Once the first passenger is dropped, the cart's collider is off, a walker is on and the
        // joystick arrow is hidden, so the player goes on foot.
        Assert.Null(Active("CartCollider"));
        Assert.NotNull(Active("Walker"));
        Assert.False(Active("JoystickArrow").GetComponent<Image>().enabled);
        Do("enter SecondDestination", "wait 1");
        // The second objective appears between 1 and 1.2 seconds after the trigger is entered.
        Assert.Null(Active("SecondObjective"));
        Do("wait 0.2");
        Assert.NotNull(Active("SecondObjective"));
        // Once SecondaryObjectiveOff is clicked, even a fresh entry keeps the dialog shut for at
        // least 2 seconds, and the arrow comes back.
        Do("exit SecondDestination", "enter SecondDestination", "click SecondaryObjectiveOff", "wait 2");
        Assert.Null(Active("SecondObjective"));
        Assert.True(Active("JoystickArrow").GetComponent<Image>().enabled);
        Park("PickUp2");
        Do("wait 4");
        Assert.Equal("2 / 2", TextOf("Remaining"));
        NextInstruction("Take your passenger to the drop-off point and park there.");
        Park("Drop2");
        Do("wait 5");
        Assert.NotNull(Active("LevelComplete"));
    }

    [Fact]
    public void Level_complete_counts_up_500_coins_unlocks_the_next_level_and_shows_one_ad()
    {
        string log = Drive(1);
        Handler.level_complete_test = true;
        log += Do("wait 1.5");
        // After 1.5 seconds the count-up has reached 500, which is also saved as the coin total.
        Assert.Equal("+500 Coins added", TextOf("CoinsText"));
        Assert.Equal(500, GameConstants.getCoins());
        // Winning level 1 raises the unlocked level to 2.
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.unlockedPref));
        Assert.Contains("Sound: levelComplete", log);
        Assert.Contains("Sound: CoinsAdded", log);
        // The interstitial shows exactly once for the win, and level 1 asks for no rating.
        Assert.Equal(1, Count(log, "Ad: interstitial (scene 2)"));
        Assert.Null(Active("RateUsDialog"));
    }

    [Fact]
    public void Only_the_highest_unlocked_level_unlocks_the_next()
    {
        Drive(1);
        // With 3 unlocked, a win of level 1 must leave it at 3.
        PlayerPrefs.SetInt(GameConstants.unlockedPref, 3);
        Handler.level_complete_test = true;
        Do("wait 0.1");
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.unlockedPref));
    }

    [Fact]
    public void First_win_of_level_3_asks_for_a_rating_before_the_coins()
    {
        Drive(3);
        Handler.level_complete_test = true;
        Do("wait 0.1");
        // On a first win of level 3, the rating dialog comes before the level-complete panel.
        Assert.NotNull(Active("RateUsDialog"));
        Assert.Null(Active("LevelComplete"));
        string log = Do("click rateUSButton", "wait 1.5");
        Assert.Contains("OpenURL: market://details?id=com.example.cartgame", log);
        Assert.Equal("+500 Coins added", TextOf("CoinsText"));
        // Restarting and winning again shows no dialog, since answering it saved rateDialoug_show.
        Do("click restart_game_play", "wait 2.1", "click Ok_dailoug_pressed");
        Handler.level_complete_test = true;
        Do("wait 0.1");
        Assert.Null(Active("RateUsDialog"));
        Assert.NotNull(Active("LevelComplete"));

        // Deleting rateDialoug_show brings the dialog back, so each reply can be tried: not now
        // leads to the complete panel, and dislike opens a mail link and closes the dialog.
        PlayerPrefs.DeleteKey("rateDialoug_show");
        Do("click restart_game_play", "wait 2.1", "click Ok_dailoug_pressed");
        Handler.level_complete_test = true;
        Do("wait 0.1", "click not_now_rate");
        Assert.NotNull(Active("LevelComplete"));
        PlayerPrefs.DeleteKey("rateDialoug_show");
        Do("click restart_game_play", "wait 2.1", "click Ok_dailoug_pressed");
        Handler.level_complete_test = true;
        Assert.Contains("OpenURL: mailto:", Do("wait 0.1", "click dislike"));
        Assert.Null(Active("RateUsDialog"));
    }

    [Fact]
    public void Running_out_of_time_fails_the_level_with_sound_and_one_ad()
    {
        // Drive plus 299 seconds uses up the 300-second timer, shown as 0:00.
        string log = Drive(1) + Do("wait 299");
        Assert.Equal("0:00", TextOf("Timer"));
        Assert.NotNull(Active("LevelFail"));
        Assert.Contains("Sound: levelFail", log);
        Assert.Equal(1, Count(log, "Ad: interstitial (scene 2)"));
    }

    [Fact]
    public void Only_the_first_of_fail_and_complete_counts_with_one_ad()
    {
        string log = Drive(1);
        // The fail flag is handled first and the win flag set afterwards is ignored, so no coins
        // are added and only one ad shows.
        Handler.level_fail_test = true;
        log += Do("wait 0.1");
        Handler.level_complete_test = true;
        log += Do("wait 1");
        Assert.NotNull(Active("LevelFail"));
        Assert.Null(Active("LevelComplete"));
        Assert.Equal(0, GameConstants.getCoins());
        Assert.Equal(1, Count(log, "Ad: interstitial (scene 2)"));
    }

    [Fact]
    public void Pause_resume_restart_home_and_next()
    {
        Drive(1);
        // Pausing shows the scene-3 interstitial, and the timer text stays the same over a
        // 2-second wait.
        string log = Do("click pause_game_play");
        Assert.Contains("Ad: interstitial (scene 3)", log);
        Assert.NotNull(Active("PauseDialog"));
        string timer = TextOf("Timer");
        Do("wait 2");
        Assert.Equal(timer, TextOf("Timer"));
        Do("click resume_game_play");
        Assert.Null(Active("PauseDialog"));
        Assert.NotNull(Active("Joystick"));
        Assert.Null(Active("Controls3"));
        // Escape also opens the pause dialog, and home then loads the main menu.
        Do("key escape");
        Assert.NotNull(Active("PauseDialog"));
        Assert.Contains("Scene: MainMenu", Do("click home"));
        Assert.NotNull(Active("MainMenuScreen"));

        // Walks the whole menu path back into level 1: level selection, driver, car, start,
        // loading, objective OK, then pause.
        Do("wait 2.1", "click playButton", "click PlayLevel1", "click driverSelectClicked", "click GameStart", "wait 2.1",
            "click Ok_dailoug_pressed", "click pause_game_play");
        Assert.Contains("Scene: Level1", Do("click restart_game_play"));
        Assert.NotNull(Active("Level1"));
        Handler.level_complete_test = true;
        Do("wait 0.1", "click next_button_pressed", "wait 0.1");
        Assert.NotNull(Active("LevelSelection"));
    }

    [Fact]
    public void A_pedestrian_idles_while_the_player_is_near_and_walks_on_after_half_a_second()
    {
        Drive(1);
        Transform pedestrian = Active("Pedestrian").transform;
        // Entering the pedestrian's trigger plays Idle and holds it in place for as long as the
        // player stays.
        Assert.Contains("Pedestrian animation: Idle", Do("enter Pedestrian"));
        float x = pedestrian.position.x;
        Assert.True(x > 0);
        Do("wait 1");
        Assert.Equal(x, pedestrian.position.x);
        // After the player leaves, the pedestrian stays put for 0.4 seconds, starts walking
        // between 0.4 and 0.6 seconds, and has moved on by 0.8 seconds.
        Do("exit Pedestrian", "wait 0.4");
        Assert.Equal(x, pedestrian.position.x);
        Assert.Contains("Pedestrian animation: FemaleWalking", Do("wait 0.2"));
        Do("wait 0.2");
        Assert.True(pedestrian.position.x > x);
    }
}
