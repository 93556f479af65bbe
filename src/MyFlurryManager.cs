/*
 * Starts Flurry analytics and drives Flurry ad spaces for banners, interstitials and video. Show
 * and play calls only fetch an ad; display happens later in spaceDidReceiveAdEvent. A fetch that
 * fails or finds nothing hands the request to AdNetworkSelectManager or VideoAdManager to try
 * another network. Each event is matched to its space by comparing the space name with the three
 * FLURRY_ID constants.
 */
using UnityEngine;
using Prime31;
using System;

public class MyFlurryManager : MonoBehaviour {
	public MyAdNetworkSelectManager AdNetworkSelectManager;
	public MyVideoAdManager VideoAdManager;
	
	/// <summary>
	/// Cleared by each fetch and set by the first display, so repeated receive events for one fetch
	/// show the ad only once.
	/// </summary>
	private bool isBannerVisible = false;
	private bool isInterstitialVisible = false;
	
	/// <summary>
	/// Subscribes to the static Flurry events; OnDisable removes the same ten handlers, so events
	/// stop reaching this object while it is disabled.
	/// </summary>
	void OnEnable() {
		// listen for adAvailableForSpaceEvents to know when FlurryAds.displayAd will succeed
		FlurryAndroidManager.adAvailableForSpaceEvent += adAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent += adNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent += onAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent += onApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent += onRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent += spaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent += spaceDidReceiveAdEvent;
		FlurryAndroidManager.onAdClickedEvent += onAdClickedEvent;
		FlurryAndroidManager.onAdOpenedEvent += onAdOpenedEvent;
		FlurryAndroidManager.onVideoCompletedEvent += onVideoCompletedEvent;
	}
	void OnDisable() {
		// remove listners
		FlurryAndroidManager.adAvailableForSpaceEvent -= adAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent -= adNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent -= onAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent -= onApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent -= onRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent -= spaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent -= spaceDidReceiveAdEvent;
		FlurryAndroidManager.onAdClickedEvent -= onAdClickedEvent;
		FlurryAndroidManager.onAdOpenedEvent -= onAdOpenedEvent;
		FlurryAndroidManager.onVideoCompletedEvent -= onVideoCompletedEvent;
	}
	
	/// <summary>
	/// Runs once, after OnEnable has already subscribed the handlers.
	/// </summary>
	void Start() {
		FlurryAnalytics.startSession(MyGameConstants.FLURRY_APP_API_KEY, true);
		FlurryAds.enableAds(false);
	}
	
	//////////////////////////////////////////////////////////////////////

	public void ShowBanner(MyBannerSizeEnum selectedBannerSize) {

		// An Empty size requests nothing and leaves isBannerVisible as it was.
		if (selectedBannerSize.Equals(MyBannerSizeEnum.Empty)) { 
			return;
		}

		// Reset before fetching so the next receive event for the banner space displays it.
		isBannerVisible = false;
		FlurryAds.fetchAdsForSpace(MyGameConstants.FLURRY_ID_BANNER, FlurryAdPlacement.BannerTop);
	}
	
	public void ShowInterstitial() {
		isInterstitialVisible = false;
		FlurryAds.fetchAdsForSpace(MyGameConstants.FLURRY_ID_INTERSTITIAL, FlurryAdPlacement.FullScreen);
	}
	
	public void PlayVideo() {
		// Video has no visibility guard, so each received event displays it again; coins are given
		// only when it completes.
		FlurryAds.fetchAdsForSpace(MyGameConstants.FLURRY_ID_VIDEO, FlurryAdPlacement.FullScreen);
	}
	
	/// <summary>
	/// isBannerVisible is left as it is here; it is reset only by the next ShowBanner.
	/// </summary>
	public void DestroyBanner() {
		Debug.Log("My Flurry DestroyBanner");
		FlurryAds.removeAd(MyGameConstants.FLURRY_ID_BANNER);
	}
	
	
	//////////////////////////////////////////////////////////////////////
	
