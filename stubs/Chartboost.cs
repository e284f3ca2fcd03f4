// Stand-in for the Chartboost SDK: it caches no ad, and prints what it was asked to cache.
namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		public static readonly CBLocation GameOver = new CBLocation("GameOver");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location) { System.Console.WriteLine("Chartboost: cache interstitial at " + location); }
		public static void cacheRewardedVideo(CBLocation location) { System.Console.WriteLine("Chartboost: cache rewarded video at " + location); }
	}
}
