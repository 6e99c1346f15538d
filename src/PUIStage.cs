/*
 * Drives one stage node on the world map. Awake finds its road, lock decoration, level label and
 * button sprite, collects the child sprites and labels for the visible toggle, and adds a click
 * handler. SetClear places a rating or unlock prefab on the node and switches the lock or road
 * sprites. OnClickStage opens the heart shop, the locked-level popup or the level popup, depending
 * on hearts, navigation, lock state and stage index.
 */
using UnityEngine;

public class PUIStage : PUIBase
{
	// ---------------------------------------------------------------------
	//  Prefab Cache
	// ---------------------------------------------------------------------
	private	Transform		m_tmCache;
	private Transform		m_tmRoadUnclear;
	private Transform		m_tmRoadClear;
	
	// Locked
	private Transform		m_tmLocked;
	
	// 스테이지 숫자	
	private UILabel			m_uiLablNum;
	private int				m_nStageID;     
	
	// 클리어 LV 프리팹 설정
	private UISprite[]		m_uiSpriteChild;
	private UILabel[]		m_uiLabelChild;
	private UISprite		m_uiStageButton;
	
	// 클리어 LV
	private GameObject		m_goClear;
	private Animator		m_animatorClear;
	private bool			m_IsClear;
	
	
	public string				id
	{ get; set; }
	
	public Vector3				pos
	{ get; set; }
	
	public int					stageIndex
	{ get; set; }
	
	/// <summary>
	/// Only enables or disables the renderers collected in Awake; the objects themselves stay
	/// active. Setting it before Awake does nothing.
	/// </summary>
	public bool					visible {
		set {
			if( null != m_uiSpriteChild )
			{
				for( int i = 0; i < m_uiSpriteChild.Length; ++i )
				{
					m_uiSpriteChild[i].enabled = value;
				}
			}
			
			if( null != m_uiLabelChild )
			{
				for( int i = 0; i < m_uiLabelChild.Length; ++i )
				{
					m_uiLabelChild[i].enabled = value;
					
				}
			}
		}		
	}
	
	public bool					lockStage
	{ get; set; }
	
	public bool					reward
	{ get; set; }
	
	public Transform			tmCache
	{ get {
		if( null == m_tmCache )
		{
			m_tmCache = transform;
		}
		
		return m_tmCache;		
	}}	
	
	public int					stageID
	{ get { return m_nStageID; }
	  set
	{
		m_nStageID	= value;
		
		// The stage number is written only on nodes without a lock decoration.
		if( null != m_uiLablNum		&&
			null == m_tmLocked )
		{
			m_uiLablNum.text	= m_nStageID.ToString ();    
		}
	}}
	
	public override void Awake()
	{
		base.Awake();
		
		m_tmRoadUnclear	= tmCache.Find ("Sprite (Road) D");
		m_tmRoadClear   = tmCache.Find ("Sprite (Road)");		
		m_tmLocked		= tmCache.Find ("Stage Lock (Deco)");
		
		// A "Reward Level" child marks a reward stage; that flag is passed to the level popup on
		// click.
		if( null != tmCache.Find ("Reward Level") )
		{
			reward = true;
		}
		else
		{
			reward = false;
		}
		
		Transform lblLv = tmCache.Find( "Label (Level)");
		
		if( null != lblLv )
		{
			m_uiLablNum = lblLv.gameObject.GetComponent<UILabel>();
		}
		
		
		// Collects the active sprites and labels present at Awake. Prefabs that SetClear adds
		// later are not in these arrays.
		m_uiSpriteChild = GetComponentsInChildren<UISprite>();
		m_uiLabelChild  = GetComponentsInChildren<UILabel>();
		
		
		// 스테이지 버튼 sprite 찾기
		for (int i = 0; i < m_uiSpriteChild.Length; ++i)
		{
			if (m_uiSpriteChild[i].name.Equals("Sprite (StageBtn)"))
			{
				m_uiStageButton = m_uiSpriteChild[i];
				break;
			}
		}
		
		// 클릭 이벤트 등록
		UIButtonMessage btnEvent = gameObject.AddComponent<UIButtonMessage>();
		btnEvent.target = gameObject;
		btnEvent.functionName = "OnClickStage";
		
	}
	
