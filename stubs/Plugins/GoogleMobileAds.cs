// Stand-in for the Google Mobile Ads (AdMob) plug-in: the interstitial is loaded once LoadAd is called, and Show
// reports the ad closed to the AdClosed handlers at once. AdSize only completes src's GoogleMobileAds fragment.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize {
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { loaded = true; }

		public bool IsLoaded() { return loaded; }

		public void Show() {
			if (!loaded) return;
			loaded = false;
			Debug.Log("AdMob interstitial " + adUnitId + " shown and closed");
			if (AdClosed != null) AdClosed(this, EventArgs.Empty);
		}
	}
}
