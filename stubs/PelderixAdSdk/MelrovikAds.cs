// Stand-in for the ad SDK: an ad service is not rebuilt here. Each request writes one line and no ad is shown.
using System;

namespace PelderixAdSdk
{
	public static class MelrovikAds
	{
		public static void logScreen(string screen) { Console.WriteLine("ads: screen " + screen); }
		public static void getBanner(string place, int position, bool show) { Console.WriteLine("ads: banner " + place); }
		public static void destroyBanners() { Console.WriteLine("ads: banners destroyed"); }
		public static void getInterestitial(string place) { Console.WriteLine("ads: interstitial " + place); }
	}
}
