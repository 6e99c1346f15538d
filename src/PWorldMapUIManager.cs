using UnityEngine;

/// <summary>
/// The world map's popups, and click events bound in code.
/// </summary>
public class PWorldMapUIManager : MonoBehaviour {
    public PUIBase uiPopupNotEnoughClover;
    public PUIBase uiPopupNotEnoughBerry;
    public PUIBase uiPopupConfirmItemPurchase;
    public PUIBase uiPopupCheckMailBox;
    public PUIBase uiPopupNoResponse;
    public PUIPopupWrongCouponNumber uiPopupWrongCouponNumber;
    public PUIPopupQuestNotify uiPopupQuestNotify;
    public PUIPopupQuest uiPopupQuest;
    public PUIPopupRoulette uiPopupRoulette;
    public PUIPopupRouletteResult uiPopupRouletteResult;
    public PUIWorldMapLoading uiWorldMapLoading;
    public PUIPopupHeartShop uiPopupHeartShop;
    public PUIPopupLevel uiPopupLevel;
    public PUIPopupLevelLocked uiPopupLevelLocked;

    /// <summary>
    /// Sets the delegate's parameters to args, in order, and adds it to the trigger's clicks.
    /// </summary>
    public void SetClickEvent(UIEventTrigger trigger, EventDelegate del, params object[] args) {
        for (int i = 0; i < args.Length && i < del.parameters.Length; i++) {
            del.parameters[i].value = args[i];
        }
        trigger.onClick.Add(del);
    }
}
