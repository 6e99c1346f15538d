// Stand-in for the ad service (GAdmobManager): shows no ads. It counts the interstitials asked for, and a
// rewarded ad, while one is ready, ends at once with its reward.
using System;
using UnityEngine;

public class GAdmobManager : MonoBehaviour
{
	public bool rewardReady = true;
	public int rewardQty = 10;
	public int interstitialCount;

	public void PopOutInterstitial()
	{
		interstitialCount++;
		Debug.Log("ad: interstitial");
	}

	public bool IsReadyReward() { return rewardReady; }

	public void ShowRewardAd(Action<bool, int> callback)
	{
		Debug.Log("ad: rewarded");
		callback(false == rewardReady, rewardReady ? rewardQty : 0);
	}
}
