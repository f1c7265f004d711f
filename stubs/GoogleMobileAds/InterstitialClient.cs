// Stand-in for the ad network's interstitial client: no ad network is reached; it prints each call, and
// SetInAppPurchaseParams only keeps what it is given: it never makes a purchase.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds {
	internal class InterstitialClient : IGoogleMobileAdsInterstitialClient {
		bool loaded;
		IInAppPurchaseListener listener;
		string androidPublicKey;

		public void CreateInterstitialAd(string adUnitId) {
			Debug.Log("interstitial created: " + adUnitId);
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			Debug.Log("interstitial loaded");
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void ShowInterstitial() {
			Debug.Log(loaded ? "interstitial shown" : "interstitial error: no ad is loaded");
			loaded = false;
		}

		public void DestroyInterstitial() {
			loaded = false;
			Debug.Log("interstitial destroyed");
		}

		public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey) {
			this.listener = listener;
			this.androidPublicKey = androidPublicKey;
		}
	}
}
