/*
 * Shows the VIP goods list, lets the player buy VIP items with berries or add days with clovers,
 * and switches between the VIP and non-VIP views. listVip and listVipStatus in PShopManager are
 * parallel lists read by the same index, so they must keep the same length and order. Awake binds
 * each slot's two buttons once; OnEnable calls Init every time the panel is shown, and OnClover
 * calls it again after adding days, so labels and visibility are rebuilt from current status. A
 * slot stays visible only while its status is unexpired, and the VIP view shows when at least one
 * is.
 */
using UnityEngine;


//=====================================================================================
// class : PUIShopVip
//=====================================================================================
public class PUIShopVip : PUIBase
{
	//=================================================================================
	//	멤버변수
	//=================================================================================
	public	Transform					tmNotVip		= null;
	public	Transform					tmVip			= null;
	public	UIGrid						gridVip			= null;


	//=================================================================================
	//	special member func
	//=================================================================================
    public PUIShopVip()
    {
    }

	public override void Awake()
	{
		base.Awake();

		// Bindings are made once here, and the status objects captured now are the ones passed to
		// OnBerry and OnClover.
		for (var i = 0; i < GSingletonMono<PShopManager>.Inst.listVip.Count; ++i)
		{
			var item	= GSingletonMono<PShopManager>.Inst.listVip[i];
			var status	= GSingletonMono<PShopManager>.Inst.listVipStatus[i];

			SetClickTrigger(item, status);
		}
	}


	//=================================================================================
	//	member func
	//=================================================================================
	private void Init()
	{
		var		IsVip	= false;
		// Both roots are switched on before the loop and set to their final state after it.
		tmNotVip.gameObject.SetActive(true);
		tmVip.gameObject.SetActive(true);

		for (var i = 0; i < GSingletonMono<PShopManager>.Inst.listVip.Count; ++i)
		{
			var item	= GSingletonMono<PShopManager>.Inst.listVip[i];
			var status	= GSingletonMono<PShopManager>.Inst.listVipStatus[i];

			// SetVipInfo activates the slot first, and an expired slot is then hidden right after.
			SetVipInfo(item, status);

			if (status.IsExpired())
			{
				HideVipInfo(item, status);
			}
			else
			{
				IsVip	= true;
			}
		}

		tmNotVip.gameObject.SetActive(false == IsVip);
		tmVip.gameObject.SetActive(IsVip);

		// Repositioning packs the remaining visible slots after expired ones were hidden.
		if (true == IsVip)
		{
			// grid repostion
			gridVip.repositionNow	= true;
		}
	}

	public override void OnEnable()
	{
		base.OnEnable();

		Init();
	}

	private void HideVipInfo(PVipItem item, PVipStatus status)
	{
		var		tmGrid	= transform.Find(string.Format(
				"VIP Goods/Scroll View/Grid/{0}",
				item.prefabName
			));

		tmGrid.gameObject.SetActive(false);
	}

	private void SetVipInfo(PVipItem item, PVipStatus status)
	{
		var		day		= 0;
		if (false == status.IsExpired())
		{
			// GetRemainDay returns a string that must parse as an int; an expired item keeps day
			// at 0 and skips the parse.
			day		= int.Parse(status.GetRemainDay());
		}

		var		tmGrid	= transform.Find(string.Format(
				"VIP Goods/Scroll View/Grid/{0}",
				item.prefabName
			));

		tmGrid.gameObject.SetActive(true);

		var lbCount	= transform.Find(string.Format(
				"VIP Goods/Scroll View/Grid/{0}/Slot/Label (Booter Qty)",
				item.prefabName)
			).GetComponent<UILabel>();

		lbCount.text	= item.count.ToString();

		var	lbPrice	= transform.Find(string.Format(
				"VIP Goods/Scroll View/Grid/{0}/Button (Add Booster)/Label (Need Berry)",
				item.prefabName)
			).GetComponent<UILabel>();

		lbPrice.text	= string.Format("x{0}", item.berry);



		var	lbClover	= transform.Find(string.Format(
				"VIP Goods/Scroll View/Grid/{0}/Button (Add Day)/Label (Need Clover)",
				item.prefabName)
			).GetComponent<UILabel>();

		lbClover.text	= string.Format("x{0}", item.clover);

		var lbSaleDay	= transform.Find(
			string.Format("VIP Goods/Scroll View/Grid/{0}/Sale Date/Label (SaleDay)", item.prefabName)
		).GetComponent<UILabel>();
		// Example: a remaining-day string of "5" uses the VIP_day format with "5", while "0" or an
		// expired item uses VIP_lastday.
		if (day > 0)
		{
			lbSaleDay.text	= string.Format(Localization.Get("VIP_day", true), status.GetRemainDay());
		}
		else
		{
			lbSaleDay.text	= string.Format(Localization.Get("VIP_lastday", true), status.GetRemainDay());
		}
	}

	private void SetClickTrigger(PVipItem item, PVipStatus status)
	{
		var	triggerBerry	= transform.Find(string.Format(
				"VIP Goods/Scroll View/Grid/{0}/Button (Add Booster)",
				item.prefabName
			)).GetComponent<UIEventTrigger>();

		GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(triggerBerry,  new EventDelegate(this, "OnBerry"), item, status);

		var	triggerClover	= transform.Find(string.Format(
				"VIP Goods/Scroll View/Grid/{0}/Button (Add Day)",
				item.prefabName
			)).GetComponent<UIEventTrigger>();

		GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(triggerClover, new EventDelegate(this, "OnClover"), item, status);
	}

	public void OnClover(PVipItem item, PVipStatus status)
	{
		// Checked before deducting; IncDay is keyed by the item's seq, and Init then redraws every
		// slot from the updated status.
		if (GSingletonMono<PUserManager>.Inst.Clover < item.clover)
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughClover.gameObject.SetActive(true);
			return;
		}

		GSingletonMono<PUserManager>.Inst.Clover -= item.clover;
		GSingletonMono<PShopManager>.Inst.IncDay(item.seq);

		Init();
	}

	public void OnBerry(PVipItem item, PVipStatus status)
	{
		if (GSingletonMono<PUserManager>.Inst.Berry < item.berry)
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
			return;
		}

		GSingletonMono<PUserManager>.Inst.Berry -= item.berry;
		GSingletonMono<PItemManager>.Inst.Add(item.type, item.count);

		// Berries and items are applied before this check; only the confirmation popup depends on
		// the booster table having the type.
		var booster	= GSingletonMono<PCsvManager>.Inst.csvBooster.Get(item.type);
		if (null != booster)
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);
		}
	}
}
