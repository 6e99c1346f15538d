/*
 * Redeems a coupon code typed into the popup's input and turns the result into mailbox entries.
 * OnClickOK passes the input text to the coupon call with OnIGAWorksCouponCB as its callback. On
 * error the callback shows the wrong-coupon popup with the returned message. Otherwise it closes
 * this popup, mails a fixed bundle chosen by the returned quantity and opens the mailbox check
 * popup. While the popup is enabled, escape maps to OnClickClose.
 */
using UnityEngine;

public class PUIPopupInputHungryCoupon : PUIBase {
    public UIInput uiInput;

    public override void OnEnable()
    {
        base.OnEnable();
        // Escape is routed to OnClickClose by name for as long as the popup stays enabled.
        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClickClose");
    }

    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void OnClickClose()
    {
        // Only hides the popup; OnDisable then removes it from the escape manager.
        gameObject.SetActive(false);
    }

    public void OnClickOK()
    {
        // The result arrives through the callback below; this popup stays open until that callback
        // runs.
        IGAWorksCoupon.Use(uiInput.value, OnIGAWorksCouponCB);
    }

    /// <summary>
    /// The only inputs it reads are error, msg and quantity, and quantity alone picks the bundle
    /// that is mailed.
    /// </summary>
    public void OnIGAWorksCouponCB(bool error, string msg, int itemKey, string itemName, long quantity) {
        // 쿠폰 번호 에러인 경우
        if (true == error) {
            // On error the popup closes, the returned message is shown unchanged in the
            // wrong-coupon popup, and nothing is mailed.
            gameObject.SetActive(false);
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupWrongCouponNumber.uiLableMsg.text = msg;
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupWrongCouponNumber.gameObject.SetActive(true);
            return;
        }

        // 커런 번호가 정상이라면 UI 바꿔야겠네요
        gameObject.SetActive(false);

        // 우편함에 추가
        switch (quantity) {
            case 1:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Clover, 10);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 3);
                break;
            // This bundle adds five entries: MoveInc, Cross and Bomb at 3 each, Heart 5 and Berry
            // 3.
            case 2:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.MoveInc, 3);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Cross, 3);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Bomb, 3);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 5);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 3);
                break;
            case 3:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Clover, 10);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 1);
                break;
            case 4:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Clover, 5);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 2);
                break;
            case 5:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Clover, 5);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 3);
                break;
            case 6:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 10);
                break;
            case 7:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 50);
                break;
            case 8:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Clover, 10);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 10);
                break;
            case 9:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Clover, 20);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 15);
                break;
            case 10:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Clover, 40);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 15);
                break;
            case 11:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Cross, 10);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Bomb, 10);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Unicorn, 10);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 200);
                break;
            case 12:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Clover, 20);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 5);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 15);
                break;
            case 13:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 5);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 10);
                break;
            // With six entries this is the longest list among cases 1 to 14.
            case 14:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Cross, 3);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Bomb, 3);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Unicorn, 3);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Clover, 20);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 5);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 30);
                break;
            // 246 is matched exactly like the other values; 15 to 245 and anything else with no
            // case mail nothing.
            case 246:
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.PetDelete, 2);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.ChangePos, 2);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.MoveInc, 2);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Cross, 2);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Bomb, 2);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Unicorn, 2);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Clover, 20);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 3);
                GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 35);
                break;
        }

        // 리셋되서 자동으로 우편함 팝업으로 내려갑니다.
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCheckMailBox.gameObject.SetActive(true);
    }
}
