// Stand-in for the Google Mobile Ads plug-in: ads load at once (no network) and the console is
// their screen, one Debug.Log line for each ad shown or hidden.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public enum AdSize { Banner }

	public enum AdPosition { Bottom }

	public class InterstitialAd {
		string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			loaded = true;
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {
			if (loaded)
				Debug.Log ("Interstitial shown: " + adUnitId);
			loaded = false;
		}
	}

	// A banner shows once loaded.
	public class BannerView {
		string adUnitId;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			Show ();
		}

		public void Show () {
			Debug.Log ("Banner shown: " + adUnitId);
		}

		public void Hide () {
			Debug.Log ("Banner hidden: " + adUnitId);
		}
	}
}
