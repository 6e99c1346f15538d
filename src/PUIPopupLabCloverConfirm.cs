/*
 * Asks the player to confirm a clover spend. Init puts desc into the PopLab_needclover text, and
 * OnYes runs cbYes, if set, before hiding the popup.
 */
using System;
using UnityEngine;

public class PUIPopupLabCloverConfirm : PUIBase {
    public UILabel lbMsg;
    public Action cbYes = null;

    public void Init(string desc) {
        lbMsg.text = string.Format(Localization.Get("PopLab_needclover", true), desc);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnNo");
    }

    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void OnYes() {
        if (null != cbYes) {
            cbYes();
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Escape maps here, so backing out hides the popup without running cbYes.
    /// </summary>
    public void OnNo() {
        gameObject.SetActive(false);
    }
}