	// corresponds to fetchAdsForSpace
	void adAvailableForSpaceEvent(string adSpace) {
		Debug.Log("My Flurry adAvailableForSpaceEvent: " + adSpace);
	}
	
	// corresponds to fetchAdsForSpace
	void adNotAvailableForSpaceEvent(string adSpace) {
		Debug.Log("My Flurry adNotAvailableForSpaceEvent: " + adSpace);
		// Not-available and fail-to-receive are handled alike; the interstitial and video spaces
		// remove their ad before falling back, while the banner space does not.
		if (adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER)) {
			AdNetworkSelectManager.ShowBanner_TryAnother();
			isBannerVisible = false;
		} else if (adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL)) {
			FlurryAds.removeAd(adSpace);
			AdNetworkSelectManager.ShowInterstitial_TryAnother();
			isInterstitialVisible = false;
		} else if (adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO)) {
			FlurryAds.removeAd(adSpace);
			VideoAdManager.ShowVideo_TryAnother();
		}
	}
	
	// corresponds to fetchAdsForSpace
	void spaceDidFailToReceiveAdEvent(string adSpace) {
		Debug.Log("My Flurry spaceDidFailToReceiveAdEvent: " + adSpace);
		if (adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER)) {
			AdNetworkSelectManager.ShowBanner_TryAnother();
			isBannerVisible = false;
		} else if (adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL)) {
			FlurryAds.removeAd(adSpace);
			AdNetworkSelectManager.ShowInterstitial_TryAnother();
			isInterstitialVisible = false;
		} else if (adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO)) {
			FlurryAds.removeAd(adSpace);
			VideoAdManager.ShowVideo_TryAnother();
		}
	}
	
	// corresponds to fetchAdsForSpace
	void spaceDidReceiveAdEvent(string adSpace) {
		Debug.Log("My Flurry spaceDidReceiveAdEvent: " + adSpace);
		if (adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER)) {
			if (!isBannerVisible) {
				FlurryAds.displayAd(MyGameConstants.FLURRY_ID_BANNER, FlurryAdPlacement.BannerTop, 1000);
				isBannerVisible = true;
			}
		} else if (adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL)) {
			if (!isInterstitialVisible) {
				FlurryAds.displayAd(MyGameConstants.FLURRY_ID_INTERSTITIAL, FlurryAdPlacement.FullScreen, 1000);
				isInterstitialVisible = true;
			}
		} else if (adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO)) {
			FlurryAds.displayAd(MyGameConstants.FLURRY_ID_VIDEO, FlurryAdPlacement.FullScreen, 1000);
		}
	}
	
	void onVideoCompletedEvent(string adSpace) {
		// The ad is removed for any space that reports completion, but only the video space earns
		// coins through VideoAdManager.
		FlurryAds.removeAd(adSpace);
		if (adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO)) {
			VideoAdManager.giveCoinsForPlayingVideo();
		}
		Debug.Log("My Flurry onVideoCompletedEvent: " + adSpace);
	}
	
	void onAdClosedEvent(string adSpace) {
		Debug.Log("My Flurry onAdClosedEvent: " + adSpace);
		// The closed ad is removed from its space; the visibility flags are untouched, so they
		// reset only on the next fetch.
		FlurryAds.removeAd(adSpace);
	}
	
	/// <summary>
	/// This handler and the three after it only log.
	/// </summary>
	void onApplicationExitEvent(string adSpace) {
		Debug.Log("My Flurry onApplicationExitEvent: " + adSpace);
	}
	
	void onRenderFailedEvent(string adSpace) {
		Debug.Log("My Flurry onRenderFailedEvent: " + adSpace);
	}
	
	void onAdClickedEvent(string adSpace) {
		Debug.Log("My Flurry onAdClickedEvent: " + adSpace);
	}
	
	void onAdOpenedEvent(string adSpace) {
		Debug.Log("My Flurry onAdOpenedEvent: " + adSpace);
	}
}
