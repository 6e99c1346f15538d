/*
 * A popup that hides on OnClose; while it is enabled, the escape manager routes back to OnClose.
 */
using UnityEngine;

public class PUIPopupGetCrossAdsRewards : PUIBase {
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
    }
}
