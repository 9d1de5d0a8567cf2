/*
 * When enabled, overrides TimeManager's countdown with this level's time at start; PauseTime
 * toggles isPaused.
 */
using UnityEngine;

public class LevelTime : MonoBehaviour {
public bool isEnabled;
public float timeToComplete;
public bool isPaused;

void Start ()
	{
	if(isEnabled == true)
		ALRORIOSingleton<TimeManager>.I.timeToComplete = timeToComplete;
	}

public  void PauseTime(){
		if(isPaused == false){
		isPaused = true;
		}
	else 
	{
	isPaused = false;
		}
	}
}
