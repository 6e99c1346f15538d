/*
 * Builds a lab popup of nine list items and counts its openings. Awake adds PUIPopupLabNode to
 * LabItem-1 through LabItem-9 and passes each a zero-based index.
 */
using UnityEngine;

public class PUIPopupLab : PUIBase {
    public int viewCounter = 0;
    public GameObject infomatoin;

    public override void Awake() {
        base.Awake();

        // init
        for (int i=1;i<=9;i++) {
            var node = this.transform.Find("Animation/Panel (List)/Grid/LabItem-" + i.ToString()).gameObject.AddComponent<PUIPopupLabNode>();
            node.Init(i-1);
        }
    }

    public override void OnEnable() {

        base.OnEnable();
        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");

        // The check runs before the increment, so infomatoin is hidden from the fifth opening on,
        // when viewCounter is 4; nothing here shows it again.
        if (viewCounter > 3) {
            infomatoin.SetActive(false);
        }
        viewCounter++;
    }

    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void OnClose() {
        gameObject.SetActive(false);
        GSingletonMono<GAdmobManager>.Inst.PopOutInterstitial();
    }
}
