// Stand-in for the ad services: nothing is shown; each call writes what would be shown to standard error.
using System;

public static class AdInitializer
{
	public static void ShowBannerView () { Console.Error.WriteLine ("Ad: banner shown"); }
	public static void HideBannerView () { Console.Error.WriteLine ("Ad: banner hidden"); }
	public static void ShowAdmobIntestetial () { Console.Error.WriteLine ("Ad: interstitial shown"); }
	public static void ShowChartboost () { Console.Error.WriteLine ("Ad: Chartboost shown"); }
}
