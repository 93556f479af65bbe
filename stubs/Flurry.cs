// Stand-in for Prime31's Flurry plug-in (namespace Prime31), an ad service that is not rebuilt. No ad
// server is reachable, so every fetch answers spaceDidFailToReceiveAdEvent for its space; the other
// events are raised only by a caller's own call, as the native plug-in would raise them.
using System;

namespace Prime31 {
	public enum FlurryAdPlacement {
		BannerTop,
		FullScreen
	}

	public static class FlurryAndroidManager {
		public static Action<string> adAvailableForSpaceEvent, adNotAvailableForSpaceEvent, onAdClosedEvent,
			onApplicationExitEvent, onRenderFailedEvent, spaceDidFailToReceiveAdEvent, spaceDidReceiveAdEvent,
			onAdClickedEvent, onAdOpenedEvent, onVideoCompletedEvent;
	}

	public static class FlurryAnalytics {
		public static void startSession(string apiKey, bool enableCrashReporting) {
		}
	}

	public static class FlurryAds {
		public static void enableAds(bool enableTestAds) {
		}

		public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement adSize) {
			Console.WriteLine("Flurry fetch: " + adSpace + " (no ad server)");
			FlurryAndroidManager.spaceDidFailToReceiveAdEvent?.Invoke(adSpace);
		}

		public static void displayAd(string adSpace, FlurryAdPlacement adSize, long timeout) {
			Console.WriteLine("Flurry display: " + adSpace + " " + adSize);
		}

		public static void removeAd(string adSpace) {
			Console.WriteLine("Flurry remove: " + adSpace);
		}
	}
}
