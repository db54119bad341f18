// Stand-in for the Chartboost SDK: interstitials are cached at once (no network); showing one uses
// it up. Each raises its event, which the game's handlers log.
using System;
using System.Collections.Generic;

namespace ChartboostSDK {
	public enum CBLocation { Default, GameScreen, HomeScreen }

	public enum CBImpressionError { Internal }

#pragma warning disable 67 // the events that nothing here raises
	public static class Chartboost {
		public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial, willDisplayVideo;
		public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
		public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static readonly HashSet<CBLocation> cached = new HashSet<CBLocation> ();

		public static void cacheInterstitial (CBLocation location) {
			cached.Add (location);
			didCacheInterstitial?.Invoke (location);
		}

		public static bool hasInterstitial (CBLocation location) {
			return cached.Contains (location);
		}

		public static void showInterstitial (CBLocation location) {
			if (cached.Remove (location))
				didDisplayInterstitial?.Invoke (location);
		}
	}
}
