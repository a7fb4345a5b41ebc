// Stand-in for the ChartboostSDK ad service: no ads are fetched or shown; it logs what it is asked.
using UnityEngine;

namespace ChartboostSDK {
	public enum CBLocation { Default }

	public static class Chartboost {
		static bool cached;
		public static void cacheInterstitial (CBLocation location) {
			cached = true;
			Debug.Log("Chartboost: interstitial cached at " + location);
		}
		public static void showInterstitial (CBLocation location) {
			Debug.Log("Chartboost: interstitial " + (cached ? "shown" : "not cached") + " at " + location);
		}
	}
}
