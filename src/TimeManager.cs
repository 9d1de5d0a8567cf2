using UnityEngine;

/// <summary>
/// The round clock. timer counts scaled seconds while the round runs and the game is not paused;
/// a timeToComplete above 0 ends the round "Fail" when the timer reaches it, 0 means no limit.
/// </summary>
public class TimeManager : ALRORIOSingleton<TimeManager> {
	public float timer;
	public float timeToComplete;
	public bool isGamePaused;

	void Update () {
		if(!ALRORIOSingleton<GameManager>.I.inGame || isGamePaused)
			return;

		timer += Time.deltaTime;
		if(timeToComplete > 0 && timer >= timeToComplete)
			ALRORIOSingleton<GameManager>.I.EndGame("Fail");
	}
}
