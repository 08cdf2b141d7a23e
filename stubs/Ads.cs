// Stand-ins for the ad networks (Unity Ads, AdMob) and the ad controller's play counter. There is
// no ad network here: nothing loads, and every show answers false.
using System;

public class UnityAdsHandler
{
	public static UnityAdsHandler Instance = new UnityAdsHandler();

	public bool IsReady() => false;

	public void ShowRewardedAd(Action<bool> done) => done?.Invoke(false);
}

public class AdmobHandler
{
	public static AdmobHandler Instance = new AdmobHandler();

	public void RequestInterstitial() => Console.WriteLine("AdMob: no interstitial loaded");

	public void ShowInterstitial(Action<bool> done) => done?.Invoke(false);

	public void RequestRewardVideo() => Console.WriteLine("AdMob: no reward video loaded");

	public void ShowRewardVideo(Action<bool> done) => done?.Invoke(false);
}

public class ADSController
{
	public static int playCount;
}
