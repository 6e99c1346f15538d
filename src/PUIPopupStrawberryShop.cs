/*
 * Runs the berry shop popup, whose free option gives 10 berries for a watched reward ad.
 * AdsButtonActive asks CheckRewardCount to recount ads, copies its progress value to the bar and
 * shows either the active or the inactive free button. It runs on every enable and again after
 * each reward. OnFree checks the network and whether a reward ad is ready, then shows the ad.
 * OnAdsCompleteCB pays out through cbReward only if there was no error and the counter still
 * allows a reward.
 */
using UnityEngine;

public class PUIPopupStrawberryShop : PUIBase {

	public	UILabel		lbFree	= null;
	
	// 결제가격
	public 	UILabel		lbPrice10;
	public 	UILabel		lbPrice30;
	public 	UILabel		lbPrice70;
	public 	UILabel		lbPrice120;
	
	public	GameObject	goCollider = null;
	
	/// <summary>
	/// Holds amount inside a GCryptValue. The property creates it on first get or set, so either
	/// accessor works first.
	/// </summary>
	private GCryptValue<int>		m_cvAmount = null;
	
	private bool		m_IsTapjoyAd;
	private int			cloverQty;
	
	public int amount
	{
		get {
			if( null == m_cvAmount )
			{
				m_cvAmount = new GCryptValue<int>();
			}
			
			return m_cvAmount.value;
		}
		set {			
			if( null == m_cvAmount )
			{
				m_cvAmount = new GCryptValue<int>();
			}
			
			m_cvAmount.value = value;			
		}
	}
    
    public override void Awake()
	{
		base.Awake();
		
        // Fixed texts for the four package labels, set once in Awake rather than on each opening.
        lbPrice10.text = "x20";
        lbPrice30.text = "x60";
        lbPrice70.text = "x140";
        lbPrice120.text = "x240";
		
		// The collider object starts hidden, and cbReward hides it again.
		goCollider.SetActive( false );
	}
	
	// ---------------------------------------------------------------------
	//	보드 위에서 esc 활성화/비활성화
	// ---------------------------------------------------------------------
	public override void OnEnable()
	{
		base.OnEnable();
        AdsButtonActive();
		GSingletonMono<PEscapeManager>.Inst.Push( gameObject, "OnClose" );
		
        m_IsTapjoyAd = false;
	}

	void OnDisable()		
	{
		GSingletonMono<PEscapeManager>.Inst.Pop( gameObject );
	}
	
	public void OnClose()
	{
		gameObject.SetActive( false );

		// 팝업 전면 광고 출력
		GSingletonMono<GAdmobManager>.Inst.PopOutInterstitial();
	}
	
	// ---------------------------------------------------------------------
	//   공짜 딸기 버튼활성화
	// ---------------------------------------------------------------------		
	[Header("Free Berry")]
	public GameObject	activeButton;
	public GameObject	deactiveButton;
	public UIProgressBar	adsProgress;
	
	public void AdsButtonActive()
	{		
		GSingletonMono<CheckRewardCount>.Inst.CheckAdsCount();
		
		adsProgress.value = GSingletonMono<CheckRewardCount>.Inst.progressValue;
		
		if( true == GSingletonMono<CheckRewardCount>.Inst.isAvailable )
		{
			activeButton.SetActive( true );
			deactiveButton.SetActive( false );
		}
		else
		{
			activeButton.SetActive( false );
			deactiveButton.SetActive( true );
		}
	}
		
	// ---------------------------------------------------------------------
	//   공짜 딸기 버튼 처리
	// ---------------------------------------------------------------------
	public void OnFree()
	{		
		// If there is no network or no reward ad is ready, the no-response popup opens instead of
		// an ad.
		if (Application.internetReachability == NetworkReachability.NotReachable ||
            !GSingletonMono<GAdmobManager>.Inst.IsReadyReward() )
		{
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNoResponse.gameObject.SetActive( true );
            return ;
        }

        GSingletonMono<GAdmobManager>.Inst.ShowRewardAd( OnAdsCompleteCB );  
	}

    void RequestUnityAds()
    {
    }

    void RequestAdcolonyAds()
    {
    }

    void OnAdsCompleteCB(bool error, int nRewardQty)
    {
        // isAvailable is checked again after the ad, so a reward is paid only while the counter
        // still allows one.
        if( false == error && GSingletonMono<CheckRewardCount>.Inst.isAvailable )
        {
            // The fixed 10 is stored through the GCryptValue-backed property and read back before
            // it is paid out.
            amount = 10;
            cbReward( amount );
        }
        else
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNoResponse.gameObject.SetActive( true );
        }
    }
    
    // ---------------------------------------------------------------------
	//   공짜 딸기 보상 지급
	// ---------------------------------------------------------------------
    public void cbReward( int count )
	{			
		goCollider.SetActive( false );
        GSingletonMono<PUserManager>.Inst.Berry += count;
		
        // Each reward raises the ad counter and lowers the progress by one third. Starting from 1,
        // the value goes to about 0.667, then 0.333, then close to 0 after three rewards.
        GSingletonMono<CheckRewardCount>.Inst.adsCounter++;
        GSingletonMono<CheckRewardCount>.Inst.progressValue = GSingletonMono<CheckRewardCount>.Inst.progressValue - 1f / 3f;
			
		// Refreshes the bar and the free buttons with the new counter values before the purchase
		// confirmation opens.
		AdsButtonActive();
        
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive( true );
    }
    
}
