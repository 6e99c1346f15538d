/*
 * Sells four fixed packages, A to D, for berries through the buttons marked IAP. Awake binds each
 * package from PShopManager.listPackage to OnPackage and fills its item quantities, then sets the
 * four price labels. OnPackage maps the clicked package's prefab name to a tier number and price,
 * checks the balance, and passes both to cbReward, which records the purchase, grants that tier's
 * items and deducts the berries. goCollider is turned on at the start of a purchase and off again
 * on both the success and the not-enough path.
 */
using UnityEngine;


//=====================================================================================
// class : PUIShopPackageIap
//=====================================================================================
public class PUIShopPackageIap : PUIBase
{
	//=================================================================================
	//	member variable
	//=================================================================================
	public	UILabel			lbPricePackA;
	public	UILabel			lbPricePackB;
	public	UILabel			lbPricePackC;
	public	UILabel			lbPricePackD;

	public	GameObject	goCollider;

	/// <summary>
	/// Created on first get or set, so the property never reads a null holder.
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

	// 베리 갯수
	private int				berryQty;

	//=================================================================================
	//	special member func
	//=================================================================================
    public PUIShopPackageIap()
    {

    }

	public override void Awake()
	{
		base.Awake();

		for (var i = 0; i < GSingletonMono<PShopManager>.Inst.listPackage.Count; ++i)
		{
			var pack	= GSingletonMono<PShopManager>.Inst.listPackage[i];
			AssignPackageToControl(pack);
		}

		lbPricePackA.text	= "x70";
		lbPricePackB.text	= "x150";
		lbPricePackC.text	= "x270";
		lbPricePackD.text	= "x340";
	}


	//=================================================================================
	//	member func
	//=================================================================================
	private void AssignPackageToControl(PPackage pack)
	{
		// Only the click binding and item quantities come from the package data; the price labels
		// are set separately in Awake.
		var	trigger	= transform.Find(string.Format(
			"Grid/{0}/Button (Add Package) (IAP)",
			pack.prefabName
			)).GetComponent<UIEventTrigger>();

		GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(trigger,  new EventDelegate(this, "OnPackage"), pack);

		for (var i = 0; i < pack.items.Count; ++i)
		{
			var path	= string.Format(
				"Grid/{0}/Grid (Slot)/{1}/Label (Booter Qty)",
				pack.prefabName, pack.items[i].prefabName
				);
			var lblCount	= transform.Find(path).GetComponent<UILabel>();
			lblCount.text	= pack.items[i].count.ToString();
		}
	}

	public void OnPackage(PPackage pack)
	{
		// Each case sets the tier in amount (1 to 4) and its price: A 70, B 150, C 270, D 340. A
		// prefab name outside these four does nothing. Example: with 100 berries Package-A
		// succeeds and leaves 30, while Package-B opens the not-enough popup.
		switch(pack.prefabName)
		{
			case "Package-A":
			{
				goCollider.SetActive(true);
				amount 		= 1;
				berryQty	= 70;

				if(GSingletonMono<PUserManager>.Inst.Berry >= berryQty)
					cbReward(amount, berryQty);
				else
				{
					goCollider.SetActive(false);
					GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
				}
				break;
			}

			case "Package-B":
			{
				goCollider.SetActive(true);
				amount 		= 2;
				berryQty	= 150;

				if(GSingletonMono<PUserManager>.Inst.Berry >= berryQty)
					cbReward(amount, berryQty);
				else
				{
					goCollider.SetActive(false);
					GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
				}
				break;
			}

			case "Package-C":
			{
				goCollider.SetActive(true);
				amount 		= 3;
				berryQty	= 270;

				if(GSingletonMono<PUserManager>.Inst.Berry >= berryQty)
					cbReward(amount, berryQty);
				else
				{
					goCollider.SetActive(false);
					GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
				}
				break;
			}

			case "Package-D":
			{
				goCollider.SetActive(true);
				amount 		= 4;
				berryQty	= 340;

				if(GSingletonMono<PUserManager>.Inst.Berry >= berryQty)
					cbReward(amount, berryQty);
				else
				{
					goCollider.SetActive(false);
					GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
				}
				break;
			}

		}
	}

	/// <summary>
	/// The items granted come from the switch on count, not from pack.items: count 1 gives 3 each
	/// of PetDelete, ChangePos and MoveInc, and count 4 gives 10 ChangePos, 10 Cross, 10 Bomb and 5
	/// Unicorn.
	/// </summary>
	public void cbReward(int count, int berry)
	{
		// BuyPackageItem runs before the grant and the deduction, and also runs when count matches
		// no case.
		GSingletonMono<PShopManager>.Inst.BuyPackageItem();

		switch(count)
		{
			case 1:
			{	
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.PetDelete, 3);
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.ChangePos, 3);
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.MoveInc, 3);

				GSingletonMono<PUserManager>.Inst.Berry 		-= 	berry;

				break;
			}

			case 2:
			{
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.ChangePos, 3);
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Bomb, 3);
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Heart, 5);

				GSingletonMono<PUserManager>.Inst.Berry 		-= 	berry;
				break;
			}

			case 3:
			{
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.ChangePos, 3);
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Cross, 5);
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Bomb, 10);

				GSingletonMono<PUserManager>.Inst.Berry 		-= 	berry;
				break;
			}

			case 4:
			{
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.ChangePos, 10);
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Cross, 10);
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Bomb, 10);
				GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Unicorn, 5);

				GSingletonMono<PUserManager>.Inst.Berry 		-= 	berry;
				break;
			}

		}

		// Turned off only after the balance and items are updated.
		goCollider.SetActive(false);
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);
	}
}
