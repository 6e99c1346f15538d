using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A booster offer: the slot's prefab name, a display name, the item, its count and its price in berries.
/// </summary>
public class PBoosterItem {
    public int seq;
    public string prefabName;
    public string name;
    public PItemManager.E_TYPE type;
    public int count;
    public int berry;

    public PBoosterItem(string prefabName, string name, PItemManager.E_TYPE type, int count, int berry) {
        this.prefabName = prefabName;
        this.name = name;
        this.type = type;
        this.count = count;
        this.berry = berry;
    }
}

public class PPackage {
    public string prefabName;
    public int berry;
    public List<PBoosterItem> items;

    public PPackage(string prefabName, int berry, params PBoosterItem[] items) {
        this.prefabName = prefabName;
        this.berry = berry;
        this.items = new List<PBoosterItem>(items);
    }
}

public class PVipItem {
    public int seq;
    public string prefabName;
    public PItemManager.E_TYPE type;
    public int count;
    public int berry;
    public int clover;
}

/// <summary>
/// How long a VIP offer runs.
/// </summary>
public class PVipStatus {
    public DateTime expireTime;

    public bool IsExpired() {
        return expireTime <= DateTime.UtcNow;
    }

    /// <summary>
    /// Whole days left; "0" on the last day.
    /// </summary>
    public string GetRemainDay() {
        return ((int)(expireTime - DateTime.UtcNow).TotalDays).ToString();
    }
}

/// <summary>
/// The shop's offers and what the player bought: first-purchase slots, packages and VIP offers.
/// </summary>
public class PShopManager : MonoBehaviour {
    public List<PPackage> listPackage = new List<PPackage>();
    public List<PVipItem> listVip = new List<PVipItem>();
    public List<PVipStatus> listVipStatus = new List<PVipStatus>();
    public List<int> listBuyFirst = new List<int>();
    public int buyPackageCount = 0;
    public bool changed = false;

    void Awake() {
        // Prices and contents are those PUIShopPackageIap charges and grants.
        listPackage.Add(new PPackage("Package-A", 70, Item(PItemManager.E_TYPE.PetDelete, 3), Item(PItemManager.E_TYPE.ChangePos, 3), Item(PItemManager.E_TYPE.MoveInc, 3)));
        listPackage.Add(new PPackage("Package-B", 150, Item(PItemManager.E_TYPE.ChangePos, 3), Item(PItemManager.E_TYPE.Bomb, 3), Item(PItemManager.E_TYPE.Heart, 5)));
        listPackage.Add(new PPackage("Package-C", 270, Item(PItemManager.E_TYPE.ChangePos, 3), Item(PItemManager.E_TYPE.Cross, 5), Item(PItemManager.E_TYPE.Bomb, 10)));
        listPackage.Add(new PPackage("Package-D", 340, Item(PItemManager.E_TYPE.ChangePos, 10), Item(PItemManager.E_TYPE.Cross, 10), Item(PItemManager.E_TYPE.Bomb, 10), Item(PItemManager.E_TYPE.Unicorn, 5)));

        // VIP offers: one running for days, one on its last day, one expired.
        AddVip(PItemManager.E_TYPE.Bomb, 3, 20, 5, 3.5);
        AddVip(PItemManager.E_TYPE.Unicorn, 2, 30, 5, 0.5);
        AddVip(PItemManager.E_TYPE.Cross, 5, 25, 5, -1);
    }

    PBoosterItem Item(PItemManager.E_TYPE type, int count) {
        return new PBoosterItem("Booster-" + (int)type, type.ToString(), type, count, 0);
    }

    void AddVip(PItemManager.E_TYPE type, int count, int berry, int clover, double days) {
        int seq = listVip.Count;
        listVip.Add(new PVipItem() { seq = seq, prefabName = "VIP-" + seq, type = type, count = count, berry = berry, clover = clover });
        listVipStatus.Add(new PVipStatus() { expireTime = DateTime.UtcNow.AddDays(days) });
    }

    public bool isAlreadyBuyFirst(int slot) {
        return listBuyFirst.Contains(slot);
    }

    public void BuyFirst(int slot) {
        listBuyFirst.Add(slot);
        changed = true;
    }

    public void BuyPackageItem() {
        buyPackageCount++;
        changed = true;
    }

    /// <summary>
    /// One more day for the offer; an expired offer runs again from now.
    /// </summary>
    public void IncDay(int seq) {
        var status = listVipStatus[seq];
        status.expireTime = (status.IsExpired() ? DateTime.UtcNow : status.expireTime).AddDays(1);
        changed = true;
    }
}
