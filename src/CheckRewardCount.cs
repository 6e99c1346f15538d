using System;
using UnityEngine;

/// <summary>
/// The day's allowance of rewarded ads: three a day, a new allowance on a new day.
/// </summary>
public class CheckRewardCount : MonoBehaviour {
    public const int MAX_ADS = 3;

    public int adsCounter = 0;
    public float progressValue = 1f;
    public DateTime adsDay = DateTime.MinValue;

    public bool isAvailable {
        get { return adsCounter < MAX_ADS; }
    }

    public void CheckAdsCount() {
        if (DateTime.Today == adsDay) {
            return;
        }

        adsDay = DateTime.Today;
        adsCounter = 0;
        progressValue = 1f;
    }
}
