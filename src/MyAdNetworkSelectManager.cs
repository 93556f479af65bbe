using UnityEngine;

/// <summary>
/// Where an ad network has no ad, the next one is tried; Flurry is the only network in this game.
/// </summary>
public class MyAdNetworkSelectManager : MonoBehaviour {

	public void ShowBanner_TryAnother() {
		Debug.Log("No other ad network to show a banner");
	}

	public void ShowInterstitial_TryAnother() {
		Debug.Log("No other ad network to show an interstitial");
	}
}
