/*
 * Activates four groups of scene objects in turn, waiting one second before each group, so stepOne
 * appears one second after Start and the buttons last, after four seconds.
 */
using UnityEngine;
using System.Collections;

public class EndGameHelper : MonoBehaviour {

    public GameObject[] stepOne;
    public GameObject[] stepTwo;
    public GameObject[] stepThree;
    public GameObject[] buttons;


	// Use this for initialization
	void Start () {
        StartCoroutine(EnableThingsDelayed());
	}
    /// <summary>
    /// Runs as a coroutine, so each WaitForSeconds pauses only this sequence, in scaled game time,
    /// without blocking the frame.
    /// </summary>
    IEnumerator EnableThingsDelayed()
    {
        yield return new WaitForSeconds(1f);
        foreach (GameObject g in stepOne)
        {
            g.SetActive(true);
        }
        yield return new WaitForSeconds(1f);
        foreach (GameObject g in stepTwo)
        {
            g.SetActive(true);
        }
        yield return new WaitForSeconds(1f);
        foreach (GameObject g in stepThree)
        {
            g.SetActive(true);
        }
        yield return new WaitForSeconds(1f);
        foreach (GameObject g in buttons)
        {
            g.SetActive(true);
        }
    }
}
