/*
 * Runs the first-purchase booster offer: each of six boosters can be bought once at a lower price,
 * and the panel switches to a Purchase All view once every one is bought. Awake looks up both
 * roots before Init, because Init ends with CheckPurchaseAll, which toggles them. Each item's list
 * index doubles as its seq, the index PShopManager uses to record and query first purchases.
 * OnBooster spends berries, records the purchase, hides the bought slot, re-lays out the grid and
 * checks again whether everything is sold.
 */
using UnityEngine;
using System.Collections.Generic;


//=====================================================================================
// class : PUIShopFirst
//=====================================================================================
public class PUIShopFirst : PUIBase
{
	//=================================================================================
	//	멤버변수
	//=================================================================================
	private	Transform					tmCloseItemAll		= null;
	private	Transform					tmGrid				= null;

	public	UIGrid						grid				= null;
	private	List<PBoosterItem>			listBooster			= new List<PBoosterItem>();




	//=================================================================================
	//	special member func
	//=================================================================================
    public PUIShopFirst()
    {
    }

	public override void Awake()
	{
		base.Awake();

		tmCloseItemAll	= transform.Find("Purchase All");
		tmCloseItemAll.gameObject.SetActive(false);
		tmGrid			= transform.Find("First Purchase Goods");
		tmGrid.gameObject.SetActive(true);

		Init();
	}


	//=================================================================================
	//	member func
	//=================================================================================
	private void Init()
	{
		listBooster.Add(new PBoosterItem("Booster-0", "911헬기", PItemManager.E_TYPE.PetDelete, 1, 5));
		listBooster.Add(new PBoosterItem("Booster-1", "자리교체", PItemManager.E_TYPE.ChangePos, 1, 5));
		listBooster.Add(new PBoosterItem("Booster-2", "이동물약", PItemManager.E_TYPE.MoveInc, 1, 3));
		listBooster.Add(new PBoosterItem("Booster-3", "십자로켓", PItemManager.E_TYPE.Cross, 1, 8));
		listBooster.Add(new PBoosterItem("Booster-4", "폭탄", PItemManager.E_TYPE.Bomb, 1, 8));
		listBooster.Add(new PBoosterItem("Booster-5", "유니콘", PItemManager.E_TYPE.Unicorn, 1, 12));

		for (var i = 0; i < listBooster.Count; ++i)
		{
			var item	= listBooster[i];
			// seq must equal the index given to isAlreadyBuyFirst, so that BuyFirst in OnBooster
			// marks the same slot that Init and CheckPurchaseAll test.
			item.seq	= i;

			SetBoosterInfo(item.prefabName, item.count, item.berry);
			SetClickTrigger(item);

			var		isAlreadyBuy		= GSingletonMono<PShopManager>.Inst.isAlreadyBuyFirst(i);
			var		IsShow				= (false == isAlreadyBuy);
			// Slots bought in an earlier session start hidden.
			SetVisiable(item.prefabName, IsShow);
		}

		CheckPurchaseAll();
	}

	private void SetBoosterInfo(string prefabName, int count, int berry)
	{
		var lbCount	= transform.Find(string.Format(
			"First Purchase Goods/Scroll View/Grid/{0}/Slot/Label (Booter Qty)",
			prefabName)
			).GetComponent<UILabel>();

		lbCount.text	= count.ToString();

		var	lbPrice	= transform.Find(string.Format(
			"First Purchase Goods/Scroll View/Grid/{0}/Button (Add Booster)/Label (Need Berry)",
			prefabName
			)).GetComponent<UILabel>();

		lbPrice.text	= berry.ToString();
	}

	private void SetClickTrigger(PBoosterItem item)
	{
	   var	trigger	= transform.Find(string.Format(
			"First Purchase Goods/Scroll View/Grid/{0}/Button (Add Booster)",
			item.prefabName
			)).GetComponent<UIEventTrigger>();

		GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(trigger,  new EventDelegate(this, "OnBooster"), item);
	}

	private void SetVisiable(string prefabName, bool isShow)
	{
		var	go	= transform.Find(string.Format(
			"First Purchase Goods/Scroll View/Grid/{0}",
			prefabName
			)).gameObject;

		go.SetActive(isShow);
	}

	public void OnBooster(PBoosterItem item)
	{
		if (GSingletonMono<PUserManager>.Inst.Berry < item.berry)
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
			return;
		}

		GSingletonMono<PUserManager>.Inst.Berry -= item.berry;
		GSingletonMono<PItemManager>.Inst.Add(item.type, item.count);
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);

		var booster	= GSingletonMono<PCsvManager>.Inst.csvBooster.Get(item.type);
		if (booster != null)
		{
			// The purchase is recorded only when the booster table has the type; the slot is
			// hidden below in either case.
			GSingletonMono<PShopManager>.Inst.BuyFirst(item.seq);
		}

		SetVisiable(item.prefabName, false);

		// The grid is found by a scene-wide path rather than through the grid field, and
		// repositionNow makes it close the gap left by the hidden slot.
		var gridObject = GameObject.Find("First Purchase Goods/Scroll View/Grid");
		gridObject.GetComponent<UIGrid>().repositionNow = true;

		CheckPurchaseAll();
	}

	private void CheckPurchaseAll()
	{
		// Returns at the first unbought index; only when all six indices are bought does it show
		// Purchase All and hide the goods list. Example: with slots 0 to 4 bought, slot 5 is still
		// shown and nothing switches.
		for (var i = 0; i < listBooster.Count; ++i)
		{
			var		isAlreadyBuy		= GSingletonMono<PShopManager>.Inst.isAlreadyBuyFirst(i);
			var		IsShow				= (false == isAlreadyBuy);
			if (IsShow)
			{
				return;
			}
		}

		tmCloseItemAll.gameObject.SetActive(true);
		tmGrid.gameObject.SetActive(false);
	}
}
