using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's ad wrapper: interstitials and the banner go through the ad service.
/// </summary>
public class AdManager : ALRORIOSingleton<AdManager> {
	// Set while the banner is up; the in-game menu clears it when it hides the banner.
	public bool isNativeReady;

	public void DisplayInterstitial() {
		// Nothing is shown when the network has no ad ready.
		if(Advertisement.IsReady())
			Advertisement.Show();
	}

	public void DisplayBanner() {
		Advertisement.Banner.Show("banner");
		isNativeReady = true;
	}

	public void HideBanner() {
		Advertisement.Banner.Hide();
	}
}
