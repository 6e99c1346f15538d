/*
 * Runs the roulette popup, where each spin is paid with 10 clovers or a watched reward ad. PlayAni
 * picks a random entry from the roulette table and fires that entry's animator trigger. When the
 * animation event reports the end, OnEndAnimation opens the result popup and mails any prize.
 * isPlayAnimation blocks closing and new spins from the moment PlayAni sets it until
 * OnEndAnimation clears it.
 */
using UnityEngine;

public class PUIPopupRoulette : PUIBase
{
	private Animator		m_animator = null;
	public 	Animator		animator {
	get {
		if( null == m_animator )
		{
			m_animator = GetComponentInChildren<Animator>();
		}		
		return m_animator;
	}}		
	
	private PAnimationEvent	m_aniEvent = null;
	public  PAnimationEvent	aniEvent {
	get {
		if( null == m_aniEvent )
		{
			m_aniEvent = GetComponentInChildren<PAnimationEvent>();
			// Setting cbEnd ties the end-of-animation event to OnEndAnimation. Awake reads this
			// property, so the hook is in place before the first spin.
			m_aniEvent.cbEnd = OnEndAnimation;			
		}		
		return m_aniEvent;
	}}

	public	UILabel	spinClover	= null;	// spin에 소모되는 클로버양

	private PRoulette		picked;
	private bool			isPlayAnimation;
    
	public override void Awake()
	{
		base.Awake();
		aniEvent.enabled = true;
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		// Shows the fixed cost of 10 that OnSpin deducts.
		spinClover.text = string.Format( "[b]-{0}[/b]", 10 );
		
		GSingletonMono<PEscapeManager>.Inst.Push( gameObject, "OnClose" );
	}

	void OnDisable()		
	{
		GSingletonMono<PEscapeManager>.Inst.Pop( gameObject );
	}	
	
	public void OnClose()
	{			
		if( isPlayAnimation )
			return ;
		
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRoulette.gameObject.SetActive( false );
		GSingletonMono<GAdmobManager>.Inst.PopOutInterstitial();
	}		
	
	public void OnFreeSpin()
	{
		if( isPlayAnimation )
			return ;
		
        // When the device is offline, the no-response popup opens and no ad is requested.
        if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNoResponse.gameObject.SetActive( true );
			return ;
		}

		GSingletonMono<GAdmobManager>.Inst.ShowRewardAd( OnFreeSpinCB );
	}

	// A watched ad spins once without taking clovers.
	void OnFreeSpinCB( bool error, int nRewardQty )
	{
		if( false == error )
			PlayAni();
		else
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNoResponse.gameObject.SetActive( true );
	}
	
	public void OnSpin()
	{
		if( isPlayAnimation )
			return ;
		
		// The clovers are deducted before the animation starts. With 9 or fewer clovers, the
		// not-enough-clover popup opens and nothing spins.
		if( 10 <= GSingletonMono<PUserManager>.Inst.Clover )
		{
			GSingletonMono<PUserManager>.Inst.Clover -= 10;
			PlayAni();
		}
		else
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughClover.gameObject.SetActive( true );								
		}
	}
	
	void PlayAni()
	{		
		GSingletonMono<GSoundManager>.Inst.Add("Sounds/Roulette (Spin)");
		
		isPlayAnimation = true;
		
		// The prize is chosen here, when the spin starts, and the trigger named by that entry
		// decides which animation plays.
		picked = GSingletonMono<PCsvManager>.Inst.csvRoulette.GetRandom();		

		animator.SetTrigger( picked.ani );
	}		
	
	void OnEndAnimation()
	{ 
		isPlayAnimation = false;
		ShowResult();
	}	

	void ShowResult()
	{		
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRouletteResult.gameObject.SetActive( true );
		
		// 결과 팝업
        string result = picked.desc;
		// Korean, Japanese, Chinese, Portuguese and Thai read their own columns. English and any
		// other language read the en column.
		switch( Localization.language )
		{
			case "Korean":		result = picked.kr; break;
			case "Japanese":	result = picked.jp; break;
			case "Chinese":		result = picked.cn; break;
			case "Portuguese":	result = picked.br; break;
            case "Thai":        result = picked.thai;  break;
			case "English":		
			default: 			result = picked.en; break;			
		}
		
		// A count above zero tells the result popup that something was won.
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRouletteResult.Init
		(
			0 < picked.count,
			picked.type,
			result,
			picked.count
		);
		
		// 퀘스트 체크 -> 룰렛 돌려라
		GSingletonMono<PQuestManager>.Inst.AddCount( "Contents", "Spin", 1 );
		
		// The quest spin counter is raised for every spin, empty ones included. A type of Total
		// means nothing was won, so nothing goes to the mailbox.
		if( PItemManager.E_TYPE.Total == picked.type) // 나온거 없으면 리턴
			return ;

		RewardToMailBox();		
	}	

	void RewardToMailBox()
	{
		GSingletonMono<PMailBoxManager>.Inst.Add( PMailBoxManager.E_TYPE.E_ROULETTE, picked.type, picked.count );		
	}	
}
