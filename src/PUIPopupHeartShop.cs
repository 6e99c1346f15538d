using System;
using UnityEngine;

/// <summary>
/// Sells hearts for berries: 1 for 20, 3 for 60, 5 for 100, 8 for 144.
/// </summary>
public class PUIPopupHeartShop : PUIBase {
    public UILabel lbChargeTime;
    string cacheTime;

    [Header("Heart Prices")]
    public UILabel heartPrice1;
    public UILabel heartPrice3;
    public UILabel heartPrice5;
    public UILabel heartPrice8;

    // 인 게임에서 왔을 경우 결제하지 않고 뒤로가기 했을때
    // 퇴장 시키는데 트리거용.
    public bool inGameContinue {
        get; 
        set;
    }

    public Action cbAfterAd = null;
    public void Init(Action cb = null) {
        this.cbAfterAd = cb;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // These label prices must stay equal to the amounts charged in OnBuy.
        heartPrice1.text = 20.ToString();
        heartPrice3.text = 60.ToString();
        heartPrice5.text = 100.ToString();
        heartPrice8.text = 144.ToString();

        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
    }

    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    void FixedUpdate() {
        UpdateTime();
    }

    void UpdateTime() {
        string expireTime = GSingletonMono<PUserManager>.Inst.HeartExpiredTime;
        // Relabels only when the expiry string changes, not every fixed step.
        if (cacheTime == expireTime) return;

        cacheTime = expireTime;
        lbChargeTime.text = string.Format(Localization.Get("HS_charging", true), expireTime);
    }

    public void OnClose() {
        gameObject.SetActive(false);

        if (inGameContinue) {
            // 일단 무조건 팝아웃으로 리턴
            GSingletonMono<PUIManager>.Inst.uiPopupLevelFail.Show();
            inGameContinue = false;
        }

        GSingletonMono<GAdmobManager>.Inst.PopOutInterstitial();
    }

    /// <summary>
    /// The in-game continue branch runs only when AddHearts bought the hearts; an unknown pack name
    /// or too few berries leaves it for OnClose.
    /// </summary>
    public void OnBuy(string packName) {
        bool bought = false;
        switch (packName) {
            case "Heart 1":
                bought = AddHearts(20, 1);
                break;
            case "Heart 3":
                bought = AddHearts(60, 3);
                break;
            case "Heart 5":
                bought = AddHearts(100, 5);
                break;
            case "Heart 8":
                bought = AddHearts(144, 8);
                break;
        }

        if (bought && inGameContinue) {
            // One heart of the purchase is spent at once to restart the level.
            GSingletonMono<PUserManager>.Inst.Heart--;
            GSingletonMono<PPlayManager>.Inst.Reset();
            inGameContinue = false;
        }
    }

    /// <summary>
    /// Declines with the not-enough-berry popup when the balance is short; otherwise deducts, adds
    /// hearts, closes and shows the purchase confirmation. Returns whether it bought.
    /// </summary>
    public bool AddHearts(int berry, int heart)
    {
        if (berry > GSingletonMono<PUserManager>.Inst.Berry)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
            return false;
        }

        GSingletonMono<PUserManager>.Inst.Berry -= berry;
        GSingletonMono<PUserManager>.Inst.Heart += heart;

        gameObject.SetActive(false);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);
        return true;
    }
}
