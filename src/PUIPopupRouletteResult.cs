/*
 * Shows the outcome of a spin. Init turns on the won or empty section, places a booster icon for
 * the item type under tmIcon and, on a win, formats the message with the item name and count.
 * OnClose hides the popup and returns the icon to the pool.
 */
using UnityEngine;

public class PUIPopupRouletteResult : PUIBase
{
	public 	UILabel		lbMsg;
	public 	GameObject	goGetItem;
	public 	GameObject	goEmptyItem;		
	public	Transform	tmIcon;
	
	private	GameObject	goIcon;
		
	// ---------------------------------------------------------------------
	//	보드 위에서 esc 활성화/비활성화
	// ---------------------------------------------------------------------
	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push( gameObject, "OnClose" );
	}

	void OnDisable()		
	{
		GSingletonMono<PEscapeManager>.Inst.Pop( gameObject );		
	}
	
	public void Init( bool isSuccess, PItemManager.E_TYPE type, string itemName, int count )
	{
		goGetItem.SetActive( isSuccess );
		goEmptyItem.SetActive( false == isSuccess );
		
		// 타입 아이콘
		goIcon = PItemManager.MakeBoosterIcon( type, tmIcon );
		
		if( true == isSuccess )
		{
			// lbMsg is rewritten only on a win.
			lbMsg.text = string.Format( Localization.Get("PopRoulette_result"), itemName, count );
		}
	}
	
	public void OnClose()
	{
		gameObject.SetActive( false );
		
		
		// 부스터 아이콘 삭제
		if( null != goIcon )
		{
			// Clearing the field keeps a later close from deleting the same icon a second time.
			GSingletonMono<GPoolManager>.Inst.Delete( goIcon );
			goIcon = null;
		}
	}
}
