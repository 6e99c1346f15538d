/*
 * Shows the world navigation popup, with a marker on the current map, and lets a tap on a map
 * entry switch maps. Awake creates the marker once, and every enable moves it under one of the
 * tmMarkerPos slots. OnClickWorldMap reads the target map ID from the name of the tapped object.
 */
using UnityEngine;

public class PUIPopupWorldNavi : PUIBase
{
	public Transform[] tmMarkerPos;
	GameObject	m_goMarker = null;

	public override void Awake()
	{
		base.Awake();

		// This one marker instance lasts as long as the popup and is only moved afterwards.
		m_goMarker = Instantiate( Resources.Load( "Prefabs/Popup/Worldmap/World Navi/World Navi (Marker)" ) ) as GameObject;
	}
	
	public void OnClose()
	{
		gameObject.SetActive( false );
		
		// 팝업 전면 광고 출력
		GSingletonMono<GAdmobManager>.Inst.PopOutInterstitial();
	}
	
	void OnDisable()		
	{
		GSingletonMono<PEscapeManager>.Inst.Pop( gameObject );
	}	
	
	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push( gameObject, "OnClose" );
		
		// marker 좌표 계산
		Transform tm = m_goMarker.transform;
		// The navi map ID is 1-based. ID 1 uses tmMarkerPos[0] and ID 3 uses tmMarkerPos[2].
		tm.parent = tmMarkerPos[GSingletonMono<PWorldMapManager>.Inst.worldMapData.GetNaviMapID( GSingletonMono<PWorldMapManager>.Inst.nowStageIndex )-1];
		tm.localPosition = Vector3.zero; 
		tm.localRotation = Quaternion.identity;
		tm.localScale = Vector3.one; 
	}
	
	public void OnClickWorldMap( GameObject go )
	{	
        // 월드맵 유니크 ID 셋팅!!
		string[] parts = go.name.Split('-');
		// The ID is the text after the first hyphen, so an object named "X-4" gives 4. Tapping the
		// map already shown does nothing.
		int id = GValueParse.IntParse( parts[1] );
		if( GSingletonMono<PWorldMapManager>.Inst.worldMapID == id )
		    return;

		OnClose();
		GSingletonMono<PWorldMapUIManager>.Inst.uiWorldMapLoading.ChangeMap( id );
	}
}
