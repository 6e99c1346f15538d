using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One day of the daily gift calendar: the gift row, whether it is taken and its countdown's expiry.
/// </summary>
public class PDailyGiftStatus {
    public int csvSeq;
    public bool rewarded = false;
    public string expireTime = null;
}

/// <summary>
/// The player's balances, hearts that charge back over time, daily gift days and the stars of each
/// cleared stage.
/// </summary>
public class PUserManager : MonoBehaviour {
    public const int MAX_HEART = 5;
    public const int HEART_CHARGE_MINUTES = 20;

    public int Berry = 100;
    public int Clover = 30;
    public int Heart = MAX_HEART;
    public bool changed = false;

    // 하트 충전: hearts below the maximum come back one at a time
    public string heartExpireTime = null;
    PRemainTime heartRemainTime = new PRemainTime();

    // 일일 선물: one more day each day played
    public List<PDailyGiftStatus> listDailyGiftStatus = new List<PDailyGiftStatus>();
    public DateTime lastPlayDay = DateTime.MinValue;

    // 클리어한 스테이지의 별 수, index 0 is stage 1
    public List<int> listStageStar = new List<int>() { 3, 2, 1, 3 };

    /// <summary>
    /// Time left to the next heart as minutes:seconds; 00:00 while the hearts are full.
    /// </summary>
    public string HeartExpiredTime {
        get {
            int sec = null == heartExpireTime ? 0 : heartRemainTime.GetRemainSeconds();
            return string.Format("{0:00}:{1:00}", sec / 60, sec % 60);
        }
    }

    public int GetStar(int stageIndex) {
        return stageIndex <= listStageStar.Count ? listStageStar[stageIndex - 1] : 0;
    }

    void Update() {
        ChargeHeart();
        CheckDailyGift();
    }

    void ChargeHeart() {
        if (MAX_HEART <= Heart) {
            heartExpireTime = null;
            return;
        }

        if (false == heartRemainTime.Attach(heartExpireTime)) {
            heartRemainTime.Reset(0, HEART_CHARGE_MINUTES, 0);
            heartExpireTime = heartRemainTime.ToString();
        }

        if (0 < heartRemainTime.GetRemainSeconds()) {
            return;
        }

        Heart++;
        heartExpireTime = null;
        changed = true;
    }

    void CheckDailyGift() {
        if (DateTime.Today == lastPlayDay) {
            return;
        }

        lastPlayDay = DateTime.Today;
        listDailyGiftStatus.Add(new PDailyGiftStatus() { csvSeq = listDailyGiftStatus.Count + 1 });
        changed = true;
    }
}
