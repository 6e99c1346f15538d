/*
 * Fills the booster shop's six slots from a fixed list and sells boosters for berries. Init builds
 * the PBoosterItem list, writes each quantity and price into the slot found by its prefab name,
 * and binds the slot's button to OnBooster with that item as the argument. OnBooster spends
 * berries through PUserManager and adds the booster through PItemManager.
 */
using UnityEngine;
using System.Collections.Generic;


//=====================================================================================
// class : PUIShopBooster
//=====================================================================================
public class PUIShopBooster : PUIBase
{
	//=================================================================================
	//	멤버변수
	//=================================================================================
	private	List<PBoosterItem>			listBooster	= new List<PBoosterItem>();


	//=================================================================================
	//	special member func
	//=================================================================================
    public PUIShopBooster()
    {
    }

	public override void Awake()
	{
		base.Awake();

		Init();
	}


	//=================================================================================
	//	member func
	//=================================================================================
	private void Init()
	{
		// Arguments are prefab name, display name, item type, quantity and berry price; the prefab
		// name must match a child under Scroll View/Grid for the lookups below to find the slot.
		listBooster.Add(new PBoosterItem("Booster-0", "911헬기", PItemManager.E_TYPE.PetDelete, 1, 10));
		listBooster.Add(new PBoosterItem("Booster-1", "자리교체", PItemManager.E_TYPE.ChangePos, 1, 10));
		listBooster.Add(new PBoosterItem("Booster-2", "이동물약", PItemManager.E_TYPE.MoveInc, 1, 6));
		listBooster.Add(new PBoosterItem("Booster-3", "십자로켓", PItemManager.E_TYPE.Cross, 1, 16));
		listBooster.Add(new PBoosterItem("Booster-4", "폭탄", PItemManager.E_TYPE.Bomb, 1, 16));
		listBooster.Add(new PBoosterItem("Booster-5", "유니콘", PItemManager.E_TYPE.Unicorn, 1, 24));

		for (var i = 0; i < listBooster.Count; ++i)
		{
			var item	= listBooster[i];

			SetBoosterInfo(item.prefabName, item.count, item.berry);
			SetClickTrigger(item);
		}
	}

	private void SetBoosterInfo(string prefabName, int count, int berry)
	{
		var lbCount	= transform.Find(string.Format("Scroll View/Grid/{0}/Slot/Label (Booter Qty)", prefabName)).GetComponent<UILabel>();
		lbCount.text	= count.ToString();

		var	lbPrice	= transform.Find(string.Format("Scroll View/Grid/{0}/Button (Add Booster)/Label (Need Berry)", prefabName)).GetComponent<UILabel>();
		lbPrice.text	= berry.ToString();
	}

	private void SetClickTrigger(PBoosterItem item)
	{
		var	trigger	= transform.Find(string.Format("Scroll View/Grid/{0}/Button (Add Booster)", item.prefabName)).GetComponent<UIEventTrigger>();

		// The delegate finds OnBooster by its name string, so renaming the method breaks the
		// binding.
		GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(trigger,  new EventDelegate(this, "OnBooster"), item);
	}

	public void OnBooster(PBoosterItem item)
	{
		// Example: with 12 berries a bomb priced 16 opens the not-enough popup; with 20 berries
		// the bomb is bought, leaving 4 berries.
		if (GSingletonMono<PUserManager>.Inst.Berry < item.berry)
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
			return;
		}

		GSingletonMono<PUserManager>.Inst.Berry -= item.berry;
		GSingletonMono<PItemManager>.Inst.Add(item.type, item.count);

		var booster	= GSingletonMono<PCsvManager>.Inst.csvBooster.Get(item.type);
		// Berries and items are already applied at this point; only the confirmation popup depends
		// on the booster table having an entry for the type.
		if (null != booster)
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);
		}
	}
}
