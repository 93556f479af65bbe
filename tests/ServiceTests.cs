/*
 * Checks the Facebook share fields and the Flurry ad flow by calling the managers and firing SDK
 * events, then reading FB.LastShare, saved coins and console lines.
 */
using System;
using Facebook.Unity;
using Prime31;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest {
	[Fact]
	public void FacebookSharesTheStoreLinkWithTheAppNameAndDescription() {
		StartGame();
		GameObject.Find("GameManager").GetComponent<MyFacebookManager>().FacebookAppShareForFree();
		Assert.Equal(new Uri(MyGameConstants.APP_WEB_URL), FB.LastShare.link);
		Assert.Equal(MyGameConstants.APP_NAME_DEFAULT, FB.LastShare.title);
		Assert.Equal("Four pictures: find the one that does not belong!", FB.LastShare.description);
		Assert.Contains("ShareLink success!", output.ToString());
	}

	[Fact]
	public void FlurryWithNoAdHandsOverToTheFallbackManagers() {
		StartGame();
		MyFlurryManager flurry = GameObject.Find("GameManager").GetComponent<MyFlurryManager>();
		// An Empty banner size fetches nothing.
		flurry.ShowBanner(MyBannerSizeEnum.Empty);
		Assert.Equal(0, Count("Flurry fetch"));
		// With no ad received, banner, interstitial and video each log their fallback line once.
		flurry.ShowBanner(MyBannerSizeEnum.Banner);
		flurry.ShowInterstitial();
		flurry.PlayVideo();
		Assert.Equal(1, Count("No other ad network to show a banner"));
		Assert.Equal(1, Count("No other ad network to show an interstitial"));
		Assert.Equal(1, Count("No video available"));
	}

	[Fact]
	public void FlurryShowsAReceivedBannerOnceAndPaysForACompletedVideoOnce() {
		Player(10, 5);
		StartGame();
		GameObject.Find("GameManager").GetComponent<MyFlurryManager>().ShowBanner(MyBannerSizeEnum.Banner);
		// A banner received twice is displayed once. A video received twice pays nothing, and only
		// the completion event adds COIN_WATCH_VIDEO.
		FlurryAndroidManager.spaceDidReceiveAdEvent(MyGameConstants.FLURRY_ID_BANNER);
		FlurryAndroidManager.spaceDidReceiveAdEvent(MyGameConstants.FLURRY_ID_BANNER);
		Assert.Equal(1, Count("Flurry display: " + MyGameConstants.FLURRY_ID_BANNER));
		FlurryAndroidManager.spaceDidReceiveAdEvent(MyGameConstants.FLURRY_ID_VIDEO);
		FlurryAndroidManager.spaceDidReceiveAdEvent(MyGameConstants.FLURRY_ID_VIDEO);
		Assert.Equal(10, MyPlayerPrefsManager.loadCoin());
		FlurryAndroidManager.onVideoCompletedEvent(MyGameConstants.FLURRY_ID_VIDEO);
		Assert.Equal(10 + MyGameConstants.COIN_WATCH_VIDEO, MyPlayerPrefsManager.loadCoin());
	}
}
