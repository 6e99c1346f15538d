/*
 * Shows the berry shop's price labels and its free-berry ad button, and grants berries when a
 * rewarded ad completes. OnEnable refreshes the ad button from the CheckRewardCount singleton.
 * OnFree checks the network and ad readiness before asking GAdmobManager to show an ad, whose
 * callback leads to cbReward. cbReward adds the berries, advances the shared ad counter and
 * progress, then re-runs AdsButtonActive so the buttons match the new count.
 */
using UnityEngine;

//=====================================================================================
// class : PUIShopBerry
//=====================================================================================
public class PUIShopBerry : PUIBase
{
	//=================================================================================
	//	멤버변수
	//=================================================================================
	public	UILabel			lbPrice10;
	public	UILabel			lbPrice30;
	public	UILabel			lbPrice70;
	public	UILabel			lbPrice120;

	public	GameObject	goCollider;

	/// <summary>
	/// The amount property creates its GCryptValue holder on first get or set, so reading it before
	/// any assignment returns the holder's default value.
	/// </summary>
	private GCryptValue<int>	m_cvAmount;
	public int amount{
		get{
			if( m_cvAmount == null )
				m_cvAmount = new GCryptValue<int>();

			return m_cvAmount.value;
		}
		set{
			if( m_cvAmount == null )
				m_cvAmount = new GCryptValue<int>();

			m_cvAmount.value = value;
		}
	}

	// 클로버 갯수
	private int				cloverQty;

	[Header("Free Berry")]
	public GameObject			activeButton;
	public GameObject			deactiveButton;
	public UIProgressBar	adsProgress;

	//=================================================================================
	//	special member func
	//=================================================================================
    public PUIShopBerry()
    {
    }

	public override void Awake()
	{
		base.Awake();

		lbPrice10.text	= "x10";
		lbPrice30.text	= "x60";
		lbPrice70.text	= "x140";
		lbPrice120.text	= "x240";

		// Invisialble collider
		goCollider.SetActive(false);
	}

	//=================================================================================
	//	member func
	//=================================================================================

	// 광고 정보 갱신 매소드
	public void OnEnable()
	{
		AdsButtonActive();
	}

	// 광고 활성화 체크 함수
	public void AdsButtonActive()
	{
		// CheckAdsCount runs first so that progressValue and isAvailable are current before they
		// are read below.
		GSingletonMono<CheckRewardCount>.Inst.CheckAdsCount();
		adsProgress.value	= GSingletonMono<CheckRewardCount>.Inst.progressValue;

		// Exactly one of the two buttons is active after this branch.
		if (GSingletonMono<CheckRewardCount>.Inst.isAvailable)
		{
			activeButton.SetActive(true);
			deactiveButton.SetActive(false);
		}
		else
		{
			activeButton.SetActive(false);
			deactiveButton.SetActive(true);
		}
	}

	// 광고 설정 함수
	public void OnFree()
	{
		// With no network or no loaded reward ad, only the no-response popup opens and no ad is
		// requested.
		if (	Application.internetReachability == NetworkReachability.NotReachable
			||	false == GSingletonMono<GAdmobManager>.Inst.IsReadyReward())
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNoResponse.gameObject.SetActive(true);
			return;
		}

		GSingletonMono<GAdmobManager>.Inst.ShowRewardAd(OnAdsCompleteCB);
	}

	void RequestUnityAds()
	{        
	}
		
	void RequestAdcolonyAds()
	{	
	}

	private void OnAdsCompleteCB(bool error, int nRewardQty)
	{
		if (false == error)
		{
			// The reward is a fixed 10 berries; nRewardQty from the callback is not used.
			amount	= 10;
			cbReward(amount);
			return;
		}

		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNoResponse.gameObject.SetActive(true);
	}

	public void cbReward(int count)
	{
		// Invisialble collider
		goCollider.SetActive(false);

		GSingletonMono<PUserManager>.Inst.Berry								+= count;
		GSingletonMono<CheckRewardCount>.Inst.adsCounter					+= 1	;
		// Each reward lowers progress by a third, so three rewards take it from 1 down to about 0.
		GSingletonMono<CheckRewardCount>.Inst.progressValue					-= 1f / 3f;
	
		AdsButtonActive();
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);
	}
}
