/*
 * Shows the wrong coupon number notice, which Escape or OnClickClose hides.
 */
using UnityEngine;

public class PUIPopupWrongCouponNumber : PUIBase {

	public UILabel uiLableMsg;
	
	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push( gameObject, "OnClickClose" );
	}
	void OnDisable()		
	{
		GSingletonMono<PEscapeManager>.Inst.Pop( gameObject );
	}
	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}
}
