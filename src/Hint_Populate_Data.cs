using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hint_Populate_Data : MonoBehaviour {
	public string[] hint_data;
	public int display_hintNumber, previousHint;

	public static bool enableHints;

	void Start () {
		if (enableHints) {
			previousHint = -1;
			StartCoroutine(showHint());
		}
	}

	IEnumerator showHint () {
		// A repeat of the last hint is thrown away and drawn again in a new coroutine on the next
		// frame, so one hint stays shown.
		display_hintNumber = UnityEngine.Random.Range(0, hint_data.Length);
		if (display_hintNumber != previousHint) {
			GetComponent<Text>().text = "Hint: " + hint_data[display_hintNumber];
			previousHint = display_hintNumber;
			yield return new WaitForSeconds(2f);
			// Each shown hint starts a new coroutine instead of looping; this one then ends, so one
			// keeps going until this object is stopped.
			StartCoroutine(showHint());
		} else {
			yield return null;
			StartCoroutine(showHint());
		}
	}
}
