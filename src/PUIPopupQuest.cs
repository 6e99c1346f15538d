/*
 * Shows the world-map quest popup as a list of pooled rows, one per quest, in either an
 * in-progress list or a rewarded list. Init hides the quest notice and opens the in-progress list.
 * ShowComponent switches which scroll parts and grid are visible, returns the current rows to the
 * pool through CleanNode, and refills the matching grid through MakeNodeList and MakeNode. Each
 * row gets OnClose and ShowComponent as callbacks, so a row can close the popup or rebuild a list.
 * isComplete records which list is shown, and listNode holds the rows to release before the next
 * rebuild or on close.
 */
using UnityEngine;
using System.Collections.Generic;

public class PUIPopupQuest : PUIBase
{
	public UIGrid				gridDoing;
	
	public UIGrid				gridComplete;
	
	public UILabel				lbStatus;
	
	public Transform			tmDragList;
	public Transform			tmPanelList;
	public Transform			tmScrollList;

	public Transform			tmDragRDone;
	public Transform			tmPanelDone;
	public Transform			tmScrollDone;
	
	
	// 완료 리스트	
	private bool isComplete;	
	/// <summary>
	/// Rows built for the list now shown. Only CleanNode empties it, and it must run before any
	/// rebuild so old rows are not left in a grid.
	/// </summary>
	private List<PUIPopupQuestNode> listNode = new List<PUIPopupQuestNode>();
	
	
	// ---------------------------------------------------------------------
	//	보드 위에서 esc 활성화/비활성화
	// ---------------------------------------------------------------------
	public override void OnEnable()
	{
		base.OnEnable();
		// Gives the escape manager this object and its close method name. OnDisable pops the entry
		// again, so it lasts only while the popup is active.
		GSingletonMono<PEscapeManager>.Inst.Push( gameObject, "OnClose" );
	}

	void OnDisable()		
	{
		GSingletonMono<PEscapeManager>.Inst.Pop( gameObject );
	}
	
	// ---------------------------------------------------------------------
	//	UI 초기화
	// ---------------------------------------------------------------------
	public void Init()
	{
		// 퀘스트 알림 팝업 닫기
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupQuestNotify.gameObject.SetActive( false );
		
		// Init always opens on the in-progress list, whatever list was shown last time.
		ShowComponent( false ); // 진행 중
		
		// 튜토리얼 체크
		GSingletonMono<PTutorialManager>.Inst.Show( 2, "Quest" );
	}
	
	// ---------------------------------------------------------------------
	//  리스트 활성화
	// ---------------------------------------------------------------------		
	void ShowComponent( bool isComplete )
	{
		// Stored so OnCompleteList can flip it. Rows that call back into this method through
		// cbRefresh also set it.
		this.isComplete = isComplete;
		// Old rows are released before the grids are shown again and refilled.
		CleanNode();
		
		tmDragList.gameObject.SetActive( false == isComplete ); 	
		tmPanelList.gameObject.SetActive( false == isComplete ); 	
		tmScrollList.gameObject.SetActive( false == isComplete ); 	

		tmDragRDone.gameObject.SetActive( isComplete ); 	
		tmPanelDone.gameObject.SetActive( isComplete ); 	
		tmScrollDone.gameObject.SetActive( isComplete ); 	
		
		gridDoing.gameObject.SetActive( false == isComplete );
		gridComplete.gameObject.SetActive( isComplete );
		
		// 상태 표시
		lbStatus.text = true == isComplete ? Localization.Get("PopQuest_pending") : Localization.Get("PopQuest_done");
		// 퀘스트 리스트 생성
		MakeNodeList( isComplete );
	}
	
	// ---------------------------------------------------------------------
	//   취소
	// ---------------------------------------------------------------------
	public void OnClose()
	{
		// Rows go back to the pool before the popup hides, so none outlive it.
		CleanNode();
		gameObject.SetActive( false );
		
		// 팝업 전면 광고 출력
		GSingletonMono<GAdmobManager>.Inst.PopOutInterstitial();
	}	

	// ---------------------------------------------------------------------
	//   완료 리스트 버튼
	// ---------------------------------------------------------------------
	public void OnCompleteList()
	{
		// Toggles between the lists: in-progress becomes rewarded, and rewarded becomes
		// in-progress.
		isComplete = !isComplete;
		ShowComponent( isComplete );	// 리스트 
	} 	
	
	// ---------------------------------------------------------------------
	//   삭제
	// ---------------------------------------------------------------------
	void CleanNode()
	{
		for( int i=0; i< listNode.Count; i++ )
		{
			// Term first returns the row's own quest icon to the pool, then the row itself goes
			// back.
			listNode[i].Term();
			GSingletonMono<GPoolManager>.Inst.Delete( listNode[i].gameObject );
		}
		
		listNode.Clear();		
	}	

	// ---------------------------------------------------------------------
	//   리스트 노드 생성	
	// ---------------------------------------------------------------------
	void MakeNode( PQuest csv, PQuestStatus status, Transform tmParent )
	{			
		var go = GSingletonMono<GPoolManager>.Inst.Add( "Prefabs/Popup/Worldmap/Quest List", tmParent );
		// If the prefab is missing, the error is logged and this quest is skipped, so the list
		// simply has one row fewer.
		if( null == go )
		{
			Debug.LogError( "PUIPopupQuest:MakeNode() not found prefab" );
			return ;
		}
		
		var tm = go.transform;
		// Reparents the object and resets its local position and scale, so a reused pooled object
		// starts from zero placement before the grid lays it out.
		tm.parent = tmParent;
		tm.localPosition = Vector3.zero;
		tm.localScale = Vector3.one;
		go.SetActive( true );
		
		var node = go.GetComponent<PUIPopupQuestNode>();
		node.Init( csv, status, OnClose, ShowComponent );
		listNode.Add( node );
	}	

	// ---------------------------------------------------------------------
	//   퀘스트 리스트 생성
	// ---------------------------------------------------------------------
	void MakeNodeList( bool isComplete )
	{
		var arr = GSingletonMono<PCsvManager>.Inst.csvQuest.list;
		for( int i=0; i<arr.Count; i++ )
		{					
			// lv 조건 체크
			var csv = arr[i];
			// Quests whose level requirement is above the player's level are not listed. With
			// player level 4, a quest of lv 5 is skipped and a quest of lv 4 is shown.
			if( GSingletonMono<PWorldMapManager>.Inst.Lv < csv.lv ) continue;
		
			// status 체크 ( 리스트 보여주기 )
			var status = GSingletonMono<PQuestManager>.Inst.Get(csv.seq);
			// A quest goes to the rewarded list only when its reward was taken, and to the
			// in-progress list otherwise, so each level-eligible quest fits exactly one list.
			if( isComplete != status.isRewared ) continue;
			
			var tmParent = isComplete ? gridComplete.transform : gridDoing.transform;			
			MakeNode( csv, status, tmParent );
		}
		
		// Reposition runs once, after all rows are added, and only on the grid that was just
		// filled.
		if( isComplete ) gridComplete.Reposition();
		else 			 gridDoing.Reposition();
	}
}
