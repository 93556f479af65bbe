/*
 * Shares the app's store link through the Facebook SDK, initializing it and logging in first when
 * needed. Control passes on through callbacks: FB.Init calls FacebookLogin, whose AuthCallback
 * calls FacebookFeedForFree once logged in, and ShareCallback only logs the outcome.
 * FacebookAppShareScreenshot shares nothing when already logged in, yet its init and login paths
 * still end in the same link share.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class MyFacebookManager : MonoBehaviour {

	//Useful fields
	public UILabel TopBarCoinLabel;
	
	//Facebook appShare actions
	public void FacebookAppShareForFree() {
		Debug.Log("Facebook. FacebookAppShareForCoins");

		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			Debug.Log("Facebook. if (!FB.IsInitialized)");

			FacebookInitialize();
		} else if (!FB.IsLoggedIn) {
			Debug.Log("Facebook. if (!FB.IsLoggedIn)");

			FacebookLogin();
		} else {
			Debug.Log("Facebook. if (is Initialized and Logged)");

			FacebookFeedForFree();
		}
	}

	public void FacebookAppShareScreenshot() {
		Debug.Log("Facebook. FacebookAppShareForCoins");
		
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			Debug.Log("Facebook. if (!FB.IsInitialized)");
			
			FacebookInitialize();
		} else if (!FB.IsLoggedIn) {
			Debug.Log("Facebook. if (!FB.IsLoggedIn)");
			
			FacebookLogin();
		} else {
			Debug.Log("Facebook. if (is Initialized and Logged)");
		}
	}

	
	//Facebook actions
	private void FacebookInitialize() {
		Debug.Log("Facebook. FacebookInitialize()");
		FB.Init(FacebookLogin, this.OnHideUnity);
	}
	
	private void FacebookLogin() {
		Debug.Log("Facebook. FacebookLogin()");
		List<string> perms = new List<string>(){"email"};
		FB.LogInWithReadPermissions(perms, this.AuthCallback);
	}

	private void AuthCallback(ILoginResult result) {
		// FB.IsLoggedIn is checked rather than the result object, so a cancelled or failed login
		// ends here with one log line.
		if (FB.IsLoggedIn) {
			FacebookFeedForFree();
		} else {
			Debug.Log("User cancelled login");
		}
	}

	private void FacebookFeedForFree() {
		Debug.Log("Facebook. FacebookFeed()");

		FacebookDelegate<IShareResult> callback = this.ShareCallback;

		FB.ShareLink(
			new System.Uri(MyGameConstants.APP_WEB_URL),
			Localization.Get("AppName"),
			Localization.Get("AppDescription"),
			null,
			callback
		);
	}

	private void ShareCallback (IShareResult result) {
		// Cancelled and error results are logged together; a success is logged with its post id
		// when one comes back.
		if (result.Cancelled || !string.IsNullOrEmpty(result.Error)) {
			Debug.Log("ShareLink Error: "+result.Error);
		} else if (!string.IsNullOrEmpty(result.PostId)) {
			// Print post identifier of the shared content
			Debug.Log(result.PostId);
		} else {
			// Share succeeded without postID
			Debug.Log("ShareLink success!");
		}
	}
	
	
	//Unity actions
	private void OnHideUnity(bool isGameShown) {
		Debug.Log("Facebook. OnHideUnity(bool isGameShown) isGameShown=" + isGameShown);
	}
}
