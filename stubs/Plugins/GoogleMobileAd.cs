// Stand-in for the GoogleMobileAd (AdMob) plugin: no ad is served; each call is printed.
using System;

public static class GoogleMobileAd {
	public static void LoadInterstitialAd() { Console.WriteLine("[GoogleMobileAd] LoadInterstitialAd"); }
	public static void ShowInterstitialAd() { Console.WriteLine("[GoogleMobileAd] ShowInterstitialAd"); }
}
