/*
 * Makes a trigger zone that counts down while the player's vehicle sits almost still inside it,
 * then runs a pickup or drop sequence chosen by the type field. OnTriggerStay drives a five-second
 * countdown and reports progress to Gameplay_Script_Handler through UpdateParking. Leaving the
 * zone or moving resets it. When the countdown ends, Reached sets a latch so the zone stops
 * reacting, then starts one of two coroutines. Both coroutines read the selected level from
 * PlayerPrefs and the shared GameConstants.pick_count to decide which passengers, markers and
 * objectives to show, and both swap the cutscene object and driving camera around a timed pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickDropTrigger : MonoBehaviour
{
    public GameObject Cutscene;
    public string NextInstruction;
    public GameObject RCCCamera;

    /// <summary>
    /// Selects which coroutine Reached starts; it is set per trigger instance.
    /// </summary>
    public enum Type { PickUp, Drop };
    public Type type;
    public GameObject DropTarget;
    public GameObject Driver;
    /// <summary>
    /// Latch set by Reached; once it is true, OnTriggerStay ignores the player, so the countdown
    /// cannot start a second sequence.
    /// </summary>
    private bool enter;
    private GameObject Player;

    public GameObject Civillian, pickup_direction, drop_direction;
    public GameObject first_pickup, second_pickup;
    public GameObject objective_dailoug;
    public GameObject third_person;
    public GameObject rcc_camera, player;
    public GameObject joystick_controls, customer_count;
    /// <summary>
    /// Seconds the vehicle must stay nearly still before Reached runs; it is reset to 5 on movement
    /// or exit.
    /// </summary>
    private float StayTime = 5f;
    /// <summary>
    /// Runs on every physics step while a collider is inside, which is why the countdown subtracts
    /// fixedDeltaTime.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && !enter)
        {
            Debug.Log(other.gameObject.name + " = other.gameObject.name");
            // The Rigidbody is looked up two levels above the tagged collider; if there is none,
            // nothing happens for that collider.
            if (other.gameObject.transform.parent.parent.GetComponent<Rigidbody>())
            {
                // A speed under 0.01 counts as parked; any faster movement restarts the full five
                // seconds.
                if (other.gameObject.transform.parent.parent.GetComponent<Rigidbody>().velocity.magnitude < 0.01f)
                {
                    StayTime -= Time.fixedDeltaTime;
                    // The progress fraction rises from 0 to 1: after 2 seconds standing still,
                    // StayTime is 3, and 1 - 3/5 gives 0.4.
                    Gameplay_Script_Handler._instance.UpdateParking(true, 1 - StayTime / 5f);
                    // Reached runs on the step where StayTime reaches zero; the latch it sets
                    // stops later steps from calling it again.
                    if (StayTime <= 0)
                    {
                        Reached();
                    }
                }
                else {
                    StayTime = 5f;
                    Gameplay_Script_Handler._instance.UpdateParking(true, 0f);

                }
            }


        }
    }
    void OnTriggerExit(Collider other)
    {
        // Leaving the zone cancels any partial countdown and sends a false flag to hide the
        // progress display.
        if (other.gameObject.CompareTag("Player"))
        {
            StayTime = 5f;
            Gameplay_Script_Handler._instance.UpdateParking(false, 0);

        }

    }
    /// <summary>
    /// Clears the parking display first so it does not keep showing progress during the cutscene.
    /// </summary>
    void Reached(){
        Player = GameObject.FindGameObjectWithTag("Player");
        Gameplay_Script_Handler._instance.UpdateParking(false, 0f);

        enter = true;
        switch (type)
        {
            case Type.PickUp:
                {
                    StartCoroutine(pickUpTriggerReached());
                }
                break;
            case Type.Drop:
                {
                    StartCoroutine(DropTriggerReached());
                }
                break;
			
        }
    }
    IEnumerator pickUpTriggerReached()
    {
        Debug.Log("PickUpTriggerEntered;");

        // Counts this pickup before the branches below use it: on a level's first pickup,
        // pick_count becomes 1, and DropTriggerReached reads the same value later.
        GameConstants.pick_count++;
        // Shows progress as count over target. The target comes from customer_arr at the level
        // number minus one, so level 3 reads element 2.
        customer_count.GetComponent<UnityEngine.UI.Text>().text = GameConstants.pick_count.ToString() + " / " + Gameplay_Script_Handler.gsh.customer_arr[PlayerPrefs.GetInt(GameConstants.selectedPref, 0) - 1];
        // Finds the passenger object by tag each time; its children 0 and 3 are the ones toggled
        // below.
        Civillian = GameObject.FindGameObjectWithTag("civillian");

        // Hides the gameplay buttons and swaps the driving camera for the cutscene for 3.8 seconds
        // in total (0.8 then 3).
        Gameplay_Script_Handler._instance.hide_all_game_play_buttons();
        Cutscene.SetActive(true);
        RCCCamera.SetActive(false);

        yield return new WaitForSeconds(0.8f);

        yield return new WaitForSeconds(3f);

        RCCCamera.SetActive(true);
        Cutscene.SetActive(false);
        Gameplay_Script_Handler._instance.show_all_game_play_buttons();

        // Clears whichever of the two shared flags is set and hides the object paired with it:
        // check_joystick pairs with gp_3, and check_gp_3 pairs with joystick. The same block
        // follows each return to gameplay below.
        if (Gameplay_Script_Handler.gsh.check_joystick)
        {
            Gameplay_Script_Handler.gsh.check_joystick = false;
            Gameplay_Script_Handler.gsh.gp_3.SetActive(false);
        }

        if (Gameplay_Script_Handler.gsh.check_gp_3)
        {
            Gameplay_Script_Handler.gsh.check_gp_3 = false;

            Gameplay_Script_Handler.gsh.joystick.SetActive(false);
        }
        // Levels 1 and 3 have one passenger, so the drop target and its direction marker replace
        // the pickup marker straight away, and child 0 is shown.
        if (PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 1 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 3)
        {

            DropTarget.SetActive(true);
            pickup_direction.SetActive(false);
            drop_direction.SetActive(true);

            Civillian.SetActive(true);
            Civillian.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 2 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 4 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 5 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 8)
        {
            // Levels 2, 4, 5 and 8 show the drop target after each pickup; the first pickup shows
            // child 3 and the second shows child 0.
            DropTarget.SetActive(true);
            pickup_direction.SetActive(false);
            drop_direction.SetActive(true);

            if (GameConstants.pick_count == 1)
            {
                Civillian.SetActive(true);
                Civillian.transform.GetChild(3).gameObject.SetActive(true);
            }
            else if (GameConstants.pick_count == 2)
            {
                Civillian.SetActive(true);
                Civillian.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        else if (PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 6 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 7 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 10 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 9)
        {
            // Levels 6, 7, 9 and 10 take two pickups before a single drop. After the first pickup,
            // the second pickup zone replaces the first; after the second, the drop target and its
            // marker appear.
            if (GameConstants.pick_count == 1)
            {
                Civillian.SetActive(true);
                Civillian.transform.GetChild(3).gameObject.SetActive(true);
                second_pickup.SetActive(true);
                Gameplay_Script_Handler._instance.show_all_game_play_buttons();
                if (Gameplay_Script_Handler.gsh.check_joystick)
                {
                    Gameplay_Script_Handler.gsh.check_joystick = false;
                    Gameplay_Script_Handler.gsh.gp_3.SetActive(false);
                }

                if (Gameplay_Script_Handler.gsh.check_gp_3)
                {
                    Gameplay_Script_Handler.gsh.check_gp_3 = false;

                    Gameplay_Script_Handler.gsh.joystick.SetActive(false);
                }
                first_pickup.SetActive(false);
            }
            else if (GameConstants.pick_count == 2)
            {
                Civillian.SetActive(true);
                Civillian.transform.GetChild(0).gameObject.SetActive(true);
                DropTarget.SetActive(true);
                pickup_direction.SetActive(false);
                drop_direction.SetActive(true);
            }


        }



        // Shows this trigger's NextInstruction text, then removes the trigger object; levels not
        // listed in the branches above also reach these lines.
        Gameplay_Script_Handler._instance.showSecondaryObjective(NextInstruction);
        Destroy(this.gameObject);
    }

	/// <summary>
	/// Each level group runs its own drop sequence, and pick_count decides whether more passengers
	/// remain; it is reset to 0 whenever the level completes here.
	/// </summary>
	IEnumerator DropTriggerReached()
	{
        Debug.Log("DropTriggerEntered;");

        print(GameConstants.pick_count.ToString());

        Civillian = GameObject.FindGameObjectWithTag("civillian");


        // For level 2, a 1.5 second pause and a 3 second cutscene come first. The first drop then
        // hands control to the joystick controls instead of the vehicle, and the second drop
        // completes the level.
        if (PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 2)
        {
            yield return new WaitForSeconds(1.5f);

            Gameplay_Script_Handler._instance.hide_all_game_play_buttons();


            // Hides the passenger just delivered: child 3 came with the first pickup and child 0
            // with the second.
            if (GameConstants.pick_count == 1)
            {
                Civillian.transform.GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                Civillian.transform.GetChild(0).gameObject.SetActive(false);
            }

            Cutscene.SetActive(true);
            RCCCamera.SetActive(false);

            yield return new WaitForSeconds(3f);

            RCCCamera.SetActive(true);
            Cutscene.SetActive(false);

            // On a first drop the trigger object is kept, but the latch set in Reached stops it
            // from firing again.
            if (GameConstants.pick_count == 1)
            {
                // Deactivates the object tagged Player and shows joystick_controls with the images
                // on child 1 and its first child turned off. check_joystick is set so that a later
                // return to gameplay hides gp_3.
                player = GameObject.FindGameObjectWithTag("Player");
                player.SetActive(false);
                second_pickup.SetActive(true);

                Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
                joystick_controls.SetActive(true);

                joystick_controls.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().enabled = false;
                joystick_controls.transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
                Gameplay_Script_Handler.gsh.check_joystick = true;
                Gameplay_Script_Handler.gsh.check_gp_3 = false;




                first_pickup.SetActive(false);

            }
            else
            {
                // Reset so that the next level's pickups count from 1 again.
                GameConstants.pick_count = 0;

                Gameplay_Script_Handler._instance.show_all_game_play_buttons();

                if (Gameplay_Script_Handler.gsh.check_joystick)
                {
                    Gameplay_Script_Handler.gsh.check_joystick = false;
                    Gameplay_Script_Handler.gsh.gp_3.SetActive(false);
                }

                if (Gameplay_Script_Handler.gsh.check_gp_3)
                {
                    Gameplay_Script_Handler.gsh.check_gp_3 = false;

                    Gameplay_Script_Handler.gsh.joystick.SetActive(false);
                }
                Gameplay_Script_Handler._instance.level_complete_dailoug();
                Destroy(this.gameObject);

            }
        }
        else if (PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 4 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 5 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 8)
        {
            // Levels 4, 5 and 8 use the same timing as level 2, but a first drop activates the
            // second pickup zone and returns to normal driving controls.
            yield return new WaitForSeconds(1.5f);

            Gameplay_Script_Handler._instance.hide_all_game_play_buttons();


            if (GameConstants.pick_count == 1)
            {
                Civillian.transform.GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                Civillian.transform.GetChild(0).gameObject.SetActive(false);
            }

            Cutscene.SetActive(true);
            RCCCamera.SetActive(false);

            yield return new WaitForSeconds(3f);

            RCCCamera.SetActive(true);
            Cutscene.SetActive(false);

            if (GameConstants.pick_count == 1)
            {
                second_pickup.SetActive(true);

                Gameplay_Script_Handler.gsh.show_all_game_play_buttons();
                if (Gameplay_Script_Handler.gsh.check_joystick)
                {
                    Gameplay_Script_Handler.gsh.check_joystick = false;
                    Gameplay_Script_Handler.gsh.gp_3.SetActive(false);
                }

                if (Gameplay_Script_Handler.gsh.check_gp_3)
                {
                    Gameplay_Script_Handler.gsh.check_gp_3 = false;

                    Gameplay_Script_Handler.gsh.joystick.SetActive(false);
                }

                first_pickup.SetActive(false);
            }
            else
            {

                GameConstants.pick_count = 0;
                Gameplay_Script_Handler._instance.show_all_game_play_buttons();

                if (Gameplay_Script_Handler.gsh.check_joystick)
                {
                    Gameplay_Script_Handler.gsh.check_joystick = false;
                    Gameplay_Script_Handler.gsh.gp_3.SetActive(false);
                }

                if (Gameplay_Script_Handler.gsh.check_gp_3)
                {
                    Gameplay_Script_Handler.gsh.check_gp_3 = false;

                    Gameplay_Script_Handler.gsh.joystick.SetActive(false);
                }

                Gameplay_Script_Handler._instance.level_complete_dailoug();
                Destroy(this.gameObject);

            }
        }

        else if (PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 6 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 7 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 10 || PlayerPrefs.GetInt(GameConstants.selectedPref, 0) == 9)
        {
            // Levels 6, 7, 9 and 10 drop both passengers together, with no pause or cutscene, and
            // the level completes at once.
            Civillian.transform.GetChild(0).gameObject.SetActive(false);
            Civillian.transform.GetChild(3).gameObject.SetActive(false);
            GameConstants.pick_count = 0;

            Gameplay_Script_Handler._instance.show_all_game_play_buttons();

            if (Gameplay_Script_Handler.gsh.check_joystick)
            {
                Gameplay_Script_Handler.gsh.check_joystick = false;
                Gameplay_Script_Handler.gsh.gp_3.SetActive(false);
            }

            if (Gameplay_Script_Handler.gsh.check_gp_3)
            {
                Gameplay_Script_Handler.gsh.check_gp_3 = false;

                Gameplay_Script_Handler.gsh.joystick.SetActive(false);
            }

            Gameplay_Script_Handler._instance.level_complete_dailoug();
            Destroy(this.gameObject);


        }
        else
        {
            // Any other level, including 1 and 3, has a single drop: a pause, then the cutscene,
            // then level completion.
            yield return new WaitForSeconds(1.5f);

            Gameplay_Script_Handler._instance.hide_all_game_play_buttons();


            Civillian.transform.GetChild(0).gameObject.SetActive(false);

            Cutscene.SetActive(true);
            RCCCamera.SetActive(false);

            yield return new WaitForSeconds(3f);

            RCCCamera.SetActive(true);
            Cutscene.SetActive(false);
            Gameplay_Script_Handler._instance.show_all_game_play_buttons();

            if (Gameplay_Script_Handler.gsh.check_joystick)
            {
                Gameplay_Script_Handler.gsh.check_joystick = false;
                Gameplay_Script_Handler.gsh.gp_3.SetActive(false);
            }

            if (Gameplay_Script_Handler.gsh.check_gp_3)
            {
                Gameplay_Script_Handler.gsh.check_gp_3 = false;

                Gameplay_Script_Handler.gsh.joystick.SetActive(false);
            }

            Gameplay_Script_Handler._instance.level_complete_dailoug();
            Destroy(this.gameObject);
        }
    }
}
