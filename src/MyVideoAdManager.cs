/*
 * Adds the video reward to the saved coins, or logs that no video exists.
 */
using UnityEngine;

public class MyVideoAdManager : MonoBehaviour {

	public void giveCoinsForPlayingVideo() {
		MyPlayerPrefsManager.saveCoin(MyPlayerPrefsManager.loadCoin() + MyGameConstants.COIN_WATCH_VIDEO);
	}

	public void ShowVideo_TryAnother() {
		Debug.Log("No video available");
	}
}
