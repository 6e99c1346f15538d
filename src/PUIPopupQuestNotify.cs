/*
 * Asks whether to open the quest popup. OnYes hides this notice, activates the quest popup and
 * then runs its Init. OnNo and Escape only hide the notice.
 */
using UnityEngine;

public class PUIPopupQuestNotify : PUIBase
{
	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push( gameObject, "OnNo" );
	}

	void OnDisable()		
	{
		GSingletonMono<PEscapeManager>.Inst.Pop( gameObject );
	}
	
	public void OnYes()
	{
		gameObject.SetActive( false );			
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupQuest.gameObject.SetActive( true );
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupQuest.Init();
	}

	public void OnNo()
	{
		gameObject.SetActive( false );
	}
}
