/*
 * Shows a notice popup titled with the localized GameNotice1_Title text, formatted with the app
 * version. While it is enabled, escape maps to OnClose, which hides it and asks the ad manager to
 * pop out an interstitial.
 */
using UnityEngine;

public class PUIPopupGameNotice : PUIBase {
    public UILabel updateTile;

    public void OnClose() {
        gameObject.SetActive(false);
        GSingletonMono<GAdmobManager>.Inst.PopOutInterstitial();
    }

    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
        updateTile.text = string.Format(Localization.Get("GameNotice1_Title", true), Application.version);
    }

    public void OpenFBGroup() {
        Application.OpenURL("https://community.example/groups/game-group/");
    }

    public void OpenFBPage() {
        Application.OpenURL("https://community.example/pages/game-page/");
    }
}
