/*
 * While enabled, bgImg and textLabel blink together: they are hidden, then shown, every 0.3
 * seconds, a 0.6-second cycle. Disabling stops the blink and leaves both hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SloMoCamUI : MonoBehaviour {

	public GameObject bgImg;
	public GameObject textLabel;
	private Coroutine blinkRoutine;

	// Use this for initialization
	void OnEnable () {
		bgImg.SetActive(true);
		textLabel.SetActive(true);
		blinkRoutine = StartCoroutine(Blink());
	}

	void OnDisable (){
		if(blinkRoutine != null){
			StopCoroutine(blinkRoutine);
			blinkRoutine = null;
		}
		bgImg.SetActive(false);
		textLabel.SetActive(false);
	}

	IEnumerator Blink(){
		while(true){
			yield return new WaitForSeconds(0.3f);
			bgImg.SetActive(false);
			textLabel.SetActive(false);
			yield return new WaitForSeconds(0.3f);
			bgImg.SetActive(true);
			textLabel.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
