// Stand-ins for the ad networks' components on UIManager's reklamy objects (AppLovin, Unity Ads,
// Chartboost): they show no ad, and print which network was asked.
using UnityEngine;

public class Applovin_example : MonoBehaviour
{
	public bool pause;
	public void showAddFullScreen() { print("AppLovin: full-screen ad asked"); }
}

public class UnityAdsPlay : MonoBehaviour
{
	public void ShowAd() { print("Unity Ads: ad asked"); }
}

public class ChartBoostC : MonoBehaviour
{
	public void ShowCharboostAd() { print("Chartboost: ad asked"); }
}
