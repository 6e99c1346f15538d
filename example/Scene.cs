// The world-map scene, laid out in code as Unity's scene file would hold it: the managers, "UI Root (2D)"
// with its camera, drag regions and every popup and shop (inactive, with the children and inspector fields
// their code uses), and a blank placeholder for each asset the code loads. No art is drawn.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scene's objects in code: a manager object, a UI root with every popup wired to the
/// fields its component reads, and placeholder prefabs registered by the paths the code loads them
/// from.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Build sets both of these, and Program.Find resolves every command path from them; root is
	/// "UI Root (2D)".
	/// </summary>
	public static GameObject managers, root;

	/// <summary>
	/// Walks the slash path one name at a time, reusing a child that already has that name and
	/// creating it when missing. Calling it twice with one path therefore gives the same object:
	/// "Drag region (Map)/Drag (Level)" and then "Drag region (Map)/Drag (BG)" share one parent.
	/// Because of this reuse it can never make two siblings with the same name.
	/// </summary>
	public static GameObject Go(GameObject parent, string path)
	{
		var t = parent.transform;
		foreach (var name in path.Split('/'))
		{
			var next = t.Find(name);
			if (null == next)
			{
				next = new GameObject(name).transform;
				next.parent = t;
			}
			t = next;
		}
		return t.gameObject;
	}

	/// <summary>
	/// Adds a new component each call, even when the object at the path already exists. This is how
	/// Camera and UICamera end up on one "Camera" object.
	/// </summary>
	static T Add<T>(GameObject parent, string path) where T : Component { return Go(parent, path).AddComponent<T>(); }

	/// <summary>
	/// Text defaults to empty, and Program.Print skips empty labels, so a placeholder stays out of
	/// the printout until game code writes to it.
	/// </summary>
	static UILabel Label(GameObject parent, string path, string text = "")
	{
		var label = Add<UILabel>(parent, path);
		label.text = text;
		return label;
	}

	/// <summary>
	/// The popup object is deactivated before its component is added, so it starts hidden until
	/// game code or a "show" command turns it on.
	/// </summary>
	static T Popup<T>(string name) where T : Component
	{
		var go = Go(root, name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The object is not parented under root, so Find can't reach it; it is only registered under
	/// its Resources path. Its name is the last path segment, so "Prefabs/Worldmap/Map-1" is named
	/// "Map-1".
	/// </summary>
	static GameObject Prefab(string path)
	{
		var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		Resources.Add(path, go);
		return go;
	}

	/// <summary>
	/// The "click" command sends OnClick to this object, and the UIButtonMessage added here is what
	/// carries functionName over to target.
	/// </summary>
	static void Button(GameObject parent, string path, GameObject target, string functionName)
	{
		var button = Add<UIButtonMessage>(parent, path);
		button.target = target;
		button.functionName = functionName;
	}

	/// <summary>Booster slots as the booster, first-purchase and VIP shops find them.</summary>
	static void Slot(GameObject grid, string name)
	{
		// Go creates "name" and "name/Slot" along the way, so the three calls build one slot
		// subtree under the grid.
		Label(grid, name + "/Slot/Label (Booter Qty)");
		Add<UIEventTrigger>(grid, name + "/Button (Add Booster)");
		Label(grid, name + "/Button (Add Booster)/Label (Need Berry)");
	}

	/// <summary>
	/// The parameter is dynamic so one helper can fill identically named fields on two unrelated
	/// shop types. The members are bound at run time, so a field missing on either type throws only
	/// when Build reaches that call.
	/// </summary>
	static void FreeBerry(dynamic shop, GameObject go)
	{
		shop.lbPrice10 = Label(go, "Label (Price10)");
		shop.lbPrice30 = Label(go, "Label (Price30)");
		shop.lbPrice70 = Label(go, "Label (Price70)");
		shop.lbPrice120 = Label(go, "Label (Price120)");
		shop.goCollider = Go(go, "Collider");
		shop.activeButton = Go(go, "Button (Free)");
		shop.deactiveButton = Go(go, "Button (Free) Off");
		shop.adsProgress = Add<UIProgressBar>(go, "Progress (Ads)");
	}

	public static void Build()
	{
		// All managers sit on one object, so GSingletonMono<T>.Inst finds these instances through
		// FindObjectOfType instead of creating fresh objects. PCsvManager and PWorldMapManager
		// must exist before the quest and map loops below read their tables.
		managers = new GameObject("Managers");
		var ui = managers.AddComponent<PWorldMapUIManager>();
		var uiManager = managers.AddComponent<PUIManager>();
		managers.AddComponent<PUserManager>();
		managers.AddComponent<PItemManager>();
		managers.AddComponent<PMailBoxManager>();
		managers.AddComponent<PCsvManager>();
		managers.AddComponent<PQuestManager>();
		var shop = managers.AddComponent<PShopManager>();
		managers.AddComponent<PEscapeManager>();
		managers.AddComponent<GPoolManager>();
		managers.AddComponent<GSoundManager>();
		managers.AddComponent<CheckRewardCount>();
		managers.AddComponent<GAdmobManager>();
		managers.AddComponent<PPlayManager>();
		managers.AddComponent<PTutorialManager>();
		var world = managers.AddComponent<PWorldMapManager>();

		root = new GameObject("UI Root (2D)");
		// Root stays inactive while every popup is wired and is turned on only at the end of
		// Build.
		root.SetActive(false);
		root.AddComponent<UIRoot>();
		root.transform.localScale = new Vector3(1 / 320f, 1 / 320f, 1 / 320f);
		Add<Camera>(root, "Camera");
		Add<UICamera>(root, "Camera");
		Add<UIDragScrollView>(root, "Drag region (Map)/Drag (Level)");
		Add<UIDragScrollView>(root, "Drag region (Map)/Drag (BG)");

		// plain popups
		ui.uiPopupNotEnoughClover = Popup<PUIBase>("PopupNotEnoughClover");
		ui.uiPopupNotEnoughBerry = Popup<PUIBase>("PopupNotEnoughBerry");
		ui.uiPopupConfirmItemPurchase = Popup<PUIBase>("PopupConfirmItemPurchase");
		ui.uiPopupCheckMailBox = Popup<PUIBase>("PopupCheckMailBox");
		ui.uiPopupNoResponse = Popup<PUIBase>("PopupNoResponse");
		Popup<PUIPopupDonPushLogin>("PopupDonPushLogin");
		Popup<PUIPopupDonPushRanking>("PopupDonPushRanking");
		Popup<PUIPopupInputCoupon>("PopupInputCoupon");
		Popup<PUIPopupGetCrossAdsRewards>("PopupGetCrossAdsRewards");
		Popup<PUIPopupWorldMapNext>("PopupWorldMapNext");
		ui.uiPopupQuestNotify = Popup<PUIPopupQuestNotify>("PopupQuestNotify");
		ui.uiWorldMapLoading = Popup<PUIWorldMapLoading>("WorldMapLoading");
		// The level-fail popup belongs to PUIManager, not to the world-map UI manager.
		uiManager.uiPopupLevelFail = Popup<PUIPopupLevelFail>("PopupLevelFail");
		ui.uiPopupLevel = Popup<PUIPopupLevel>("PopupLevel");
		ui.uiPopupLevel.lbLevel = Label(ui.uiPopupLevel.gameObject, "Label (Level)");
		ui.uiPopupLevelLocked = Popup<PUIPopupLevelLocked>("PopupLevelLocked");
		ui.uiPopupLevelLocked.lbLevel = Label(ui.uiPopupLevelLocked.gameObject, "Label (Level)");

		// The object name differs from the type name, and Find goes by object name only. The close
		// button targets the popup itself.
		var wrong = ui.uiPopupWrongCouponNumber = Popup<PUIPopupWrongCouponNumber>("PopupWrongCoupon");
		wrong.uiLableMsg = Label(wrong.gameObject, "Label (Msg)");
		Button(wrong.gameObject, "Button (Close)", wrong.gameObject, "OnClickClose");
		var coupon = Popup<PUIPopupInputHungryCoupon>("PopupHungryCoupon");
		coupon.uiInput = Add<UIInput>(coupon.gameObject, "Input");
		// Go(root, "PopupGameNotice") returns the object the Popup call just made, so the title
		// label lands under that popup.
		Popup<PUIPopupGameNotice>("PopupGameNotice").updateTile = Label(Go(root, "PopupGameNotice"), "Label (Title)");
		Popup<PUIPopupItemShop>("PopupItemShop").debug = true;

		// heart shop
		var heart = ui.uiPopupHeartShop = Popup<PUIPopupHeartShop>("PopupHeartShop");
		heart.lbChargeTime = Label(heart.gameObject, "Label (Charge Time)");
		heart.heartPrice1 = Label(heart.gameObject, "Heart 1/Label (Price)");
		heart.heartPrice3 = Label(heart.gameObject, "Heart 3/Label (Price)");
		heart.heartPrice5 = Label(heart.gameObject, "Heart 5/Label (Price)");
		heart.heartPrice8 = Label(heart.gameObject, "Heart 8/Label (Price)");

		// quests
		var quest = ui.uiPopupQuest = Popup<PUIPopupQuest>("PopupQuest");
		var q = quest.gameObject;
		quest.gridDoing = Add<UIGrid>(q, "Grid Doing");
		quest.gridComplete = Add<UIGrid>(q, "Grid Complete");
		quest.lbStatus = Label(q, "Button (List)/Label (Status)");
		quest.tmDragList = Go(q, "Drag List").transform;
		quest.tmPanelList = Go(q, "Panel List").transform;
		quest.tmScrollList = Go(q, "Scroll List").transform;
		quest.tmDragRDone = Go(q, "Drag Done").transform;
		quest.tmPanelDone = Go(q, "Panel Done").transform;
		quest.tmScrollDone = Go(q, "Scroll Done").transform;
		// This one quest row prefab carries every node field, and its Get and Pending buttons
		// target the row itself.
		var row = Prefab("Prefabs/Popup/Worldmap/Quest List");
		var node = row.AddComponent<PUIPopupQuestNode>();
		node.tmPending = Go(row, "Pending").transform;
		node.lbDesc = Label(row, "Pending/Label (Desc)");
		node.tmIcon = Go(row, "Pending/Icon").transform;
		node.progress = Add<UISlider>(row, "Pending/Progress");
		node.lbCount = Label(row, "Pending/Label (Count)");
		node.lbCloverCount = Label(row, "Pending/Label (Clover)");
		node.tmBtnGet = Go(row, "Pending/Button (Get)").transform;
		node.tmBtnPending = Go(row, "Pending/Button (Pending)").transform;
		node.tmRecved = Go(row, "Recved").transform;
		node.lbRecvedDesc = Label(row, "Recved/Label (Desc)");
		Button(row, "Pending/Button (Get)", row, "OnGet");
		Button(row, "Pending/Button (Pending)", row, "OnPending");
		// One icon prefab per distinct quest type, at the path PQuest.GetPrefabName builds. Types
		// "A", "A", "B" register two paths, each only once.
		foreach (var type in GSingletonMono<PCsvManager>.Inst.csvQuest.list.Select(x => x.type).Distinct())
		{
			Prefab("Prefabs/Popup/Worldmap/Quest Icon (" + type + ")");
		}

		// roulette
		var roulette = ui.uiPopupRoulette = Popup<PUIPopupRoulette>("PopupRoulette");
		roulette.spinClover = Label(roulette.gameObject, "Label (Spin Clover)");
		// The wheel's end event name matches PAnimationEvent.OnAnimationEnd on the same object,
		// which forwards it to cbEnd.
		var wheel = Add<Animator>(roulette.gameObject, "Wheel");
		wheel.endEvent = "OnAnimationEnd";
		wheel.length = 2f;
		wheel.gameObject.AddComponent<PAnimationEvent>();
		// Registers a clip at the path GSoundManager.Add loads from, so that load does not log an
		// error.
		Resources.Add("Sounds/Roulette (Spin)", new AudioClip { name = "Roulette (Spin)" });
		var result = ui.uiPopupRouletteResult = Popup<PUIPopupRouletteResult>("PopupRouletteResult");
		result.goGetItem = Go(result.gameObject, "Get Item");
		result.lbMsg = Label(result.gameObject, "Get Item/Label (Msg)");
		result.goEmptyItem = Go(result.gameObject, "Empty Item");
		Label(result.gameObject, "Empty Item/Label (Msg)", "Better luck next time");
		result.tmIcon = Go(result.gameObject, "Icon").transform;
		// Covers all ten enum values from PetDelete through Total, including Heart, Clover, Berry
		// and Total. For Bomb it registers "Prefabs/Item/Icon (Bomb)", the path MakeBoosterIcon
		// asks the pool for, with sprite name "Bomb".
		for (var type = PItemManager.E_TYPE.PetDelete; type <= PItemManager.E_TYPE.Total; type++)
		{
			Add<UISprite>(Prefab("Prefabs/Item/Icon (" + type + ")"), "Sprite").spriteName = type.ToString();
		}

		// daily gift
		var gift = Popup<PUIPopupDailyGift>("PopupDailyGift");
		gift.nodes = new PUIPopupDailyGiftNode[7];
		// Index i fills node i, but its object and day label count from one: node 0 is "Day-1"
		// labelled "Day 1".
		for (var i = 0; i < 7; i++)
		{
			var day = Go(gift.gameObject, "Day-" + (i + 1));
			var n = gift.nodes[i] = day.AddComponent<PUIPopupDailyGiftNode>();
			n.lbDay = Label(day, "Sprite (Calendar)/Label (Day)", "Day " + (i + 1));
			n.tmLock = Go(day, "Gift Lock");
			n.tmRelease = Go(day, "Gift Release");
			n.lbNameAndCount = Label(day, "Gift Release/Label (Gift)");
			n.tmIcon = Go(day, "Gift Release/Location (Item)").transform;
			n.progress = Add<UIProgressBar>(day, "Gift Release/Progress");
			n.lbRemainTime = Label(day, "Gift Release/Label (RemainTime)");
			n.btnFree = Go(day, "Gift Release/Button (GetItem) Free");
			n.btnFree.AddComponent<UIEventTrigger>();
			n.btnClover = Go(day, "Gift Release/Button (GetItem) ByClover");
			n.btnClover.AddComponent<UIEventTrigger>();
			// Only the clover button starts hidden; the free button stays active.
			n.btnClover.SetActive(false);
			n.lbCloverCount = Label(day, "Gift Release/Button (GetItem) ByClover/Label (Clover Count)");
			n.tmRecved = Go(day, "Gift Recieved");
			Label(day, "Gift Recieved/Label (Recieved)", "Received");
		}

		// lab
		var lab = Popup<PUIPopupLab>("PopupLab");
		lab.infomatoin = Go(lab.gameObject, "Information");
		Label(lab.infomatoin, "Label (Info)", "Lab information");
		for (var i = 1; i <= 9; i++) Go(lab.gameObject, "Animation/Panel (List)/Grid/LabItem-" + i);
		var confirm = Popup<PUIPopupLabCloverConfirm>("PopupLabCloverConfirm");
		confirm.lbMsg = Label(confirm.gameObject, "Label (Msg)");

		// berry shop and its tab
		var strawberry = Popup<PUIPopupStrawberryShop>("PopupStrawberryShop");
		strawberry.lbFree = Label(strawberry.gameObject, "Label (Free)");
		FreeBerry(strawberry, strawberry.gameObject);
		// The Popup argument is evaluated first, and Go then finds the same "ShopBerry" object
		// under root.
		FreeBerry(Popup<PUIShopBerry>("ShopBerry"), Go(root, "ShopBerry"));

		// world navi: one marker position and one Map-N button a map
		var navi = Popup<PUIPopupWorldNavi>("PopupWorldNavi");
		var maps = world.worldMapData.list;
		// Markers follow the list order, so tmMarkerPos[k] belongs to maps[k], named by that map's
		// id.
		navi.tmMarkerPos = maps.Select(m => Go(navi.gameObject, "Marker-" + m.id).transform).ToArray();
		foreach (var m in maps) Button(navi.gameObject, "Map-" + m.id, navi.gameObject, "OnClickWorldMap");
		Prefab("Prefabs/Popup/Worldmap/World Navi/World Navi (Marker)");

		// booster shops
		var booster = Popup<PUIShopBooster>("ShopBooster");
		var first = Popup<PUIShopFirst>("ShopFirst");
		Go(first.gameObject, "Purchase All");
		first.grid = Add<UIGrid>(first.gameObject, "First Purchase Goods/Scroll View/Grid");
		// Both shops get six slots, Booster-0 to Booster-5.
		for (var i = 0; i < 6; i++)
		{
			Slot(Go(booster.gameObject, "Scroll View/Grid"), "Booster-" + i);
			Slot(first.grid.gameObject, "Booster-" + i);
		}

		// packages
		var package = Popup<PUIShopPackage>("ShopPackage").gameObject;
		var iap = Popup<PUIShopPackageIap>("ShopPackageIap");
		// Each package gets the same slot layout in both package shops. Only the berry shop gets a
		// "Need Berry" label, and the IAP button name carries " (IAP)".
		foreach (var pack in shop.listPackage)
		{
			Add<UIEventTrigger>(package, "Grid/" + pack.prefabName + "/Button (Add Package)");
			Label(package, "Grid/" + pack.prefabName + "/Button (Add Package)/Label (Need Berry)");
			Add<UIEventTrigger>(iap.gameObject, "Grid/" + pack.prefabName + "/Button (Add Package) (IAP)");
			foreach (var item in pack.items)
			{
				Label(package, "Grid/" + pack.prefabName + "/Grid (Slot)/" + item.prefabName + "/Label (Booter Qty)");
				Label(iap.gameObject, "Grid/" + pack.prefabName + "/Grid (Slot)/" + item.prefabName + "/Label (Booter Qty)");
			}
		}
		iap.lbPricePackA = Label(iap.gameObject, "Label (Price A)");
		iap.lbPricePackB = Label(iap.gameObject, "Label (Price B)");
		iap.lbPricePackC = Label(iap.gameObject, "Label (Price C)");
		iap.lbPricePackD = Label(iap.gameObject, "Label (Price D)");
		iap.goCollider = Go(iap.gameObject, "Collider");

		// VIP
		var vip = Popup<PUIShopVip>("ShopVip");
		vip.tmNotVip = Go(vip.gameObject, "Not VIP").transform;
		Label(vip.tmNotVip.gameObject, "Label (Msg)", "No VIP offer now");
		vip.tmVip = Go(vip.gameObject, "VIP Goods").transform;
		vip.gridVip = Add<UIGrid>(vip.gameObject, "VIP Goods/Scroll View/Grid");
		foreach (var item in shop.listVip)
		{
			Slot(vip.gridVip.gameObject, item.prefabName);
			Add<UIEventTrigger>(vip.gridVip.gameObject, item.prefabName + "/Button (Add Day)");
			Label(vip.gridVip.gameObject, item.prefabName + "/Button (Add Day)/Label (Need Clover)");
			Label(vip.gridVip.gameObject, item.prefabName + "/Sale Date/Label (SaleDay)");
		}

		// Added directly rather than through Popup, so the help object is never deactivated here.
		var help = Add<PUIWorldMapHelp>(root, "WorldMapHelp");
		Label(help.gameObject, "Label (Help)", "Tap a stage to play");

		// maps and what they load
		foreach (var m in maps) Map(m.id, world.worldMapData.GetFirstStageIndex(m.id), m.stageCount);
		for (var star = 1; star <= 3; star++)
		{
			var rating = Prefab("Prefabs/Worldmap/Level Rating on Map-" + star);
			Add<Animator>(rating, "Animation");
			Label(rating, "Label (Rating)", star + " stars");
		}
		Add<Animator>(Prefab("Prefabs/Worldmap/Level Release on Map"), "Animation");

		root.SetActive(true);
	}

	/// <summary>Map-N: a theme, two scroll views, a row of stages (the third a lock gate, the last a reward
	/// stage) and an object panel whose Position objects follow those stages.</summary>
	static void Map(int id, int firstStage, int stageCount)
	{
		var map = Prefab("Prefabs/Worldmap/Map-" + id);
		map.AddComponent<PUIWorldmap>();
		Go(map, "Panel_LevelNode/Location/Theme" + id);
		Add<UIScrollView>(map, "Panel_LevelNode");
		Add<UIScrollView>(map, "Panel_BG");
		Add<UISprite>(map, "Panel_BG/Bg/Ground (Green)/Sprite (Green Land)").height = 400;
		Go(map, "Panel_BG/Bg/Sprite (Desert)");
		// For firstStage 11 and stageCount 5 this makes Stage-11 to Stage-15 at y -200, -100, 0,
		// 100, 200. Stage-13 gets the lock deco and Stage-15 the reward marker. With only three
		// stages, one stage gets both.
		for (var i = 0; i < stageCount; i++)
		{
			var stage = Go(map, "Panel_LevelNode/Stage-" + (firstStage + i));
			stage.transform.localPosition = new Vector3(0f, -200f + 100f * i);
			stage.AddComponent<PUIStage>();
			Label(stage, "Label (Level)");
			Add<UISprite>(stage, "Sprite (StageBtn)");
			Add<UISprite>(stage, "Sprite (Road)");
			Add<UISprite>(stage, "Sprite (Road) D");
			if (2 == i) Go(stage, "Stage Lock (Deco)");
			if (stageCount - 1 == i) Go(stage, "Reward Level");
		}

		// HorGroup holds objects that show in view; their Position-... children switch to the cleared look.
		Add<PUIWorldMapObjPanel>(map, "Panel_Object").clearObject = true;
		Go(map, "Panel_Object/HorGroup/Tree").transform.localPosition = new Vector3(0f, 3000f);
		// For firstStage 11 the names are Position-11, Position-Lock-13, Position-15 and
		// Position-15, so the lock object matches the stage that has the lock deco.
		var names = new[] { "Position-" + firstStage, "Position-Lock-" + (firstStage + 2), "Position-" + (firstStage + 4), "Position-" + (firstStage + 4) };
		for (var i = 0; i < names.Length; i++)
		{
			// Min caps the group at 3, so i = 0..3 gives Group-1, Group-2, Group-3 and Group-3.
			// For the shared Group-3, Go returns the existing object, so its y is set to 200 and
			// then overwritten with 300.
			var group = Go(map, "Panel_Object/HorGroup/Group-" + System.Math.Min(i + 1, 3));
			group.transform.localPosition = new Vector3(0f, 100f * i);
			// A plain new GameObject is used here because Go would reuse the first "Position-15"
			// instead of making its duplicate sibling.
			var obj = new GameObject(names[i]);
			obj.transform.parent = group.transform;
			// Each position gets a "Default" child plus a "Clear" child holding an Animator and a
			// particle system.
			Go(obj, "Default");
			Add<Animator>(obj, "Clear");
			Add<ParticleSystem>(obj, "Clear/Particle");
		}
	}
}
