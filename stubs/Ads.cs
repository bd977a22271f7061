// Stand-in for the ad plugins (display and audio ads, interstitials), which can't be had here: each
// request is printed on standard output and no ad is shown.
using System;

public static class AdController {
	public const int TYPE_DISPLAY = 0;
	public const int TYPE_AUDIO = 1;

	public static void initAdWithSectionId(string sectionId, int type) {
		Console.WriteLine("ad: init " + sectionId + (type == TYPE_AUDIO ? " audio" : " display"));
	}
	public static void loadAdToCache() { Console.WriteLine("ad: load to cache"); }
	public static void loadAd() { Console.WriteLine("ad: load"); }
	public static void loadAudioAd() { Console.WriteLine("ad: load audio ad"); }
}

public static class AdmobIntestritial_JavaScript {
	public static void showInterstitial() { Console.WriteLine("ad: show interstitial"); }
}
