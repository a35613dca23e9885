/*
 * When the player enters, turns on the shared SecDropObjective after a 1.2 second delay. Disabling
 * the BoxCollider right after starting the coroutine stops later entries from starting another
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SecondDestinationOBjective : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("InSecObj");

            StartCoroutine(DelayedObjOn());

            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    public IEnumerator DelayedObjOn()
    {
        Debug.Log("InSecObj1");

            yield return new WaitForSeconds(1.2f);
            Gameplay_Script_Handler.gsh.SecDropObjective.SetActive(true);
            Debug.Log("InSecObj2");

    }
}
