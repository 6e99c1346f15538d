/*
 * Builds the berry-priced package shop from PShopManager.listPackage and sells each package for
 * berries. AssignPackageToControl binds a package's button to OnPackage, shows its price, and
 * fills one quantity label per contained item in the package's slot grid. OnPackage deducts the
 * price, adds every item of the package, then tells PShopManager that a package was bought.
 */
using UnityEngine;


//=====================================================================================
// class : PUIShopPackage
//=====================================================================================
public class PUIShopPackage : PUIBase
{
	//=================================================================================
	//	special member func
	//=================================================================================
    public PUIShopPackage()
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
	}


	//=================================================================================
	//	member func
	//=================================================================================
	private void AssignPackageToControl(PPackage pack)
	{
	   var	trigger	= transform.Find(string.Format(
			"Grid/{0}/Button (Add Package)",
			pack.prefabName
			)).GetComponent<UIEventTrigger>();

		GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(trigger,  new EventDelegate(this, "OnPackage"), pack);

		var	lblPrice	= transform.Find(string.Format(
			"Grid/{0}/Button (Add Package)/Label (Need Berry)",
			pack.prefabName
			)).GetComponent<UILabel>();

		lblPrice.text	= pack.berry.ToString();

		for (var i = 0; i < pack.items.Count; ++i)
		{
			// Each label path combines the package prefab name with the item prefab name, so both
			// must match children in the hierarchy.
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
		// An unaffordable package opens the not-enough popup and changes nothing.
		if (GSingletonMono<PUserManager>.Inst.Berry < pack.berry)
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
			return;
		}

		GSingletonMono<PUserManager>.Inst.Berry -= pack.berry;
		for (var i = 0; i < pack.items.Count; ++i)
		{
			var item	= pack.items[i];
			GSingletonMono<PItemManager>.Inst.Add(item.type, item.count);
		}

		GSingletonMono<PShopManager>.Inst.BuyPackageItem();

		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);
	}
}
