/*
 * Offers the move to the next world map. OnNext clears the manager's updateScrollPos flag and asks
 * the loading screen for map worldMapID + 1, for example 3 when on map 2, then hides itself.
 * OnClose only hides it.
 */
using UnityEngine;

public class PUIPopupWorldMapNext : PUIBase {

	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push( gameObject, "OnClose" );
	}
	void OnDisable()		
	{
		GSingletonMono<PEscapeManager>.Inst.Pop( gameObject );
	}
	
	public void OnClose()
	{	
		gameObject.SetActive( false );
	}
	
	public void OnNext()
	{	
        // 월드맵 유니크 ID 셋팅!!
		GSingletonMono<PWorldMapManager>.Inst.updateScrollPos = false;
		// ChangeMap ignores calls while the loading screen is already active, so repeated taps
		// start only one load.
		GSingletonMono<PWorldMapUIManager>.Inst.uiWorldMapLoading.ChangeMap( GSingletonMono<PWorldMapManager>.Inst.worldMapID + 1 );
		gameObject.SetActive( false );	  
	}
}
