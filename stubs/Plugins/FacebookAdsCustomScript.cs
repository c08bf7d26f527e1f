// Stand-in for the Facebook Audience Network ad component: no ad is served; each call is printed.
using System;
using UnityEngine;

public class FacebookAdsCustomScript : MonoBehaviour {
	public void LoadBanner() { Console.WriteLine("[FacebookAdsCustomScript] LoadBanner"); }
	public void DestroyBanner() { Console.WriteLine("[FacebookAdsCustomScript] DestroyBanner"); }
	public void AntePreLoadAd() { Console.WriteLine("[FacebookAdsCustomScript] AntePreLoadAd"); }
	public void ShowInterstitial() { Console.WriteLine("[FacebookAdsCustomScript] ShowInterstitial"); }
}
