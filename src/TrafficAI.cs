/*
 * Stops a walker on its spline path and switches it to an idle animation while the player is
 * inside its trigger. The walk resumes once the player has been gone for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficAI : MonoBehaviour
{
    public bool isInTrigger;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            isInTrigger = true;
            this.gameObject.GetComponent<SWS.splineMove>().Pause(0);
            this.gameObject.GetComponent<Animation>().Play("Idle");
            StartCoroutine(WaitForTraffic());
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            isInTrigger = false;
        }
    }

    IEnumerator WaitForTraffic()
    {
        yield return new WaitUntil(() => !isInTrigger);
        yield return new WaitForSeconds(0.5f);
        // Checks again after the delay so that a player who comes back within 0.5 seconds keeps
        // the walker paused.
        yield return new WaitUntil(() => !isInTrigger);
        this.gameObject.GetComponent<SWS.splineMove>().Resume();
        this.gameObject.GetComponent<Animation>().Play("FemaleWalking");
    }

}
