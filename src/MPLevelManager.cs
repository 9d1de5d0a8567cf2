using UnityEngine;

public class MPLevelManager : ALRORIOSingleton<MPLevelManager> {
	// The online levels offered in the menu, and the one picked by SetSelectedLevel.
	public GameObject[] mpLevels;
	public int selectedLevelIndex;
}
