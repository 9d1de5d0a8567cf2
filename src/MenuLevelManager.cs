using UnityEngine;

public class MenuLevelManager : ALRORIOSingleton<MenuLevelManager> {
	// MenuNextLevel starts "Level " + (unlockedLevelCount + 1).
	public int unlockedLevelCount;
}