	public void SetClear( int nClear, bool IsAnimation )
	{
		// Any rating above zero counts as cleared. A rating of 0 or less adds no prefab.
		m_IsClear = 0 < nClear;
		
		// 클리어
		if( true == m_IsClear )
		{
			// The previous clear prefab is destroyed first, so repeated calls leave only one.
			if( null != m_goClear )
			{
				Destroy( m_goClear );
			}
			
			string prefabName = string.Empty;	
			
			string aniName = string.Empty;
			
			if( null != m_tmLocked )
			{
				prefabName = "Prefabs/Worldmap/Level Release on Map";
				aniName = "MapObj Stay";
			}
			else
			{
				// Nodes with a lock load the unlock prefab. Other nodes load a rating prefab by
				// number; for example, nClear 3 loads "Prefabs/Worldmap/Level Rating on Map-3".
				prefabName = "Prefabs/Worldmap/Level Rating on Map-" + nClear.ToString();
			    aniName = "Level Rating on Map (Stay)";
			}
			
			if( null != (m_goClear = Instantiate( Resources.Load( prefabName ) ) as GameObject ) )
			{
				Transform tm = m_goClear.transform;
				tm.parent = tmCache;
				tm.localPosition = Vector3.zero; 
				tm.localRotation = Quaternion.identity;
				tm.localScale 	 = Vector3.one;			
				
				// The stay trigger is set only when IsAnimation is false. When it is true, no
				// trigger is set here.
				if( null != (m_animatorClear = m_goClear.GetComponentInChildren<Animator>() ) &&
				    false == IsAnimation )
				{
					m_animatorClear.SetTrigger( aniName );
				}
			}
            
			// Relies on Awake having found a sprite named "Sprite (StageBtn)".
			m_uiStageButton.spriteName = "StageButton";
		}
				
		// 잠겨있음
		if( null != m_tmLocked )
		{
			// The lock decoration and the road sprites are alternatives. Nodes with a lock hide it
			// once cleared, and other nodes swap the unclear road for the clear one.
			m_tmLocked.gameObject.SetActive( false == m_IsClear );
		}
		// 길 표시
		else
		{
		   	if( null != m_tmRoadUnclear )
		    	{m_tmRoadUnclear.gameObject.SetActive( false == m_IsClear );}
			
			if( null != m_tmRoadClear )
		    	{m_tmRoadClear.gameObject.SetActive( true == m_IsClear );}
		}		
	}
	
	public void OnClickStage()
	{
		// The checks run in order: no hearts opens the heart shop before anything else, and then a
		// tap during navigation movement is ignored.
		if( 0 >= GSingletonMono<PUserManager>.Inst.Heart )
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.gameObject.SetActive( true );
			return ;
		}
		
		if( GSingletonMono<PWorldMapManager>.Inst.naviMoving )
			return ;
		
		// locked
		if( true == lockStage )
		{
			// A locked node reacts only when it is the current stage; other locked nodes ignore
			// taps.
			if( GSingletonMono<PWorldMapManager>.Inst.nowStageIndex == stageIndex )
			{
				GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevelLocked.Init( m_nStageID );	
			}
		}
		else
		{
			// 클리어 하지 못한 스테이지
			if( GSingletonMono<PWorldMapManager>.Inst.nowStageIndex < stageIndex )
				return ;
			
			// Unlocked nodes past the current stage return before reaching this line. With current
			// index 5, index 6 is ignored, while 5 or lower opens the level popup.
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevel.Init( stageID, stageIndex, reward );
		}
	}
}
