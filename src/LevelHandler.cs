/*
 * Spawns the car chosen by GameConstants.carNumber at PlayerPos. For every object tagged "driver",
 * it activates whichever of the first two children is named "Driver" plus driverNumber
 * (driverNumber 2 matches "Driver2"); if neither matches, both are hidden. A matching child is
 * only enabled, and the other child keeps its state. The search runs after Instantiate, so tagged
 * objects inside the new car are included, and a coroutine logs the count again one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelHandler : MonoBehaviour
{
    public GameObject[] Car;
    public int CarNumber, driverNumber;
    public Transform PlayerPos;
    public GameObject instantiatedCar;
    public GameObject[] drivers;

    private void Start()
    {
        CarNumber = GameConstants.carNumber;
        driverNumber = GameConstants.driverNumber;
        instantiatedCar = Instantiate(Car[CarNumber], PlayerPos.position, PlayerPos.rotation);
        drivers = GameObject.FindGameObjectsWithTag("driver");

        Debug.Log("Car Number = " + CarNumber + "\t:\t" + "Driver Number = " + driverNumber);
        Debug.Log(drivers.Length + " = drivers.Length");
        for (int a = 0; a < drivers.Length; a++)
        {
            if (drivers[a].transform.GetChild(0).gameObject.name == ("Driver" + driverNumber))
            {
                drivers[a].transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (drivers[a].transform.GetChild(1).gameObject.name == ("Driver" + driverNumber))
            {
                drivers[a].transform.GetChild(1).gameObject.SetActive(true);
            }
            else 
            {
                drivers[a].transform.GetChild(0).gameObject.SetActive(false);
                drivers[a].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
        StartCoroutine(logDriverCountLater());
    }

    IEnumerator logDriverCountLater()
    {
        yield return new WaitForSeconds(1);
        Debug.Log(drivers.Length + " = drivers.Length in coroutine");
    }
}
