/*
 * An item shop popup whose own code handles closing and a debug mode for currencies. With debug
 * set, Awake adds 100 berries, clovers and hearts, and each frame key 1 adds 100 of each again
 * while key 2 sets all three to zero. Escape maps to OnClose, which hides the popup and asks the
 * ad manager to pop out an interstitial.
 */
using UnityEngine;

public class PUIPopupItemShop : PUIBase {

    public bool debug = false;

    public override void Awake()
    {
        base.Awake();
        if (debug) {
            GSingletonMono<PUserManager>.Inst.Berry += 100;
            GSingletonMono<PUserManager>.Inst.Clover += 100;
            GSingletonMono<PUserManager>.Inst.Heart += 100;
        }
    }
    
    public override void OnEnable()
    {
        base.OnEnable();
        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
    }

    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void OnClose() {
        gameObject.SetActive(false);
        GSingletonMono<GAdmobManager>.Inst.PopOutInterstitial();
    }

    void Update() {
        if (debug == false) {
            return;
        }

        // Key 1 is checked first, and the return stops a frame from applying both keys.
        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            GSingletonMono<PUserManager>.Inst.Berry += 100;
            GSingletonMono<PUserManager>.Inst.Clover += 100;
            GSingletonMono<PUserManager>.Inst.Heart += 100;
            return;
        }

        if (Input.GetKeyDown(KeyCode.Alpha2)) {
            GSingletonMono<PUserManager>.Inst.Berry = 0;
            GSingletonMono<PUserManager>.Inst.Clover = 0;
            GSingletonMono<PUserManager>.Inst.Heart = 0;
            return;
        }
    }
}
