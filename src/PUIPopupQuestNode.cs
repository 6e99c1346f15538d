/*
 * Fills one quest row with its text, a rewarded or pending section, a progress bar, a counter, the
 * clover reward and a pooled quest icon. The owning popup calls Init with the quest data, its
 * status and two callbacks. It calls Term before returning the row to the pool. OnPending closes
 * the popup through the close callback.
 */
using UnityEngine;

public class PUIPopupQuestNode : PUIBase
{
	public	UILabel 	lbDesc;
	public	Transform	tmIcon;
	public 	UISlider	progress;
	public 	UILabel		lbCount;
	public 	UILabel		lbCloverCount;	
	public	Transform	tmPending;	
	public	Transform	tmBtnGet;		
	public	Transform	tmBtnPending;	
	public	Transform 	tmRecved;		// 완료 리스트 부모
	public	UILabel		lbRecvedDesc;	// 완료 리스트 설명
	public	bool		debug = false;	// set in the inspector: keys 1 and 2 add quest progress
		
	
	private PQuest			csv;
	private PQuestStatus 	status;
	private System.Action 	cbClose;
	private System.Action<bool>	cbRefresh;
	
	/// <summary>
	/// Set only for rows whose reward is not yet taken. Term relies on it staying null for every
	/// other row.
	/// </summary>
	GameObject	goQuestIcon;
	
	public void Init( PQuest csv, PQuestStatus status,  System.Action cbClose, System.Action<bool> cbRefresh )
	{
		this.csv = csv;
		this.status = status;
		this.cbClose = cbClose;
		this.cbRefresh = cbRefresh;
		
		lbDesc.text = lbRecvedDesc.text = csv.ToString();
		
		tmRecved.gameObject.SetActive( status.isRewared );
		tmPending.gameObject.SetActive( false == status.isRewared );
		
		// Rewarded rows stop here, so no icon, counter or progress is set for them.
		if( true == status.isRewared ) // 보상 완료
			return ;
		
		// The reward button appears once the tracked count reaches the target. For example, 5 of 5
		// or 6 of 5 shows it, while 4 of 5 shows the pending button.
		bool isComplete = csv.count <= status.count;		
		tmBtnGet.gameObject.SetActive( true == isComplete );
		tmBtnPending.gameObject.SetActive( false == isComplete );
		
		goQuestIcon = MakeQuestIcon();
		
		lbCount.text = string.Format( "{0}/{1}", status.count, csv.count );
		lbCloverCount.text = string.Format( "x{0}", csv.clover );
		// The ratio is capped at 1 so a count above the target still shows a full bar. For
		// example, 3 of 5 gives 0.6 and 7 of 5 gives 1.
		progress.value = Mathf.Min( 1f, (float)status.count / csv.count );
	}	

	public void Term()
	{
		// A second call does nothing, because the field is cleared once the icon is back in the
		// pool.
		if( null == goQuestIcon ) return ;
			
		GSingletonMono<GPoolManager>.Inst.Delete( goQuestIcon );
		goQuestIcon = null;
	}
	
	GameObject MakeQuestIcon()
	{
		var prefabName = csv.GetPrefabName();
		var goDisplayIcon = GSingletonMono<GPoolManager>.Inst.Add( prefabName, tmIcon );
		if( null == goDisplayIcon )	
		{
			// When the icon prefab is missing the row still works. Init stores null and Term then
			// skips the release.
			Debug.LogError( string.Format("PUIPopupQuestNode:MakeIcon csv={0}", csv.GetPrefabName() ) );			 
			return null;
		}
		
		var tm = goDisplayIcon.transform;
		tm.parent = tmIcon;
		tm.localPosition = Vector3.zero;
		tm.localScale = Vector3.one;		
		goDisplayIcon.SetActive( true );	
		
		return goDisplayIcon;
	}	
	
	
	// ---------------------------------------------------------------------
	//   메일함에 보상 넣기 + 상태 완료 설정
	// ---------------------------------------------------------------------
	public void OnGet()
	{			
		// Sends csv.clover clovers to the mailbox, marks the quest rewarded, raises the manager's
		// changed flag and shows the mailbox notice. It then calls cbRefresh(false). That rebuild
		// of the in-progress list releases this row through CleanNode, since a rewarded quest no
		// longer belongs there.
		GSingletonMono<PMailBoxManager>.Inst.Add( PMailBoxManager.E_TYPE.E_QUEST, PItemManager.E_TYPE.Clover, csv.clover );
		
		// 완료 처리
		status.isRewared = true;
		
		
		// 저장
		GSingletonMono<PQuestManager>.Inst.changed = true;
		
		// 보상 도착 안내
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCheckMailBox.gameObject.SetActive( true );
		
		// UI 업데이트 
		if( null != cbRefresh )
			cbRefresh(false);	// 진행중
	}	

	// ---------------------------------------------------------------------
	//   보류
	// ---------------------------------------------------------------------
	public void OnPending()
	{
		if( null != cbClose )
			cbClose();	// esc 누른것과 동일하게 만드름
	}	
	
	void Update()
	{
		// Checked every frame; when the flag is off, Update returns at once.
		if( false == debug ) return ;
		
		if( Input.GetKeyUp(KeyCode.Alpha1) )
		{
			GSingletonMono<PQuestManager>.Inst.AddCount( "Level", "Flower", 1 );
		}
		else if( Input.GetKeyUp(KeyCode.Alpha2) )
		{
			GSingletonMono<PQuestManager>.Inst.AddCount( "Pet", "1", 10 );
		}
	}
}
