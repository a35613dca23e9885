/*
 * Animates a coin reward on MyText: after a short delay it enlarges the text and counts up in
 * steps of 10, playing a coin sound each step. It then restores the scale and nearly freezes game
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LetterTyping : MonoBehaviour 
{
	public Text MyText;

	public void startPrinting(int coins)
	{
        StartCoroutine(StartTextAnimation(coins));
	}

	IEnumerator StartTextAnimation(int loopLength)
	{
		yield return new WaitForSeconds(0.005f);
		MyText.gameObject.transform.localScale = new Vector3 (1.4f,1.4f,1.4f);
		for (int i = 0; i <= loopLength; i+=10) {
			MyText.text = "+" + i + " Coins added";
			SoundManager_Script._instance.CoinsAddedSound();
			yield return new WaitForSeconds(0.0008f);
		}
		MyText.gameObject.transform.localScale = new Vector3 (1f,1f,1f);
        Time.timeScale = 0.0000001f;
    }
}
